/*
 * Runs one fixed three-qubit circuit on a quantum simulator and returns the three measurement
 * results. The static Run method hands the operation to a factory with an empty input. __Init__
 * then fetches every gate from that same factory, and __Body__ relies on those gate properties
 * being set. The body allocates three qubits and resets them. It applies a fixed sequence of
 * rotations and controlled-NOTs, measures each qubit into a result array, resets the qubits again
 * and releases them.
 */
namespace SNIPPET {
    using System;
    using global::Microsoft.Quantum.Core;
    using global::Microsoft.Quantum.Intrinsic;
    using global::Microsoft.Quantum.Simulation.Core;
    [global::Microsoft.Quantum.Simulation.Core.SourceLocationAttribute("C:\\snippet_.qs", global::Microsoft.Quantum.Simulation.Core.OperationFunctor.@Body, 5, -1)]
    public class TketCircuit : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Result>>, global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.IApplyData {
        #region Constructors

        /// <summary>
        /// This passes the factory to the base. The gate properties below stay unset until __Init__
        /// assigns them.
        /// </summary>
        public TketCircuit(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        #endregion

        #region Properties
        string global::Microsoft.Quantum.Simulation.Core.ICallable.Name => "TketCircuit";

        string global::Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.TketCircuit";

        /// <summary>
        /// Qubits obtained from Allocate__ are handed back to Release__ in the body's finally
        /// block, but only on the normal path.
        /// </summary>
        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate__ 
        { get; set; }

        protected global::Microsoft.Quantum.Intrinsic.Release Release__ 
        { get; set; }

        /// <summary>
        /// ResetAll__ runs twice: before the gates, so the circuit starts from a known state, and
        /// after measuring, so the qubits are back in that state when released.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid> ResetAll__ 
        { get; set; }

        /// <summary>
        /// Rz__ and Ry__ take an (angle, qubit) tuple, with the angle in radians.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::System.Double, global::Microsoft.Quantum.Simulation.Core.Qubit)> Rz__ 
        { get; set; }

        /// <summary>
        /// The tuple is ordered (control, target).
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit)> CNOT__ 
        { get; set; }

        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::System.Double, global::Microsoft.Quantum.Simulation.Core.Qubit)> Ry__ 
        { get; set; }

        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> Y__ 
        { get; set; }

        /// <summary>
        /// The tuple is ordered (control, control, target).
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit)> CCNOT__ 
        { get; set; }

        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result> M__ 
        { get; set; }

        /// <summary>
        /// The body ignores its QVoid input and builds its result only from the fixed gate list.
        /// </summary>
        public override Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Result>> __Body__ => (__in__) =>
        {
            // All three slots are pre-filled with Zero, and Modify overwrites each one after
            // measurement. If a gate throws earlier, this array is never returned.
            var __result__ = new global::Microsoft.Quantum.Simulation.Core.QArray<Result>(Result.Zero, Result.Zero, Result.Zero);
            // Three qubits are allocated and addressed with long indexes 0 to 2.
            var ps = Allocate__.Apply(3L);
            bool __releaseQubits__ = true;
            try
            {
                // The gates below act on shared qubits, so reordering them or changing any angle
                // changes the measured distribution.
                ResetAll__.Apply(ps);
                Rz__.Apply((10.995574287564276, ps[0L]));
                Rz__.Apply((1.34864440461624, ps[1L]));
                // Qubit 2 controls a flip of qubit 0.
                CNOT__.Apply((ps[2L], ps[0L]));
                Ry__.Apply((3.141592653589793, ps[1L]));
                Rz__.Apply((2.92741986530538, ps[0L]));
                Rz__.Apply((12.112449613158724, ps[2L]));
                CNOT__.Apply((ps[1L], ps[2L]));
                Rz__.Apply((10.773422365385612, ps[2L]));
                Ry__.Apply((12.474745731589001, ps[2L]));
                CNOT__.Apply((ps[1L], ps[2L]));
                CNOT__.Apply((ps[1L], ps[0L]));
                Rz__.Apply((10.142161820984793, ps[2L]));
                Rz__.Apply((1.49201555736808, ps[0L]));
                Ry__.Apply((0.923533307105729, ps[2L]));
                CNOT__.Apply((ps[1L], ps[0L]));
                Rz__.Apply((10.923743693633453, ps[2L]));
                Y__.Apply((ps[0L]));
                Rz__.Apply((10.995574287564276, ps[1L]));
                // Qubit 0 flips only when qubits 2 and 1 are both One.
                CCNOT__.Apply((ps[2L], ps[1L], ps[0L]));
                // Writing slot i from qubit i keeps the result index equal to the qubit index.
                __result__.Modify(0L, M__.Apply(ps[0L]));
                __result__.Modify(1L, M__.Apply(ps[1L]));
                __result__.Modify(2L, M__.Apply(ps[2L]));
                ResetAll__.Apply(ps);
                // Returning from inside try still runs the finally block, so the qubits are
                // released before the caller sees the result.
                return __result__;
            }
            catch
            {
                // On any exception, clearing the flag makes finally skip Release__, and the bare
                // throw rethrows with the original stack trace.
                __releaseQubits__ = false;
                throw;
            }
            finally
            {
                if (__releaseQubits__)
                {
                    Release__.Apply(ps);
                }
            }
        };
        #endregion

        #region Methods

        /// <summary>
        /// Each gate is resolved by its intrinsic type. The generic argument is the interface shape
        /// that the body calls through.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = (this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate)));
            this.Release__ = (this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release)));
            this.ResetAll__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, global::Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.ResetAll)));
            this.Rz__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(global::System.Double, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.Rz)));
            this.CNOT__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.CNOT)));
            this.Ry__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(global::System.Double, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.Ry)));
            this.Y__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.Y)));
            this.CCNOT__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.CCNOT)));
            this.M__ = (this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.Qubit, global::Microsoft.Quantum.Simulation.Core.Result>>(typeof(global::Microsoft.Quantum.Intrinsic.M)));
        }

        /// <summary>
        /// Both methods return their argument unchanged, since QVoid and IQArray&lt;Result&gt;
        /// already satisfy IApplyData.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(IQArray<Result> data) => data;

        /// <summary>
        /// This is the entry point: it passes QVoid.Instance because the operation has no input,
        /// and the task completes with the three measured Results.
        /// </summary>
        public static System.Threading.Tasks.Task<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Result>> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<global::SNIPPET.TketCircuit, global::Microsoft.Quantum.Simulation.Core.QVoid, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Result>>(global::Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
        #endregion
    }
}
