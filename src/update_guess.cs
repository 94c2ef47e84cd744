/*
 * Tries to derive a nontrivial factor of r from a and an exponent m, the classical step that
 * follows order finding in Shor-style factoring. For even m it computes a^(m/2) mod r, takes the
 * gcd of r with that value minus one and with that value plus one, and returns one of the two,
 * chosen by a random 0/1 draw. The flag is true only when the chosen divisor is neither 1 nor r.
 * For odd m it returns (false, 1) without calling any of the three bound callables.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Characterization;
    using Microsoft.Quantum.Convert;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logical;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Measurement;
    using Microsoft.Quantum.Oracles;
    using Microsoft.Quantum.Preparation;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;
    using Microsoft.Quantum.Random;
    
    [SourceLocation("/snippet_18b15950-059f-4d4e-be6b-b92db6cd400c.qs", OperationFunctor.Body, 7, -1)]
    public class update_guess : Operation<(long,long,long), (bool,long)>, ICallable
    {
        public update_guess (IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name
        {
            get
            {
                return "update_guess";
            }
        }
        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.update_guess";
            }
        }
        protected ICallable<(long,long,long), long> Microsoft__Quantum__Math__ExpModI
        {
            get;
            set;
        }
        protected ICallable<(long,long), DiscreteDistribution> Microsoft__Quantum__Random__DiscreteUniformDistribution
        {
            get;
            set;
        }
        protected ICallable<(long,long), long> Microsoft__Quantum__Math__GreatestCommonDivisorI
        {
            get;
            set;
        }
        
        public override Func<(long,long,long), (bool,long)> __Body__ => (__in) =>
        {
            var (a,m,r) = __in;
            // x starts at 1, which is the value returned on every path that skips the gcd step.
            var x = 1L;
            // Only an even m gives a whole half exponent m/2, so odd m goes straight to the final
            // else branch.
            if ((((m % 2L) == 0L)))
            {
                // halfPower = a^(m/2) mod r, for example 7^2 mod 15 = 4 when a = 7, m = 4, r = 15.
                var halfPower = Microsoft__Quantum__Math__ExpModI.Apply((a, (m / 2L), r));
                if ((((halfPower != (r - 1L))) || ((halfPower != (r + 1L)))))
                {
                    var coin = Microsoft__Quantum__Random__DiscreteUniformDistribution.Apply((0L, 1L));
                    // Both candidate divisors are computed before the draw, and only one of them
                    // is kept. With halfPower = 4 and r = 15, gcd(3, 15) = 3 and gcd(5, 15) = 5.
                    var divisorMinus = Microsoft__Quantum__Math__GreatestCommonDivisorI.Apply(((halfPower - 1L), r));
                    var divisorPlus = Microsoft__Quantum__Math__GreatestCommonDivisorI.Apply(((halfPower + 1L), r));
                    // The sample is 0 or 1, and it decides which of the two gcds computed above
                    // becomes x.
                    var draw = coin.Sample.Apply<long>(QVoid.Instance);
                    if ((draw == 0L))
                    {
                        x = divisorMinus;
                    }
                    else
                    {
                        x = divisorPlus;
                    }
                    // For positive r, gcd(·, r) lies between 1 and r, so excluding both ends
                    // leaves only a proper factor. With r = 15, x = 3 or x = 5 passes, while x = 1
                    // or x = 15 does not.
                    if ((((x != 1L) && (x != r))))
                    {
                        return (true, x);
                    }
                    else
                    {
                        // The drawn divisor is still returned alongside false, so it can be 1 or r
                        // here.
                        return (false, x);
                    }
                }
                else
                {
                    return (false, x);
                }
            }
            else
            {
                return (false, x);
            }
        }
        ;
        public override void __Init__()
        {
            Microsoft__Quantum__Math__ExpModI = this.__Factory__.Get<ICallable<(long,long,long), long>>(typeof(Microsoft.Quantum.Math.ExpModI));
            Microsoft__Quantum__Random__DiscreteUniformDistribution = this.__Factory__.Get<ICallable<(long,long), DiscreteDistribution>>(typeof(Microsoft.Quantum.Random.DiscreteUniformDistribution));
            Microsoft__Quantum__Math__GreatestCommonDivisorI = this.__Factory__.Get<ICallable<(long,long), long>>(typeof(Microsoft.Quantum.Math.GreatestCommonDivisorI));
        }
        public override IApplyData __DataIn__((long,long,long) data) => new In(data);
        public override IApplyData __DataOut__((bool,long) data) => new Out(data);
        
        public class In : QTuple<(long,long,long)>, IApplyData
        {
            public In ((long,long,long) data) : base (data)
            {
            }
            
            /// <summary>
            /// All three inputs are integers, so there are no qubits to report.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        
        public class Out : QTuple<(bool,long)>, IApplyData
        {
            public Out ((bool,long) data) : base (data)
            {
            }
            
            /// <summary>
            /// The result is a flag and an integer, so no qubits are reported.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        
        /// <summary>
        ///  Runs `update_guess` 
        /// </summary>
        public static System.Threading.Tasks.Task<(bool,long)> Run(IOperationFactory __m__, long a, long r, long N)
        {
            // Arguments are packed in order, so the body receives them as (a, m, r). The value
            // passed here as r becomes the body's exponent m, and N becomes the body's modulus r.
            return __m__.Run<update_guess, (long,long,long), (bool,long)>((a, r, N));
        }
    }
}
