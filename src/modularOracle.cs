/*
 * Multiplies the integer held in a qubit register in place by a^r mod N, modulo N. The factor is
 * computed classically with ExpModI, and MultiplyByModularInteger then applies it to the qubits
 * read as a little-endian integer. The adjoint body applies that multiplication's adjoint to undo
 * it, and the controlled bodies condition it on control qubits. Every body applies determ_coprime
 * to (a, N) before the multiplication, and __Init__ must resolve all callables before any body
 * runs.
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

    [SourceLocation("/snippet_e28ffe0c-3921-4163-a31e-3caffd5032df.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("/snippet_e28ffe0c-3921-4163-a31e-3caffd5032df.qs", OperationFunctor.Adjoint, 2, -1)]
    [SourceLocation("/snippet_e28ffe0c-3921-4163-a31e-3caffd5032df.qs", OperationFunctor.Controlled, 2, -1)]
    [SourceLocation("/snippet_e28ffe0c-3921-4163-a31e-3caffd5032df.qs", OperationFunctor.ControlledAdjoint, 2, -1)]
    public class modularOracle : Unitary<(Int64,Int64,Int64,IQArray<Qubit>)>, ICallable
    {
        public modularOracle(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "modularOracle";
        String ICallable.FullName => "SNIPPET.modularOracle";
        protected ICallable<(Int64,Int64), bool> determ_coprime__ { get; set; }
        protected IUnitary<(Int64,Int64,LittleEndian)> Microsoft__Quantum__Arithmetic__MultiplyByModularInteger { get; set; }
        protected ICallable<(Int64,Int64,Int64), Int64> Microsoft__Quantum__Math__ExpModI { get; set; }
        protected ICallable<IQArray<Qubit>, LittleEndian> Microsoft__Quantum__Arithmetic__LittleEndian { get; set; }

        public override Func<(Int64,Int64,Int64,IQArray<Qubit>), QVoid> __Body__ => (__in__) =>
        {
            // For example, a = 7, r = 2, N = 15 gives ExpModI = 49 mod 15 = 4, so a register
            // holding 2 ends up holding 8 and one holding 3 ends up holding 12.
            var (a, N, r, regist) = (__in__);
            var isCoprime = determ_coprime__.Apply((a, N));
            // Multiplying by a factor modulo N is a reversible permutation of 0..N-1 only when
            // that factor is coprime with N, and when a and N are coprime every power a^r is
            // coprime with N too.
            Microsoft__Quantum__Arithmetic__MultiplyByModularInteger.Apply((Microsoft__Quantum__Math__ExpModI.Apply((a, r, N)), N, new LittleEndian(regist)));
            return QVoid.Instance;
        }
        ;
        public override Func<(Int64,Int64,Int64,IQArray<Qubit>), QVoid> __AdjointBody__ => (__in__) =>
        {
            var (a, N, r, regist) = (__in__);
            var isCoprime = determ_coprime__.Apply((a, N));
            // The factor is computed from a, r and N just as in the body rather than being
            // inverted, so it is the adjoint of the multiplication, not a different factor, that
            // reverses it.
            Microsoft__Quantum__Arithmetic__MultiplyByModularInteger.Adjoint.Apply((Microsoft__Quantum__Math__ExpModI.Apply((a, r, N)), N, new LittleEndian(regist)));
            return QVoid.Instance;
        }
        ;
        public override Func<(IQArray<Qubit>,(Int64,Int64,Int64,IQArray<Qubit>)), QVoid> __ControlledBody__ => (__in__) =>
        {
            var (control, (a, N, r, regist)) = (__in__);
            var isCoprime = determ_coprime__.Apply((a, N));
            // The whole register multiplication is conditioned on the control qubits, while
            // ExpModI stays a classical calculation outside that control.
            Microsoft__Quantum__Arithmetic__MultiplyByModularInteger.Controlled.Apply((control, (Microsoft__Quantum__Math__ExpModI.Apply((a, r, N)), N, new LittleEndian(regist))));
            return QVoid.Instance;
        }
        ;
        public override Func<(IQArray<Qubit>,(Int64,Int64,Int64,IQArray<Qubit>)), QVoid> __ControlledAdjointBody__ => (__in__) =>
        {
            var (control, (a, N, r, regist)) = (__in__);
            var isCoprime = determ_coprime__.Apply((a, N));
            Microsoft__Quantum__Arithmetic__MultiplyByModularInteger.Adjoint.Controlled.Apply((control, (Microsoft__Quantum__Math__ExpModI.Apply((a, r, N)), N, new LittleEndian(regist))));
            return QVoid.Instance;
        }
        ;

        /// <summary>
        /// Initializes the operation/function.  This sets callables and any other memory that
        /// operation/function needs before it is run.
        /// </summary>
        public override void __Init__()
        {
            // determ_coprime is resolved from this namespace, and the other callables come from
            // the Quantum libraries.
            determ_coprime__ = __Factory__.Get<ICallable<(Int64,Int64), bool>>(typeof(determ_coprime));
            Microsoft__Quantum__Arithmetic__MultiplyByModularInteger = __Factory__.Get<IUnitary<(Int64,Int64,LittleEndian)>>(typeof(global::Microsoft.Quantum.Arithmetic.MultiplyByModularInteger));
            Microsoft__Quantum__Math__ExpModI = __Factory__.Get<ICallable<(Int64,Int64,Int64), Int64>>(typeof(global::Microsoft.Quantum.Math.ExpModI));
            Microsoft__Quantum__Arithmetic__LittleEndian = __Factory__.Get<ICallable<IQArray<Qubit>, LittleEndian>>(typeof(global::Microsoft.Quantum.Arithmetic.LittleEndian));
        }

        /// <summary>
        /// Packs the four arguments into In so the simulator can log them and find the qubits they
        /// touch.
        /// </summary>
        public override IApplyData __DataIn__((Int64,Int64,Int64,IQArray<Qubit>) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        /// <summary>
        /// Runs the operation on the given simulator.
        /// </summary>
        /// <param name="__m__">The simulator to use.</param>
        /// <param name="a">The value of a</param>
        /// <param name="N">The value of N</param>
        /// <param name="r">The value of r</param>
        /// <param name="regist">The value of regist</param>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Int64 a, Int64 N, Int64 r, IQArray<Qubit> regist)
        {
            // Passes the four values as one tuple in the order a, N, r, register, which is the
            // order every body destructures.
            return __m__.Run<modularOracle, (Int64,Int64,Int64,IQArray<Qubit>), QVoid>((a, N, r, regist));
        }

        public class In : QTuple<(Int64,Int64,Int64,IQArray<Qubit>)>, IApplyData
        {
            public In((Int64,Int64,Int64,IQArray<Qubit>) data) : base(data)
            {
            }

            #region IApplyData
            /// <summary>
            /// Only the fourth item, the register, carries qubits, since the integers contribute
            /// none. If the register is not an IApplyData, the as cast yields null and this
            /// property returns null as well.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    return (this.Data.Item4 as IApplyData)?.Qubits;
                }
            }
            #endregion
        }
    }
}
