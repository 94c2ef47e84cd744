/*
 * Applies the negated identity to one qubit. A rotation about PauliI by 2π multiplies the state by
 * -1 and otherwise leaves it unchanged. The angle is built from the PI function at call time, so
 * Init must resolve both R and PI before Body runs.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    /// <summary>
    /// <para>
    /// One of the four oracles, for when f(0) = f(1) = 1.
    /// </para>
    /// </summary>
    [SourceLocation("/snippet_f25b7455-c642-4954-afc2-1c5c0c2bdee5.qs", OperationFunctor.Body, 5, -1)]
    public class Oracle_Menos_I : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>, ICallable, IApplyData
    {
        public Oracle_Menos_I(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Oracle_Menos_I"; 
        string ICallable.FullName => "SNIPPET.Oracle_Menos_I";

        #pragma warning disable 169, 219
        /// <summary>
        /// Rotation handle taking the axis, the angle and the target qubit as one tuple.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Pauli, double, global::Microsoft.Quantum.Simulation.Core.Qubit)> MicrosoftQuantumIntrinsicR { get; set; }
        /// <summary>
        /// Returns π and is called with the empty QVoid argument.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, double> MicrosoftQuantumMathPI { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var x = __in__;
            // R with PauliI applies the phase e^(-iθ/2). With θ = 2·π that is e^(-iπ) = -1. The
            // sign is global to this qubit alone, so measurement probabilities stay as they were.
            this.MicrosoftQuantumIntrinsicR.Apply((global::Microsoft.Quantum.Simulation.Core.Pauli.PauliI, (2.0*MicrosoftQuantumMathPI.Apply(QVoid.Instance)), x));
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicR = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Pauli, double, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.R));
            this.MicrosoftQuantumMathPI = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, double>>(typeof(global::Microsoft.Quantum.Math.PI));
        }
        #endregion

        /// <summary>
        /// The qubit passes through as its own apply data.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit x)
        {
            // Runs this operation through the factory on the given qubit.
            return __m__.Run<Oracle_Menos_I, global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>(x);
        } 
    }
}
