using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    /// <summary>
    /// <para>
    /// One of the four oracles, for when f(0) = f(1) = 0.
    /// </para>
    /// </summary>
    [SourceLocation("/snippet_6f846077-f6d9-4a83-9b17-07a2b51b7a18.qs", OperationFunctor.Body, 3, 7)]
    public class Oracle_I2 : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>, ICallable, IApplyData
    {
        public Oracle_I2(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Oracle_I2"; 
        string ICallable.FullName => "SNIPPET.Oracle_I2";

        #pragma warning disable 169, 219
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicI { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var qubits = __in__;
            // Only qubits[0] is touched, and the array must hold at least one qubit for this index
            // to exist. Inside DeutschAlgorithm that qubit reaches the final H still in |+>, so it
            // measures Zero and the constant message is printed.
            this.MicrosoftQuantumIntrinsicI.Apply((qubits[0L]));
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicI = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.I));
        }
        #endregion

        /// <summary>
        /// The qubit array is passed on unwrapped as apply data.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> x)
        {
            // Runs this operation through the factory on the given register.
            return __m__.Run<Oracle_I2, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>(x);
        } 
    }
}
