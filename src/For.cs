/*
 * Prints the odd numbers from 1 to 19, one message per number, by walking a stepped Q# range and
 * converting each integer to text before sending it. Init resolves the Message and IntAsString
 * callables from the factory. Body needs both, so Init has to run first. Run starts the operation
 * for a caller that has no input to give.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_05dccefe-c59a-451f-adf9-091b37c1f564.qs", OperationFunctor.Body, 2, -1)]
    public class For : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public For(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "For";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.For";
            }
        }
        /// <summary>
        /// Receives each formatted number as a string, one call per range value.
        /// </summary>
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
            // QRange takes start, step and end, and the end is inclusive, so 1, 3, ..., 19 gives
            // ten values because the next step, 21, passes 20. An odd n such as 21 would add that
            // value as the last line.
            foreach (var i in new Microsoft.Quantum.Simulation.Core.QRange(1L, 2L, n))
            {
                // i is a long, which matches the IntAsString input type.
                MicrosoftQuantumIntrinsicMessage.Apply((MicrosoftQuantumConvertIntAsString.Apply(i)));
            }
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumConvertIntAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long,string>>(typeof(Microsoft.Quantum.Convert.IntAsString));
        }
        
        /// <summary>
        /// No data crosses in either direction, so both sides stay QVoid.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<For, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
