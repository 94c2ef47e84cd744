/*
 * Defines an operation that takes a name string and emits the greeting "Hello {name}!" through the
 * intrinsic Message callable, returning no value. Init resolves Message from the factory given to
 * the constructor, and it must run before Body, because Body calls that property without a check.
 * Run starts the operation on a given factory and returns a task for its completion.
 */
using Microsoft.Quantum.Canon;
using Microsoft.Quantum.Intrinsic;
using System;


namespace SNIPPET
{
    [Microsoft.Quantum.Simulation.Core.SourceLocation("C:/snippet_03980ba9-c73f-4e87-9d82-2a238a01768e.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 1, -1)]
    public class SayHello : Microsoft.Quantum.Simulation.Core.Operation<String, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public SayHello (Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }
        
        String Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "SayHello";
            }
        }

        String Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.SayHello";
            }
        }

        /// <summary>
        /// Holds the Message callable that Init resolves; Body forwards the formatted greeting to
        /// it.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<String, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage
        {
            get;
            set;
        }

        public override System.Func<String, Microsoft.Quantum.Simulation.Core.QVoid> Body => (__in__) =>
        {
            var name = __in__;
            // For name "Ada", String.Format produces "Hello Ada!", and a null name formats as
            // empty, giving "Hello !".
            MicrosoftQuantumIntrinsicMessage.Apply(String.Format("Hello {0}!", name));
            return Microsoft.Quantum.Simulation.Core.QVoid.Instance;
        }

        ;
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<String, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
        }

        /// <summary>
        /// Wraps the single string argument in a one-element tuple as the operation's input data.
        /// </summary>
        override public Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(String data) => new Microsoft.Quantum.Simulation.Core.QTuple<String>(data);

        /// <summary>
        /// The QVoid result is returned unchanged as the output data.
        /// </summary>
        override public Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QVoid data) => data;

        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, String name)
        {
            // Passes SayHello as the operation type to the factory's generic Run, with name as its
            // input.
            return __m__.Run<SayHello, String, Microsoft.Quantum.Simulation.Core.QVoid>(name);
        }
    }
}
