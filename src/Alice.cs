/*
 * Prepares each qubit of the given register in one of four states chosen by two random bits, and
 * reports both choices. Encode first draws a basis bit and a data bit for each qubit through
 * RandomBit, filling two zero-filled arrays of the register's length. A second pass then applies X
 * and H according to each pair. The returned (bases, bits) pair lines up index for index with the
 * register, so a later measurement of qubit i can be checked against entry i of both arrays.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;

    [SourceLocation("C:\\snippet_6b2f3f7d-ba65-4d05-906e-b506ea0f82ee.qs", OperationFunctor.Body, 2, -1)]
    public class Alice : Operation<IQArray<Qubit>, (IQArray<long>,IQArray<long>)>, ICallable, IApplyData
    {
        public Alice(IOperationFactory m) : base(m)
        {
        }


        string Microsoft.Quantum.Simulation.Core.ICallable.Name

        {
            get { return "Alice"; }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName

        {
            get { return "SNIPPET.Alice"; }
        }

        protected ICallable Length__ { get; set; }
        protected ICallable<QVoid, long> RandomBit__ { get; set; }
        protected IUnitary<Qubit> X__ { get; set; }
        protected IUnitary<Qubit> H__ { get; set; }

        /// <summary>
        /// The simulator runs Encode whenever this operation is applied.
        /// </summary>
        public override Func<IQArray<Qubit>, (IQArray<long>,IQArray<long>)> __Body__ { get => (this.Encode); }

        public override void __Init__()
        {
            this.Length__ = this.__Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Core.Length<>));
            this.RandomBit__ = this.__Factory__.Get<ICallable<QVoid, long>>(typeof(RandomBit));
            this.X__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.X));
            this.H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(global::Microsoft.Quantum.Intrinsic.H));
        }

        public override IApplyData __DataIn__(IQArray<Qubit> data) => data;
        public override IApplyData __DataOut__((IQArray<long>,IQArray<long>) data) => new Out(data);

    public static System.Threading.Tasks.Task<(IQArray<long>,IQArray<long>)> Run(IOperationFactory __m__, IQArray<Qubit> qs)
        {
            return __m__.Run<Alice, IQArray<Qubit>, (IQArray<long>,IQArray<long>)>(qs);
        }

        #region Body
        private (IQArray<long>,IQArray<long>) Encode(IQArray<Qubit> __in__)
        {
            var qs = __in__;
            // For an empty register both arrays are empty and the range 0..-1 below yields no
            // iterations, so nothing is drawn or applied.
            var basis = new QArray<long>(QArray.Filled<long>(() => (0L), (qs.Length)));
            var data = new QArray<long>(QArray.Filled<long>(() => (0L), (qs.Length)));
            foreach (var i in new QRange(0L, (((qs).Length) - (1L))))
            {
                // There are two draws per qubit, basis first, so a register of N qubits consumes
                // 2N random bits.
                basis.Modify(i, (RandomBit__.Apply(QVoid.Instance)));
                data.Modify(i, (RandomBit__.Apply(QVoid.Instance)));
            }
            {
                var bases = basis;
                var bits = data;
                foreach (var i in new QRange(0L, (((qs).Length) - (1L))))
                {
                    // Starting from |0⟩, basis 0 with bit 1 takes X to |1⟩ and bit 0 stays |0⟩;
                    // basis 1 with bit 0 takes H to |+⟩, and bit 1 takes X then H to |−⟩. The X
                    // must come first: X applied after H would leave |+⟩ unchanged and the bit
                    // would be lost.
                    if (bases[i] == 0L)
                    {
                        if (bits[i] == 1L)
                        {
                            X__.Apply(qs[i]);
                        }
                    }
                    else
                    {
                        if (bits[i] == 0L)
                        {
                            H__.Apply(qs[i]);
                        }
                        else
                        {
                            X__.Apply(qs[i]);
                            H__.Apply(qs[i]);
                        }
                    }
                }
            }
            return ((basis?.Copy()), (data?.Copy()));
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
