/*
 * Runs a classical demo that builds a complex value with real part 1.0 and imaginary part 0.0 and
 * hands it to PrintCp, which writes it as a message. Init resolves the callables this operation
 * depends on from the factory, and Body then uses them. Run starts the whole operation through the
 * factory with an empty input.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_2ee65800-bceb-430f-87de-2cb794e7a76a.qs", OperationFunctor.Body, 1, -1)]
    public class ComplexNumber : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public ComplexNumber(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "ComplexNumber";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.ComplexNumber";
            }
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<(double, double), SNIPPET.complex> complex
        {
            get;
            set;
        }
        
        /// <summary>
        /// Set in Init and dereferenced in Body, so Body must not run before Init.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<SNIPPET.complex, Microsoft.Quantum.Simulation.Core.QVoid> PrintCp
        {
            get;
            set;
        }
        
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in) =>
        {
            // The tuple maps to Re and Im in order, so this value is 1.0 + 0.0i.
            var c = new SNIPPET.complex((1.0, 0.0));
            PrintCp.Apply(c);
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        public override void Init()
        {
            this.complex = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<(double,double),SNIPPET.complex>>(typeof(SNIPPET.complex));
            this.PrintCp = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<SNIPPET.complex,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.PrintCp));
        }
        
        /// <summary>
        /// QVoid already implements IApplyData, so both input and output pass through unchanged.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Returns a task that completes once the factory has run Body with QVoid.Instance, the
        /// only possible input.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<ComplexNumber, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
