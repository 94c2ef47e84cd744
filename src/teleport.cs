/*
 * Runs the gate sequence of teleportation on three qubits: a CNOT with phi as control and psi_1 as
 * target, then a Hadamard on phi, and then all three qubits go to FinalMeasure. The callees are
 * resolved by type from the operation factory in __Init__ and are null before it runs. Run submits
 * the argument tuple to the factory and returns a task with no result. In lists the qubits in
 * argument order for the simulator.
 */
namespace SNIPPET {
    using System;
    using System.Collections.Generic;
    using Microsoft.Quantum.Simulation.Core;

    [SourceLocation("/snippet_f8073946-ed2f-4844-9c9f-7229c34a8b87.qs", OperationFunctor.Body, 2, -1)]
    public class Teleport : Operation<(Qubit, Qubit, Qubit), QVoid>, ICallable {
        public Teleport(IOperationFactory m)
        : base(m) {
        }

        String ICallable.Name {
            get {
                return "Teleport";
            }
        }

        String ICallable.FullName {
            get {
                return "SNIPPET.Teleport";
            }
        }

        protected IUnitary<(Qubit, Qubit)> CNOT__ { get; set; } = null;

        protected IUnitary<Qubit> H__ { get; set; } = null;

        protected ICallable<(Qubit, Qubit, Qubit), QVoid> FinalMeasure__ { get; set; } = null;

        public override Func<(Qubit, Qubit, Qubit), QVoid> __Body__ {
            get {
                return (__in__) => {
                    var (phi, psi_1, psi_2) = __in__;
                    // CNOT must come before H, because together they map the Bell basis of phi and
                    // psi_1 onto the computational basis. Swapping the two gates would leave later
                    // measurements of phi and psi_1 no longer matching Bell outcomes.
                    CNOT__.Apply((phi, psi_1));
                    H__.Apply(phi);
                    // FinalMeasure receives the qubits in the same order, with phi first.
                    FinalMeasure__.Apply((phi, psi_1, psi_2));
                    return QVoid.Instance;
                };
            }
        }

        public override void __Init__() {
            this.CNOT__ = this.__Factory__.Get<IUnitary<(Qubit, Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            this.H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.FinalMeasure__ = this.__Factory__.Get<ICallable<(Qubit, Qubit, Qubit), QVoid>>(typeof(SNIPPET.FinalMeasure));
        }

        // Methods

        public override IApplyData __DataIn__((Qubit, Qubit, Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;


        /// # Summary
        /// Performs teleportation protocol.
        /// 
        /// # Input
        /// ## phi
        /// The qubit to be teleported.
        /// ## psi_1
        /// One of the pair of entangled qubits.
        /// ## psi_2
        /// One of the pair of entangled qubits.
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Qubit phi, Qubit psi_1, Qubit psi_2) {
            return __m__.Run<Teleport, (Qubit, Qubit, Qubit), QVoid>((phi, psi_1, psi_2));
        } 

        // Input Data Structure

        public class In : QTuple<(Qubit, Qubit, Qubit)>, IApplyData {
            public In((Qubit, Qubit, Qubit) data) : base (data) { }
            IEnumerable<Qubit> IApplyData.Qubits =>
                new Qubit[] { this.Data.Item1, this.Data.Item2, this.Data.Item3 };
        }
    }
} // namespace SNIPPET
