/*
 * Repeats a Bell-state experiment a given number of times on two qubits that are allocated once
 * and reused. Each trial resets the qubits with Set to the requested starting values, applies H to
 * the first and CNOT from the first to the second, then measures both. It counts the trials whose
 * two results agree and prints the pairs from the first trials. Before release, both qubits are
 * set back to Zero, and the total is printed only when the loop completes.
 */
#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;
    
    
    /// <summary>
    ///  Criando um notebook para verificar se os resultados para o estado de Bell generico esta correto
    /// </summary>
    [SourceLocation("/snippet_.qs", OperationFunctor.Body, 11, -1)]
    public class TestBellState : Operation<(long,Result,Result), QVoid>, ICallable
    {
        public TestBellState(IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name { get => "TestBellState"; }
        string ICallable.FullName { get => "SNIPPET.TestBellState"; }
        
        protected Microsoft.Quantum.Intrinsic.@Allocate @Allocate { get; set; }
        
        protected Microsoft.Quantum.Intrinsic.@Release @Release { get; set; }
        
        protected ICallable<(Qubit,Result), QVoid> @Set { get; set; }
        
        protected IUnitary<Qubit> MicrosoftQuantumIntrinsicH { get; set; }
        
        protected IUnitary<(Qubit,Qubit)> MicrosoftQuantumIntrinsicCNOT { get; set; }
        
        protected ICallable<Qubit, Result> MicrosoftQuantumIntrinsicM { get; set; }
        
        protected ICallable<string, QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }
        
        protected ICallable<bool, string> MicrosoftQuantumConvertBoolAsString { get; set; }
        
        protected ICallable<Result, bool> MicrosoftQuantumConvertResultAsBool { get; set; }
        
        protected ICallable<long, string> MicrosoftQuantumConvertIntAsString { get; set; }
        
        public override System.Func<(long,Result,Result), QVoid> Body => (__in__) =>
        {
            // max is the trial count (Simulacoes in Run), and ini_a and ini_b are the starting
            // values for q1 and q2.
            var (max,ini_a,ini_b) = __in__;
            // Number of trials in which both measurements gave the same Result.
            var _count_iguais = 0L;
            var q1 = @Allocate.Apply();
            var q2 = @Allocate.Apply();
            // If anything throws, this flag is cleared so the finally block skips releasing the
            // qubits, and the exception is rethrown unchanged.
            var releaseQubits = true;
            try
            {
                // The range is inclusive, so it yields 1 to max and gives exactly max trials. When
                // max is below 1, the loop does not run and the count stays 0.
                foreach (var i in new Microsoft.Quantum.Simulation.Core.QRange(1, max))
                {
                    // Each reset is needed because the previous trial's measurements left the
                    // qubits in whatever states were measured.
                    this.Set.Apply(((q1, ini_a)));
                    this.Set.Apply(((q2, ini_b)));
                    // Preparar estado de bell
                    @MicrosoftQuantumIntrinsicH.Apply((q1));
                    // With ini_a = ini_b = Zero, the state is (|00>+|11>)/√2, so the results
                    // always agree and the count equals max. With ini_b = One, the state is
                    // (|01>+|10>)/√2, so the results never agree and the count is 0.
                    @MicrosoftQuantumIntrinsicCNOT.Apply((q1, q2));
                    // Medir qubits
                    var res1 = this.MicrosoftQuantumIntrinsicM.Apply((q1));
                    var res2 = this.MicrosoftQuantumIntrinsicM.Apply((q2));
                    // Testar se medicao eh equivalente
                    if (res2 ==  res1)
                    {
                        _count_iguais = _count_iguais + 1;
                    }
                    
                    // Only trials 1 to 9 are printed, which gives at most nine lines.
                    if (i < 10)
                    {
                        // Prints the two results as boolean strings separated by a space, with One
                        // mapping to true and Zero to false.
                        this.MicrosoftQuantumIntrinsicMessage.Apply(this.MicrosoftQuantumConvertBoolAsString.Apply(this.MicrosoftQuantumConvertResultAsBool.Apply(res1)) + " " + this.MicrosoftQuantumConvertBoolAsString.Apply(this.MicrosoftQuantumConvertResultAsBool.Apply(res2)));
                    }
                    
                }
                
                // Both qubits are returned to Zero because release expects qubits in the Zero
                // state.
                this.Set.Apply(((q1, Result.Zero)));
                this.Set.Apply(((q2, Result.Zero)));
            }
            catch
            {
                releaseQubits = false;
                throw;
            }
            finally
            {
                if (releaseQubits)
                {
                    @Release.Apply((q1));
                    @Release.Apply((q2));
                }
            }
            // Runs after the finally block, so the count is printed only when no exception escaped
            // the loop.
            this.MicrosoftQuantumIntrinsicMessage.Apply(" - Iguais: " + this.MicrosoftQuantumConvertIntAsString.Apply(_count_iguais));
            return QVoid.Instance;
        }
        ;
        
        public override void Init()
        {
            this.@Allocate = this.Factory.Get<Microsoft.Quantum.Intrinsic.@Allocate>(typeof(Microsoft.Quantum.Intrinsic.@Allocate));
            this.@Release = this.Factory.Get<Microsoft.Quantum.Intrinsic.@Release>(typeof(Microsoft.Quantum.Intrinsic.@Release));
            this.@Set = this.Factory.Get<ICallable<(Qubit,Result), QVoid>>(typeof(SNIPPET.Set));
            this.MicrosoftQuantumIntrinsicH = this.Factory.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.MicrosoftQuantumIntrinsicCNOT = this.Factory.Get<IUnitary<(Qubit,Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
            this.MicrosoftQuantumIntrinsicM = this.Factory.Get<ICallable<Qubit, Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<ICallable<string, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.MicrosoftQuantumConvertBoolAsString = this.Factory.Get<ICallable<bool, string>>(typeof(Microsoft.Quantum.Convert.BoolAsString));
            this.MicrosoftQuantumConvertResultAsBool = this.Factory.Get<ICallable<Result, bool>>(typeof(Microsoft.Quantum.Convert.ResultAsBool));
            this.MicrosoftQuantumConvertIntAsString = this.Factory.Get<ICallable<long, string>>(typeof(Microsoft.Quantum.Convert.IntAsString));
        }
        
        /// <summary>
        /// Packs the arguments for a call. Qubits returns null because none of the three inputs is
        /// a qubit.
        /// </summary>
        public class In : QTuple<(long,Result,Result)>, IApplyData
        {
            public In((long,Result,Result) data) : base(data)
            {
            }
            
            System.Collections.Generic.IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    return null;
                }
            }
        }
        
        public override IApplyData __dataIn((long,Result,Result) data) => new In(data);
        public override IApplyData __dataOut(QVoid data) => data;
        
        /// <summary>
        /// The arguments map in order to max, ini_a and ini_b in Body.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, long @Simulacoes, Result @IniA, Result @IniB)
        {
            return __m__.Run<TestBellState, (long,Result,Result), QVoid>((@Simulacoes, @IniA, @IniB));
        }
    }
}
#pragma warning restore 1591
