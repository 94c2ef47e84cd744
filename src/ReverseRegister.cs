/*
 * Reverses the order of the qubits in a register in place by swapping the first with the last, the
 * second with the second-to-last, and so on toward the middle. All four bodies share that pairing:
 * the adjoint walks the same pairs backward with adjoint SWAPs, and the controlled forms condition
 * every SWAP on the given control qubits. __Init__ must fetch the callables before any body runs.
 */
namespace SNIPPET
{
    using global::Microsoft.Quantum.Intrinsic;
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Linq;
    using global::Microsoft.Quantum.Arithmetic;
    using global::Microsoft.Quantum.Canon;
    using global::Microsoft.Quantum.Characterization;
    using global::Microsoft.Quantum.Core;
    using global::Microsoft.Quantum.Diagnostics;
    using global::Microsoft.Quantum.Simulation.Core;

    /// <summary>
    /// Deriving from Unitary lets callers invoke Adjoint, Controlled and their combination, and
    /// each of these maps to one of the bodies below.
    /// </summary>
    [SourceLocation("/snippet_c7ffeb25-2085-4ffb-a184-6c5f6a2015b2.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("/snippet_c7ffeb25-2085-4ffb-a184-6c5f6a2015b2.qs", OperationFunctor.Adjoint, 2, -1)]
    [SourceLocation("/snippet_c7ffeb25-2085-4ffb-a184-6c5f6a2015b2.qs", OperationFunctor.Controlled, 2, -1)]
    [SourceLocation("/snippet_c7ffeb25-2085-4ffb-a184-6c5f6a2015b2.qs", OperationFunctor.ControlledAdjoint, 2, -1)]
    public class ReverseRegister : Unitary<IQArray<Qubit>>, ICallable
    {
        public ReverseRegister(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "ReverseRegister";
        String ICallable.FullName => "SNIPPET.ReverseRegister";
        /// <summary>
        /// These properties are set by __Init__ from the factory, and the bodies reach SWAP and
        /// RangeReverse only through them.
        /// </summary>
        protected ICallable Length__ { get; set; }
        protected IUnitary<(Qubit,Qubit)> SWAP__ { get; set; }
        protected ICallable<QRange, QRange> RangeReverse__ { get; set; }

        public override Func<IQArray<Qubit>, QVoid> __Body__ => (__in__) =>
        {
            var register = __in__;
            var length = register.Length;
            // length/2 uses integer division, so for length 5 the range is 0..1, which swaps
            // qubits 0 with 4 and 1 with 3 and leaves 2 alone. For length 4 it is also 0..1,
            // swapping 0 with 3 and 1 with 2. Lengths 0 and 1 give the empty range 0..-1, so
            // nothing is swapped.
            foreach (var index in new QRange(0L, ((length/2L)-1L)))
                SWAP__.Apply((register[index], register[(length-1L)-index]));
            return QVoid.Instance;
        }
        ;
        public override Func<IQArray<Qubit>, QVoid> __AdjointBody__ => (__in__) =>
        {
            var register = __in__;
            var length = register.Length;
            // RangeReverse turns 0..1 into 1..0, so the pairs are undone in the opposite order
            // from the body, each with SWAP's adjoint.
            foreach (var index in RangeReverse__.Apply((new QRange(0L, ((length/2L)-1L)))))
                SWAP__.Adjoint.Apply((register[index], register[(length-1L)-index]));
            return QVoid.Instance;
        }
        ;
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledBody__ => (__in__) =>
        {
            var (controls, register) = (__in__);
            var length = register.Length;
            // This uses the same pairing as the body, with each SWAP applied under all the qubits
            // in controls, so the whole reversal is controlled by them.
            foreach (var index in new QRange(0L, ((length/2L)-1L)))
                SWAP__.Controlled.Apply((controls, (register[index], register[(length-1L)-index])));
            return QVoid.Instance;
        }
        ;
        public override Func<(IQArray<Qubit>,IQArray<Qubit>), QVoid> __ControlledAdjointBody__ => (__in__) =>
        {
            var (controls, register) = (__in__);
            var length = register.Length;
            foreach (var index in RangeReverse__.Apply((new QRange(0L, ((length/2L)-1L)))))
                SWAP__.Adjoint.Controlled.Apply((controls, (register[index], register[(length-1L)-index])));
            return QVoid.Instance;
        }
        ;

        /// <summary>
        /// Initializes the operation/function.  This sets callables and any other memory that
        /// operation/function needs before it is run.
        /// </summary>
        public override void __Init__()
        {
            Length__ = __Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Core.Length<>));
            SWAP__ = __Factory__.Get<IUnitary<(Qubit,Qubit)>>(typeof(global::Microsoft.Quantum.Intrinsic.SWAP));
            RangeReverse__ = __Factory__.Get<ICallable<QRange, QRange>>(typeof(global::Microsoft.Quantum.Core.RangeReverse));
        }

        public override IApplyData __DataIn__(IQArray<Qubit> data) => data;
        public override IApplyData __DataOut__(QVoid data) => data;

        /// <summary>
        /// Runs the operation on the given simulator.
        /// </summary>
        /// <param name="__m__">The simulator to use.</param>
        /// <param name="register">The argument tuple passed to SNIPPET.ReverseRegister </param>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, IQArray<Qubit> register)
        {
            // Creates and runs the operation through the factory and returns a task that completes
            // with QVoid once the reversal has been applied.
            return __m__.Run<ReverseRegister, IQArray<Qubit>, QVoid>(register);
        }
    }
}
