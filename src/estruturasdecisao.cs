/*
 * Classifies a fixed integer against 10 and writes the verdict as messages. Body first runs a
 * three-way check (greater, less or equal) that emits exactly one of three messages. It then runs
 * a separate inequality test that may add a second line. With a set to 5, the output is "Valor
 * Menor que 10" followed by "Valor diferente de 10".
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_4f1a039d-9a54-4ba3-a108-f49d9c9821c1.qs", OperationFunctor.Body, 1, -1)]
    public class estruturasdecisao : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public estruturasdecisao(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "estruturasdecisao";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.estruturasdecisao";
            }
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage
        {
            get;
            set;
        }
        
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in) =>
        {
            var a = 5;
            // Checked first, so the less-than branch below runs only for values of 10 or less.
            if ((a > 10))
            {
                MicrosoftQuantumIntrinsicMessage.Apply("Valor Maior que 10");
            }
            else
            {
                // Reached only when a is at most 10, so the final else covers exactly a == 10.
                if ((a < 10))
                {
                    MicrosoftQuantumIntrinsicMessage.Apply("Valor Menor que 10");
                }
                else
                {
                    MicrosoftQuantumIntrinsicMessage.Apply("Valor igual a 10");
                }
            }

            // Independent of the chain above: for any a other than 10 this adds a second message,
            // so 5 and 12 each give two lines while 10 gives only "Valor igual a 10".
            if (!(a == 10))
            {
                MicrosoftQuantumIntrinsicMessage.Apply("Valor diferente de 10");
            }
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        /// <summary>
        /// Only Message is needed, and it must be resolved before Body runs.
        /// </summary>
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
        }
        
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<estruturasdecisao, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
