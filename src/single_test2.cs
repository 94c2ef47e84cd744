/*
 * Runs Factorization on the fixed number 25 and returns the factor it finds paired with 25 divided
 * by that factor. Factorization is resolved from the factory in __Init__ and called once per run,
 * and neither the input nor the output holds qubits.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Characterization;
    using Microsoft.Quantum.Convert;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logical;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Measurement;
    using Microsoft.Quantum.Oracles;
    using Microsoft.Quantum.Preparation;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;
    
    [SourceLocation("/snippet_83f94c69-a74e-4e76-8012-b025e40a9d70.qs", OperationFunctor.Body, 2, -1)]
    public class single_test2 : Operation<QVoid, (long,long)>, ICallable
    {
        public single_test2 (IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name
        {
            get
            {
                return "single_test2";
            }
        }
        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.single_test2";
            }
        }
        protected ICallable<long, long> Factorization__
        {
            get;
            set;
        }
        
        public override Func<QVoid, (long,long)> __Body__ => (__in) =>
        {
            var a = 25L;
            var m = Factorization__.Apply(a);
            // The second element uses integer division, so it is a true cofactor only when m
            // divides 25: m = 5 gives (5, 5). A returned m of 0 throws a DivideByZeroException.
            return (m, (a / m));
        }
        ;
        public override void __Init__()
        {
            Factorization__ = this.__Factory__.Get<ICallable<long, long>>(typeof(Factorization));
        }
        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__((long,long) data) => new Out(data);
        
        public class Out : QTuple<(long,long)>, IApplyData
        {
            public Out ((long,long) data) : base (data)
            {
            }
            
            /// <summary>
            /// Both elements of the result are integers, so no qubits are reported.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        
        /// <summary>
        ///  Runs `single_test2` 
        /// </summary>
        public static System.Threading.Tasks.Task<(long,long)> Run(IOperationFactory __m__)
        {
            return __m__.Run<single_test2, QVoid, (long,long)>(QVoid.Instance);
        }
    }
}
