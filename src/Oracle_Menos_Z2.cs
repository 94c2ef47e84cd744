/*
 * Applies Z and then R(PauliI, 2π) to the first qubit of the array, which gives -Z on that qubit.
 * Z flips the sign of |1⟩, and the R step multiplies the whole state by -1. For example, |+⟩
 * becomes -|−⟩, which is |−⟩ up to an unobservable global sign. R, Z and PI come from the factory
 * in Init and are held in properties that Body reads; Run starts the operation on a factory.
 */
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using System;

namespace SNIPPET
{
    [SourceLocation("/snippet_6f846077-f6d9-4a83-9b17-07a2b51b7a18.qs", OperationFunctor.Body, 15, -1)]
    public class Oracle_Menos_Z2 : Operation<IQArray<Qubit>, QVoid>, ICallable, IApplyData
    {
        /// <summary>
        /// Only qubits[0] is touched. An empty array fails on the index, and any extra qubits are
        /// left alone.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid> Body => (__in) =>
        {
            var qubits = __in;
            // Z acts first, flipping the sign of |1⟩; since Z and the identity rotation are both
            // diagonal, swapping the two steps would give the same result.
            MicrosoftQuantumIntrinsicZ.Apply(qubits[0]);
            // An angle of 2·π gives the factor e^{-iπ} = -1, so the measurement statistics of
            // qubits[0] stay those of Z alone.
            MicrosoftQuantumIntrinsicR.Apply((Pauli.PauliI, 2.0D * MicrosoftQuantumMathPI.Apply(QVoid.Instance), qubits[0]));
            return QVoid.Instance;
        }

        ;
        public override void Init()
        {
            // These lookups fill the properties Body uses, which are null until Init runs.
            this.MicrosoftQuantumIntrinsicR = this.Factory.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Pauli, double, Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.R));
            this.MicrosoftQuantumIntrinsicZ = this.Factory.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.Z));
            this.MicrosoftQuantumMathPI = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QVoid, double>>(typeof(Microsoft.Quantum.Math.PI));
        }
        public override IApplyData __dataIn(IQArray<Qubit> data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public Oracle_Menos_Z2(IOperationFactory m) : base(m)
        {
        }
        #region Properties
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "Oracle_Menos_Z2";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Oracle_Menos_Z2";
        protected Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Pauli, double, Microsoft.Quantum.Simulation.Core.Qubit)> MicrosoftQuantumIntrinsicR
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicZ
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
        /// <summary>
        /// Static entry point that runs the operation on the given factory with the array;
        /// qubits[0] must exist.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> x)
        {
            return __m__.Run<Oracle_Menos_Z2, IQArray<Qubit>, QVoid>(x);
        }
        #endregion
    }
}
