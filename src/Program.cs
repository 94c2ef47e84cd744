/*
 * Builds a four-qubit operation that a runtime factory runs. The operation allocates four qubits,
 * applies a fixed sequence of CNOT, rotation and Hadamard gates, and measures qubit 0. It returns
 * the outcomes as an array of booleans. __Init__ fetches each gate and helper from the factory
 * into protected properties, and the lambda returned by __Body__ then calls them in a set order.
 * The qubits are reset and released unless the gate sequence throws. Run hands the operation and
 * an empty input to a factory and returns the pending result.
 */
using System;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Canon;
using Microsoft.Quantum.Simulation.Core;
using System.Threading.Tasks;
using System.Resources;

namespace SNIPPET
{
    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 6, -1)]
    public class Program : Operation<QVoid, IQArray<Boolean>>, ICallable, IApplyData
    {
        public Program(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name
        {
            get
            {
                return "Program";
            }
        }

        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.Program";
            }
        }

        /// <summary>
        /// This and the gate properties below stay unset until __Init__ assigns them, and __Body__
        /// calls them without null checks, so __Init__ must run first.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Intrinsic.Release Release__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Qubit, Qubit>> CNOT__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>> Rz__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>> Ry__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>> R1__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.IUnitary<Qubit> H__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Qubit, Result> Microsoft__Quantum__Measurement__MResetZ
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<IQArray<Qubit>, QVoid> ResetAll__
        {
            get;
            set;
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<IQArray<Result>, IQArray<Boolean>> Microsoft__Quantum__Convert__ResultArrayAsBoolArray
        {
            get;
            set;
        }

        public override global::System.Func<QVoid, IQArray<Boolean>> __Body__
        {
            get
            {
                return (__in) =>
                {
                    // The array has four slots, but only index 0 is written below, so slots 1 to 3
                    // keep whatever Create filled them with.
                    var results__ = QArray<Result>.Create(4L);
                    // Qubits are addressed as q[0L] to q[3L]; these indices must stay below 4.
                    var q = Allocate__.Apply(4L);
                    // This flag decides in the finally block whether the qubits are handed back.
                    bool releaseQubits = true;

                    try
                    {
                        try
                        {
                            // Three CNOTs with alternating control and target swap the states of
                            // q1 and q2. For q1=1 and q2=0, the first makes (1,1), the second
                            // (0,1), and the third leaves (0,1).
                            CNOT__.Apply((q[1L], q[2L]));
                            CNOT__.Apply((q[2L], q[1L]));
                            CNOT__.Apply((q[1L], q[2L]));
                            // Applies an Rz, Ry, Rz group with opposite-signed Rz angles, then two
                            // R1 calls. The Ry and the second R1 use angle 0.0.
                            Rz__.Apply((-0.7853981633974483, q[1L])); Ry__.Apply((0.0, q[1L])); Rz__.Apply((0.7853981633974483, q[1L]));
                            R1__.Apply((-0.7853981633974483, q[1L])); R1__.Apply((0.0, q[1L]));
                            Rz__.Apply((-0.7853981633974483, q[2L])); Ry__.Apply((0.0, q[2L])); Rz__.Apply((0.7853981633974483, q[2L]));
                            R1__.Apply((-0.7853981633974483, q[2L])); R1__.Apply((0.0, q[2L]));
                            // Uses the same three-CNOT swap, this time on q0 and q3.
                            CNOT__.Apply((q[0L], q[3L]));
                            CNOT__.Apply((q[3L], q[0L]));
                            CNOT__.Apply((q[0L], q[3L]));
                            // Each of q0, q1 and q2 gets an H, then a CNOT from the next qubit
                            // between two rotation groups of opposite sign. q3 only gets rotations
                            // and a final H.
                            H__.Apply(q[0L]);
                            CNOT__.Apply((q[1L], q[0L]));
                            Rz__.Apply((0.7853981633974483, q[0L])); Ry__.Apply((0.0, q[0L])); Rz__.Apply((-0.7853981633974483, q[0L]));
                            R1__.Apply((0.7853981633974483, q[0L])); R1__.Apply((0.0, q[0L]));
                            CNOT__.Apply((q[1L], q[0L]));
                            Rz__.Apply((-0.7853981633974483, q[0L])); Ry__.Apply((0.0, q[0L])); Rz__.Apply((0.7853981633974483, q[0L]));
                            R1__.Apply((-0.7853981633974483, q[0L])); R1__.Apply((0.0, q[0L]));
                            H__.Apply(q[1L]);
                            CNOT__.Apply((q[2L], q[1L]));
                            Rz__.Apply((0.7853981633974483, q[1L])); Ry__.Apply((0.0, q[1L])); Rz__.Apply((-0.7853981633974483, q[1L]));
                            R1__.Apply((0.7853981633974483, q[1L])); R1__.Apply((0.0, q[1L]));
                            CNOT__.Apply((q[2L], q[1L]));
                            Rz__.Apply((-0.7853981633974483, q[1L])); Ry__.Apply((0.0, q[1L])); Rz__.Apply((0.7853981633974483, q[1L]));
                            R1__.Apply((-0.7853981633974483, q[1L])); R1__.Apply((0.0, q[1L]));
                            H__.Apply(q[2L]);
                            Rz__.Apply((-0.7853981633974483, q[3L])); Ry__.Apply((0.0, q[3L])); Rz__.Apply((0.7853981633974483, q[3L]));
                            R1__.Apply((-0.7853981633974483, q[3L])); R1__.Apply((0.0, q[3L]));
                            CNOT__.Apply((q[3L], q[2L]));
                            Rz__.Apply((0.7853981633974483, q[2L])); Ry__.Apply((0.0, q[2L])); Rz__.Apply((-0.7853981633974483, q[2L]));
                            R1__.Apply((0.7853981633974483, q[2L])); R1__.Apply((0.0, q[2L]));
                            CNOT__.Apply((q[3L], q[2L]));
                            Rz__.Apply((-0.7853981633974483, q[2L])); Ry__.Apply((0.0, q[2L])); Rz__.Apply((0.7853981633974483, q[2L]));
                            R1__.Apply((-0.7853981633974483, q[2L])); R1__.Apply((0.0, q[2L]));
                            H__.Apply(q[3L]);
                            // Only q0 is measured. MResetZ also returns it to Zero, and its result
                            // goes into slot 0.
                            results__.Modify(0L, Microsoft__Quantum__Measurement__MResetZ.Apply(q[0L]));
                            // Resets all four qubits before the finally block releases them.
                            ResetAll__.Apply(q);
                        }
                        catch
                        {
                            // On any exception the flag is cleared so the finally block skips
                            // Release. The exception is then rethrown unchanged.
                            releaseQubits = false;
                            throw;
                        }
                    }
                    finally
                    {
                        // True only when the try body finished without throwing.
                        if (releaseQubits)
                        {
                            Release__.Apply(q);
                        }
                    }

                    // Runs after the qubits are released and converts a copy of the results. For
                    // example, a One in slot 0 becomes true at index 0.
                    var output = Microsoft__Quantum__Convert__ResultArrayAsBoolArray.Apply(results__?.Copy());

                    return output;
                };
            }
        }

        /// <summary>
        /// Resolves each dependency by type from the operation factory, so the factory decides
        /// which implementation each gate property calls.
        /// </summary>
        public override void __Init__()
        {
            Allocate__ = __Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            Release__ = __Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            CNOT__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Qubit, Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            Rz__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.Rz));
            Ry__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.Ry));
            R1__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Double, Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.R1));
            H__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            Microsoft__Quantum__Measurement__MResetZ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Qubit, Result>>(typeof(Microsoft.Quantum.Measurement.MResetZ));
            ResetAll__ = __Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<IQArray<Qubit>, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
            Microsoft__Quantum__Convert__ResultArrayAsBoolArray = __Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<IQArray<Result>, IQArray<Boolean>>>(typeof(Microsoft.Quantum.Convert.ResultArrayAsBoolArray));
        }

        /// <summary>
        /// The empty input passes straight through as the apply data.
        /// </summary>
        public override IApplyData __DataIn__(QVoid data)
        {
            return data;
        }

        /// <summary>
        /// The boolean array is returned unchanged as the output apply data.
        /// </summary>
        public override IApplyData __DataOut__(IQArray<Boolean> data)
        {
            return data;
        }

        /// <summary>
        /// Runs the operation on the given factory with QVoid.Instance as input. The task completes
        /// with the boolean results.
        /// </summary>
        public static System.Threading.Tasks.Task<IQArray<Boolean>> Run(IOperationFactory __m__)
        {
            return __m__.Run<Program, QVoid, IQArray<Boolean>>(QVoid.Instance);
        }
    }
}
