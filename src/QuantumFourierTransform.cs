/*
 * Implements, for the Q# simulation runtime, a quantum Fourier transform over a qubit register and
 * a classical function that turns binary fraction digits into a double. Each class's __Init__
 * fetches the gates and math callables it uses from the operation factory into its protected
 * properties. The transform's four bodies (plain, adjoint, controlled, controlled adjoint) read
 * those properties. The static Run methods start each callable through a factory and return a task
 * that completes with its result.
 */
using System;
using System.Linq;
using System.Numerics;
using Microsoft.Quantum.Core;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace SNIPPET
{
    /// # Summary
    /// Performs a quantum Fourier transform on a register of qubits.
    ///
    /// # Remarks
    /// The register is reversed at the end of the transform.
    /// Adjoint QuantumFourierTransform performs the inverse transform.
    [SourceLocation("C:\\snippet_f4ae1d30-86f7-4e5c-9a58-be7c3ca807c3.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("C:\\snippet_f4ae1d30-86f7-4e5c-9a58-be7c3ca807c3.qs", OperationFunctor.Adjoint, 2, -1)]
    [SourceLocation("C:\\snippet_f4ae1d30-86f7-4e5c-9a58-be7c3ca807c3.qs", OperationFunctor.Controlled, 2, -1)]
    [SourceLocation("C:\\snippet_f4ae1d30-86f7-4e5c-9a58-be7c3ca807c3.qs", OperationFunctor.ControlledAdjoint, 2, -1)]
    public class QuantumFourierTransform : Unitary<IQArray<Qubit>>, ICallable, IApplyData
    {
        public QuantumFourierTransform(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "QuantumFourierTransform";
        string ICallable.FullName => "SNIPPET.QuantumFourierTransform";
        protected ICallable Length__ { get; set; }

        protected IUnitary<Qubit> HadamardGate { get; set; }

        protected ICallable<Int64, Double> Microsoft__Quantum__Convert__IntAsDouble { get; set; }

        protected IUnitary<(Double,Qubit)> PhaseRotationGate { get; set; }

        protected ICallable<QVoid, Double> Microsoft__Quantum__Math__PI { get; set; }

        protected ICallable<(Double,Double), Double> Microsoft__Quantum__Math__PowD { get; set; }

        protected IUnitary<(Qubit,Qubit)> SWAP__ { get; set; }

        protected ICallable<QRange, QRange> RangeReverse__ { get; set; }

        /// <summary>
        /// For each qubit i, a Hadamard is followed by controlled phase rotations from every later
        /// qubit j, and a final pass of swaps reverses the register; an empty register gives an
        /// empty range, so no gate is applied.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid> __Body__ => (__in__) =>
        {
            var qs = __in__;
            foreach (var i in new QRange(0L, (qs.Length - 1L)))
            {
                HadamardGate.Apply(qs[i]);
                if (i != (qs.Length - 1L))
                {
                    foreach (var j in new QRange((i + 1L), (qs.Length - 1L)))
                    {
                        // The exponent is j - i + 1, so the neighbouring qubit (j = i + 1) gives
                        // 2^2 and an angle of 2π/4 = π/2, and j = i + 2 gives π/4.
                        var exponent = (1.0 + Microsoft__Quantum__Convert__IntAsDouble.Apply((j - i)));
                        // qs[j] is the control and qs[i] is the target, so each later qubit adds a
                        // phase of 2π / 2^(j-i+1) to qs[i].
                        PhaseRotationGate.Controlled.Apply(((new QArray<Qubit>(qs[j])), (((2.0 * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance)) / Microsoft__Quantum__Math__PowD.Apply((2.0, exponent))), qs[i])));
                    }
                }
            }

            // For a 4-qubit register this swaps 0↔3 at i = 0 and 1↔2 at i = 1; at i = 2 and i = 3
            // the condition fails, so no pair is swapped twice.
            foreach (var i in new QRange(0L, (qs.Length - 1L)))
            {
                // Only the first half swaps, each pair once; this skips the middle index of an
                // odd-length register, where both operands of SWAP would be the same qubit.
                if (i < ((qs.Length - 1L) - i))
                {
                    SWAP__.Apply((qs[i], qs[((qs.Length - 1L) - i)]));
                }
            }

            return QVoid.Instance;
        }

        ;

        /// <summary>
        /// Inverts the body by running every gate adjoint in exactly the reverse order: the swaps
        /// first, then the rotations and Hadamards with i and j both counting down.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid> __AdjointBody__ => (__in__) =>
        {
            var qs = __in__;
            // The swap pass ran last in the body, so it is undone first here; RangeReverse turns
            // 0..n-1 into n-1..0.
            foreach (var i in RangeReverse__.Apply(new QRange(0L, (qs.Length - 1L))))
            {
                if (i < ((qs.Length - 1L) - i))
                {
                    SWAP__.Adjoint.Apply((qs[i], qs[((qs.Length - 1L) - i)]));
                }
            }

            // Within each i, all rotations are undone before the Hadamard, mirroring the body,
            // where the Hadamard came before them.
            foreach (var i in RangeReverse__.Apply(new QRange(0L, (qs.Length - 1L))))
            {
                if (i != (qs.Length - 1L))
                {
                    foreach (var j in RangeReverse__.Apply(new QRange((i + 1L), (qs.Length - 1L))))
                    {
                        var exponent = (1.0 + Microsoft__Quantum__Convert__IntAsDouble.Apply((j - i)));
                        // The same angle as in the body is computed and handed to the adjoint
                        // rotation, which applies the opposite phase.
                        PhaseRotationGate.Controlled.Adjoint.Apply(((new QArray<Qubit>(qs[j])), (((2.0 * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance)) / Microsoft__Quantum__Math__PowD.Apply((2.0, exponent))), qs[i])));
                    }
                }

                // The Hadamard on qs[i] comes last for this i because in the body it was the first
                // gate applied to qs[i].
                HadamardGate.Adjoint.Apply(qs[i]);
            }

            return QVoid.Instance;
        }

        ;

        /// <summary>
        /// Same gate sequence as the body, but every gate also takes the caller's control qubits,
        /// so the whole transform acts only where those controls are all set.
        /// </summary>
        public override Func<(IQArray<Qubit>, IQArray<Qubit>), QVoid> __ControlledBody__ => (__in__) =>
        {
            var (__controls__, __rest__) = __in__;
            var qs = __rest__;
            foreach (var i in new QRange(0L, (qs.Length - 1L)))
            {
                HadamardGate.Controlled.Apply((__controls__, qs[i]));
                if (i != (qs.Length - 1L))
                {
                    foreach (var j in new QRange((i + 1L), (qs.Length - 1L)))
                    {
                        var exponent = (1.0 + Microsoft__Quantum__Convert__IntAsDouble.Apply((j - i)));
                        // Controlled.Controlled joins two control sets: the outer call takes the
                        // caller's controls, and the inner one keeps qs[j] as the rotation's own
                        // control.
                        PhaseRotationGate.Controlled.Controlled.Apply((__controls__, ((new QArray<Qubit>(qs[j])), (((2.0 * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance)) / Microsoft__Quantum__Math__PowD.Apply((2.0, exponent))), qs[i]))));
                    }
                }
            }

            foreach (var i in new QRange(0L, (qs.Length - 1L)))
            {
                if (i < ((qs.Length - 1L) - i))
                {
                    SWAP__.Controlled.Apply((__controls__, (qs[i], qs[((qs.Length - 1L) - i)])));
                }
            }

            return QVoid.Instance;
        }

        ;

        /// <summary>
        /// Mirrors the adjoint body, with the caller's controls added to every reversed, adjoint
        /// gate.
        /// </summary>
        public override Func<(IQArray<Qubit>, IQArray<Qubit>), QVoid> __ControlledAdjointBody__ => (__in__) =>
        {
            var (__controls__, __rest__) = __in__;
            var qs = __rest__;
            foreach (var i in RangeReverse__.Apply(new QRange(0L, (qs.Length - 1L))))
            {
                if (i < ((qs.Length - 1L) - i))
                {
                    // Applies the adjoint swap under the caller's controls.
                    SWAP__.Adjoint.Controlled.Apply((__controls__, (qs[i], qs[((qs.Length - 1L) - i)])));
                }
            }

            foreach (var i in RangeReverse__.Apply(new QRange(0L, (qs.Length - 1L))))
            {
                if (i != (qs.Length - 1L))
                {
                    foreach (var j in RangeReverse__.Apply(new QRange((i + 1L), (qs.Length - 1L))))
                    {
                        var exponent = (1.0 + Microsoft__Quantum__Convert__IntAsDouble.Apply((j - i)));
                        // Applies the adjoint of the singly controlled rotation, with the caller's
                        // controls added on the outside.
                        PhaseRotationGate.Controlled.Adjoint.Controlled.Apply((__controls__, ((new QArray<Qubit>(qs[j])), (((2.0 * Microsoft__Quantum__Math__PI.Apply(QVoid.Instance)) / Microsoft__Quantum__Math__PowD.Apply((2.0, exponent))), qs[i]))));
                    }
                }

                HadamardGate.Adjoint.Controlled.Apply((__controls__, qs[i]));
            }

            return QVoid.Instance;
        }

        ;

        /// <summary>
        /// The bodies read these properties, and they are assigned only here, so this has to run
        /// before any body is used.
        /// </summary>
        public override void __Init__()
        {
            this.Length__ = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Core.Length<>));
            this.HadamardGate = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.Microsoft__Quantum__Convert__IntAsDouble = this.__Factory__.Get<ICallable<Int64, Double>>(typeof(Microsoft.Quantum.Convert.IntAsDouble));
            this.PhaseRotationGate = this.__Factory__.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.R1));
            this.Microsoft__Quantum__Math__PI = this.__Factory__.Get<ICallable<QVoid, Double>>(typeof(Microsoft.Quantum.Math.PI));
            this.Microsoft__Quantum__Math__PowD = this.__Factory__.Get<ICallable<(Double,Double), Double>>(typeof(Microsoft.Quantum.Math.PowD));
            this.SWAP__ = this.__Factory__.Get<IUnitary<(Qubit,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.SWAP));
            this.RangeReverse__ = this.__Factory__.Get<ICallable<QRange, QRange>>(typeof(Microsoft.Quantum.Core.RangeReverse));
        }

        /// <summary>
        /// The qubit array is passed on as the call's data as it is, and the QVoid result is
        /// returned unchanged.
        /// </summary>
        public override IApplyData __DataIn__(IQArray<Qubit> data) => data;
        public override IApplyData __DataOut__(QVoid data) => data;

        /// # Summary
        /// Performs a quantum Fourier transform on a register of qubits.
        ///
        /// # Remarks
        /// The register is reversed at the end of the transform.
        /// Adjoint QuantumFourierTransform performs the inverse transform.
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> qs)
        {
            // Runs the transform through the given factory, for example a simulator, and the task
            // completes once every gate has been applied.
            return __m__.Run<QuantumFourierTransform, IQArray<Qubit>, QVoid>(qs);
        }
    }

    /// # Summary
    /// Converts from binary to decimal representation of thetas.
    ///
    /// # Input
    /// ## theta_bin
    /// The binary digits of the fraction, most significant first.
    ///
    /// # Output
    /// A decimal-valued angle $\theta$.
    [SourceLocation("C:\\snippet_a77d2461-646c-4fa9-833b-a3aa93a76436.qs", OperationFunctor.Body, 2, -1)]
    public class ThetaDecimal : Function<IQArray<Int64>, Double>, ICallable, IApplyData
    {
        public ThetaDecimal(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "ThetaDecimal";
        string ICallable.FullName => "SNIPPET.ThetaDecimal";
        protected ICallable Length__ { get; set; }

        protected ICallable<Int64, Double> Microsoft__Quantum__Convert__IntAsDouble { get; set; }

        protected ICallable<(Double,Double), Double> Microsoft__Quantum__Math__PowD { get; set; }

        /// <summary>
        /// Adds digit i divided by 2^(i+1): for [1, 0, 1] this gives 1/2 + 0/4 + 1/8 = 0.625.
        /// </summary>
        public override Func<IQArray<Int64>, Double> __Body__ => (__in__) =>
        {
            var theta_bin = __in__;
            var theta_dec = 0.0;
            // An empty array makes the range 0..-1 empty, so the result stays 0.0.
            foreach (var i in new QRange(0L, (theta_bin.Length - 1L)))
            {
                // The digit is not checked to be 0 or 1; any integer is scaled by the same weight,
                // so a 2 at index 0 adds 1.0.
                theta_dec += (Microsoft__Quantum__Convert__IntAsDouble.Apply(theta_bin[i]) / Microsoft__Quantum__Math__PowD.Apply((2.0, Microsoft__Quantum__Convert__IntAsDouble.Apply((i + 1L)))));
            }

            return theta_dec;
        }

        ;

        public override void __Init__()
        {
            this.Length__ = this.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Core.Length<>));
            this.Microsoft__Quantum__Convert__IntAsDouble = this.__Factory__.Get<ICallable<Int64, Double>>(typeof(Microsoft.Quantum.Convert.IntAsDouble));
            this.Microsoft__Quantum__Math__PowD = this.__Factory__.Get<ICallable<(Double,Double), Double>>(typeof(Microsoft.Quantum.Math.PowD));
        }

        public override IApplyData __DataIn__(IQArray<Int64> data) => data;
        /// <summary>
        /// A plain double does not implement IApplyData, so the result is wrapped in a one-element
        /// QTuple.
        /// </summary>
        public override IApplyData __DataOut__(double data) => new QTuple<Double>(data);

        /// # Summary
        /// Converts from binary to decimal representation of thetas.
        ///
        /// # Input
        /// ## theta_bin
        /// The binary digits of the fraction, most significant first.
        ///
        /// # Output
        /// A decimal-valued angle $\theta$.
        public static System.Threading.Tasks.Task<double> Run(IOperationFactory __m__, IQArray<Int64> theta_bin)
        {
            // Evaluates the function through the given factory, and the task completes with the
            // summed fraction.
            return __m__.Run<ThetaDecimal, IQArray<Int64>, double>(theta_bin);
        }
    }
}
