/*
 * Runs a two-qubit circuit on a quantum simulator and returns the measurement of the second qubit.
 * Both qubits are put into equal superposition, and the simulator state is written out just before
 * and just after a CNOT between them. This shows that the CNOT leaves that particular state
 * unchanged. The gate and allocation callables come from the operation factory in __Init__, which
 * must run before __Body__. The qubits are reset and released on normal completion, and Run starts
 * the operation with an empty input.
 */
namespace SNIPPET {
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    
    
    [Microsoft.Quantum.Simulation.Core.SourceLocationAttribute(@"C:\snippet_.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 2, -1)]
    public class P3Circuit : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        /// <summary>
        /// __Init__ resolves all dependencies later through the base class's __Factory__.
        /// </summary>
        public P3Circuit(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        /// <summary>
        /// The short name reported through ICallable; FullName adds the SNIPPET prefix.
        /// </summary>
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "P3Circuit";
            }
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.P3Circuit";
            }
        }

        /// <summary>
        /// Allocate provides the two-qubit array, and Release takes the same array back in finally.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.IUnitary<System.ValueTuple<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit>> CNOT__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Result> M__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid> ResetAll__ { get; set; }
        
        public override System.Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result> __Body__
        {
            get
            {
                return (__in) =>
                {
                    Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit> qubits = this.Allocate__.Apply(2L);
                    bool releaseQubits = true;
                    try
                    {
                        // After H on both qubits, the state is (|00>+|01>+|10>+|11>)/2, so each
                        // basis state has probability 1/4.
                        this.H__.Apply(qubits[0L]);
                        this.H__.Apply(qubits[1L]);
                        // The first dump records the state before CNOT, for comparison with the
                        // second dump.
                        this.Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                        // CNOT with qubit 0 as control only swaps |10> and |11>. Both carry
                        // amplitude 1/2, so the state stays exactly the same.
                        this.CNOT__.Apply((qubits[0L], qubits[1L]));
                        // The second dump should show the same amplitudes as the first.
                        this.Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                        // Qubit 1 reads Zero or One, each with probability 1/2, and it is not
                        // correlated with qubit 0. The result is captured before ResetAll.
                        Microsoft.Quantum.Simulation.Core.Result result = this.M__.Apply(qubits[1L]);
                        // Puts both qubits back into the zero state before finally releases them.
                        this.ResetAll__.Apply(qubits);
                        return result;
                    }
                    catch
                    {
                        // On any exception the flag is cleared so finally skips Release, and the
                        // exception is rethrown unchanged.
                        releaseQubits = false;
                        throw;
                    }
                    finally
                    {
                        // Set only when the try block completed without throwing.
                        if (releaseQubits)
                        {
                            this.Release__.Apply(qubits);
                        }
                    }
                }
        ;}
        }
        
        /// <summary>
        /// Resolves each callable by type from the factory, and the body reads only these
        /// properties. DumpMachine is requested through its open generic type and held as an
        /// untyped ICallable.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.H__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.CNOT__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<System.ValueTuple<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            this.M__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.ResetAll__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }
        
        /// <summary>
        /// The empty input already implements IApplyData and is returned as it is.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data)
        {
            return data;
        }
        
        /// <summary>
        /// Wraps the Result in a one-element QTuple to present the output as IApplyData.
        /// </summary>
        public override IApplyData __DataOut__(Microsoft.Quantum.Simulation.Core.Result data)
        {
            return new QTuple<Microsoft.Quantum.Simulation.Core.Result>(data);
        }
        
        /// <summary>
        /// Runs the operation on the given factory with QVoid.Instance. The task completes with
        /// qubit 1's Result.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.Result> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<global::SNIPPET.P3Circuit, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
