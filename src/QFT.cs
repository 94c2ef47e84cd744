/*
 * Applies a quantum Fourier transform to a qubit register on the Q# simulation runtime, plus an
 * inverse built on top of it. QFT gets its gate operations from the operation factory in __Init__.
 * Each of its four bodies (plain, adjoint, controlled and controlled adjoint) then walks the
 * register, giving each qubit a Hadamard followed by R1Frac rotations controlled by the later
 * qubits, and applies ReverseRegister to the whole register. The adjoint bodies undo the same
 * steps in reverse order. inverse_QFT holds only a QFT instance and maps each of its own functors
 * onto the opposite-adjoint functor of QFT.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;

    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)0, 2, 13)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)1, 2, 13)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)2, 2, 13)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)3, 2, 13)]
    public class QFT : global::Microsoft.Quantum.Simulation.Core.Unitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>, global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.IApplyData
    {
        /// <summary>
        /// The factory m is kept by the base class and is read again by __Init__ to look up every
        /// operation this class calls.
        /// </summary>
        public QFT(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
        {
        }
        /// <summary>
        /// Name and FullName are explicit ICallable implementations, so they can be reached only
        /// through an ICallable reference.
        /// </summary>
        string global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "QFT"; }
        }

        string global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.QFT"; }
        }

        protected global::Microsoft.Quantum.Simulation.Core.ICallable Length__
        {
            get;
            set;
        }

        /// <summary>
        /// These operation properties stay null until __Init__ assigns them, and every body
        /// dereferences them, so __Init__ must run before any body is applied.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit> H__
        {
            get;
            set;
        }

        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Int64, Int64, global::Microsoft.Quantum.Simulation.Core.Qubit>> R1Frac__
        {
            get;
            set;
        }

        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>> ReverseRegister__
        {
            get;
            set;
        }

        /// <summary>
        /// Only the adjoint bodies use this, to walk both loops backwards.
        /// </summary>
        protected global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QRange, global::Microsoft.Quantum.Simulation.Core.QRange> RangeReverse__
        {
            get;
            set;
        }

        /// <summary>
        /// For n = 3 the gate order is H(q0), then rotations on q0 controlled by q1 and q2, then
        /// H(q1), then a rotation on q1 controlled by q2, then H(q2), then ReverseRegister. That
        /// gives n Hadamards and n(n-1)/2 controlled rotations, which is 3 and 3 here.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid>  __Body__ { get { return (__in__) =>
            {
                var register = __in__;
                var n = register.Length;
                // QRange(0, n-1) includes both ends, so each index is visited once. For an empty
                // register the range 0..-1 is empty, and only ReverseRegister runs.
                foreach (var qubitIdx in new QRange(0L, n - 1L))
                {
                    this.H__.Apply(register[qubitIdx]);
                    // The range qubitIdx+1..n-1 is empty for the last qubit, so it receives only
                    // the Hadamard.
                    foreach (var i in new QRange(qubitIdx + 1L, n - 1L))
                    {
                        // R1Frac(2, k, target) rotates by the fraction 2/2^k of pi, controlled on
                        // register[i], a qubit not yet transformed. For example, qubitIdx 0 gives
                        // k = 2 for i = 1 (pi/2) and k = 3 for i = 2 (pi/4). The nearer the
                        // control index is to the target, the larger the angle.
                        this.R1Frac__.Controlled.Apply((
                            new QArray<Qubit>(new [] { register[i] }),
                            (2L, i - qubitIdx + 1L, register[qubitIdx])));
                    }
                }
                // ReverseRegister runs once, after every rotation. The adjoint bodies undo it
                // before anything else, so it must stay the last step here for the two bodies to
                // mirror each other.
                this.ReverseRegister__.Apply(register);
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// The adjoint of a sequence of gates is the adjoints of those gates applied in reverse
        /// order. For n = 3 this gives: undo ReverseRegister, H†(q2), then the rotation on q1 from
        /// q2 and H†(q1), then the rotations on q0 from q2 and then from q1, and finally H†(q0).
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid>  __AdjointBody__ { get { return (__in__) =>
            {
                var register = __in__;
                var n = register.Length;
                this.ReverseRegister__.Adjoint.Apply(register);
                // RangeReverse turns 0..n-1 into n-1 down to 0, so the qubit that was transformed
                // last is restored first.
                foreach (var qubitIdx in RangeReverse__.Apply(new QRange(0L, n - 1L)))
                {
                    // The inner range is reversed as well, so the controls run from the highest
                    // index down. For the last qubit the range is empty, and that qubit gets only
                    // its adjoint Hadamard.
                    foreach (var i in RangeReverse__.Apply(new QRange(qubitIdx + 1L, n - 1L)))
                    {
                        this.R1Frac__.Controlled.Adjoint.Apply((
                            new QArray<Qubit>(new [] { register[i] }),
                            (2L, i - qubitIdx + 1L, register[qubitIdx])));
                    }
                    // The Hadamard comes after the rotations here because in the forward body it
                    // comes before them on the same qubit.
                    this.H__.Adjoint.Apply(register[qubitIdx]);
                }
                return QVoid.Instance;
            }
            ; } }


        /// <summary>
        /// Identical to the forward body, except that every gate, including ReverseRegister, also
        /// takes __controlQubits__ as extra controls. The whole transform therefore acts only where
        /// all those controls are set.
        /// </summary>
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledBody__ { get { return (__in__) =>
            {
                var (__controlQubits__, register) = __in__;
                var n = register.Length;
                foreach (var qubitIdx in new QRange(0L, n - 1L))
                {
                    this.H__.Controlled.Apply((__controlQubits__, register[qubitIdx]));
                    foreach (var i in new QRange(qubitIdx + 1L, n - 1L))
                    {
                        // Two layers of control are nested here. The outer Controlled takes
                        // __controlQubits__, and the inner one takes the single qubit register[i].
                        // The angle arguments are the same as in the uncontrolled body.
                        this.R1Frac__.Controlled.Controlled.Apply((__controlQubits__, (
                            new QArray<Qubit>(new [] { register[i] }),
                            (2L, i - qubitIdx + 1L, register[qubitIdx]))));
                    }
                }
                this.ReverseRegister__.Controlled.Apply((__controlQubits__, (register)));
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// Follows the adjoint body step for step, with __controlQubits__ added as controls to each
        /// gate.
        /// </summary>
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledAdjointBody__ { get { return (__in__) =>
            {
                var (__controlQubits__, register) = __in__;
                var n = register.Length;
                // Adjoint followed by Controlled gives the controlled version of the inverse. This
                // undoes the controlled ReverseRegister that the controlled body applies last.
                this.ReverseRegister__.Adjoint.Controlled.Apply((__controlQubits__, (register)));
                foreach (var qubitIdx in RangeReverse__.Apply(new QRange(0L, n - 1L)))
                {
                    foreach (var i in RangeReverse__.Apply(new QRange(qubitIdx + 1L, n - 1L)))
                    {
                        // The functor chain reads as a controlled version of the adjoint of the
                        // singly controlled rotation. The outer controls are __controlQubits__ and
                        // the inner control is register[i].
                        this.R1Frac__.Controlled.Adjoint.Controlled.Apply((__controlQubits__, (
                            new QArray<Qubit>(new [] { register[i] }),
                            (2L, i - qubitIdx + 1L, register[qubitIdx]))));
                    }
                    this.H__.Adjoint.Controlled.Apply((__controlQubits__, register[qubitIdx]));
                }
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// Each property is cast to the shape that its call sites use. R1Frac takes a numerator, a
        /// power and a target. RangeReverse maps one range to another.
        /// </summary>
        public override void __Init__()
        {
            this.Length__ = (global::Microsoft.Quantum.Simulation.Core.ICallable)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.ICallable>(typeof(global::Microsoft.Quantum.Core.Length<>));
            this.H__ = (global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
            this.R1Frac__ = (global::Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Int64, Int64, global::Microsoft.Quantum.Simulation.Core.Qubit>>)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::System.ValueTuple<Int64, Int64, global::Microsoft.Quantum.Simulation.Core.Qubit>>>(typeof(global::Microsoft.Quantum.Intrinsic.R1Frac));
            this.ReverseRegister__ = (global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>>(typeof(global::SNIPPET.ReverseRegister));
            this.RangeReverse__ = (global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QRange, global::Microsoft.Quantum.Simulation.Core.QRange>)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.ICallable<global::Microsoft.Quantum.Simulation.Core.QRange, global::Microsoft.Quantum.Simulation.Core.QRange>>(typeof(global::Microsoft.Quantum.Core.RangeReverse));
        }


        /// <summary>
        /// The input register is returned as the apply-data for this call, and the QVoid result is
        /// returned as the output data.
        /// </summary>
        public override IApplyData __DataIn__(IQArray<Qubit> data) => (data);
        public override IApplyData __DataOut__(QVoid data) => (data);

        /// <summary>
        /// Hands the operation type and its register to the factory's Run, which resolves and
        /// applies the operation and completes when it finishes.
        /// </summary>
        public static Task<QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> registers)
        {
            return __m__.Run<QFT, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>(registers);
        }
    }

    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)0, 13, -1)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)1, 13, -1)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)2, 13, -1)]
    [SourceLocation("/snippet_3a1ec2d6-c55c-440f-a690-c7fd96da506b.qs", (global::Microsoft.Quantum.Simulation.Core.OperationFunctor)3, 13, -1)]
    public class inverse_QFT : global::Microsoft.Quantum.Simulation.Core.Unitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>, global::Microsoft.Quantum.Simulation.Core.ICallable, global::Microsoft.Quantum.Simulation.Core.IApplyData
    {
        /// <summary>
        /// Like QFT, this keeps the factory so that __Init__ can resolve QFT through it.
        /// </summary>
        public inverse_QFT(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
        {
        }
        string global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "inverse_QFT"; }
        }

        string global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.inverse_QFT"; }
        }

        protected global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>> QFT__
        {
            get;
            set;
        }

        /// <summary>
        /// The forward body applies the adjoint of QFT, so it undoes the transform that QFT's body
        /// applies.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid>  __Body__ { get { return (__in__) =>
            {
                var register = __in__;
                this.QFT__.Adjoint.Apply(register);
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// Adjoint applied twice on QFT is QFT's own body, so undoing inverse_QFT runs the forward
        /// transform.
        /// </summary>
        public override Func<IQArray<Qubit>, QVoid>  __AdjointBody__ { get { return (__in__) =>
            {
                var register = __in__;
                this.QFT__.Adjoint.Adjoint.Apply(register);
                return QVoid.Instance;
            }
            ; } }


        /// <summary>
        /// The control qubits are passed straight through to QFT's controlled adjoint, so the
        /// inverse runs only where all the controls are set.
        /// </summary>
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledBody__ { get { return (__in__) =>
            {
                var (__controlQubits__, register) = __in__;
                this.QFT__.Adjoint.Controlled.Apply((__controlQubits__, (register)));
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// This is the controlled forward QFT, with the same control qubits passed through
        /// unchanged.
        /// </summary>
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledAdjointBody__ { get { return (__in__) =>
            {
                var (__controlQubits__, register) = __in__;
                this.QFT__.Adjoint.Adjoint.Controlled.Apply((__controlQubits__, (register)));
                return QVoid.Instance;
            }
            ; } }

        /// <summary>
        /// Every body here calls QFT__, so this must run before inverse_QFT is applied.
        /// </summary>
        public override void __Init__()
        {
            this.QFT__ = (global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>)this.__Factory__.Get<global::Microsoft.Quantum.Simulation.Core.IUnitary<global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>>>(typeof(global::SNIPPET.QFT));
        }


        public override IApplyData __DataIn__(IQArray<Qubit> data) => (data);
        public override IApplyData __DataOut__(QVoid data) => (data);

        /// <summary>
        /// Works the same as QFT.Run, but resolves inverse_QFT through the factory.
        /// </summary>
        public static Task<QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit> registers)
        {
            return __m__.Run<inverse_QFT, global::Microsoft.Quantum.Simulation.Core.IQArray<global::Microsoft.Quantum.Simulation.Core.Qubit>, QVoid>(registers);
        }
    }
}
