/*
 * Implements a reversible Q# operation that flips a target qubit according to a Boolean function
 * of seven input qubits. It computes intermediate values into twelve freshly allocated auxiliary
 * qubits, uses some of them as controls on the target, then undoes each step in reverse order so
 * every auxiliary is back at zero before release. Gates and library callables are resolved from
 * the operation factory in __Init__ and stored in properties shared by the body and the adjoint
 * body. Traced through the gates, the target flips exactly when input bits 0, 2, 4 and 6 are all
 * one and exactly two of bits 1, 3 and 5 are one. For example, inputs 1,1,1,1,1,0,1 flip it. The
 * adjoint repeats the same computation with the two target flips in swapped order, so it applies
 * the same mapping.
 */
#pragma warning disable 1591

namespace SNIPPET {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    
    /// <summary>
    /// Declares an operation with a body and an adjoint specialization, both tied to the same
    /// source position; it takes an input register and a target qubit and returns nothing.
    /// </summary>
    [SourceLocation("/snippet_b5fa0e85-894d-4963-94be-0890a99bf45e.qs", OperationFunctor.Body, 8, -1)]
    [SourceLocation("/snippet_b5fa0e85-894d-4963-94be-0890a99bf45e.qs", OperationFunctor.Adjoint, 8, -1)]
    public class Task4 : Adjointable<(IQArray<Qubit>, Qubit)>, ICallable, IApplyData {
        /// <summary>
        /// The base class keeps the factory; the gate properties stay unset until __Init__ runs.
        /// </summary>
        public Task4(IOperationFactory m) : base(m) {
        }
        
        /// <summary>
        /// Short and namespace-qualified names this operation reports to the runtime.
        /// </summary>
        string ICallable.Name => "Task4";
        string ICallable.FullName => "SNIPPET.Task4";
        
        /// <summary>
        /// Allocate__ and Release__ manage the auxiliary register; the body relies on every
        /// auxiliary being back at zero when Release__ is called.
        /// </summary>
        protected Allocate Allocate__ { get; set; }
        protected Release Release__ { get; set; }
        protected IUnitary<(Qubit, Qubit)> CNOT__ { get; set; }
        protected IUnitary<(Qubit, Qubit, Qubit)> CCNOT__ { get; set; }
        /// <summary>
        /// Generic callable that, given an integer and a unitary, yields that unitary controlled on
        /// a register holding the integer in little-endian bit order.
        /// </summary>
        protected ICallable Microsoft__Quantum__Canon__ControlledOnInt { get; set; }
        protected IUnitary<Qubit> X__ { get; set; }
        /// <summary>
        /// Generic callable that picks qubits from an array by a list of indices; it builds control
        /// registers from scattered positions.
        /// </summary>
        protected ICallable Microsoft__Quantum__Arrays__Subarray { get; set; }
        
