/*
 * Returns the integer 10 from a local that Body binds once and does not reassign, with no other
 * side effects.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_3edffd8f-d550-4e26-8533-930c19fae966.qs", OperationFunctor.Body, 1, -1)]
    public class VarImutavel : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, long>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public VarImutavel(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "VarImutavel";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.VarImutavel";
            }
        }
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, long> Body => (__in) =>
        {
            // a is a C# int, widened to long on return to match the Operation's output type.
            var a = 10;
            return a;
        }

        ;
        /// <summary>
        /// Left empty because Body calls no other callables.
        /// </summary>
        public override void Init()
        {
        }
        
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// A plain long is not IApplyData, so it is wrapped in a single-item QTuple before it
        /// leaves; for this body that tuple holds 10.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(long data) => new Microsoft.Quantum.Simulation.Core.QTuple<long>(data);
        /// <summary>
        /// The task's result is the bare long 10, not the QTuple.
        /// </summary>
        public static System.Threading.Tasks.Task<long> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<VarImutavel, Microsoft.Quantum.Simulation.Core.QVoid, long>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
