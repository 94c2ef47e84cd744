/*
 * Runs a one-qubit phase-estimation circuit on the quantum simulator and returns a double computed
 * from the measured bits. MysteryQPE gets its gates and helper operations from the operation
 * factory in __Init__. Its body allocates a one-qubit register and a separate qubit, then flips
 * that qubit with X. It applies the transform to the register, passes the register, the T gate and
 * the flipped qubit to ControlledUnitaries, and applies the inverse transform, dumping the machine
 * state after each of these three stages. MysteryQPE_MeasureBit turns each register measurement
 * into a long of 0 or 1, and the resulting array goes to ThetaDecimal for the final value.
 */
namespace SNIPPET { 
    #line hidden
    using Allocate = global::Microsoft.Quantum.Intrinsic.Allocate;
    using Release = global::Microsoft.Quantum.Intrinsic.Release;
    using Double = global::System.Double;
    using ValueTuple = global::System.ValueTuple;
    using IUnitary_P_Microsoft_Quantum_Simulation_Core_Qubit_ = global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>;
    using IUnitary_P_Microsoft_Quantum_Simulation_Core_IQArray_Microsoft_Quantum_Simulation_Core_Qubit__ = global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>;
    using ICallable_P_Microsoft_Quantum_Simulation_Core_Qubit_Microsoft_Quantum_Simulation_Core_QVoid_ = global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>;
    using ICallable_P_Microsoft_Quantum_Simulation_Core_IQArray_long__SNIPPET_ThetaDecimal____OUT__ = global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<long>, global::System.Double>;

    #line 1 "IMPORTS"
    using System;
    using Microsoft.Quantum.Simulation.Core;

