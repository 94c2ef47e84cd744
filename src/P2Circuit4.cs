/*
 * Runs a two-qubit circuit on a quantum simulator and returns the measurement of the second qubit.
 * Compared with a plain Bell-pair circuit, it also flips the second qubit before CNOT, so the
 * qubits end up anticorrelated rather than equal. The gate, allocation and diagnostic callables
 * are properties resolved from the operation factory in __Init__, and __Body__ depends on them
 * being set first. Qubits are reset before release on the normal path, while an exception skips
 * release and propagates. Run starts the operation on a given factory with an empty input.
 */
namespace SNIPPET {
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    
    
    [Microsoft.Quantum.Simulation.Core.SourceLocationAttribute(@"C:\snippet_c2b3296a-7e8d-4c39-b96a-054f95cccd3f.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 2, -1)]
    public class P2Circuit4 : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        /// <summary>
        /// __Init__ later resolves every dependency through the base class's __Factory__.
        /// </summary>
        public P2Circuit4(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        /// <summary>
        /// The short name reported through ICallable; FullName adds the SNIPPET prefix.
        /// </summary>
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "P2Circuit4";
            }
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.P2Circuit4";
            }
        }

        /// <summary>
        /// The body receives a two-qubit array from Allocate and returns the same array to Release.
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
                        // H then X leaves qubit 0 in (|0>+|1>)/√2, because X only swaps the two
                        // equal terms.
                        this.H__.Apply(qubits[0L]);
                        this.X__.Apply(qubits[0L]);
                        // Qubit 1 now starts in |1> instead of |0>, and this changes the CNOT
                        // outcome below.
                        this.X__.Apply(qubits[1L]);
                        // CNOT maps |0>|1> to |01> and |1>|1> to |10>, giving (|01>+|10>)/√2 over
                        // (qubit 0, qubit 1), so the two qubits always measure opposite.
                        this.CNOT__.Apply((qubits[0L], qubits[1L]));
                        // Writes out the entangled state before the measurement collapses it.
                        this.Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                        // Qubit 1 reads Zero or One, each with probability 1/2. The value is taken
                        // before ResetAll, so the reset cannot alter it.
                        Microsoft.Quantum.Simulation.Core.Result result = this.M__.Apply(qubits[1L]);
                        // Returns both qubits to the zero state before the finally block releases
                        // them.
                        this.ResetAll__.Apply(qubits);
                        return result;
                    }
                    catch
                    {
                        // Clearing the flag makes finally skip Release on any exception, which is
                        // then rethrown as it is.
                        releaseQubits = false;
                        throw;
                    }
                    finally
                    {
                        // True only when the try block finished without throwing.
                        if (releaseQubits)
                        {
                            this.Release__.Apply(qubits);
                        }
                    }
                }
        ;}
        }
        
        /// <summary>
        /// Resolves each callable by type from the factory; until this runs, the properties the
        /// body uses are unset. DumpMachine is fetched through its open generic type and held as an
        /// untyped ICallable.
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
        /// The empty input is already IApplyData and passes through unchanged.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data)
        {
            return data;
        }
        
        /// <summary>
        /// Wraps the single Result in a one-element QTuple so the output is IApplyData.
        /// </summary>
        public override IApplyData __DataOut__(Microsoft.Quantum.Simulation.Core.Result data)
        {
            return new QTuple<Microsoft.Quantum.Simulation.Core.Result>(data);
        }
        
        /// <summary>
        /// Runs the operation on the given factory with QVoid.Instance. The task yields the Result
        /// read from qubit 1.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.Result> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<global::SNIPPET.P2Circuit4, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.Result>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
