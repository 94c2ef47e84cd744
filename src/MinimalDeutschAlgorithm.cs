/*
 * Runs a one-qubit Deutsch-style test. It allocates a qubit, applies H, the oracle the caller
 * passes in, and H again, then measures the qubit. A Zero result prints the constant message and a
 * One result prints the balanced message. The helpers it calls (allocation, H, M, Message, Reset,
 * Release) are looked up from the operation factory in Init and kept in protected properties that
 * Body reads, so Init has to run before Body. Run is the static way to start the operation on a
 * factory.
 */
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using System;

namespace SNIPPET 
{
    [SourceLocation("/snippet_1d397e77-9f26-4503-aa6b-381048d5d1b1.qs", OperationFunctor.Body, 1, -1)]
    public class MinimalDeutschAlgorithm : Operation<ICallable, QVoid>, ICallable, IApplyData
    {
        public override Func<ICallable, QVoid> Body => (__in) =>
        {
            var oracle = __in;
            Qubit x = Allocate.Apply();
            // Holds an exception thrown inside the try, so the finally block can rethrow it with
            // its original stack trace.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedError = null;
            try
            {
                // With x starting in |0⟩, H gives |+⟩; an oracle that only multiplies the state by
                // a phase such as -1 leaves it |+⟩ up to that sign, while one that applies Z turns
                // it into |−⟩.
                MicrosoftQuantumIntrinsicH.Apply(x);
                oracle.Apply((x));
                // The second H maps |+⟩ back to |0⟩ and |−⟩ to |1⟩, which turns the phase the
                // oracle applied into a measurable bit.
                MicrosoftQuantumIntrinsicH.Apply(x);
                // For example, Oracle_Z leaves x in |1⟩ here, M returns One, and the balanced
                // message is printed; a global sign alone gives Zero.
                if (MicrosoftQuantumIntrinsicM.Apply(x) == Result.Zero)
                {
                    MicrosoftQuantumIntrinsicMessage.Apply("Is constant!");
                }
                else
                {
                    MicrosoftQuantumIntrinsicMessage.Apply("Is balanced!");
                }
                // Returns x to |0⟩ before the finally block releases it.
                MicrosoftQuantumIntrinsicReset.Apply(x);
            }
            catch (Exception error)
            {
                capturedError = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error);
                throw;
            }
            finally
            {
                // If the try failed, this rethrows the captured exception, so Release below is
                // reached only after the body has finished normally.
                if (capturedError != null)
                {
                    capturedError.Throw();
                }
                Release.Apply(x);
            }
            return QVoid.Instance;
        }

        ;
        public override void Init()
        {
            this.Allocate = this.Factory.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.MicrosoftQuantumIntrinsicH = this.Factory.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.MicrosoftQuantumIntrinsicM = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.Release = this.Factory.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.MicrosoftQuantumIntrinsicReset = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Reset));
        }
        /// <summary>
        /// Wraps the oracle argument in a one-element tuple for the framework's input data; the
        /// QVoid result is passed through as it is.
        /// </summary>
        public override IApplyData __dataIn(ICallable data) => new QTuple<ICallable>(data);
        public override IApplyData __dataOut(QVoid data) => data;
        public MinimalDeutschAlgorithm(IOperationFactory m) : base(m)
        {
        }
        #region Properties
        string Microsoft.Quantum.Simulation.Core.ICallable.Name => "MinimalDeutschAlgorithm";
        string Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.MinimalDeutschAlgorithm";
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> MicrosoftQuantumIntrinsicH
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Result> MicrosoftQuantumIntrinsicM
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicMessage
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Intrinsic.Release Release
        {
            get;
            set;
        }
        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.QVoid> MicrosoftQuantumIntrinsicReset
        {
            get;
            set;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Starts the operation on the given factory with the oracle and returns a task that
        /// completes when the body has run.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, ICallable oracle)
        {
            return __m__.Run<MinimalDeutschAlgorithm, ICallable, QVoid>(oracle);
        }
        #endregion
    }
}
