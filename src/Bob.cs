/*
 * Measures each qubit of the given register in a randomly chosen basis and reports the basis
 * choices with the results. Measure first draws one basis bit per qubit through RandomBit into a
 * zero-filled array. A second pass then measures every qubit, mapping Result.Zero to 0 and any
 * other result to 1 in a parallel array. Index i of both returned arrays refers to qubit i,
 * matching the layout Alice returns.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;

    [SourceLocation("C:\\snippet_5e8b324b-1968-4fa8-8942-846e37ec896c.qs", OperationFunctor.Body, 2, -1)]
    public class Bob : Operation<IQArray<Qubit>, (IQArray<long>,IQArray<long>)>, ICallable, IApplyData
    {
        public Bob(IOperationFactory m) : base(m)
        {
        }


        string Microsoft.Quantum.Simulation.Core.ICallable.Name

        {
            get { return "Bob"; }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName

        {
            get { return "SNIPPET.Bob"; }
        }

        protected ICallable Length__ { get; set; }
        protected ICallable<QVoid, long> RandomBit__ { get; set; }
        protected ICallable<Qubit, Result> M__ { get; set; }
        protected IUnitary<Qubit> H__ { get; set; }

        public override Func<IQArray<Qubit>, (IQArray<long>,IQArray<long>)> __Body__ { get => (this.Measure); }

        public override void __Init__()
        {
            this.Length__ = this.__Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Core.Length<>));
            this.RandomBit__ = this.__Factory__.Get<ICallable<QVoid, long>>(typeof(RandomBit));
            this.M__ = this.__Factory__.Get<ICallable<Qubit, Result>>(typeof(global::Microsoft.Quantum.Intrinsic.M));
            this.H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
        }

        public override IApplyData __DataIn__(IQArray<Qubit> data) => data;
        public override IApplyData __DataOut__((IQArray<long>,IQArray<long>) data) => new Out(data);

    public static System.Threading.Tasks.Task<(IQArray<long>,IQArray<long>)> Run(IOperationFactory __m__, IQArray<Qubit> qs)
        {
            return __m__.Run<Bob, IQArray<Qubit>, (IQArray<long>,IQArray<long>)>(qs);
        }

        #region Body
        private (IQArray<long>,IQArray<long>) Measure(IQArray<Qubit> __in__)
        {
            var qs = __in__;
            // With an empty register both arrays are empty and neither loop runs.
            var basis = new QArray<long>(QArray.Filled<long>(() => (0L), (qs.Length)));
            var res = new QArray<long>(QArray.Filled<long>(() => (0L), (qs.Length)));
            foreach (var i in new QRange(0L, (((qs).Length) - (1L))))
            {
                // There is only one draw per qubit here, so N qubits consume N random bits.
                basis.Modify(i, (RandomBit__.Apply(QVoid.Instance)));
            }
            {
                var bases = basis;
                foreach (var i in new QRange(0L, (((qs).Length) - (1L))))
                {
                    // Basis 0 measures directly in the computational basis; basis 1 applies H
                    // first so that the measurement distinguishes |+⟩ from |−⟩. When Bob's basis
                    // at index i equals Alice's, an ideal simulation returns her bit: for example,
                    // her |−⟩ becomes |1⟩ under H and reads 1.
                    if (bases[i] == 0L)
                    {
                        var result = M__.Apply(qs[i]);
                        var bit = (result == global::Microsoft.Quantum.Simulation.Core.Result.Zero) ? (0L) : (1L);
                        res.Modify(i, bit);
                    }
                    else
                    {
                        // The measurement leaves the qubit in its measured state rather than its
                        // prepared one, so a caller that reuses the register sees the state after
                        // H and measurement.
                        H__.Apply(qs[i]);
                        var hadamardResult = M__.Apply(qs[i]);
                        var hadamardBit = (hadamardResult == global::Microsoft.Quantum.Simulation.Core.Result.Zero) ? (0L) : (1L);
                        res.Modify(i, hadamardBit);
                    }
                }
            }
            return ((basis?.Copy()), (res?.Copy()));
        } // __body__
        #endregion

        public class Out : QTuple<(IQArray<long>,IQArray<long>)>, IApplyData
        {
            public Out((IQArray<long>,IQArray<long>) data) : base(data)
            {
            }

            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
}
}
