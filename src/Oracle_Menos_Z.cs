/*
 * Applies -Z to one qubit: a Z gate followed by a 2π rotation about PauliI, which adds a factor of
 * -1. Both steps act on the same qubit. The angle comes from the PI function at call time, so Init
 * must resolve R, Z and PI first.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    [SourceLocation("/snippet_b09c6c42-8640-4b0a-82bc-416b921eee51.qs", OperationFunctor.Body, 3, -1)]
    public class Oracle_Menos_Z : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>, ICallable, IApplyData
    {
        public Oracle_Menos_Z(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Oracle_Menos_Z"; 
        string ICallable.FullName => "SNIPPET.Oracle_Menos_Z";

        #pragma warning disable 169, 219
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Pauli, double, global::Microsoft.Quantum.Simulation.Core.Qubit)> MicrosoftQuantumIntrinsicR { get; set; }
        /// <summary>
        /// Z flips the sign of the One component, so |+&gt; becomes |-&gt;.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicZ { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, double> MicrosoftQuantumMathPI { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var x = __in__;
            this.MicrosoftQuantumIntrinsicZ.Apply(x);
            // The PauliI rotation by 2π multiplies the whole state by -1, so |0> maps to -|0> and
            // -|1> to |1>, which together give -Z. Swapping these two steps gives the same result,
            // since a scalar phase commutes with Z.
            this.MicrosoftQuantumIntrinsicR.Apply((global::Microsoft.Quantum.Simulation.Core.Pauli.PauliI, (2.0*MicrosoftQuantumMathPI.Apply(QVoid.Instance)), x));
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicR = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Pauli, double, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.R));
            this.MicrosoftQuantumIntrinsicZ = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.Z));
            this.MicrosoftQuantumMathPI = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, double>>(typeof(global::Microsoft.Quantum.Math.PI));
        }
        #endregion

        /// <summary>
        /// The qubit passes through unwrapped as apply data.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit x)
        {
            // Starts this operation through the factory on the given qubit.
            return __m__.Run<Oracle_Menos_Z, global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>(x);
        } 
    }
}
