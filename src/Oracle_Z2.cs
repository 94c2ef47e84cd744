/*
 * Applies Z to the first qubit of a register as a phase oracle. It takes the IQArray that
 * DeutschAlgorithm passes and leaves every other index untouched. Init must resolve Z before Body
 * runs.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    [SourceLocation("/snippet_6f846077-f6d9-4a83-9b17-07a2b51b7a18.qs", OperationFunctor.Body, 7, 11)]
    public class Oracle_Z2 : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>, ICallable, IApplyData
    {
        public Oracle_Z2(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Oracle_Z2"; 
        string ICallable.FullName => "SNIPPET.Oracle_Z2";

        #pragma warning disable 169, 219
        /// <summary>
        /// Handle for the Z gate, set in Init.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicZ { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var qubits = __in__;
            // Needs at least one element. Traced inside DeutschAlgorithm, qubit 0 arrives as |+>
            // and Z makes it |->. The final H then turns that into One, and the balanced message
            // is printed.
            this.MicrosoftQuantumIntrinsicZ.Apply((qubits[0L]));
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicZ = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.Z));
        }
        #endregion

        /// <summary>
        /// The register is passed on unwrapped as apply data.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> x)
        {
            // Runs this operation through the factory on the given register.
            return __m__.Run<Oracle_Z2, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>(x);
        } 
    }
}
