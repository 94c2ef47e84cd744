/*
 * Applies a Hadamard gate to every qubit of an array and provides an adjoint that undoes it by
 * applying H's adjoint to the same qubits in reverse index order. Both bodies index the array
 * through the inclusive range 0..Length-1, so an empty array gives the range 0..-1 and no gates
 * are applied. The H gate and the range-reversing callable are bound in __Init__, which has to run
 * before either body.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Core;
using Microsoft.Quantum.Simulation.Core;


namespace SNIPPET
{
    [SourceLocation("C:\\snippet_5d4806f8-ce89-4cfc-857c-8186af5b7940.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("C:\\snippet_5d4806f8-ce89-4cfc-857c-8186af5b7940.qs", OperationFunctor.Adjoint, 2, -1)]
    public class WalshHadamardTransform : Adjointable<IQArray<Qubit>>, ICallable
    {
        public WalshHadamardTransform(IOperationFactory m) : base(m)
        {
        }

        public override IApplyData __DataIn__(IQArray<Qubit> data) => data;
        public override IApplyData __DataOut__(QVoid data) => data;

        string ICallable.Name => "WalshHadamardTransform";
        string ICallable.FullName => "SNIPPET.WalshHadamardTransform";
        protected ICallable Length__ { get; set; }
        protected IUnitary<Qubit> H__ { get; set; }
        protected ICallable<QRange,QRange> RangeReverse__ { get; set; }

        public override Func<IQArray<Qubit>, QVoid> __Body__ => (__in__) =>
        
        {
            var query = __in__;
            {
                // For three qubits the range is 0, 1, 2, so H acts on query[0], query[1] and
                // query[2] in that order.
                foreach (var qubit in new QRange(0L, query.Length - 1L))
                {
                    H__.Apply(query[qubit]);
                }
            }
            return QVoid.Instance;
        }
        ;

        public override Func<IQArray<Qubit>, QVoid> __AdjointBody__ => (__in__) =>
        {
            var query = __in__;
            {
                // Reversing gives 2, 1, 0 for three qubits; because each gate touches a different
                // qubit, the order leaves the result unchanged, and H's adjoint equals H.
                foreach (var qubit in RangeReverse__.Apply(new QRange(0L, query.Length - 1L)))
                {
                    H__.Adjoint.Apply(query[qubit]);
                }
            }
            return QVoid.Instance;
        }
        ;

        public override void __Init__()
        {
            Length__ = this.__Factory__.Get<ICallable>(typeof(Length<>));
            H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            // RangeReverse is needed only by the adjoint body.
            RangeReverse__ = this.__Factory__.Get<ICallable<QRange, QRange>>(typeof(RangeReverse));
        }

        public static Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> query)
        {
            return __m__.Run<WalshHadamardTransform, IQArray<Qubit>, QVoid>(query);
        }
    }
}
