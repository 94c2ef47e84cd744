using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET {
    /// <summary>
    /// Wrapper that prepares a uniform superposition, runs Task4, prints the simulator state and
    /// cleans up, so the result can be inspected on a full-state simulator.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_.qs", global::Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 3, 17)]
    public class Task4_DumpMachineWrapper : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>, global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.IApplyData {
        public Task4_DumpMachineWrapper(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
        {
        }
        // Returns the C# name for the operation
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "Task4_DumpMachineWrapper";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Task4_DumpMachineWrapper";
        // Properties for each of the other callables
        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable Microsoft__Quantum__Canon__ApplyToEach { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.IAdjointable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.Qubit)> Task4__ { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> ResetAll__ { get; set; }
        /// <summary>
        ///  <para>
        /// Applies H to seven qubits, runs Task4 with a target qubit, dumps the machine state and resets all qubits.
        /// </para>
        /// 
        /// </summary>
        /// <param name="__in__">  The input to the operation.</param>
        /// <returns>  The output from the operation.</returns>
        /// <remarks>  This is the implementation of the operation.</remarks>
        public override global::System.Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid> __Body__ => (__in__) => 
        {
            // Allocate input qubits
            // Seven input qubits and one separate target qubit are allocated, eight in all; the
            // target is passed to Task4 apart from the register.
            var (qubits, controlTarget) = (this.Allocate__.Apply(7L), this.Allocate__.Apply());
            var releaseQubits = true;
            try {
                // Putting each of the seven qubits into equal superposition gives Task4 all 2^7 =
                // 128 basis inputs at once, so the dump shows its effect on every input together.
                this.Microsoft__Quantum__Canon__ApplyToEach.Apply((H__, qubits));
                // Task4 receives the register and the target as one tuple, matching the
                // (IQArray<Qubit>, Qubit) signature requested in __Init__.
                this.Task4__.Apply((qubits, controlTarget));
                // The dump comes after Task4 and before ResetAll, so it shows the joint state that
                // Task4 produced; moving it after the reset would print only the all-zero state.
                Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                // All eight qubits must be back in |0⟩ before Release, since releasing qubits
                // still in superposition or entangled is an error in the simulator. The target is
                // wrapped in a one-element array and appended to the seven-qubit register, so
                // ResetAll covers all eight at once.
                this.ResetAll__.Apply(QArray<global::Microsoft.Quantum.Simulation.Core.Qubit>.Add(qubits, (IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>)new QArray<Qubit>(new [] { controlTarget, })));
                return QVoid.Instance;
            } catch {
                // On failure the qubits are left allocated: releasing qubits whose state is
                // unknown could raise a second error in finally and hide the original exception,
                // so only the rethrow happens.
                releaseQubits = false;
                throw;
            } finally {
                // Release runs only on the success path; both registers are released separately
                // because they were allocated by two separate Allocate calls.
                if (releaseQubits) {
                    Release__.Apply((qubits));
                    Release__.Apply((controlTarget));
                }
            }
        };
        /// <summary>
        /// Initializes the operation.
        /// This sets references to other operations.
        /// </summary>
        public override void __Init__()
        {
            // Callables are resolved through the factory rather than constructed directly, so the
            // running simulator or estimator can substitute its own implementations.
            this.Allocate__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.Microsoft__Quantum__Canon__ApplyToEach = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.ICallable>(typeof(Microsoft.Quantum.Canon.ApplyToEach<>));
            this.H__ = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            // Task4 is requested as adjointable, so it has to declare an adjoint or resolution
            // fails here.
            this.Task4__ = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IAdjointable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::SNIPPET.Task4));
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.ResetAll__ = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.ResetAll));
        }
        /// <summary>
        /// Returns the input as apply data.
        /// </summary>
        public override global::Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Returns the output as apply data.
        /// </summary>
        public override global::Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Runs the operation, using the given simulator or quantum processor.
        /// </summary>
        public static global::System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            // Input and output are both QVoid, so the wrapper runs with QVoid.Instance and its
            // task result carries no data.
            return __m__.Run<global::SNIPPET.Task4_DumpMachineWrapper, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>(QVoid.Instance);
        }
    }
    /// <summary>
    /// Wrapper used for resource estimation: it runs Task4 on fresh qubits with no preparation,
    /// dump or reset, so only Task4 itself and the allocation of eight qubits are counted.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_.qs", global::Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 17, -1)]
    public class Task4_ResourceEstimationWrapper : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>, global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.IApplyData {
        public Task4_ResourceEstimationWrapper(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
        {
        }
        // Returns the C# name for the operation
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "Task4_ResourceEstimationWrapper";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Task4_ResourceEstimationWrapper";
        // Properties for each of the other callables
        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected global::Microsoft.Quantum.Simulation.Core.IAdjointable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.Qubit)> Task4__ { get; set; }
        /// <summary>
        ///  Runs Task4 on seven qubits and a target qubit.
        /// </summary>
        public override global::System.Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid> __Body__ => (__in__) => 
        {
            // Allocate input qubits
            // Same register shape as the dump wrapper, seven inputs plus one target, so the
            // estimates match the setup that is inspected there.
            var (qubits, controlTarget) = (this.Allocate__.Apply(7L), this.Allocate__.Apply());
            var releaseQubits = true;
            try {
                // No reset happens before release here; this relies on the target machine
                // accepting release of qubits in whatever state Task4 leaves them.
                this.Task4__.Apply((qubits, controlTarget));
                return QVoid.Instance;
            } catch {
                // As in the other wrapper, a failed run skips Release so the original exception
                // propagates unchanged.
                releaseQubits = false;
                throw;
            } finally {
                if (releaseQubits) {
                    Release__.Apply((qubits));
                    Release__.Apply((controlTarget));
                }
            }
        };
        /// <summary>
        /// Initializes the operation.
        /// This sets references to other operations.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.Task4__ = this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IAdjointable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::SNIPPET.Task4));
        }
        /// <summary>
        /// Returns the input as apply data.
        /// </summary>
        public override global::Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Returns the output as apply data.
        /// </summary>
        public override global::Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Runs the operation, using the given simulator or quantum processor.
        /// </summary>
        public static global::System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<global::SNIPPET.Task4_ResourceEstimationWrapper, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>(QVoid.Instance);
        }
    }
}
