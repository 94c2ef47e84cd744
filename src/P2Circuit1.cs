/*
 * Builds a Bell pair on two qubits and returns the measurement of the second, the target of the
 * CNOT. The body allocates a two-qubit array, applies H to the first qubit and CNOT from the first
 * onto the second, prints the simulator state, measures, resets both qubits and releases the
 * array. Every gate property is loaded from the operation factory in __Init__, which must run
 * before the body. Run starts the operation on a factory with QVoid.Instance.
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

    [SourceLocation("C:\\snippet_f86a4bd6-c5fa-4f3a-b33f-647c621504bb.qs", OperationFunctor.Body, 3, -1)]
    public class P2Circuit1 :
        Operation<QVoid, Result>, ICallable, IApplyData
    {
        public P2Circuit1(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "P2Circuit1";
        string ICallable.FullName => "SNIPPET.P2Circuit1";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit)> CNOT__ { get; set; }
        protected ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result> M__ { get; set; }
        protected ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid> ResetAll__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {

            // Both qubits come from one allocation; q1 and q2 are elements 0 and 1, and only the
            // array is reset and released.
            var q0 = Allocate__.Apply(2L);
            var q1 = q0[0L];
            var q2 = q0[1L];
            // Set to false before rethrowing, so the finally block releases the array only when
            // the body completes normally.
            bool releaseQubits = true;
            try{
            // Trace from |00⟩: H on q1 gives (|00⟩ + |10⟩)/√2, then CNOT copies q1's value into
            // q2, giving (|00⟩ + |11⟩)/√2.
            H__.Apply(q1);
            CNOT__.Apply((q1, q2));
            // Prints the entangled state before measurement; placed after M, it would show only
            // the collapsed |00⟩ or |11⟩.
            Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
            // The target qubit reads Zero or One with probability 1/2 each, and q1 always agrees
            // with it in this state.
            Result result = M__.Apply(q2);

            // Resets the whole array to |0⟩ so release receives qubits in the state it expects.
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
            // The state dump is taken from the open generic DumpMachine type as a plain ICallable
            // and applied with QVoid.
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.M__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);

        public static System.Threading.Tasks.Task<Result> Run(IOperationFactory __m__)
        {
            return __m__.Run<P2Circuit1, QVoid, Result>(QVoid.Instance);
        }
    }
} // end of namespace SNIPPET