    #line 2 "MysteryQPE"
#pragma warning disable 1591


    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class MysteryQPE : Operation<QVoid, Double>, ICallable, IApplyData
    {
        public MysteryQPE(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "MysteryQPE";
        string ICallable.FullName => "SNIPPET.MysteryQPE";
        /// <summary>
        /// Each callable property below stays null until __Init__ assigns it from the factory, so
        /// __Body__ can only work after __Init__ has run.
        /// </summary>
        protected Allocate Allocate__ { get; set; }
        protected Release Release__ { get; set; }
        protected IUnitary_P_Microsoft_Quantum_Simulation_Core_Qubit_ XGate { get; set; }
        protected IUnitary_P_Microsoft_Quantum_Simulation_Core_IQArray_Microsoft_Quantum_Simulation_Core_Qubit__ QuantumFourierTransform__ { get; set; }
        protected ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected Microsoft.Quantum.Simulation.Core.ICallable<ValueTuple<IQArray<Qubit>, IUnitary, Qubit>, QVoid> ControlledUnitaries__ { get; set; }
        protected IUnitary_P_Microsoft_Quantum_Simulation_Core_Qubit_ TGate { get; set; }
        protected ICallable Microsoft__Quantum__Arrays__ForEach { get; set; }
        /// <summary>
        /// This is private protected rather than protected because its type argument
        /// MysteryQPE_MeasureBit is internal, and a protected member of a public class cannot
        /// expose an internal type.
        /// </summary>
        private protected ICallable<Qubit, long> MeasureBitOp { get; set; }
        protected ICallable_P_Microsoft_Quantum_Simulation_Core_Qubit_Microsoft_Quantum_Simulation_Core_QVoid_ Reset__ { get; set; }
        protected ICallable_P_Microsoft_Quantum_Simulation_Core_IQArray_long__SNIPPET_ThetaDecimal____OUT__ ThetaDecimal__ { get; set; }

        public override Func<QVoid, Double> __Body__ => (__in) =>
        {

            #line 5 "MysteryQPE"
            // Allocating with 1L gives a register of exactly one qubit, so the loop below runs
            // once and the bit string measured later has a single entry.
            IQArray<Qubit> first_reg__ = Allocate__.Apply(1L);
            // The flag stays true on a normal return, so the finally releases the register. The
            // catch clears it before rethrowing, so after an exception the register is not
            // released.
            bool releaseRegister = true;
            try {
                Qubit measuring_qubit = Allocate__.Apply();
                // This follows the same pattern as releaseRegister. Because this try is nested
                // inside the register's try, the measuring qubit is released before the register
                // on a normal return.
                bool releaseMeasuringQubit = true;
                try {
                    // Measuring qubit must be an eigenstate of U for the 
                    // phase estimation algorithm to work, so we prep
                    // our measuring qubit in the eigenstate |1>.

                    #line 9
                    XGate.Apply(measuring_qubit);

                    #line 11
                    // Mix 1st register into the superposition
                    // over all |x> values equal weight.

                    #line 13
                    foreach (var qubit in first_reg__)
                    {

                        #line 13
                        // Each qubit is wrapped in a one-element array so the transform acts on it
                        // alone; with the single-qubit register this is one call.
                        QuantumFourierTransform__.Apply(new QArray<Qubit>(new Qubit[] { qubit }));
                    }

                    #line 14
                    // This is the first of three state dumps, taken after preparation; the others
                    // follow the controlled step and the inverse transform.
                    Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                    // Apply controlled oracles to both registers.
                    // Acts as a controlled phase gate, based on how
                    // the oracle's behavior relates to weak eigenvalues
                    // of the oracle's action on our measuring qubit.

                    #line 18
                    ControlledUnitaries__.Apply(ValueTuple.Create(first_reg__, (IUnitary)TGate, measuring_qubit));

                    #line 20
                    Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                    // Apply the inverse QFT to 1st register to approximate
                    // QPE w.r.t. the (weak) eigenvalues of our
                    // oracle.

                    #line 23
                    QuantumFourierTransform__.Adjoint.Apply(first_reg__);

                    #line 25
                    Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                    // The reset the qubit used and read off encoded values.

                    #line 28
                    var bit_string__ = Microsoft__Quantum__Arrays__ForEach.Apply<IQArray<long>>(ValueTuple.Create(
                        MeasureBitOp.Partial<Qubit>(__arg3__ => __arg3__), first_reg__));

                    #line 30
                    // bit_string__ above comes from ForEach applying MeasureBitOp to each register
                    // qubit, where the identity partial application passes each qubit straight
                    // through, so here it is [0] or [1]. The measuring qubit, which X put in |1>,
                    // is reset to |0> before its finally releases it.
                    Reset__.Apply(measuring_qubit);

                    #line 38
                    // The double is computed from the bit array before either finally block runs
                    // and releases the qubits.
                    return ThetaDecimal__.Apply(bit_string__);
                }
                catch
                {
                    releaseMeasuringQubit = false;
                    throw;
                }
                finally
                {
                    if(releaseMeasuringQubit == true)
                    {
                        Release__.Apply(measuring_qubit);
                    }
                }

            }
            catch
            {
                releaseRegister = false;
                throw;
            }
            finally
            {
                if(releaseRegister == true)
                {
                    Release__.Apply(first_reg__);
                }
            }

        }

        ;

        /// <summary>
        /// Each dependency is resolved by type from __Factory__. DumpMachine&lt;&gt; and
        /// ForEach&lt;,&gt; are open generic types, so they are fetched as untyped ICallable and
        /// given concrete types at the call, as with Apply&lt;IQArray&lt;long&gt;&gt; in the body.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.XGate = this.__Factory__.Get<IUnitary_P_Microsoft_Quantum_Simulation_Core_Qubit_>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.QuantumFourierTransform__ = this.__Factory__.Get<IUnitary_P_Microsoft_Quantum_Simulation_Core_IQArray_Microsoft_Quantum_Simulation_Core_Qubit__>(typeof(QuantumFourierTransform));
            this.Microsoft__Quantum__Diagnostics__DumpMachine = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.ControlledUnitaries__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<ValueTuple<IQArray<Qubit>, IUnitary, Qubit>, QVoid>>(typeof(ControlledUnitaries));
            this.TGate = this.__Factory__.Get<IUnitary_P_Microsoft_Quantum_Simulation_Core_Qubit_>(typeof(Microsoft.Quantum.Intrinsic.T));
            this.Microsoft__Quantum__Arrays__ForEach = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Arrays.ForEach<,>));
            this.MeasureBitOp = this.__Factory__.Get<ICallable<Qubit, long>>(typeof(MysteryQPE_MeasureBit));
            this.Reset__ = this.__Factory__.Get<ICallable_P_Microsoft_Quantum_Simulation_Core_Qubit_Microsoft_Quantum_Simulation_Core_QVoid_>(typeof(Microsoft.Quantum.Intrinsic.Reset));
            this.ThetaDecimal__ = this.__Factory__.Get<ICallable_P_Microsoft_Quantum_Simulation_Core_IQArray_long__SNIPPET_ThetaDecimal____OUT__>(typeof(SNIPPET.ThetaDecimal));
        }

        /// <summary>
        /// The QVoid input passes through unchanged; the double result is wrapped in a one-element
        /// QTuple so it can be handled as apply data.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Double data) => new QTuple<Double>(data);
        /// <summary>
        /// This runs the operation through the given factory with no input and returns the
        /// resulting double as a task.
        /// </summary>
        public static System.Threading.Tasks.Task<Double> Run(IOperationFactory __m__)
        {
            return __m__.Run<MysteryQPE, QVoid, Double>(QVoid.Instance);
        }
    }

    /// <summary>
    /// Measures one qubit and maps the outcome to a long; MysteryQPE maps it over its register with
    /// ForEach to build the bit string.
    /// </summary>
    internal class MysteryQPE_MeasureBit : Operation<Qubit, long>, ICallable, IApplyData
    {
        public MysteryQPE_MeasureBit(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "MysteryQPE_MeasureBit";
        string ICallable.FullName => "SNIPPET.MysteryQPE_MeasureBit";
        protected Microsoft.Quantum.Simulation.Core.ICallable<Qubit, Result> MeasureOp { get; set; }

        public override Func<Qubit, long> __Body__ => (__in) =>
        {
            var q = __in;

            #line 28 "MysteryQPE"
            // Result.One maps to 1L and any other result to 0L, so a qubit measured in |1> yields
            // 1 and one measured in |0> yields 0.
            return MeasureOp.Apply(q) == Result.One ? 1L : 0L;

        }

        ;
        public override void __Init__()
        {
            // M is the only dependency, and MeasureOp stays null until this assignment runs.
            this.MeasureOp = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
        }

        public override IApplyData __DataIn__(Qubit data) => data;
        /// <summary>
        /// The long result is wrapped in a one-element QTuple, in the same way MysteryQPE wraps its
        /// double.
        /// </summary>
        public override IApplyData __DataOut__(long data) => new QTuple<long>(data);
        /// <summary>
        /// This measures the given qubit x through the factory and returns the bit as a task.
        /// </summary>
        public static System.Threading.Tasks.Task<long> Run(IOperationFactory __m__, Qubit x)
        {
            return __m__.Run<MysteryQPE_MeasureBit, Qubit, long>(x);
        }
    }
}
