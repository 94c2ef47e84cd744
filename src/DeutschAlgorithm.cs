/*
 * Runs a one-query test that tells a constant oracle from a balanced one. It allocates two qubits,
 * puts both through H, lets the caller-supplied oracle act on the pair, applies H again to the
 * first qubit and measures it. A Zero outcome prints "Is constant!" and a One prints "Is
 * balanced!". The oracle arrives as an untyped ICallable and receives the whole two-qubit
 * register. Init must fill the intrinsic handles before Body runs, and Run is the static way to
 * start the operation on a factory.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    [SourceLocation("/snippet_5b46f8da-68ce-4190-af3a-10f303ca6331.qs", OperationFunctor.Body, 1, -1)]
    public class DeutschAlgorithm : global::Microsoft.Quantum.Simulation.Core.Operation<ICallable, QVoid>, ICallable, IApplyData
    {
        public DeutschAlgorithm(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "DeutschAlgorithm"; 
        string ICallable.FullName => "SNIPPET.DeutschAlgorithm";

        #pragma warning disable 169, 219
        /// <summary>
        /// Operation handles resolved in Init. Each stays null until then, so Body depends on Init
        /// having run first.
        /// </summary>
        protected global::Microsoft.Quantum.Intrinsic.Allocate       Allocate      { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicH { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result> MicrosoftQuantumIntrinsicM { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<string, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release        Release       { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicResetAll { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<ICallable, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var oracle = __in__;
            // Fresh qubits start in the Zero state. Index 0 is the one later measured; index 1 is
            // only put through H here and then handed to the oracle.
            var qubits = Allocate.Apply(2);
            bool __succeeded__ = true;
            try{
                this.MicrosoftQuantumIntrinsicH.Apply(qubits[0L]);
                this.MicrosoftQuantumIntrinsicH.Apply(qubits[1L]);
                // The whole register goes to the oracle. For a phase oracle acting on qubit 0: H
                // has turned Zero into |+>; identity keeps |+>, so the next H gives Zero, while Z
                // turns it into |->, so the next H gives One.
                oracle.Apply(qubits);
                this.MicrosoftQuantumIntrinsicH.Apply(qubits[0L]);
                // Only qubit 0 is measured, and this one outcome decides which message is printed.
                var result = this.MicrosoftQuantumIntrinsicM.Apply(qubits[0L]);
                if (result == global::Microsoft.Quantum.Simulation.Core.Result.Zero) {
                    this.MicrosoftQuantumIntrinsicMessage.Apply(("Is constant!"));
                }
                else {
                    this.MicrosoftQuantumIntrinsicMessage.Apply(("Is balanced!"));
                }
                // Puts both qubits back to Zero so they are released in that state.
                MicrosoftQuantumIntrinsicResetAll.Apply(qubits);
            }
            catch {
                // Marks the failure and rethrows the original exception unchanged.
                __succeeded__ = false;
                throw;
            }
            finally { 
                // Release runs only when the try block completed normally.
                if (__succeeded__) {
                    Release.Apply(qubits);
                }
            }
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            this.Allocate = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.MicrosoftQuantumIntrinsicH = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            this.MicrosoftQuantumIntrinsicM = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result>>(typeof(global::Microsoft.Quantum.Intrinsic.M));
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<string, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));
            this.Release = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.MicrosoftQuantumIntrinsicResetAll = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.ResetAll));
        }
        #endregion

        /// <summary>
        /// The oracle argument is wrapped in a one-element QTuple to pass it on as apply data.
        /// </summary>
        public override IApplyData __dataIn(ICallable data) => new QTuple<ICallable>(data);
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, ICallable oracle)
        {
            // Hands the oracle to the factory, which creates this operation and runs its Body. The
            // returned task completes when the run finishes.
            return __m__.Run<DeutschAlgorithm, ICallable, QVoid>(oracle);
        } 
    }
}
