/*
 * Applies the single-qubit gate u2(φ, λ) as Rz(λ), then Ry(π/2), then Rz(φ), leaving out the
 * global phase e^{i(φ+λ)/2}, which no measurement can detect on an uncontrolled gate. π comes from
 * the library's PI function, which __Init__ fetches along with the two rotations that the body
 * reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    /// <summary>
    /// The circuit-language gate u2(φ, λ) = u3(π/2, φ, λ), with u3(θ, φ, λ) = Rz(φ)·Ry(θ)·Rz(λ)
    /// up to the global phase e^{i(φ+λ)/2}: Rz(λ) acts first.
    /// </summary>
    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 30, 34)]
    public class u2 : Operation<(Double,Double,Qubit), QVoid>, ICallable, IApplyData
    {
        public u2(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "u2";
        String ICallable.FullName => "SNIPPET.u2";
        protected IUnitary<(Double,Qubit)> Rz__ { get; set; }
        protected IUnitary<(Double,Qubit)> Ry__ { get; set; }
        protected ICallable<QVoid, Double> Microsoft__Quantum__Math__PI { get; set; }

        public override Func<(Double,Double,Qubit), QVoid> __Body__ => (__in__) =>
        {
            var (phi, lambda, q) = __in__;
            // Example: u2(0, π) applies Ry(π/2)·Rz(π) = −i·H, which is the Hadamard up to the
            // dropped phase. The π/2 angle is recomputed from PI on each call.
            Rz__.Apply((lambda, q)); Ry__.Apply((Microsoft__Quantum__Math__PI.Apply(QVoid.Instance) / 2.0, q)); Rz__.Apply((phi, q));
            return QVoid.Instance;
        };

        public override void __Init__()
        {
            this.Rz__ = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Rz));
            this.Ry__ = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Ry));
            this.Microsoft__Quantum__Math__PI = this.__Factory__.Get<ICallable<QVoid, Double>>(typeof(Microsoft.Quantum.Math.PI));
        }

        public override IApplyData __DataIn__((Double,Double,Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Double phi, Double lambda, Qubit q)
        {
            return __m__.Run<u2, (Double,Double,Qubit), QVoid>((phi, lambda, q));
        }

        public class In : QTuple<(Double,Double,Qubit)>, IApplyData
        {
            public In((Double,Double,Qubit) data) : base(data) {}
            IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    // Only q carries a qubit; the two angles add none to this call's data.
                    yield return Data.Item3;
                }
            }
        }
    }
}
