/*
 * Decides by trial division whether N is prime, reports the outcome through Message, and returns
 * true for a prime and false otherwise. Every divisor from 2 to N-1 is tried in turn, and the
 * first one that divides N ends the search.
 */
namespace SNIPPET
{
    using global::Microsoft.Quantum.Intrinsic;
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Linq;
    using global::Microsoft.Quantum.Arithmetic;
    using global::Microsoft.Quantum.Canon;
    using global::Microsoft.Quantum.Characterization;
    using global::Microsoft.Quantum.Core;
    using global::Microsoft.Quantum.Diagnostics;
    using global::Microsoft.Quantum.Simulation.Core;

    [SourceLocation("/snippet_258dd167-7e14-47fe-b094-ee3dbb03fcbc.qs", OperationFunctor.Body, 4, 14)]
    public class determ_prime : Function<Int64, bool>, ICallable
    {
        public determ_prime(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "determ_prime";
        String ICallable.FullName => "SNIPPET.determ_prime";
        protected ICallable<String, QVoid> Message__ { get; set; }

        public override Func<Int64, bool> __Body__ => (__in__) =>
        {
            var N = __in__;
            // For N = 9 the loop tests 2 and then 3, which divides 9, so it returns false. When N
            // is 2 or less, the range 2..N-1 is empty, the loop is skipped and the result is true.
            foreach (var divisor in new QRange(2L, (N-1L)))
            {
                if (((N%divisor)==0L))
                {
                       Message__.Apply(String.Format("Checked, {0} is non-prime", N));
                       return false;
                }
            }

            {
                // This is reached only when no divisor in the range divided N.
                Message__.Apply(String.Format("The number {0} is a prime, pick another N", N));
                return true;
            }
        }
        ;

        /// <summary>
        /// Initializes the operation/function.  This sets callables and any other memory that
        /// operation/function needs before it is run.
        /// </summary>
        public override void __Init__()
        {
            // Message has to be resolved here before the body runs, because both outcomes print
            // through it.
            Message__ = __Factory__.Get<ICallable<String, QVoid>>(typeof(global::Microsoft.Quantum.Intrinsic.Message));
        }

        /// <summary>
        /// Wraps the input in a one-item tuple so the simulator can record it.
        /// </summary>
        public override IApplyData __DataIn__(Int64 data) => new QTuple<Int64>(data);
        public override IApplyData __DataOut__(bool data) => new QTuple<bool>(data);

        /// <summary>
        /// Runs the function on the given simulator.
        /// </summary>
        /// <param name="__m__">The simulator to use.</param>
        /// <param name="N">The value for N</param>
        public static System.Threading.Tasks.Task<bool> Run(IOperationFactory __m__, Int64 N)
        {
            return __m__.Run<determ_prime, Int64, bool>(N);
        }
    }
}
