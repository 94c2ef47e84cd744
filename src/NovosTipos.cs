/*
 * Returns a coord value holding the pair (1, 2), with no messages and no qubits involved. The
 * coord type wraps a (long, long) tuple, so the caller reads the result through Item1 and Item2 or
 * by deconstruction. Run hands back a task that yields this value.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_fbcd1a16-8180-46a8-a0a6-98450805b3f4.qs", OperationFunctor.Body, 2, -1)]
    public class NovosTipos : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, SNIPPET.coord>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public NovosTipos(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "NovosTipos";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.NovosTipos";
            }
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<(long, long), SNIPPET.coord> coord
        {
            get;
            set;
        }
        
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, SNIPPET.coord> Body => (__in) =>
        {
            // 1L and 2L are longs, so the literal matches the (long, long) tuple that coord
            // stores.
            var a = new SNIPPET.coord((1L, 2L));
            return a;
        }

        ;
        public override void Init()
        {
            this.coord = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<(long,long),SNIPPET.coord>>(typeof(SNIPPET.coord));
        }
        
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// coord implements IApplyData itself, so unlike a bare long it needs no QTuple wrapper on
        /// the way out.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(SNIPPET.coord data) => data;
        /// <summary>
        /// The task's result is the coord built in Body, with Item1 = 1 and Item2 = 2.
        /// </summary>
        public static System.Threading.Tasks.Task<SNIPPET.coord> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<NovosTipos, Microsoft.Quantum.Simulation.Core.QVoid, SNIPPET.coord>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
