/*
 * Computes a modular power with ExpModI, returning a raised to the power m and reduced modulo r,
 * and performs no quantum operations. ExpModI is resolved from the factory in __Init__, and
 * __Body__ forwards its three integers unchanged. Run's parameters map by position, so its r is
 * the exponent and its N is the modulus.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Common;
    

    
    #line 1 "/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs"
    [SourceLocation("/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs", OperationFunctor.Body, 25, -1)]
    public class calculate_remainder : Function<(Int64,Int64,Int64), Int64>, ICallable
    {
        public calculate_remainder(IOperationFactory m) : base(m)
        {
        }
        
        String ICallable.Name => "calculate_remainder";
        String ICallable.FullName => "SNIPPET.calculate_remainder";
        protected ICallable<(long,long,long),long> Microsoft__Quantum__Math__ExpModI { get; set; }
        
        public override Func<(Int64,Int64,Int64), Int64> __Body__ => (__in__) =>
        {
            var (a,m,r) = __in__;
            // Worked example: a = 7, m = 2 and r = 15 give 49 modulo 15, which is 4.
            return Microsoft__Quantum__Math__ExpModI.Apply((a,m,r));;
        }
        
        ;
        
        public override void __Init__()
        {
            this.Microsoft__Quantum__Math__ExpModI = this.__Factory__.Get<ICallable<(Int64,Int64,Int64),long>>(typeof(global::Microsoft.Quantum.Math.ExpModI));        }
        
        public override IApplyData __DataIn__((Int64,Int64,Int64) data) => new In(data);
        public override IApplyData __DataOut__(Int64 data) => new QTuple<Int64>(data);
        
        
        public static System.Threading.Tasks.Task<Int64> Run(IOperationFactory __m__, Int64 a, Int64 r, Int64 N)
        {
            // The call passes a, r and N in that order, so they land in the body as base, exponent
            // and modulus.
            return __m__.Run<calculate_remainder, (Int64,Int64,Int64), Int64>((a, r, N));
        }
        
        public class In : QTuple<(Int64,Int64,Int64)>, IApplyData
        {
            public In((Int64,Int64,Int64) data) : base(data) { }
            /// <summary>
            /// The inputs are integers only, so no qubits are reported.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
    }
    #line 49 "determ_coprime.qs"
}
#pragma warning restore 1591