        /// <summary>
        /// Requires at least seven input qubits; only indices 0 to 6 are read.
        /// </summary>
        public override Func<(IQArray<Qubit>, Qubit), QVoid> __Body__ => (__in__) => {
            var (inputValue, targetValue) = __in__;
            
            var input = inputValue;
            var target = targetValue;
            // All twelve auxiliaries start at zero; indices 0 to 4 hold counts of input bits, and
            // indices 5 to 11 hold comparisons built from those counts.
            IQArray<Qubit> aux = Allocate__.Apply(12L);
            bool releaseAux = true;
            try {
                try {
                    // aux[0] becomes the parity of bits 1, 3 and 5, which is the low bit of how
                    // many of them are one.
                    CNOT__.Apply((input[1L], aux[0L]));
                    CNOT__.Apply((input[3L], aux[0L]));
                    CNOT__.Apply((input[5L], aux[0L]));
                    // aux[1] becomes the sum of pairwise products mod 2, which is the high bit of
                    // that count: counts 0, 1, 2 and 3 give (aux[1], aux[0]) = 00, 01, 10 and 11;
                    // with two ones, exactly one pair product is one.
                    CCNOT__.Apply((input[1L], input[3L], aux[1L]));
                    CCNOT__.Apply((input[1L], input[5L], aux[1L]));
                    CCNOT__.Apply((input[3L], input[5L], aux[1L]));
                    // aux[2] is the parity of even-index bits 0, 2, 4 and 6, the low bit of their
                    // count.
                    CNOT__.Apply((input[0L], aux[2L]));
                    CNOT__.Apply((input[2L], aux[2L]));
                    CNOT__.Apply((input[4L], aux[2L]));
                    CNOT__.Apply((input[6L], aux[2L]));
                    // aux[3] sums the six pairwise products mod 2, which gives bit 1 of that
                    // count: three ones form three pairs, giving 1, while four ones form six
                    // pairs, giving 0.
                    CCNOT__.Apply((input[0L], input[2L], aux[3L]));
                    CCNOT__.Apply((input[0L], input[4L], aux[3L]));
                    CCNOT__.Apply((input[0L], input[6L], aux[3L]));
                    CCNOT__.Apply((input[2L], input[4L], aux[3L]));
                    CCNOT__.Apply((input[2L], input[6L], aux[3L]));
                    CCNOT__.Apply((input[4L], input[6L], aux[3L]));
                    // aux[4] flips only when all four even-index bits are one (15 is 1111). This
                    // supplies bit 2 for a count of four, so aux[4], aux[3] and aux[2] hold the
                    // count 0 to 4 in binary.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((15L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 2L, 4L, 6L}), input)), aux[4L]));
                    // aux[5] and aux[6] are the XORs of the low and high count bits of the two
                    // groups; both are zero only when the odd-index count equals the even-index
                    // count mod 4.
                    CNOT__.Apply((aux[0L], aux[5L]));
                    CNOT__.Apply((aux[2L], aux[5L]));
                    CNOT__.Apply((aux[1L], aux[6L]));
                    CNOT__.Apply((aux[3L], aux[6L]));
                    // Control value 0 fires only when aux[5] and aux[6] are both zero, so aux[7]
                    // records that the two counts agree mod 4.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{5L, 6L}), aux)), aux[7L]));
                    // aux[8] is zero when the odd-index count is 0 or 3 (its two bits are equal);
                    // aux[9] is zero when the even-index count mod 4 is 0 or 3.
                    CNOT__.Apply((aux[0L], aux[8L]));
                    CNOT__.Apply((aux[1L], aux[8L]));
                    CNOT__.Apply((aux[2L], aux[9L]));
                    CNOT__.Apply((aux[3L], aux[9L]));
                    // aux[10] is set only when both of those conditions hold.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{8L, 9L}), aux)), aux[10L]));
                    // These three gates compute aux[7] OR aux[10] into aux[11] as a XOR b XOR ab;
                    // for example, inputs 1 and 1 give 1 XOR 1 XOR 1 = 1.
                    CNOT__.Apply((aux[7L], aux[11L]));
                    CNOT__.Apply((aux[10L], aux[11L]));
                    CCNOT__.Apply((aux[7L], aux[10L], aux[11L]));
                    // Control value 1 in little-endian order needs aux[4] = 1 and aux[11] = 0.
                    // With aux[4] set, the even-index count is 4, so aux[2] and aux[3] are zero
                    // and aux[11] reduces to an odd-index count of 0 or 3. This flip therefore
                    // fires for odd-index counts 1 and 2.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((1L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{4L, 11L}), aux)), target));
                    // Value 5 (binary 101) needs aux[0] = 1, aux[1] = 0 and aux[4] = 1, meaning
                    // all even-index bits are set and the odd-index count is 1. This cancels the
                    // previous flip for that count, leaving a net flip only for count 2.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((5L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 1L, 4L}), aux)), target));
                    // Every gate above except the two target flips is undone in exact reverse
                    // order, which returns aux to all zeros; reordering these steps would leave
                    // auxiliaries holding input-dependent values at release.
                    CCNOT__.Adjoint.Apply((aux[7L], aux[10L], aux[11L]));
                    CNOT__.Adjoint.Apply((aux[10L], aux[11L]));
                    CNOT__.Adjoint.Apply((aux[7L], aux[11L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{8L, 9L}), aux)), aux[10L]));
                    CNOT__.Adjoint.Apply((aux[3L], aux[9L]));
                    CNOT__.Adjoint.Apply((aux[2L], aux[9L]));
                    CNOT__.Adjoint.Apply((aux[1L], aux[8L]));
                    CNOT__.Adjoint.Apply((aux[0L], aux[8L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{5L, 6L}), aux)), aux[7L]));
                    CNOT__.Adjoint.Apply((aux[3L], aux[6L]));
                    CNOT__.Adjoint.Apply((aux[1L], aux[6L]));
                    CNOT__.Adjoint.Apply((aux[2L], aux[5L]));
                    CNOT__.Adjoint.Apply((aux[0L], aux[5L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((15L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 2L, 4L, 6L}), input)), aux[4L]));
                    CCNOT__.Adjoint.Apply((input[4L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[2L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[2L], input[4L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[4L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[2L], aux[3L]));
                    CNOT__.Adjoint.Apply((input[6L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[4L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[2L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[0L], aux[2L]));
                    CCNOT__.Adjoint.Apply((input[3L], input[5L], aux[1L]));
                    CCNOT__.Adjoint.Apply((input[1L], input[5L], aux[1L]));
                    CCNOT__.Adjoint.Apply((input[1L], input[3L], aux[1L]));
                    CNOT__.Adjoint.Apply((input[5L], aux[0L]));
                    CNOT__.Adjoint.Apply((input[3L], aux[0L]));
                    CNOT__.Adjoint.Apply((input[1L], aux[0L]));
                } catch {
                    // On any exception, the flag stops the finally block from releasing aux, and
                    // the exception propagates unchanged.
                    releaseAux = false;
                    throw;
                }
            } finally {
                // Reached without an exception after the reversed gates have returned every
                // auxiliary to zero.
                if (releaseAux) {
                    Release__.Apply(aux);
                }
            }
            return QVoid.Instance;
        };
        
        /// <summary>
        /// Uses the body's compute and uncompute sequence, with only the two target flips swapped
        /// and taken as adjoints. Both are self-inverse X gates controlled on basis values that
        /// neither of them changes, so they commute and the adjoint performs the same mapping as
        /// the body.
        /// </summary>
        public override Func<(IQArray<Qubit>, Qubit), QVoid> __AdjointBody__ => (__in__) => {
            var (inputValue, targetValue) = __in__;
            
            var input = inputValue;
            var target = targetValue;
            // Uses the same twelve-qubit layout and intermediate values as the body.
            IQArray<Qubit> aux = Allocate__.Apply(12L);
            bool releaseAux = true;
            try {
                try {
                    CNOT__.Apply((input[1L], aux[0L]));
                    CNOT__.Apply((input[3L], aux[0L]));
                    CNOT__.Apply((input[5L], aux[0L]));
                    CCNOT__.Apply((input[1L], input[3L], aux[1L]));
                    CCNOT__.Apply((input[1L], input[5L], aux[1L]));
                    CCNOT__.Apply((input[3L], input[5L], aux[1L]));
                    CNOT__.Apply((input[0L], aux[2L]));
                    CNOT__.Apply((input[2L], aux[2L]));
                    CNOT__.Apply((input[4L], aux[2L]));
                    CNOT__.Apply((input[6L], aux[2L]));
                    CCNOT__.Apply((input[0L], input[2L], aux[3L]));
                    CCNOT__.Apply((input[0L], input[4L], aux[3L]));
                    CCNOT__.Apply((input[0L], input[6L], aux[3L]));
                    CCNOT__.Apply((input[2L], input[4L], aux[3L]));
                    CCNOT__.Apply((input[2L], input[6L], aux[3L]));
                    CCNOT__.Apply((input[4L], input[6L], aux[3L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((15L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 2L, 4L, 6L}), input)), aux[4L]));
                    CNOT__.Apply((aux[0L], aux[5L]));
                    CNOT__.Apply((aux[2L], aux[5L]));
                    CNOT__.Apply((aux[1L], aux[6L]));
                    CNOT__.Apply((aux[3L], aux[6L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{5L, 6L}), aux)), aux[7L]));
                    CNOT__.Apply((aux[0L], aux[8L]));
                    CNOT__.Apply((aux[1L], aux[8L]));
                    CNOT__.Apply((aux[2L], aux[9L]));
                    CNOT__.Apply((aux[3L], aux[9L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{8L, 9L}), aux)), aux[10L]));
                    CNOT__.Apply((aux[7L], aux[11L]));
                    CNOT__.Apply((aux[10L], aux[11L]));
                    CCNOT__.Apply((aux[7L], aux[10L], aux[11L]));
                    // Applies the body's two target flips in reverse order.
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((5L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 1L, 4L}), aux)), target));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((1L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{4L, 11L}), aux)), target));
                    // This uncomputation mirrors the body's exactly, so aux ends at zero here too.
                    CCNOT__.Adjoint.Apply((aux[7L], aux[10L], aux[11L]));
                    CNOT__.Adjoint.Apply((aux[10L], aux[11L]));
                    CNOT__.Adjoint.Apply((aux[7L], aux[11L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{8L, 9L}), aux)), aux[10L]));
                    CNOT__.Adjoint.Apply((aux[3L], aux[9L]));
                    CNOT__.Adjoint.Apply((aux[2L], aux[9L]));
                    CNOT__.Adjoint.Apply((aux[1L], aux[8L]));
                    CNOT__.Adjoint.Apply((aux[0L], aux[8L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((0L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{5L, 6L}), aux)), aux[7L]));
                    CNOT__.Adjoint.Apply((aux[3L], aux[6L]));
                    CNOT__.Adjoint.Apply((aux[1L], aux[6L]));
                    CNOT__.Adjoint.Apply((aux[2L], aux[5L]));
                    CNOT__.Adjoint.Apply((aux[0L], aux[5L]));
                    Microsoft__Quantum__Canon__ControlledOnInt.Apply<IUnitary>((15L, X__)).Adjoint.Apply((Microsoft__Quantum__Arrays__Subarray.Apply<IQArray<Qubit>>((new QArray<long>(new long[]{0L, 2L, 4L, 6L}), input)), aux[4L]));
                    CCNOT__.Adjoint.Apply((input[4L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[2L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[2L], input[4L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[6L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[4L], aux[3L]));
                    CCNOT__.Adjoint.Apply((input[0L], input[2L], aux[3L]));
                    CNOT__.Adjoint.Apply((input[6L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[4L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[2L], aux[2L]));
                    CNOT__.Adjoint.Apply((input[0L], aux[2L]));
                    CCNOT__.Adjoint.Apply((input[3L], input[5L], aux[1L]));
                    CCNOT__.Adjoint.Apply((input[1L], input[5L], aux[1L]));
                    CCNOT__.Adjoint.Apply((input[1L], input[3L], aux[1L]));
                    CNOT__.Adjoint.Apply((input[5L], aux[0L]));
                    CNOT__.Adjoint.Apply((input[3L], aux[0L]));
                    CNOT__.Adjoint.Apply((input[1L], aux[0L]));
                } catch {
                    releaseAux = false;
                    throw;
                }
            } finally {
                if (releaseAux) {
                    Release__.Apply(aux);
                }
            }
            return QVoid.Instance;
        };
        
        #region Init
        
        /// <summary>
        /// Must run before either body is invoked. It resolves each gate and library callable from
        /// the factory; the open generic ControlledOnInt and Subarray are specialised at each
        /// Apply&lt;T&gt; call.
        /// </summary>
        public override void __Init__() {
            this.Allocate__ = base.__Factory__.Get<Allocate>(typeof(Allocate));
            this.Release__ = base.__Factory__.Get<Release>(typeof(Release));
            this.CNOT__ = base.__Factory__.Get<IUnitary<(Qubit, Qubit)>>(typeof(CNOT));
            this.CCNOT__ = base.__Factory__.Get<IUnitary<(Qubit, Qubit, Qubit)>>(typeof(CCNOT));
            this.Microsoft__Quantum__Canon__ControlledOnInt = base.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Canon.ControlledOnInt<>));
            this.X__ = base.__Factory__.Get<IUnitary<Qubit>>(typeof(X));
            this.Microsoft__Quantum__Arrays__Subarray = base.__Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Arrays.Subarray<>));
        }
        
        #endregion
        #region Types
        
        /// <summary>
        /// Wraps the argument tuple so the runtime can list the qubits the call touches.
        /// </summary>
        public class In : QTuple<(IQArray<Qubit>, Qubit)>, IApplyData {
            
            public In((IQArray<Qubit>, Qubit) data) : base(data) {
            }
            
            /// <summary>
            /// Lists the input register's qubits followed by the target; the null-conditional
            /// yields null instead of dereferencing a null element.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => 
                Qubit.Concat(new IEnumerable<Qubit>[]{((IApplyData)this.Data.Item1)?.Qubits, ((IApplyData)this.Data.Item2)?.Qubits});
        }
        #endregion
        #region Interface
        
        /// <summary>
        /// The input wrapper exposes the qubits, and the QVoid output serves as its own data.
        /// </summary>
        public override IApplyData __DataIn__((IQArray<Qubit>, Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;
        #endregion
        #region Run Task
        
        /// <summary>
        ///  Executes @"SNIPPET.Task4" on the given operation factory.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, IQArray<Qubit> input, Qubit target) {
            // Runs the operation on the given factory with the input register and target as its
            // argument tuple, and completes when the body finishes.
            return __m__.Run<Task4, (IQArray<Qubit>, Qubit), QVoid>((input, target));
        }
        #endregion
    }
}
#pragma warning restore 1591
