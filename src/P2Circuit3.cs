/*
 * Entangles two qubits so that their values always differ, then returns the measurement of the
 * second. The body allocates two qubits, applies H to the first and X to the second, entangles
 * them with CNOT from the first onto the second, prints the simulator state, measures the second
 * qubit, resets both and releases the array. __Init__ loads every gate from the operation factory
 * and has to run before the body. Run executes the operation on a factory with QVoid input.
 */
namespace SNIPPET{
    using System;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;
    using Microsoft.Quantum.Targeting;
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Convert;
    using Microsoft.Quantum.Preparation;
    using Microsoft.Quantum.Arrays;
    using Microsoft.Quantum.Unstable.Arithmetic;
    using Microsoft.Quantum.Measurement;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Diagnostics;

    [SourceLocation("C:\\snippet_5251daf8-a0ff-4818-b6cf-d20d456b4d35.qs", OperationFunctor.Body, 2, -1)]
    public class P2Circuit3 :
        Operation<QVoid, Result>, ICallable, IApplyData
    {
        public P2Circuit3(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "P2Circuit3";
        string ICallable.FullName => "SNIPPET.P2Circuit3";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> X__ { get; set; }
        protected IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit)> CNOT__ { get; set; }
        protected ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result> M__ { get; set; }
        protected ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid> ResetAll__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {

            // A single allocation gives a two-qubit array; q1 is element 0, q2 is element 1, and
            // the array is what gets reset and released.
            var q0 = Allocate__.Apply(2L);
            var q1 = q0[0L];
            var q2 = q0[1L];
            // Cleared in the catch block, so after a failure the finally block leaves the array
            // unreleased and the exception propagates.
            bool releaseQubits = true;
            try{
            // Trace from |00⟩ in q1q2 order: H on q1 and X on q2 give (|01⟩ + |11⟩)/√2, and CNOT
            // flips q2 where q1 is 1, leaving (|01⟩ + |10⟩)/√2.
            H__.Apply(q1);
            X__.Apply(q2);
            CNOT__.Apply((q1, q2));
            // Prints the anti-correlated state before it is collapsed by the measurement.
            Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
            // Zero or One with probability 1/2 each; q1 holds the opposite value, for example a
            // result of One comes from the |01⟩ branch, so q1 is Zero.
            Result result = M__.Apply(q2);

            // After the measurement one qubit is in |1⟩, so both are reset to |0⟩ before release.
            ResetAll__.Apply(q0);
            return result;
            }catch{ releaseQubits = false; throw;}
            finally
            {
                if(releaseQubits){Release__.Apply(q0);}
            }
        };

        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.H__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.X__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.CNOT__ = this.__Factory__.Get<IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            // DumpMachine is looked up through its open generic type as an untyped ICallable and
            // invoked with QVoid.Instance.
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.M__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);

        public static System.Threading.Tasks.Task<Result> Run(IOperationFactory __m__)
        {
            return __m__.Run<P2Circuit3, QVoid, Result>(QVoid.Instance);
        }
    }
} // end of namespace SNIPPET
