/*
 * Measures one qubit in the computational basis and returns the outcome as an integer bit, 1 for
 * Result.One and 0 otherwise, so outcomes can be collected into an Int64 array and handled
 * arithmetically.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;


    internal class MeasureBit : Operation<Qubit, Int64>, ICallable
    {
        public MeasureBit(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "MeasureBit";
        String ICallable.FullName => "SNIPPET.MeasureBit";

        protected ICallable<Qubit,Result> MeasureOp { get; set; }
        
        public override Func<Qubit, Int64> __Body__ => (__in__) =>
        {
            var qubit = __in__;
            return MeasureOp.Apply(qubit) == Result.One ? 1L : 0L;
        };


        
        public override void __Init__()
        {
            MeasureOp = __Factory__.Get<ICallable<Qubit,Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
        }


        public override IApplyData __DataIn__(Qubit data) => data;
        /// <summary>
        /// The Int64 result is wrapped in a one-element QTuple so it can be returned as IApplyData.
        /// </summary>
        public override IApplyData __DataOut__(Int64 data) => new QTuple<Int64>(data);

        public static System.Threading.Tasks.Task<Int64> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, Qubit x)
        {
            return __m__.Run<MeasureBit, Qubit, Int64>(x);
        }
    }
}
