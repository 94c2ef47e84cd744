/*
 * Applies a Hadamard gate to the first of three qubits, then passes the other two to
 * CreateEntagledPair, and returns no value. Both callees are fetched from the operation factory in
 * __Init__, so the body relies on __Init__ having run first. The static Run submits the three
 * qubits as one tuple to the factory and returns a task. In exposes that tuple's qubits to the
 * simulator in argument order.
 */
namespace SNIPPET {
    using System;
    using System.Collections.Generic;
    using Microsoft.Quantum.Simulation.Core;

    [SourceLocation("/snippet_582de59e-f01a-4b52-84e6-36ae3723cd66.qs", OperationFunctor.Body, 2, -1)]
    public class Preparation : Operation<(Qubit, Qubit, Qubit), QVoid>, ICallable {
        public Preparation(IOperationFactory m)
        : base(m) {
        }

        String ICallable.Name {
            get {
                return "Preparation";
            }
        }

        String ICallable.FullName {
            get {
                return "SNIPPET.Preparation";
            }
        }

        /// <summary>
        /// Stays null until __Init__ resolves it, so invoking the body before then fails on this
        /// call.
        /// </summary>
        protected IUnitary<Qubit> H__ { get; set; } = null;

        protected ICallable<(Qubit, Qubit), QVoid> CreateEntagledPair__ { get; set; } = null;

        public override Func<(Qubit, Qubit, Qubit), QVoid> __Body__ {
            get {
                return (__in__) => {
                    var (phi, psi_1, psi_2) = __in__;
                    // The tuple is unpacked by position, so callers must pass the qubit meant for
                    // H first; the pair operation gets the last two qubits in that same order.
                    H__.Apply(phi);
                    CreateEntagledPair__.Apply((psi_1, psi_2));
                    return QVoid.Instance;
                };
            }
        }

        public override void __Init__() {
            this.H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.CreateEntagledPair__ = this.__Factory__.Get<ICallable<(Qubit, Qubit), QVoid>>(typeof(SNIPPET.CreateEntagledPair));
        }

        // Methods

        public override IApplyData __DataIn__((Qubit, Qubit, Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;


        /// # Summary
        /// Applies H to the first qubit and prepares the other two
        /// as a pair of entangled qubits |ϕ+>.
        /// 
        /// # Input
        /// ## psi_1
        /// One of the pair of entangled qubits.
        /// ## psi_2
        /// One of the pair of entangled qubits.
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Qubit phi, Qubit psi_1, Qubit psi_2) {
            return __m__.Run<Preparation, (Qubit, Qubit, Qubit), QVoid>((phi, psi_1, psi_2));
        } 

        // Input Data Structure

        public class In : QTuple<(Qubit, Qubit, Qubit)>, IApplyData {
            public In((Qubit, Qubit, Qubit) data) : base (data) { }
            /// <summary>
            /// Lists phi, psi_1 and psi_2 in tuple order.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits =>
                new Qubit[] { this.Data.Item1, this.Data.Item2, this.Data.Item3 };
        }
    }
} // namespace SNIPPET
