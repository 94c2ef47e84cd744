/*
 * Prepares one caller-supplied qubit by applying H and then Z to it, so a qubit starting in |0>
 * ends in |->, the state (|0> - |1>)/√2. The operation neither allocates nor releases the qubit,
 * and Run passes that single qubit to the factory.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Quantum.Core;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    [SourceLocation("C:\\snippet_96013b26-37d1-4cab-9f1f-70a83b9766b8.qs", OperationFunctor.Body, 2, -1)]
    public class PrepareAnswerQubit : Operation<Qubit, QVoid>, ICallable
    {
        public PrepareAnswerQubit(IOperationFactory m) : base(m)
        {
        }

        public override IApplyData __DataIn__(Qubit data) => data;
        public override IApplyData __DataOut__(QVoid data) => data;

        string ICallable.Name => "PrepareAnswerQubit";
        string ICallable.FullName => "SNIPPET.PrepareAnswerQubit";
        protected IUnitary<Qubit> H__ { get; set; }
        protected IUnitary<Qubit> Z__ { get; set; }

        public override Func<Qubit, QVoid> __Body__ => (__in__) =>
        
        {
            var answer = __in__;
            
            // Encoding an answer.
            
            H__.Apply(answer);
            // The order matters here: Z after H on |0> gives |->, while Z first would act on |0>
            // unchanged and H would then leave |+>.
            Z__.Apply(answer);
            return QVoid.Instance;
        }
        ;
        public override void __Init__()
        {
            H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            Z__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.Z));
        }

        public static Task<QVoid> Run(IOperationFactory __m__, Qubit answer)
        {
            return __m__.Run<PrepareAnswerQubit, Qubit, QVoid>(answer);
        }
    }
}
