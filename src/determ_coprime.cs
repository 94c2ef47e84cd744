/*
 * Tests whether a generator and N are coprime with IsCoprimeI, writes a message through Message
 * when they are not, and returns the test result. Both callables are resolved from the factory in
 * __Init__. The body calls IsCoprimeI once for the check and again, with the same inputs, for the
 * return value. The message is only a diagnostic: a false result is returned normally and nothing
 * is thrown.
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
    [SourceLocation("/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs", OperationFunctor.Body, 14, 21)]
    public class determ_coprime : Function<(Int64,Int64), Boolean>, ICallable
    {
        public determ_coprime(IOperationFactory m) : base(m)
        {
        }
        
        String ICallable.Name => "determ_coprime";
        String ICallable.FullName => "SNIPPET.determ_coprime";
        protected ICallable<(Int64,Int64), bool> Microsoft__Quantum__Math__IsCoprimeI { get; set; }
        protected ICallable<String, QVoid> Message__ { get; set; }
        
        public override Func<(Int64,Int64), Boolean> __Body__ => (__in__) =>
        {
            var (a,m) = __in__;
            // Worked example: a = 6 and m = 15 share the factor 3, so the message is written and
            // false is returned. With a = 7 and m = 15 they share no factor, so true comes back
            // and nothing is written.
            if(!Microsoft__Quantum__Math__IsCoprimeI.Apply((a,m)))
            {
                
                Message__.Apply("The generator is not coprime with N, pick another generator");
                
            }
            
            return Microsoft__Quantum__Math__IsCoprimeI.Apply((a,m));;
        }
        
        ;
        
        public override void __Init__()
        {
            this.Microsoft__Quantum__Math__IsCoprimeI = this.__Factory__.Get<ICallable<(Int64,Int64),bool>>(typeof(global::Microsoft.Quantum.Math.IsCoprimeI));
            this.Message__ = this.__Factory__.Get<ICallable<String,QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));        }
        
        public override IApplyData __DataIn__((Int64,Int64) data) => new In(data);
        public override IApplyData __DataOut__(Boolean data) => new QTuple<Boolean>(data);
        
        
        public static System.Threading.Tasks.Task<Boolean> Run(IOperationFactory __m__, Int64 generator, Int64 N)
        {
            // Here generator becomes a and N becomes m.
            return __m__.Run<determ_coprime, (Int64,Int64), Boolean>((generator, N));
        }
        
        public class In : QTuple<(Int64,Int64)>, IApplyData
        {
            public In((Int64,Int64) data) : base(data) { }
            /// <summary>
            /// The inputs hold no qubits, so none are reported.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
    }
    #line 26 "determ_coprime.qs"
}
#pragma warning restore 1591
