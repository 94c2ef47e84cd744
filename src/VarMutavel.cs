/*
 * Returns 4 after first binding 10 to a local and then overwriting it, so only the last assignment
 * reaches the caller.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_08246cd9-4a97-4981-a7c2-f8bbb38ad335.qs", OperationFunctor.Body, 1, -1)]
    public class VarMutavel : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, long>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public VarMutavel(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "VarMutavel";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.VarMutavel";
            }
        }
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, long> Body => (__in) =>
        {
            var a = 10;
            // Replaces the 10 from the line above, and removing this line would make the result
            // 10.
            a = 4;
            // Returned as long, since the int is widened to the Operation's output type.
            return a;
        }

        ;
        /// <summary>
        /// Left empty because Body depends on no other callables.
        /// </summary>
        public override void Init()
        {
        }
        
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// A long is wrapped in a one-element QTuple to satisfy IApplyData, and here it carries 4.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(long data) => new Microsoft.Quantum.Simulation.Core.QTuple<long>(data);
        /// <summary>
        /// The task resolves to the plain long 4.
        /// </summary>
        public static System.Threading.Tasks.Task<long> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<VarMutavel, Microsoft.Quantum.Simulation.Core.QVoid, long>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
