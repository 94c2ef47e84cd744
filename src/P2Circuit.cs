/*
 * Builds a Bell pair on two qubits and returns the measurement of the first. The body allocates
 * two qubits, applies H to the first and CNOT from the first onto the second, dumps the simulator
 * state, measures the first qubit, resets both and releases the array. __Init__ resolves every
 * gate and the state dump through the operation factory and must run before the body. Run executes
 * the operation on a factory with QVoid input.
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

    [SourceLocation("C:\\snippet_453f19b7-bdd5-495a-a913-54672e9cdd4e.qs", OperationFunctor.Body, 3, -1)]
    public class P2Circuit :
        Operation<QVoid, Result>, ICallable, IApplyData
    {
        public P2Circuit(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "P2Circuit";
        string ICallable.FullName => "SNIPPET.P2Circuit";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit)> CNOT__ { get; set; }
        protected ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result> M__ { get; set; }
        protected ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid> ResetAll__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {

            // One allocation call yields an array of two qubits; q1 is element 0 and q2 is element
            // 1, and the array itself is what ResetAll and Release take.
            var q0 = Allocate__.Apply(2L);
            var q1 = q0[0L];
            var q2 = q0[1L];
            // Cleared in the catch block before the exception is rethrown, so the array is
            // released only after a normal return.
            bool releaseQubits = true;
            try{
            // Trace from |00⟩: H on q1 gives (|00⟩ + |10⟩)/√2, and CNOT flips q2 where q1 is 1,
            // giving (|00⟩ + |11⟩)/√2.
            H__.Apply(q1);
            CNOT__.Apply((q1, q2));
            // Writes the full two-qubit state to the simulator's output before any measurement, so
            // the printed amplitudes are those of the Bell pair.
            Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
            // Zero or One with probability 1/2 each; afterwards q2 holds the same value, though
            // only q1's result is returned.
            Result result = M__.Apply(q1);

            // Both qubits go back to |0⟩ because release expects them there, while the measurement
            // leaves them in |00⟩ or |11⟩.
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
            this.CNOT__ = this.__Factory__.Get<IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            // DumpMachine is resolved from its open generic type as an untyped ICallable and is
            // called in the body with QVoid.Instance.
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.M__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);

        public static System.Threading.Tasks.Task<Result> Run(IOperationFactory __m__)
        {
            return __m__.Run<P2Circuit, QVoid, Result>(QVoid.Instance);
        }
    }
} // end of namespace SNIPPET
