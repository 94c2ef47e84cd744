/*
 * Forces a qubit into a chosen basis state by measuring it and flipping it with X when the outcome
 * differs from the wanted Result. Init resolves the M and X operations from the factory, and Body
 * uses them, so Init must run before Body.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;
    
    
    /// <summary>
    ///  Ajusta um qubit para um valor predeterminado
    /// </summary>
    [SourceLocation("/snippet_.qs", OperationFunctor.Body, 5, 11)]
    public class Set : Operation<(Qubit,Result), QVoid>, ICallable
    {
        public Set(IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name { get => "Set"; }
        string ICallable.FullName { get => "SNIPPET.Set"; }
        
        /// <summary>
        /// Filled by Init; Body would hit a null reference if Init had not run first.
        /// </summary>
        protected ICallable<Qubit, Result> MicrosoftQuantumIntrinsicM { get; set; }
        
        protected IUnitary<Qubit> MicrosoftQuantumIntrinsicX { get; set; }
        
        public override System.Func<(Qubit,Result), QVoid> Body => (__in__) =>
        {
            var (q,v) = __in__;
            // Measurement collapses q to the measured basis state, so a single conditional flip is
            // enough. For example, with v = One and a measured Zero, X turns the qubit into One;
            // if M already returns One, nothing is applied.
            if (this.MicrosoftQuantumIntrinsicM.Apply((q)) != v)
            {
                @MicrosoftQuantumIntrinsicX.Apply((q));
            }
            
            return QVoid.Instance;
        }
        ;
        
        public override void Init()
        {
            this.MicrosoftQuantumIntrinsicM = this.Factory.Get<ICallable<Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.MicrosoftQuantumIntrinsicX = this.Factory.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
        }
        
        /// <summary>
        /// Reports the qubits touched by a call. Only the qubit is yielded, because the Result half
        /// of the tuple is not a qubit.
        /// </summary>
        public class In : QTuple<(Qubit,Result)>, IApplyData
        {
            public In((Qubit,Result) data) : base(data)
            {
            }
            
            System.Collections.Generic.IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    yield return this.Data.Item1;
                }
            }
        }
        
        public override IApplyData __dataIn((Qubit,Result) data) => new In(data);
        public override IApplyData __dataOut(QVoid data) => data;
        
        /// <summary>
        /// Runs Set once on the given factory with the pair (q, v) and returns the task that
        /// completes when it finishes.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Qubit q, Result v)
        {
            return __m__.Run<Set, (Qubit,Result), QVoid>((q, v));
        }
    }
}
#pragma warning restore 1591
