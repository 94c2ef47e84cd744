/*
 * Rotates a qubit about the Z axis by the fixed angle 4π/3, about 4.18879 radians, and supplies
 * all four functor variants so the gate can be inverted and controlled like an intrinsic gate.
 * Every variant delegates to Rz with that same angle and forwards to the matching adjoint or
 * controlled form of Rz instead of negating the angle itself. PI is fetched through the factory in
 * __Init__, so __Init__ must run before any body is applied.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;


    [SourceLocation("C:\\snippet_70cea20d-025e-45a9-bb8e-a3590e139a9a.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("C:\\snippet_70cea20d-025e-45a9-bb8e-a3590e139a9a.qs", OperationFunctor.Adjoint, 2, -1)]
    [SourceLocation("C:\\snippet_70cea20d-025e-45a9-bb8e-a3590e139a9a.qs", OperationFunctor.Controlled, 2, -1)]
    [SourceLocation("C:\\snippet_70cea20d-025e-45a9-bb8e-a3590e139a9a.qs", OperationFunctor.ControlledAdjoint, 2, -1)]
    public class MysteryGate : Unitary<Qubit>, ICallable
    {
        public MysteryGate(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "MysteryGate";
        String ICallable.FullName => "SNIPPET.MysteryGate";

        protected IUnitary<(Double,Qubit)> RzOp { get; set; }
        protected ICallable<QVoid,Double> Microsoft__Quantum__Math__PI { get; set; }
        
        public override Func<Qubit, QVoid> __Body__ => (__in__) =>
        {
            var qubit = __in__;
            // The angle is recomputed from PI on every call, and all four bodies repeat the
            // identical expression, so changing the angle means changing all four.
            RzOp.Apply((4D * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance) / 3D, qubit));
            return QVoid.Instance;
        };

        public override Func<Qubit, QVoid> __AdjointBody__ => (__in__) =>
        {
            var qubit = __in__;
            // The adjoint keeps the positive angle and relies on Rz.Adjoint to reverse the
            // rotation.
            RzOp.Adjoint.Apply((4D * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance) / 3D, qubit));
            return QVoid.Instance;
        };

        public override Func<(IQArray<Qubit>,Qubit), QVoid> __ControlledBody__ => (__in__) =>
        {
            var (controls, qubit) = __in__;
            // The controls array is forwarded unchanged to the controlled form of Rz; an empty
            // array behaves like the uncontrolled rotation.
            RzOp.Controlled.Apply((controls, (4D * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance) / 3D, qubit)));
            return QVoid.Instance;
        };

        public override Func<(IQArray<Qubit>,Qubit), QVoid> __ControlledAdjointBody__ => (__in__) =>
        {
            var (controls, qubit) = __in__;
            // Adjoint is taken before Controlled, which yields the controlled-adjoint form that
            // this body implements.
            RzOp.Adjoint.Controlled.Apply((controls, (4D * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance) / 3D, qubit)));
            return QVoid.Instance;
        };

        
        public override void __Init__()
        {
            RzOp = __Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Rz));
            Microsoft__Quantum__Math__PI = __Factory__.Get<ICallable<QVoid,Double>>(typeof(Microsoft.Quantum.Math.PI));
        }


        public override IApplyData __DataIn__(Qubit data) => data;
        public override IApplyData __DataOut__(QVoid data) => data;

        public static System.Threading.Tasks.Task<QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, Qubit qubit)
        {
            return __m__.Run<MysteryGate, Qubit, QVoid>(qubit);
        }
    }
}
