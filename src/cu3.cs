/*
 * Applies the controlled form of the circuit gate u3: three controlled rotations on the target
 * give Rz(φ)·Ry(θ)·Rz(λ), and an R1 on the control supplies the phase e^{i(φ+λ)/2}. __Body__ reads
 * the rotations that __Init__ fetches from the factory, so __Init__ must run before the body.
 */
using System;
using System.Collections.Generic;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    /// <summary>
    /// The circuit-language gate u3(θ, φ, λ) = e^{i(φ+λ)/2}·Rz(φ)·Ry(θ)·Rz(λ) on the target,
    /// controlled on the control qubit. Once controlled, the phase is no longer global, so R1
    /// puts it on the control.
    /// </summary>
    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 35, 41)]
    public class cu3 : Operation<(Double,Double,Double,Qubit,Qubit), QVoid>, ICallable, IApplyData
    {
        public cu3(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "cu3";
        String ICallable.FullName => "SNIPPET.cu3";
        protected IUnitary<(Double,Qubit)> Rz__ { get; set; }
        protected IUnitary<(Double,Qubit)> Ry__ { get; set; }
        protected IUnitary<(Double,Qubit)> R1__ { get; set; }

        public override Func<(Double,Double,Double,Qubit,Qubit), QVoid> __Body__ => (__in__) =>
        {
            var (theta, phi, lambda, control, target) = __in__;
            var controls = new QArray<Qubit>(control);
            // The rotations are applied in the order they act, which is right to left in the
            // product: Rz(λ) first, then Ry(θ), then Rz(φ). Reordering them would give a different
            // unitary, since Ry does not commute with Rz.
            Rz__.Controlled.Apply((controls, (lambda, target))); Ry__.Controlled.Apply((controls, (theta, target))); Rz__.Controlled.Apply((controls, (phi, target)));
            // R1(t) is diag(1, e^{it}), so this adds e^{i(φ+λ)/2} only on the control's |1⟩
            // branch. Being diagonal on the control, it commutes with the rotations above.
            // Example: θ = 0 and φ = λ = π/2 give a controlled Rz(π) = diag(−i, i) on the target
            // and a factor i on the control, together diag(1, −1), which is a controlled Z.
            R1__.Apply(((phi + lambda) / 2.0, control));
            return QVoid.Instance;
        };

        public override void __Init__()
        {
            this.Rz__ = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Rz));
            this.Ry__ = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Ry));
            this.R1__ = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.R1));
        }

        public override IApplyData __DataIn__((Double,Double,Double,Qubit,Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Double theta, Double phi, Double lambda, Qubit control, Qubit target)
        {
            return __m__.Run<cu3, (Double,Double,Double,Qubit,Qubit), QVoid>((theta, phi, lambda, control, target));
        }

        public class In : QTuple<(Double,Double,Double,Qubit,Qubit)>, IApplyData
        {
            public In((Double,Double,Double,Qubit,Qubit) data) : base(data) {}
            IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    yield return Data.Item4;
                    yield return Data.Item5;
                }
            }
        }
    }
}
