/*
 * Applies R about PauliI with angle 2π to the first qubit of the array. By R's definition
 * exp(-iθ/2·I), this multiplies the state by e^{-iπ} = -1, a global phase that no measurement can
 * detect. Init looks up R and PI from the factory into the properties that Body reads, and Run
 * starts the operation on a factory.
 */
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using System;

namespace SNIPPET
{
    [SourceLocation("/snippet_6f846077-f6d9-4a83-9b17-07a2b51b7a18.qs", OperationFunctor.Body, 11, 15)]
    public class Oracle_Menos_I2 : Operation<IQArray<Qubit>, QVoid>, ICallable, IApplyData
    {
        /// <summary>
        /// Only qubits[0] is used. Any further qubits are ignored, and an empty array fails on the
        /// index.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid> Body => (__in) =>
        {
            var qubits = __in;
            // The angle is built from PI at call time: θ = 2·π gives e^{-iθ/2} = e^{-iπ} = -1 on
            // qubits[0], so a |+⟩ state stays |+⟩ up to that sign.
            MicrosoftQuantumIntrinsicR.Apply((Pauli.PauliI, 2.0D * MicrosoftQuantumMathPI.Apply(QVoid.Instance), qubits[0]));
            return QVoid.Instance;
        }

        ;
        public override void Init()
        {
            // Body depends on these properties, which stay null until Init fills them.
            this.MicrosoftQuantumIntrinsicR = this.Factory.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Pauli, double, Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.R));
            this.MicrosoftQuantumMathPI = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QVoid, double>>(typeof(Microsoft.Quantum.Math.PI));
        }
        /// <summary>
        /// The qubit array itself serves as the input data, without wrapping.
        /// </summary>
        public override IApplyData __dataIn(IQArray<Qubit> data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public Oracle_Menos_I2(IOperationFactory m) : base(m)
        {
        }
        #region Properties
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "Oracle_Menos_I2";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Oracle_Menos_I2";
        protected Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Pauli, double, Microsoft.Quantum.Simulation.Core.Qubit)> MicrosoftQuantumIntrinsicR
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QVoid, double> MicrosoftQuantumMathPI
        {
            get;
            set;
        }
        #endregion
        #region Methods
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> x)
        {
            return __m__.Run<Oracle_Menos_I2, IQArray<Qubit>, QVoid>(x);
        }
        #endregion
    }
}
