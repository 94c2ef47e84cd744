/*
 * Measures one qubit after turning it into the minus state, so the returned Result is Zero or One
 * with probability 1/2 each. The body requests a qubit from the allocator, applies X and then H,
 * measures, resets the qubit and gives it back. The gate properties stay null until __Init__ loads
 * them from the operation factory, so __Init__ has to run first. Run executes the operation on a
 * factory with QVoid.Instance as input.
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

    [SourceLocation("C:\\snippet_4a487626-b787-4375-8ada-145ed80788ca.qs", OperationFunctor.Body, 2, -1)]
    public class P1Circuit2 :
        Operation<QVoid, Result>, ICallable, IApplyData
    {
        public P1Circuit2(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "P1Circuit2";
        string ICallable.FullName => "SNIPPET.P1Circuit2";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> X__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result> M__ { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, QVoid> Reset__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {

            var q = Allocate__.Apply();
            // Set to false in the catch block before the exception is rethrown, so the qubit is
            // released only when the body returns normally.
            bool releaseQubit = true;
            try{
            // Trace: X turns |0⟩ into |1⟩, then H gives (|0⟩ − |1⟩)/√2, whose two amplitudes have
            // equal magnitude, hence the even odds at the measurement.
            X__.Apply(q);
            H__.Apply(q);
            Result result = M__.Apply(q);

            // Puts the qubit back to |0⟩, the state release expects, whatever the measurement
            // gave.
            Reset__.Apply(q);
            return result;
            }catch{ releaseQubit = false; throw;}
            finally
            {
                if(releaseQubit){Release__.Apply(q);}
            }
        };

        public override void __Init__()
        {
            // Each intrinsic is fetched by its concrete type and kept under the interface the body
            // calls through.
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.X__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.H__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.M__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.Reset__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Reset));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);

        public static System.Threading.Tasks.Task<Result> Run(IOperationFactory __m__)
        {
            // The task completes with the measured Result.
            return __m__.Run<P1Circuit2, QVoid, Result>(QVoid.Instance);
        }
    }
} // end of namespace SNIPPET
