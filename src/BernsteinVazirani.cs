/*
 * Runs one fixed query against a six-flag oracle and returns the six measured bits as 0/1 longs.
 * It allocates six query qubits x and one extra qubit y, applies WalshHadamardTransform to x,
 * passes x, y and the oracle flags to Uf, and then applies the transform's adjoint. It then
 * measures each x qubit into expected and resets every qubit. Nested try/finally blocks release y
 * and then x. The callables the body uses are bound in __Init__, which has to run before the body.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Quantum.Core;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Simulation.Core;


namespace SNIPPET
{
    [SourceLocation("C:\\snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class BernsteinVazirani : Operation<QVoid, IQArray<long>>, ICallable
    {
        public BernsteinVazirani(IOperationFactory m) : base(m)
        {
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(IQArray<long> data) => data;

        string ICallable.Name => "BernsteinVazirani";
        string ICallable.FullName => "SNIPPET.BernsteinVazirani";
        /// <summary>
        /// These callables are set only in __Init__, so until it runs they are still null and the
        /// body would fail on first use.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IAdjointable<IQArray<Qubit>> WalshHadamardTransform__ { get; set; }
        protected ICallable<(IQArray<Qubit>,Qubit,IQArray<bool>), QVoid> Uf__ { get; set; }
        protected ICallable Length__ { get; set; }
        protected ICallable<Qubit, Result> M__ { get; set; }
        protected ICallable<IQArray<Qubit>, QVoid> ResetAll__ { get; set; }
        protected ICallable<Qubit, QVoid> Reset__ { get; set; }

        public override Func<QVoid, IQArray<long>> __Body__ => (__in__) =>
        {
            // There are six flags, the same count as the qubits allocated into x, and they are
            // handed unchanged to Uf together with x and y.
            IQArray<bool> oracle = new QArray<bool>(new bool[]{ true,   false,   false,   true,   false,   false});
            // The result buffer starts as six zeros, and the measurement loop overwrites each
            // index from 0 to 5.
            var expected = new QArray<long>(QArray.Filled(() => 0L, 6L));
            
            {
                // The paired flag starts true and decides in the finally block whether these six
                // qubits are released.
                IQArray<Qubit> x = Allocate__.Apply(6L);
                bool @__dispose__2 = true;
                
                // If an exception occurs, the catch clears the flag and rethrows, so finally skips
                // Release for x and the exception propagates unchanged.
                try
                {
                    Qubit y = Allocate__.Apply();
                    bool @__dispose__71 = true;
                    
                    try
                    {
                        { 
                            // Put query qubits into uniform
                            // superposition.
                            
                            WalshHadamardTransform__.Apply(x);
                            // Perform a query to the function.
                            
                            Uf__.Apply((x,y,oracle));
                            // Perform a Hadamard transform number of qubits
                            // n times.
                            
                            WalshHadamardTransform__.Adjoint.Apply(x);
                            // Measure to find out which secret string the oracle
                            // had.
                            {
                                // QRange is inclusive at both ends, so 0..x.Length-1 visits
                                // indices 0 through 5 exactly once.
                                foreach (var idx in new QRange(0L, x.Length - 1L))
                                {
                                    // Each query qubit is measured on its own, and Zero maps to 0
                                    // and One to 1; for example, a One on x[3] sets expected[3] to
                                    // 1.
                                    Result s = M__.Apply(x[idx]);
                                    // Convert output to bit.
                                    
                                    expected.Modify(idx, s == Result.Zero ? 0L : 1L);
                                }
                            }

                            // Reset all qubits so that resource estimator does
                            // not warn about release of live qubits.
                            
                            ResetAll__.Apply(x);
                            // y is reset as well because it is released separately in its own
                            // finally block.
                            Reset__.Apply(y);
                            // Returning from inside both try blocks still runs both finally
                            // blocks, so y is released first and then x.
                            return expected;
                        }
                        
                    }
                    catch
                    {
                        @__dispose__71 = false;
                        throw;
                    }
                    finally
                    {
                        if (@__dispose__71)
                        {
                            // End of qubit scope the y's prepared above will be
                            // released here.
                            Release__.Apply(y);
                        }
                    }
                    
                }
                catch
                {
                    @__dispose__2 = false;
                    throw;
                }
                finally
                {
                    if (@__dispose__2)
                    {
                        // End of qubit scope the x's prepared above will be
                        // released here.
                        Release__.Apply(x);
                    }
                }
            }
        }
        ;

        public override void __Init__()
        {
            // Each field is bound by asking the factory for the matching operation type, and the
            // generic Length<> is requested as an untyped ICallable.
            Allocate__ = this.__Factory__.Get<Allocate>(typeof(global::Microsoft.Quantum.Intrinsic.Allocate));
            Release__ = this.__Factory__.Get<Release>(typeof(global::Microsoft.Quantum.Intrinsic.Release));
            WalshHadamardTransform__ = this.__Factory__.Get<IAdjointable<IQArray<Qubit>>>(typeof(WalshHadamardTransform));
            Uf__ = this.__Factory__.Get<ICallable<(IQArray<Qubit>,Qubit,IQArray<bool>), QVoid>>(typeof(Uf));
            Length__ = this.__Factory__.Get<ICallable>(typeof(Length<>));
            M__ = this.__Factory__.Get<ICallable<Qubit, Result>>(typeof(global::Microsoft.Quantum.Intrinsic.M));
            ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Qubit>, QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.ResetAll));
            Reset__ = this.__Factory__.Get<ICallable<Qubit, QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Reset));
        }

        /// <summary>
        /// Entry point: it runs the operation on the given factory with empty input, and the task
        /// yields the six measured bits.
        /// </summary>
        public static Task<IQArray<long>> Run(IOperationFactory __m__)
        {
            return __m__.Run<BernsteinVazirani, QVoid, IQArray<long>>(QVoid.Instance);
        }
    }
}
