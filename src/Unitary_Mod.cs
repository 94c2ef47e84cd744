/*
 * Runs a Q# operation under the simulation runtime. It allocates a qubit register, prepares it
 * with the superposition operation from a and m, and then multiplies the register in place by r
 * modulo x through MultiplyByModularInteger. The register's width is the bit size of x, so it can
 * hold any residue below x. Every callee is fetched from the factory in __Init__, which must run
 * before __Body__ because the body reads those properties. Run is the entry point and packs its
 * four named integers into the input tuple in order.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Common;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Intrinsic.Interfaces;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Arithmetic;
    

    
    #line 1 "/snippet_f6be2e94-e900-43e8-bd9e-ea8722224c8a.qs"
    [SourceLocation("/snippet_f6be2e94-e900-43e8-bd9e-ea8722224c8a.qs", OperationFunctor.Body, 2, -1)]
    public class Unitary_Mod : Operation<(Int64,Int64,Int64,Int64), QVoid>, ICallable
    {
        public Unitary_Mod(IOperationFactory m) : base(m)
        {
        }
        
        String ICallable.Name => "Unitary_Mod";
        String ICallable.FullName => "SNIPPET.Unitary_Mod";
        /// <summary>
        /// Each of these callable properties stays null until __Init__ resolves it from
        /// __Factory__.
        /// </summary>
        protected ICallable<long,long> Microsoft__Quantum__Math__BitSizeI { get; set; }
        protected Allocate Allocate__ { get; set; }
        protected Release Release__ { get; set; }
        protected ICallable<IQArray<Qubit>,LittleEndian> Microsoft__Quantum__Arithmetic__LittleEndian { get; set; }
        protected IUnitary<(long,long,LittleEndian)> superposition__ { get; set; }
        protected IUnitary<(long,long,LittleEndian)> Microsoft__Quantum__Arithmetic__MultiplyByModularInteger { get; set; }
        
        public override Func<(Int64,Int64,Int64,Int64), QVoid> __Body__ => (__in__) =>
        {
            // The tuple order is a, m, r, x, matching Run's integer1, integer2, multiplier and
            // modulus.
            var (a,m,r,x) = __in__;
            // Worked example: x = 15 needs 4 bits, so 4 qubits are allocated.
            var n = Microsoft__Quantum__Math__BitSizeI.Apply(x);
            var xs = Allocate__.Apply(n);
            // This flag is cleared on failure, so the finally block skips Release and leaves the
            // register allocated while the exception propagates.
            bool releaseQubits = true;
            
            try
            {
                var x1 = new LittleEndian(xs);
                superposition__.Apply((a, m, x1));
                // Here r is the constant multiplier and x the modulus, and x1 is overwritten with
                // its product by r modulo x.
                Microsoft__Quantum__Arithmetic__MultiplyByModularInteger.Apply((r, x, x1));
                
            }
            catch
            {
                releaseQubits = false;
                throw;
            }
            finally
            {
                if (releaseQubits)
                {
                    // Release runs only after the body has completed without throwing.
                    Release__.Apply(xs);
                }
            }
            
            return QVoid.Instance;;
        }
        
        ;
        
        public override void __Init__()
        {
            this.Microsoft__Quantum__Math__BitSizeI = this.__Factory__.Get<ICallable<long,long>>(typeof(global::Microsoft.Quantum.Math.BitSizeI));
            this.Allocate__ = this.__Factory__.Get<Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            this.Microsoft__Quantum__Arithmetic__LittleEndian = this.__Factory__.Get<ICallable<IQArray<Qubit>,LittleEndian>>(typeof(global::Microsoft.Quantum.Arithmetic.LittleEndian));
            this.superposition__ = this.__Factory__.Get<IUnitary<(long,long,LittleEndian)>>(typeof(global::SNIPPET.superposition));
            this.Microsoft__Quantum__Arithmetic__MultiplyByModularInteger = this.__Factory__.Get<IUnitary<(long,long,LittleEndian)>>(typeof(global::Microsoft.Quantum.Arithmetic.MultiplyByModularInteger));        }
        
        public override IApplyData __DataIn__((Int64,Int64,Int64,Int64) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;
        
        
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Int64 integer1, Int64 integer2, Int64 multiplier, Int64 modulus)
        {
            return __m__.Run<Unitary_Mod, (Int64,Int64,Int64,Int64), QVoid>((integer1, integer2, multiplier, modulus));
        }
        
        public class In : QTuple<(Int64,Int64,Int64,Int64)>, IApplyData
        {
            public In((Int64,Int64,Int64,Int64) data) : base(data) { }
            /// <summary>
            /// All inputs are plain integers, so the argument carries no qubits.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
    }
    #line 13 "unitary.qs"
}
#pragma warning restore 1591
