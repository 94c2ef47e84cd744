/*
 * Defines small simulator operations that print greetings and prepare or measure single qubits,
 * all built the same way: a constructor taking an IOperationFactory, callee properties filled from
 * that factory in Init, a Body delegate that applies them, and a static Run that starts the
 * operation through a factory. The greeting path runs from HelloNorvezo and HelloPi into HelloQ,
 * which formats the text and passes it to Message. The qubit path runs from PrepareRandomMessage
 * and NextRandomBit into SetMinus and SetPlus, which reset the qubit before rotating it. The
 * operations share no state beyond the callables each one resolves, and a qubit passed in is never
 * released by the operation that receives it. NextRandomBit is the only one here that allocates
 * and releases its own qubit.
 */
using global::System;
using System.Numerics;
using Microsoft.Quantum.Simulation.Core;

#line hidden
namespace SNIPPET
{
    /// <summary>
    /// Takes one string and returns nothing. Its only effect is a single Message call, so the
    /// greeting text goes to whatever output the factory routes Message to.
    /// </summary>
    public class HelloQ : global::Microsoft.Quantum.Simulation.Core.Operation<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public HelloQ (IOperationFactory m) : base (m)
        {
        }

        /// <summary>
        /// Name is the bare operation name, while FullName adds the SNIPPET namespace. Keep both in
        /// step with the class name if it is renamed.
        /// </summary>
        string ICallable.Name => "HelloQ";
        string ICallable.FullName => "SNIPPET.HelloQ";
        /// <summary>
        /// Holds the Message callable. It stays null until Init assigns it, so applying Body on an
        /// instance that was never initialised fails at this property.
        /// </summary>
        protected ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }
        /// <summary>
        /// Body is a property that hands back a lambda, and the simulator invokes that lambda with
        /// the already unpacked string.
        /// </summary>
        public override Func<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            // The name is not checked. A null name formats the same way as an empty one, because
            // string.Format writes a null argument as nothing.
            var name = __in__;
            // The name is inserted verbatim. With an empty name the output is "Hello !".
            MicrosoftQuantumIntrinsicMessage.Apply(string.Format("Hello {0}!", name));
            // QVoid.Instance is the unit value. Returning it is how an operation with no result
            // completes.
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            // Dependencies are resolved through the factory in Init, not in the constructor, so
            // Body must not run before Init has been called.
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));
        }

        /// <summary>
        /// The single string argument is wrapped in a one-element tuple, as the simulator expects
        /// for the input data.
        /// </summary>
        public override IApplyData __dataIn(global::System.String data) => new QTuple<global::System.String>(data);
        /// <summary>
        /// QVoid needs no wrapping, so it is returned as its own output data. This differs from the
        /// string input, which has to be boxed in a tuple.
        /// </summary>
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// This is the static entry point that the example host finds by reflection. It passes the
        /// factory first and then each converted argument, and waits on the task that comes back.
        /// </summary>
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__, global::System.String name)
        {
            // The type arguments name the operation, its input type and its output type, so the
            // factory can build a HelloQ and apply it to name.
            return __m__.Run<SNIPPET.HelloQ, global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>(name);
        }
    }

    /// <summary>
    /// Takes and returns QVoid. Its whole output comes from one fixed call into HelloQ, so any
    /// change to the greeting format in HelloQ shows up here too.
    /// </summary>
    public class HelloNorvezo : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public HelloNorvezo (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "HelloNorvezo";
        string ICallable.FullName => "SNIPPET.HelloNorvezo";
        /// <summary>
        /// This property holds the resolved HelloQ operation. Inside this class its name hides the
        /// HelloQ type, which is why Init has to spell out SNIPPET.HelloQ.
        /// </summary>
        protected ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid> HelloQ { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            // Delegates to HelloQ, so the output is "Hello Norvezo!".
            this.HelloQ.Apply("Norvezo");
            // Nothing from HelloQ is passed on, since HelloQ itself returns only QVoid.
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            // The fully qualified SNIPPET.HelloQ is needed here: an unqualified HelloQ would
            // resolve to the property above rather than to the type.
            this.HelloQ = this.Factory.Get<ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.HelloQ));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__)
        {
            // With no input, the unit value QVoid.Instance is what the factory applies the
            // operation to.
            return __m__.Run<SNIPPET.HelloNorvezo, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>(QVoid.Instance);
        }
    }

    /// <summary>
    /// Chains three callables, PI, then DoubleAsString, then HelloQ. The greeting therefore
    /// contains the number as text rather than a fixed name.
    /// </summary>
    public class HelloPi : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public HelloPi (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "HelloPi";
        string ICallable.FullName => "SNIPPET.HelloPi";
        /// <summary>
        /// Maps a Double to its text form. It is applied to the result of PI before anything
        /// reaches HelloQ.
        /// </summary>
        protected ICallable<global::System.Double, global::System.String> MicrosoftQuantumConvertDoubleAsString { get; set; }
        /// <summary>
        /// PI takes the unit value, so it is applied to QVoid.Instance rather than called with no
        /// arguments.
        /// </summary>
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, global::System.Double> MicrosoftQuantumMathPI { get; set; }
        /// <summary>
        /// Like the property of the same name in HelloNorvezo, this one hides the HelloQ type, so
        /// Init qualifies that type in full.
        /// </summary>
        protected ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid> HelloQ { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            // PI is evaluated and converted to text first, so HelloQ receives a string such as
            // "Hello 3.14159...!" once its formatting is applied.
            this.HelloQ.Apply(this.MicrosoftQuantumConvertDoubleAsString.Apply(this.MicrosoftQuantumMathPI.Apply(QVoid.Instance)));
            // No result is passed on. Only the side effect of the greeting counts.
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            this.MicrosoftQuantumConvertDoubleAsString = this.Factory.Get<ICallable<global::System.Double, global::System.String>>(typeof(global::Microsoft.Quantum.Convert.DoubleAsString));
            this.MicrosoftQuantumMathPI = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.QVoid, global::System.Double>>(typeof(global::Microsoft.Quantum.Math.PI));
            this.HelloQ = this.Factory.Get<ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.HelloQ));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__)
        {
            // Like HelloNorvezo, this operation starts from QVoid.Instance because it needs no
            // argument.
            return __m__.Run<SNIPPET.HelloPi, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.QVoid>(QVoid.Instance);
        }
    }

    /// <summary>
    /// Puts the given qubit into |+⟩, overwriting whatever state it held before. If the qubit is
    /// entangled, resetting it measures it and changes its partners.
    /// </summary>
    public class SetPlus : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public SetPlus (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "SetPlus";
        string ICallable.FullName => "SNIPPET.SetPlus";
        /// <summary>
        /// H is held as IUnitary because it is a reversible gate, while Reset in the next property
        /// is a plain ICallable since resetting discards state and cannot be undone.
        /// </summary>
        protected IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicH { get; set; }
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicReset { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            // The qubit belongs to the caller. This operation neither allocates nor releases it.
            var q = __in__;
            // Reset makes H act on |0⟩, giving |+⟩. Without it, a qubit in |1⟩ would end in |-⟩
            // instead.
            this.MicrosoftQuantumIntrinsicReset.Apply(q);
            // H applied to the freshly reset |0⟩ gives (|0⟩ + |1⟩)/√2, so a later Z measurement
            // yields Zero or One with equal chance.
            this.MicrosoftQuantumIntrinsicH.Apply(q);
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicH = this.Factory.Get<IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            this.MicrosoftQuantumIntrinsicReset = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Reset));
        }

        /// <summary>
        /// The Qubit serves as its own input data, unlike the string in HelloQ, which has to be
        /// wrapped in a QTuple first.
        /// </summary>
        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// The caller supplies a qubit it already holds. The example host has no conversion from a
        /// command-line word to a qubit.
        /// </summary>
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit q)
        {
            return __m__.Run<SNIPPET.SetPlus, global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>(q);
        }
    }

    /// <summary>
    /// Puts the given qubit into |-⟩, overwriting whatever state it held before.
    /// </summary>
    public class SetMinus : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public SetMinus (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "SetMinus";
        string ICallable.FullName => "SNIPPET.SetMinus";
        protected IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicH { get; set; }
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicReset { get; set; }
        /// <summary>
        /// X is the only extra dependency compared with SetPlus, and it is what turns the result
        /// into |-⟩ instead of |+⟩.
        /// </summary>
        protected IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicX { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var q = __in__;
            // Reset must come first: X maps |0⟩ to |1⟩ and H then gives |-⟩. Starting from any
            // other state, X followed by H would not produce |-⟩.
            this.MicrosoftQuantumIntrinsicReset.Apply(q);
            this.MicrosoftQuantumIntrinsicX.Apply(q);
            // From |1⟩, H gives (|0⟩ − |1⟩)/√2. Swapping X and H would give |+⟩ instead, because X
            // leaves H|0⟩ = |+⟩ unchanged.
            this.MicrosoftQuantumIntrinsicH.Apply(q);
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicH = this.Factory.Get<IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            this.MicrosoftQuantumIntrinsicReset = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Reset));
            this.MicrosoftQuantumIntrinsicX = this.Factory.Get<IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.X));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit q)
        {
            return __m__.Run<SNIPPET.SetMinus, global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>(q);
        }
    }

    /// <summary>
    /// Prepares the given qubit in |-⟩ or |+⟩ at random and reports which one it chose. Any earlier
    /// state of the qubit is discarded, because both SetMinus and SetPlus reset it first.
    /// </summary>
    public class PrepareRandomMessage : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>, ICallable
    {
        public PrepareRandomMessage (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "PrepareRandomMessage";
        string ICallable.FullName => "SNIPPET.PrepareRandomMessage";
        protected ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }
        /// <summary>
        /// RandomInt takes an upper bound and returns an Int64. The body passes 2 and compares the
        /// result with 0.
        /// </summary>
        protected ICallable<global::System.Int64, global::System.Int64> MicrosoftQuantumMathRandomInt { get; set; }
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> SetMinus { get; set; }
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> SetPlus { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var q = __in__;
            // RandomInt(2) yields 0 or 1, so each branch is taken about half the time. Any other
            // value, if one were returned, falls into the |+⟩ branch.
            if (this.MicrosoftQuantumMathRandomInt.Apply(2L) == 0)
            {
                // The message is emitted before the state is prepared, so the log line is printed
                // even if the preparation that follows throws.
                this.MicrosoftQuantumIntrinsicMessage.Apply("Prepared |-⟩");
                // SetMinus resets the qubit first, so whatever state the caller left on it is lost
                // here.
                this.SetMinus.Apply(q);
            }
            else
            {
                // The message and the preparation in this branch follow the same order as in the
                // other branch: the log line comes first, then the state.
                this.MicrosoftQuantumIntrinsicMessage.Apply("Prepared |+⟩");
                this.SetPlus.Apply(q);
            }

            // The operation does not return which state it picked. The message printed above is
            // the only record of the choice, so a caller that needs it must read the output.
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<ICallable<global::System.String, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumMathRandomInt = this.Factory.Get<ICallable<global::System.Int64, global::System.Int64>>(typeof(global::Microsoft.Quantum.Math.RandomInt));
            // Both preparation operations are resolved up front in Init, even though each call of
            // Body uses only one of them.
            this.SetMinus = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.SetMinus));
            this.SetPlus = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.SetPlus));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.Qubit data) => data;
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.QVoid> Run(IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.Qubit q)
        {
            return __m__.Run<SNIPPET.PrepareRandomMessage, global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>(q);
        }
    }

    /// <summary>
    /// Returns one random Result by preparing a fresh qubit in |+⟩ and measuring it. Each call
    /// allocates and releases exactly one qubit.
    /// </summary>
    public class NextRandomBit : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result>, ICallable
    {
        public NextRandomBit (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "NextRandomBit";
        string ICallable.FullName => "SNIPPET.NextRandomBit";
        /// <summary>
        /// Allocate and Release are held as their concrete types rather than as ICallable, and they
        /// are applied directly to obtain and hand back the qubit.
        /// </summary>
        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release Release { get; set; }
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result> MicrosoftQuantumMeasurementMResetZ { get; set; }
        /// <summary>
        /// SetPlus is resolved through the factory, just as the other operations here resolve their
        /// callees. Any replacement given to the factory would also be picked up here.
        /// </summary>
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> SetPlus { get; set; }
        public override Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result> Body => (__in__) =>
        {
            // The qubit is released in the finally block after the return value has been computed,
            // so the measurement always happens before release.
            var q = this.Allocate.Apply();
            // failure records whether the try block threw, so the finally block can tell the error
            // path from the normal one.
            global::System.Exception failure = null;
            try
            {
                // SetPlus resets q before applying H, so the measured state is always |+⟩ whatever
                // state Allocate hands out.
                this.SetPlus.Apply(q);
                // MResetZ measures in the Z basis and returns the qubit to |0⟩, so the qubit goes
                // back to the allocator reset. For |+⟩ the result is Zero or One, each with
                // probability one half.
                return (this.MicrosoftQuantumMeasurementMResetZ.Apply(q));
            }
            catch (global::System.Exception caught)
            {
                // The exception is stored before it is rethrown. Without this, the finally block
                // would see null and try to release the qubit.
                failure = caught;
                throw failure;
            }
            finally
            {
                // An exception from the body is rethrown here before Release runs, so on failure
                // the qubit is never released; only the normal path reaches Release.
                if (failure != null)
                {
                    // Throwing from finally means the Release below is skipped, so the exception
                    // that reaches the caller is the one stored in failure.
                    throw failure;
                }

                // This line is reached only on the normal path, after MResetZ, so the qubit is
                // handed back in |0⟩.
                this.Release.Apply(q);
            }
        }
        ;

        public override void Init()
        {
            this.Allocate = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.Release = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.MicrosoftQuantumMeasurementMResetZ = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result>>(typeof(global::Microsoft.Quantum.Measurement.MResetZ));
            this.SetPlus = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.SetPlus));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// The Result is wrapped in a one-element tuple so that the simulator receives tuple-shaped
        /// output data.
        /// </summary>
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.Result data) => new QTuple<global::Microsoft.Quantum.Simulation.Core.Result>(data);
        /// <summary>
        /// Takes only the factory. Each awaited task yields one Result, and repeated calls give
        /// independent bits, because each call prepares a fresh qubit.
        /// </summary>
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.Result> Run(IOperationFactory __m__)
        {
            return __m__.Run<SNIPPET.NextRandomBit, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result>(QVoid.Instance);
        }
    }

    public partial class TestPrepareQubits : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result>, ICallable
    {
        public TestPrepareQubits (IOperationFactory m) : base (m)
        {
        }

        string ICallable.Name => "TestPrepareQubits";
        string ICallable.FullName => "SNIPPET.TestPrepareQubits";
        /// <summary>
        /// ApplyToEach and DumpMachine are generic operations, so they are fetched as untyped
        /// ICallable and specialised where they are used.
        /// </summary>
        protected ICallable MicrosoftQuantumCanonApplyToEach { get; set; }
        /// <summary>
        /// Like ApplyToEach, DumpMachine is resolved from an open generic type and has its type
        /// argument supplied only where it is applied.
        /// </summary>
        protected ICallable MicrosoftQuantumDiagnosticsDumpMachine { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate { get; set; }
        /// <summary>
        /// Measure takes an array of Paulis paired with an array of qubits and returns a single
        /// Result, so both arrays are supplied together.
        /// </summary>
        protected ICallable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Pauli>,global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>), global::Microsoft.Quantum.Simulation.Core.Result> MicrosoftQuantumIntrinsicMeasure { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release Release { get; set; }
        /// <summary>
        /// ResetAll takes a whole qubit array at once, whereas the Reset used by SetPlus and
        /// SetMinus acts on one qubit.
        /// </summary>
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicResetAll { get; set; }
        /// <summary>
        /// Holds PrepareRandomMessage, so each use puts one qubit into |-⟩ or |+⟩ at random and
        /// prints which one it chose.
        /// </summary>
        protected ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid> PrepareRandomMessage { get; set; }
        /// <summary>
        /// The body is MeasureRandomMessages, declared in another part of this partial class.
        /// </summary>
        public override Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result> Body => this.MeasureRandomMessages;
        /// <summary>
        /// As in the other operations, every property above stays null until this runs, and Body
        /// depends on all of them having been set.
        /// </summary>
        public override void Init()
        {
            // typeof with an empty type argument list names the open generic ApplyToEach, which is
            // why the result is stored as an untyped ICallable.
            this.MicrosoftQuantumCanonApplyToEach = this.Factory.Get<ICallable>(typeof(global::Microsoft.Quantum.Canon.ApplyToEach<>));
            this.MicrosoftQuantumDiagnosticsDumpMachine = this.Factory.Get<ICallable>(typeof(global::Microsoft.Quantum.Diagnostics.DumpMachine<>));
            this.Allocate = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.MicrosoftQuantumIntrinsicMeasure = this.Factory.Get<ICallable<(global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Pauli>,global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>), global::Microsoft.Quantum.Simulation.Core.Result>>(typeof(global::Microsoft.Quantum.Intrinsic.Measure));
            this.Release = this.Factory.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.MicrosoftQuantumIntrinsicResetAll = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.ResetAll));
            this.PrepareRandomMessage = this.Factory.Get<ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.PrepareRandomMessage));
        }

        public override IApplyData __dataIn(global::Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// The single Result is wrapped in a QTuple, the same way NextRandomBit shapes its output.
        /// </summary>
        public override IApplyData __dataOut(global::Microsoft.Quantum.Simulation.Core.Result data) => new QTuple<global::Microsoft.Quantum.Simulation.Core.Result>(data);
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.Result> Run(IOperationFactory __m__)
        {
            // The operation is started from QVoid.Instance, and the task it returns carries the
            // Result that Body produces.
            return __m__.Run<SNIPPET.TestPrepareQubits, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.Result>(QVoid.Instance);
        }
    }
}
