using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Quantum.Core;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    /// <summary>
    /// The Bernstein-Vazirani oracle for the secret string given by the flags: puts the answer
    /// qubit y in the minus state, then flips it with x[i] for every i whose flag is true, so
    /// each flipped query qubit takes up a phase of -1 on |1&gt;.
    /// </summary>
    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class Uf : Operation<(IQArray<Qubit>,Qubit,IQArray<bool>), QVoid>, ICallable
    {
        public Uf(IOperationFactory m) : base(m)
        {
        }

        public override IApplyData __DataIn__((IQArray<Qubit>,Qubit,IQArray<bool>) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        string ICallable.Name => "Uf";
        string ICallable.FullName => "SNIPPET.Uf";
        protected ICallable<Qubit, QVoid> PrepareAnswerQubit__ { get; set; }
        protected IUnitary<(Qubit,Qubit)> CNOT__ { get; set; }

        public override Func<(IQArray<Qubit>,Qubit,IQArray<bool>), QVoid> __Body__ => (__in__) =>
        {
            var (x, y, oracle) = __in__;
            PrepareAnswerQubit__.Apply(y);
            foreach (var i in new QRange(0L, x.Length - 1L))
            {
                if (oracle[i])
                {
                    CNOT__.Apply((x[i], y));
                }
            }
            return QVoid.Instance;
        }
        ;

        public override void __Init__()
        {
            PrepareAnswerQubit__ = this.__Factory__.Get<ICallable<Qubit, QVoid>>(typeof(PrepareAnswerQubit));
            CNOT__ = this.__Factory__.Get<IUnitary<(Qubit,Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.CNOT));
        }

        public class In : QTuple<(IQArray<Qubit>,Qubit,IQArray<bool>)>, IApplyData
        {
            public In((IQArray<Qubit>,Qubit,IQArray<bool>) data) : base(data)
            {
            }

            IEnumerable<Qubit> IApplyData.Qubits => Qubit.Concat(((IApplyData)Data.Item1)?.Qubits, ((IApplyData)Data.Item2)?.Qubits);
        }

        public static Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> x, Qubit y, IQArray<bool> oracle)
        {
            return __m__.Run<Uf, (IQArray<Qubit>,Qubit,IQArray<bool>), QVoid>((x, y, oracle));
        }
    }
}
