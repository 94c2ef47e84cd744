/*
 * Writes five labeled lines, one each for Int, Double, Bool, String and Result, showing how each
 * kind of value becomes text before it is sent through Message. Init resolves Message and four
 * converters from the factory. Body then runs straight through, building each line by putting a
 * label in front of the converted value, and returns nothing. A Result has no direct string
 * converter here, so it takes two steps: first to bool, then to string.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;
    
    [SourceLocation("/snippet_0d5e3a02-d0c9-4165-9059-59f7788b0d3b.qs", OperationFunctor.Body, 3, -1)]
    public class TiposPrimitivos : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData {
        public TiposPrimitivos(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : 
                base(m) {
        }
        
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get {
                return "TiposPrimitivos";
            }
        }
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get {
                return "SNIPPET.TiposPrimitivos";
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
        
        protected Microsoft.Quantum.Simulation.Core.ICallable<double, string> MicrosoftQuantumConvertDoubleAsString
        {
            get;
            set;
        }
        
        protected Microsoft.Quantum.Simulation.Core.ICallable<bool, string> MicrosoftQuantumConvertBoolAsString
        {
            get;
            set;
        }
        
        /// <summary>
        /// Maps a measurement result to a bool, with Result.One becoming true and Result.Zero
        /// becoming false.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<Result, bool> MicrosoftQuantumConvertResultAsBool
        {
            get;
            set;
        }
        
        public override Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in) =>
        {
            // i is a C# int, widened to long when it is passed to IntAsString.
            var i = 10;
            MicrosoftQuantumIntrinsicMessage.Apply(("Int: " + MicrosoftQuantumConvertIntAsString.Apply(i)));
            // Pi to six decimal places; the printed digits come from DoubleAsString.
            var pi = 3.141592;
            MicrosoftQuantumIntrinsicMessage.Apply(("Double: " + MicrosoftQuantumConvertDoubleAsString.Apply(pi)));
            var b = true;
            MicrosoftQuantumIntrinsicMessage.Apply(("Bool: " + MicrosoftQuantumConvertBoolAsString.Apply(b)));
            var s = "Hello World!!!";
            // A string needs no conversion, so it is joined to the label directly.
            MicrosoftQuantumIntrinsicMessage.Apply(("String: " + s));
            var r = Result.One;
            // Result.One goes through ResultAsBool to true and then through BoolAsString, so this
            // line shows the same text as the Bool line above.
            MicrosoftQuantumIntrinsicMessage.Apply(("Result: " + MicrosoftQuantumConvertBoolAsString.Apply(MicrosoftQuantumConvertResultAsBool.Apply(r))));
            return new Microsoft.Quantum.Simulation.Core.QVoid();
        }

        ;
        /// <summary>
        /// The order of these assignments does not matter, but all five must finish before Body
        /// runs.
        /// </summary>
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string,Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumConvertIntAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long,string>>(typeof(Microsoft.Quantum.Convert.IntAsString));
            this.MicrosoftQuantumConvertDoubleAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<double,string>>(typeof(Microsoft.Quantum.Convert.DoubleAsString));
            this.MicrosoftQuantumConvertBoolAsString = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<bool,string>>(typeof(Microsoft.Quantum.Convert.BoolAsString));
            this.MicrosoftQuantumConvertResultAsBool = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Result,bool>>(typeof(Microsoft.Quantum.Convert.ResultAsBool));
        }
        
        /// <summary>
        /// Neither input nor output carries data, so both pass through as QVoid.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        /// <summary>
        /// Starts the operation with no input, and the task finishes after all five messages have
        /// been sent.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__) {
            return __m__.Run<TiposPrimitivos, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
