/*
 * Derives a precision value as twice the bit size of N plus one, using BitSizeI resolved in
 * __Init__, with no quantum operations involved.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Common;
    

    
    #line 1 "/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs"
    [SourceLocation("/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs", OperationFunctor.Body, 21, 25)]
    public class determ_precision : Function<Int64, Int64>, ICallable
    {
        public determ_precision(IOperationFactory m) : base(m)
        {
        }
        
        String ICallable.Name => "determ_precision";
        String ICallable.FullName => "SNIPPET.determ_precision";
        protected ICallable<long, long> Microsoft__Quantum__Math__BitSizeI { get; set; }
        
        public override Func<Int64, Int64> __Body__ => (__in__) =>
        {
            
            var a = __in__;
            // Worked example: N = 15 has bit size 4, giving 2 * 4 + 1 = 9. N = 21 has bit size 5,
            // giving 11.
            return 2L * Microsoft__Quantum__Math__BitSizeI.Apply(a) + 1L;
        }
        
        ;
        
        public override void __Init__()
        {
            this.Microsoft__Quantum__Math__BitSizeI = this.__Factory__.Get<ICallable<long,long>>(typeof(global::Microsoft.Quantum.Math.BitSizeI));        }
        
        /// <summary>
        /// The single integer is wrapped in a one-element QTuple for both input and output, so no
        /// dedicated In class is needed.
        /// </summary>
        public override IApplyData __DataIn__(Int64 data) => new QTuple<Int64>(data);
        public override IApplyData __DataOut__(Int64 data) => new QTuple<Int64>(data);
        
        
        public static System.Threading.Tasks.Task<Int64> Run(IOperationFactory __m__, Int64 N)
        {
            return __m__.Run<determ_precision, Int64, Int64>(N);
        }
    }
    #line 30 "determ_coprime.qs"
}
#pragma warning restore 1591
