/*
 * Applies Z to a single qubit, a phase oracle that flips the sign of |1⟩ and leaves |0⟩ unchanged.
 * Used in the Deutsch routine, it turns |+⟩ into |−⟩, which the closing H maps to |1⟩, so the
 * measurement reads One and the balanced message appears.
 */
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using System;

namespace SNIPPET
{
    [SourceLocation("/snippet_5f16a6cd-1018-449c-a36e-6ccc3da16245.qs", OperationFunctor.Body, 2, -1)]
    public class Oracle_Z : Operation<Qubit, QVoid>, ICallable, IApplyData
    {
        public override Func<Qubit, QVoid> Body => (__in) =>
        {
            var x = __in;
            MicrosoftQuantumIntrinsicZ.Apply(x);
            return QVoid.Instance;
        }

        ;
        public override void Init()
        {
            // Z is resolved here, and Body needs Init to have run first.
            this.MicrosoftQuantumIntrinsicZ = this.Factory.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.Z));
        }
        /// <summary>
        /// Unlike the array-based oracles, this operation takes the single qubit itself as its
        /// input data.
        /// </summary>
        public override IApplyData __dataIn(Qubit data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public Oracle_Z(IOperationFactory m) : base(m)
        {
        }
        #region Properties
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "Oracle_Z";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Oracle_Z";
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicZ
        {
            get;
            set;
        }
        #endregion
        #region Methods
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Qubit x)
        {
            return __m__.Run<Oracle_Z, Qubit, QVoid>(x);
        }
        #endregion
    }
}
