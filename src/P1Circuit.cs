/*
 * Prepares one qubit in the minus state and returns its measurement, which is Zero or One with
 * equal odds. The body allocates a qubit, applies X then H, measures it, resets it and releases
 * it. __Init__ fills the gate properties from the operation factory and must run before the body,
 * which would otherwise call null properties. Run asks a factory to execute the whole operation
 * with the empty QVoid input.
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

    [SourceLocation("C:\\snippet_1683e883-6473-414f-875f-f6c8216111e2.qs", OperationFunctor.Body, 2, -1)]
    public class P1Circuit :
        Operation<QVoid, Result>, ICallable, IApplyData
    {
        public P1Circuit(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "P1Circuit";
        string ICallable.FullName => "SNIPPET.P1Circuit";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> X__ { get; set; }
        protected IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result> M__ { get; set; }
        protected ICallable<Microsoft.Quantum.Simulation.Core.Qubit, QVoid> Reset__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {

            var q = Allocate__.Apply();
            // Cleared only when an exception escapes the try, so the finally block releases the
            // qubit after a normal return but skips release once the body has failed.
            bool releaseQubit = true;
            try{
            // X maps |0⟩ to |1⟩ and H then gives (|0⟩ − |1⟩)/√2, so M returns Zero or One with
            // probability 1/2 each.
            X__.Apply(q);
            H__.Apply(q);
            Result result = M__.Apply(q);

            // Release expects the qubit in |0⟩, and the measurement may have left it in |1⟩.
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
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.X__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.H__ = this.__Factory__.Get<IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.M__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.Reset__ = this.__Factory__.Get<ICallable<Microsoft.Quantum.Simulation.Core.Qubit, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Reset));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        /// <summary>
        /// Wraps the single Result in a one-element QTuple so it can be passed on as IApplyData;
        /// the QVoid input already is IApplyData and __DataIn__ returns it unchanged.
        /// </summary>
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);

        public static System.Threading.Tasks.Task<Result> Run(IOperationFactory __m__)
        {
            return __m__.Run<P1Circuit, QVoid, Result>(QVoid.Instance);
        }
    }
} // end of namespace SNIPPET
