/*
 * Formats a complex value as one line of text and emits it through Message, with the real part
 * after "Re:" and the imaginary part after " Im:". It is a Function rather than an Operation, so
 * it does only classical work. ComplexNumber calls it through Apply, and Run lets a host call it
 * directly with a value.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_52482598-124d-4bfc-83b2-c1dbe8690403.qs", OperationFunctor.Body, 2, -1)]
    public class PrintCp : Microsoft.Quantum.Simulation.Core.Function<SNIPPET.complex, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public PrintCp(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "PrintCp";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.PrintCp";
            }
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage
        {
            get;
            set;
        }
        
        /// <summary>
        /// Used twice per call, once for each part of the number.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<double, string> MicrosoftQuantumConvertDoubleAsString
        {
            get;
            set;
        }
        
        public override Func<SNIPPET.complex, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in) =>
        {
            // For the pair (1.0, 0.0) the message is "Re:" + DoubleAsString(1.0) + " Im:" +
            // DoubleAsString(0.0). The exact digits are whatever DoubleAsString produces.
            var c = __in;
            MicrosoftQuantumIntrinsicMessage.Apply(("Re:" + MicrosoftQuantumConvertDoubleAsString.Apply(c.Re) + " Im:" + MicrosoftQuantumConvertDoubleAsString.Apply(c.Im)));
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        /// <summary>
        /// Both callables must be resolved here before Body runs, or Body would call through null
        /// properties.
        /// </summary>
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumConvertDoubleAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<double,string>>(typeof(Microsoft.Quantum.Convert.DoubleAsString));
        }
        
        /// <summary>
        /// complex already implements IApplyData, so the argument passes through as is.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(SNIPPET.complex data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// value is the complex number to print, and the returned task completes after the message
        /// is emitted.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, SNIPPET.complex value) {
            return __m__.Run<PrintCp, SNIPPET.complex, Microsoft.Quantum.Simulation.Core.QVoid>(value);
        }
    }
}
