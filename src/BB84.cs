/*
 * Runs one key exchange over N fresh qubits: Alice prepares them, Bob measures them, and the two
 * records are compared to keep a shared bit string. Exchange allocates the register and calls
 * Alice before Bob on the same qubits. It then walks the indices, keeping a bit where both the
 * bases and the bits agree and shrinking the result array by one element at every other index. It
 * returns both parties' bases and bits together with the kept bits, and releases the qubits in the
 * finally block unless an exception was raised.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Arrays;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;

    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class BB84 : Operation<long, (IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>)>, ICallable, IApplyData
    {
        public BB84(IOperationFactory m) : base(m)
        {
        }


        string Microsoft.Quantum.Simulation.Core.ICallable.Name

        {
            get { return "BB84"; }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName

        {
            get { return "SNIPPET.BB84"; }
        }

        protected global::Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected global::Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected ICallable<IQArray<Qubit>, (IQArray<long>,IQArray<long>)> Alice__ { get; set; }
        protected ICallable<IQArray<Qubit>, (IQArray<long>,IQArray<long>)> Bob__ { get; set; }
        protected ICallable Length__ { get; set; }
        protected ICallable Microsoft__Quantum__Arrays__Most { get; set; }

        public override Func<long, (IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>)> __Body__ { get => (this.Exchange); }

        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<global::Microsoft.Quantum.Intrinsic.Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.Alice__ = this.__Factory__.Get<ICallable<IQArray<Qubit>, (IQArray<long>,IQArray<long>)>>(typeof(Alice));
            this.Bob__ = this.__Factory__.Get<ICallable<IQArray<Qubit>, (IQArray<long>,IQArray<long>)>>(typeof(Bob));
            this.Length__ = this.__Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Core.Length<>));
            this.Microsoft__Quantum__Arrays__Most = this.__Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Arrays.Most<>));
        }

        public override IApplyData __DataIn__(long data) => new QTuple<long>(data);
        public override IApplyData __DataOut__((IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>) data) => new Out(data);

    public static System.Threading.Tasks.Task<(IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>)> Run(IOperationFactory __m__, long N)
        {
            return __m__.Run<BB84, long, (IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>)>(N);
        }

        #region Body
        private (IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>) Exchange(long __in__)
        {
            var N = __in__;
            // N is the register size and the length of every returned array except the kept-bits
            // array.
            var qs = Allocate__.Apply(N);
            bool releaseQubits = true;
            try
            {
                // Alice must run first: Bob's measurements collapse the qubits, so only in this
                // order does Bob read the states she prepared.
                var aliceResult = Alice__.Apply(qs);
                var basisAlice = aliceResult.Item1;
                var dataAlice = aliceResult.Item2;
                var bobResult = Bob__.Apply(qs);
                var basisBob = bobResult.Item1;
                var dataBob = bobResult.Item2;
                // The array starts as N zeros, and each mismatch drops the last slot via Most, so
                // after the loop its length equals numData. For example, N=3 with match, mismatch,
                // match gives [a,0,0] after index 0, [a,0] after index 1 and [a,b] after index 2.
                var sameData = new QArray<long>(QArray.Filled<long>(() => (0L), (N)));
                var numData = 0L;
                foreach (var i in new QRange(0L, (((qs).Length) - (1L))))
                {
                    if ((basisAlice[i] == basisBob[i]) && (dataAlice[i] == dataBob[i]))
                    {
                        // numData always stays below the current length: after i indices the
                        // length is N minus the mismatches, which exceeds the matches so far while
                        // i < N.
                        sameData.Modify(numData, (dataAlice[i]));
                        numData = numData + 1L;
                    }
                    else
                    {
                        sameData = new QArray<long>(Microsoft__Quantum__Arrays__Most.Apply<IQArray<long>>((sameData?.Copy())));
                    }
                }
                return ((basisAlice), (basisBob), (dataAlice), (dataBob), (sameData?.Copy()));
            }
            catch
            {
                // Clearing the flag makes finally skip Release when an exception escapes, and
                // throw rethrows that exception unchanged.
                releaseQubits = false;
                throw;
            }
            finally
            {
                if (releaseQubits)
                {
                    Release__.Apply(qs);
                }
            }
        } // __body__
        #endregion

        public class Out : QTuple<(IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>)>, IApplyData
        {
            public Out((IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>,IQArray<long>) data) : base(data)
            {
            }

            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
}
}
