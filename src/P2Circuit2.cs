/*
 * Runs a two-qubit circuit on a quantum simulator and returns one measurement result. The body
 * allocates two qubits, puts the first into an equal superposition, flips it, and entangles it
 * with the second through CNOT. It then writes out the simulator state, measures the second qubit,
 * and resets both qubits before releasing them. The gates and the allocation callables are
 * properties that __Init__ fills from the operation factory, so __Init__ must run before __Body__
 * is invoked. The static Run method hands this operation and an empty input to a factory and
 * returns the Result as a task.
 */
namespace SNIPPET {
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    
    
    [Microsoft.Quantum.Simulation.Core.SourceLocationAttribute(@"C:\snippet_0d36ca79-b7d1-42ff-92cf-921012097400.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 2, -1)]
    public class P2Circuit2 : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        /// <summary>
        /// The factory only goes to the base Operation here; __Init__ later resolves every
        /// dependency through the base class's __Factory__.
        /// </summary>
        public P2Circuit2(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        /// <summary>
        /// The short name reported through ICallable; FullName below adds the SNIPPET namespace
        /// prefix.
        /// </summary>
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "P2Circuit2";
            }
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.P2Circuit2";
            }
        }

        /// <summary>
        /// Allocate and Release are used as a pair: the body gets two qubits from the first and
        /// gives the same array back to the second in finally.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> X__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.IUnitary<System.ValueTuple<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit>> CNOT__ { get; set; }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        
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
                        // H gives qubit 0 the state (|0>+|1>)/√2. The X that follows swaps the two
                        // equal terms, so qubit 0 is left in that same superposition.
                        this.H__.Apply(qubits[0L]);
                        this.X__.Apply(qubits[0L]);
                        // With qubit 0 as control, CNOT turns the state of (qubit 0, qubit 1) into
                        // (|00>+|11>)/√2, so the two qubits always measure equal.
                        this.CNOT__.Apply((qubits[0L], qubits[1L]));
                        // DumpMachine is applied with the empty value and writes out the whole
                        // two-qubit state before measurement collapses it.
                        this.Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                        // Measuring qubit 1 gives Zero or One, each with probability 1/2. The
                        // value is captured before ResetAll, so the reset does not change what is
                        // returned.
                        Microsoft.Quantum.Simulation.Core.Result result = this.M__.Apply(qubits[1L]);
                        // Both qubits are set back to the zero state before Release in finally
                        // hands them back.
                        this.ResetAll__.Apply(qubits);
                        return result;
                    }
                    catch
                    {
                        // On any exception the flag is cleared, so finally skips Release, and the
                        // exception is rethrown unchanged.
                        releaseQubits = false;
                        throw;
                    }
                    finally
                    {
                        // Only the normal return path reaches Release, after the result has
                        // already been captured.
                        if (releaseQubits)
                        {
                            this.Release__.Apply(qubits);
                        }
                    }
                }
        ;}
        }
        
        /// <summary>
        /// Resolves each dependency by type from the factory; the body reads only these properties,
        /// which stay unset until this runs. DumpMachine is requested as an open generic type and
        /// kept as a plain ICallable.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.H__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.X__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.CNOT__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<System.ValueTuple<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.M__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.ResetAll__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }
        
        /// <summary>
        /// The empty input already implements IApplyData and is passed through as it is.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data)
        {
            return data;
        }
        
        /// <summary>
        /// Wraps the single Result in a one-element QTuple so the output can be handled as
        /// IApplyData.
        /// </summary>
        public override IApplyData __DataOut__(Microsoft.Quantum.Simulation.Core.Result data)
        {
            return new QTuple<Microsoft.Quantum.Simulation.Core.Result>(data);
        }
        
        /// <summary>
        /// The factory runs this operation with QVoid.Instance. The task completes with the Result
        /// measured on qubit 1.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.Result> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<global::SNIPPET.P2Circuit2, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
