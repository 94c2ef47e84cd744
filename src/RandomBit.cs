/*
 * Produces one random value, 0 or 1, per call by delegating to the Random library's integer draw.
 * Alice and Bob call it for each basis and data choice.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;

    [SourceLocation("C:\\snippet_6865c155-feac-4c6f-b83b-a508eab7e70c.qs", OperationFunctor.Body, 2, -1)]
    public class RandomBit : Operation<QVoid, long>, ICallable, IApplyData
    {
        public RandomBit(IOperationFactory m) : base(m)
        {
        }


        string Microsoft.Quantum.Simulation.Core.ICallable.Name

        {
            get { return "RandomBit"; }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName

        {
            get { return "SNIPPET.RandomBit"; }
        }

        protected ICallable<(long,long), long> Microsoft__Quantum__Random__DrawRandomInt { get; set; }

        public override Func<QVoid, long> __Body__ { get => (__in__ => {
            // DrawRandomInt takes inclusive bounds, so (0, 1) yields either 0 or 1; the QVoid
            // input is ignored.
            return Microsoft__Quantum__Random__DrawRandomInt.Apply((0L, 1L));
        }
        ); }

        public override void __Init__()
        {
            // This callable is resolved once in __Init__, so __Body__ relies on initialisation
            // having run before the first Apply.
            this.Microsoft__Quantum__Random__DrawRandomInt = this.__Factory__.Get<ICallable<(long,long), long>>(typeof(global::Microsoft.Quantum.Random.DrawRandomInt));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(long data) => new QTuple<long>(data);

    public static System.Threading.Tasks.Task<long> Run(IOperationFactory __m__)
        {
            return __m__.Run<RandomBit, QVoid, long>(QVoid.Instance);
        }
    }
}
