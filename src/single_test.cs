/*
 * Runs Factorization on the fixed number 15 and returns the factor it finds together with the
 * matching cofactor. The Factorization callable is bound in __Init__ and applied once in __Body__,
 * and no qubits enter or leave this operation.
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
    
    [SourceLocation("/snippet_9374e6c0-4f14-4a9e-991c-261e69da4b85.qs", OperationFunctor.Body, 2, -1)]
    public class single_test : Operation<QVoid, (long,long)>, ICallable
    {
        public single_test (IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name
        {
            get
            {
                return "single_test";
            }
        }
        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.single_test";
            }
        }
        protected ICallable<long, long> Factorization__
        {
            get;
            set;
        }
        
        public override Func<QVoid, (long,long)> __Body__ => (__in) =>
        {
            var a = 15L;
            var m = Factorization__.Apply(a);
            // a / m is integer division, so the pair multiplies back to 15 only when m divides 15:
            // m = 3 gives (3, 5). A result of m = 0 makes the division throw a
            // DivideByZeroException.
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
            /// The result pair holds only integers, so there are no qubits to report.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        
        /// <summary>
        ///  Runs `single_test` 
        /// </summary>
        public static System.Threading.Tasks.Task<(long,long)> Run(IOperationFactory __m__)
        {
            return __m__.Run<single_test, QVoid, (long,long)>(QVoid.Instance);
        }
    }
}
