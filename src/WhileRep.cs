/*
 * Prints the odd numbers 1 through 19, one message each, using a counter that starts at 1 and
 * grows by 2 until it reaches the limit of 20. It prints the same ten lines as the For demo, but
 * it tests the bound before each pass instead of walking a range. Init must resolve Message and
 * IntAsString before Body runs. The class is a Function, so it does only classical work.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class WhileRep : Microsoft.Quantum.Simulation.Core.Function<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public WhileRep(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "WhileRep";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.WhileRep";
            }
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage
        {
            get;
            set;
        }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable<long, string> MicrosoftQuantumConvertIntAsString
        {
            get;
            set;
        }
        
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in) =>
        {
            var n = 20;
            var c = 1;
            // The test is strict: c is 19 on the last pass and 21 after it, so 20 itself would not
            // be printed even if c landed on it.
            while ((c < n))
            {
                // c is converted to text first because Message takes a string.
                MicrosoftQuantumIntrinsicMessage.Apply((MicrosoftQuantumConvertIntAsString.Apply(c)));
                // Raising c by 2 on each pass keeps it odd, and with a step of 0 the loop would
                // not end.
                c = (c + 2);
            }
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumConvertIntAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long,string>>(typeof(Microsoft.Quantum.Convert.IntAsString));
        }
        
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<WhileRep, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
