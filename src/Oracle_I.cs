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
    [SourceLocation("/snippet_ea380528-e436-4766-b2fe-e22584f36201.qs", OperationFunctor.Body, 2, -1)]
    public class Oracle_I : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>, ICallable, IApplyData
    {
        public Oracle_I(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Oracle_I"; 
        string ICallable.FullName => "SNIPPET.Oracle_I";

        #pragma warning disable 169, 219
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicI { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var x = __in__;
            this.MicrosoftQuantumIntrinsicI.Apply(x);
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
        /// The qubit is passed on as its own apply data, without wrapping.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit x)
        {
            // Starts this operation through the factory on the given qubit and returns the task of
            // that run.
            return __m__.Run<Oracle_I, global::Microsoft.Quantum.Simulation.Core.Qubit, QVoid>(x);
        } 
    }
}
