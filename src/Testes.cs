/*
 * Prints a labelled verdict for four oracles in turn by running DeutschAlgorithm on each, with
 * dashed lines between the blocks. The oracles are handed over as callable values and are not
 * invoked here; DeutschAlgorithm allocates its own two qubits, applies the oracle to them and
 * prints the result message. The calls run one after another, so each label appears directly
 * before the verdict it belongs to. It takes no input, returns nothing, and Run starts it on a
 * factory.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;




#line default
namespace SNIPPET {
    [SourceLocation("/snippet_.qs", OperationFunctor.Body, 1, -1)]
    public class Testes : global::Microsoft.Quantum.Simulation.Core.Operation<QVoid, QVoid>, ICallable, IApplyData
    {
        public Testes(IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "Testes"; 
        string ICallable.FullName => "SNIPPET.Testes";

        #pragma warning disable 169, 219
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<string, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }
        /// <summary>
        /// Takes any callable as its oracle argument, so the typed oracle handles below can be
        /// passed straight in.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.QVoid> DeutschAlgorithm { get; set; }
        /// <summary>
        /// Each oracle handle has the register-taking signature that DeutschAlgorithm applies to
        /// its qubit pair.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Oracle_I2 { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Oracle_Menos_I2 { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Oracle_Menos_Z2 { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> Oracle_Z2 { get; set; }
        #pragma warning restore 169, 219

        #region Body
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            this.MicrosoftQuantumIntrinsicMessage.Apply(("----------------------"));
            this.MicrosoftQuantumIntrinsicMessage.Apply(("Identidade: "));
            this.DeutschAlgorithm.Apply(this.Oracle_I2);
            this.MicrosoftQuantumIntrinsicMessage.Apply(("----------------------"));
            this.MicrosoftQuantumIntrinsicMessage.Apply(("PauliZ: "));
            // Oracle_Z2 applies Z to qubit 0, so the measurement gives One and this run prints "Is
            // balanced!".
            this.DeutschAlgorithm.Apply(this.Oracle_Z2);
            this.MicrosoftQuantumIntrinsicMessage.Apply(("----------------------"));
            this.MicrosoftQuantumIntrinsicMessage.Apply(("-Identidade: "));
            // The order of these runs is the order of the printed blocks, so moving a call means
            // moving its label message with it.
            this.DeutschAlgorithm.Apply(this.Oracle_Menos_I2);
            this.MicrosoftQuantumIntrinsicMessage.Apply(("----------------------"));
            this.MicrosoftQuantumIntrinsicMessage.Apply(("-PauliZ: "));
            this.DeutschAlgorithm.Apply(this.Oracle_Menos_Z2);
            this.MicrosoftQuantumIntrinsicMessage.Apply(("----------------------"));
            return QVoid.Instance;
        };
        #endregion

        #region Init
        public override void Init()
        {
            // Resolves the message handle, the algorithm and the four oracles by type. Body uses
            // all of them, so this must run first.
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<string, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));
            this.DeutschAlgorithm = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::SNIPPET.DeutschAlgorithm));
            this.Oracle_I2 = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::SNIPPET.Oracle_I2));
            this.Oracle_Menos_I2 = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::SNIPPET.Oracle_Menos_I2));
            this.Oracle_Menos_Z2 = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::SNIPPET.Oracle_Menos_Z2));
            this.Oracle_Z2 = this.Factory.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::SNIPPET.Oracle_Z2));
        }
        #endregion

        public override IApplyData __dataIn(QVoid data) => data;
        public override IApplyData __dataOut(QVoid data) => data;
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__)
        {
            // Starts the test with the empty QVoid argument. The task completes after all four
            // runs and their messages.
            return __m__.Run<Testes, QVoid, QVoid>(QVoid.Instance);
        } 
    }
}
