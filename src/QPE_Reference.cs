/*
 * Phase estimation for modular multiplication. It first puts each qubit of regs into superposition
 * with H. It then applies modularOracle to eigen, controlled by one qubit of regs at a time, with
 * powers x = 1, 2, 4 and so on. It ends with inverse_QFT over regs so the phase can be read out of
 * regs. __Init__ binds the H, modularOracle, inverse_QFT and Length callables from the factory
 * before __Body__ runs.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Characterization;
    using Microsoft.Quantum.Convert;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logical;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Measurement;
    using Microsoft.Quantum.Oracles;
    using Microsoft.Quantum.Preparation;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;
    
    [SourceLocation("/snippet_a9e823a0-95fc-45df-87d0-b25c1679f167.qs", OperationFunctor.Body, 2, -1)]
    public class QPE_Reference : Operation<(long,long,IQArray<Qubit>,IQArray<Qubit>), QVoid>, ICallable
    {
        public QPE_Reference (IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name
        {
            get
            {
                return "QPE_Reference";
            }
        }
        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.QPE_Reference";
            }
        }
        protected ICallable Length__
        {
            get;
            set;
        }
        protected IUnitary<Qubit> H__
        {
            get;
            set;
        }
        protected IUnitary<(long,long,long,IQArray<Qubit>)> modularOracle__
        {
            get;
            set;
        }
        protected IUnitary<IQArray<Qubit>> inverse_QFT__
        {
            get;
            set;
        }
        
        public override Func<(long,long,IQArray<Qubit>,IQArray<Qubit>), QVoid> __Body__ => (__in) =>
        {
            var (a,N,regs,eigen) = __in;
            var r = regs;
            {
                // Hadamard on every control qubit creates the superposition that the controlled
                // powers write their phases into. An empty regs gives the empty range 0..-1 and
                // skips both loops.
                var ri = new QRange(0L, (r.Length - 1L));
                foreach (var j in ri)
                {
                    H__.Apply(r[j]);
                }
            }
            {
                // x doubles on each pass, so loop step j is paired with the power 2^j.
                var x = 1L;
                var ri = new QRange(0L, (r.Length - 1L));
                foreach (var j in ri)
                {
                    // Control qubits are taken from the end of regs backwards. With 3 qubits, r[2]
                    // controls x = 1, r[1] controls x = 2 and r[0] controls x = 4, so r[0] carries
                    // the largest power.
                    modularOracle__.Controlled.Apply((new QArray<Qubit>(r[(((r.Length - j) - 1L))]), (a, N, x, eigen)));
                    x *= 2L;
                }
                // inverse_QFT runs once, after every controlled power.
                inverse_QFT__.Apply(r);
            }
            return QVoid.Instance;
        }
        ;
        public override void __Init__()
        {
            Length__ = this.__Factory__.Get<ICallable>(typeof(Length<>));
            H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            modularOracle__ = this.__Factory__.Get<IUnitary<(long,long,long,IQArray<Qubit>)>>(typeof(modularOracle));
            inverse_QFT__ = this.__Factory__.Get<IUnitary<IQArray<Qubit>>>(typeof(inverse_QFT));
        }
        public override IApplyData __DataIn__((long,long,IQArray<Qubit>,IQArray<Qubit>) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;
        
        public class In : QTuple<(long,long,IQArray<Qubit>,IQArray<Qubit>)>, IApplyData
        {
            public In ((long,long,IQArray<Qubit>,IQArray<Qubit>) data) : base (data)
            {
            }
            
            /// <summary>
            /// Both qubit registers are reported to the simulator, while a and N carry no qubits.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => Qubit.Concat(new IEnumerable<Qubit>[] { ((IApplyData)(Data.Item3))?.Qubits, ((IApplyData)(Data.Item4))?.Qubits });
        }
        
        /// <summary>
        ///  Reference Implementation in Q#, for testing purposes (IS NOT USED). 
        ///  The input parameters are:
        ///  a = an integer such that a and N are coprime
        ///  N = the integer to be factored
        ///  regs = an input register
        ///  eigen = an eigenstate of the unitary operator U (a  mod N) : x-> ax mod N
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, long a, long N, IQArray<Qubit> regs, IQArray<Qubit> eigen)
        {
            return __m__.Run<QPE_Reference, (long,long,IQArray<Qubit>,IQArray<Qubit>), QVoid>((a, N, regs, eigen));
        }
    }
}
