/*
 * Finds factors of small integers by running Shor-style period finding on a Q# simulator.
 * group_test runs Factorization on five fixed numbers. Factorization draws random generators and
 * either takes a factor straight from a shared divisor or asks GetPeriod for a period and hands it
 * to update_guess. GetPeriod estimates frequencies over a modularOracle partially applied to the
 * generator and modulus, and turns each one into a period candidate through continued fractions.
 * ConstructPhaseEstimation prepares qubit registers, runs QPE_Reference and reads the measured
 * bits back as an integer. Each class resolves its callees from the factory in __Init__, which
 * must run before __Body__ is used.
 */
#pragma warning disable 1591

using System;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    /// <summary>
    /// Takes no input and prints the factoring trace for 21, 15, 12, 9 and 99, one after another.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class group_test : global::Microsoft.Quantum.Simulation.Core.Operation<global::Microsoft.Quantum.Simulation.Core.QVoid, global::System.Int64>, global::Microsoft.Quantum.Simulation.Core.ICallable
    {
        /// <summary>
        /// Passes the factory to the base Operation, and __Init__ later reads it back through
        /// __Factory__ to resolve callees.
        /// </summary>
        public group_test(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }
        /// <summary>
        /// Name returns the bare operation name, while FullName below adds the SNIPPET namespace.
        /// </summary>
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "group_test"; }
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.group_test"; }
        }
        /// <summary>
        /// Both callees stay unset until __Init__ assigns them, so __Body__ depends on __Init__
        /// having run first.
        /// </summary>
        protected ICallable<long,long> Factorization__ { get; set; }
        protected ICallable<String,QVoid> Message__ { get; set; }
        // Overriding Body.
        public override System.Func<global::Microsoft.Quantum.Simulation.Core.QVoid, global::System.Int64> __Body__ => (__in__) =>
        {
            // The numbers run in the order listed, and each one's trace is followed by a newline
            // message so the traces read apart.
            this.Factorization__.Apply(21L);
            this.Message__.Apply("\n");
            this.Factorization__.Apply(15L);
            this.Message__.Apply("\n");
            this.Factorization__.Apply(12L);
            this.Message__.Apply("\n");
            this.Factorization__.Apply(9L);
            this.Message__.Apply("\n");
            this.Factorization__.Apply(99L);
            this.Message__.Apply("\n");
            // The result is always 0 whatever the factoring calls print.
            return 0L;
        }
    ;
        /// <summary>
        /// Looks up each callee by its type from the factory that was given to the constructor.
        /// </summary>
        public override void __Init__()
        {
            this.Factorization__ = this.__Factory__.Get<ICallable<long,long>>(typeof(SNIPPET.Factorization));
            this.Message__ = this.__Factory__.Get<ICallable<String,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
        }

        /// <summary>
        /// QVoid is returned unchanged because it is already usable as apply data, while the Int64
        /// output below is wrapped in a one-item QTuple.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(System.Int64 data) => new Microsoft.Quantum.Simulation.Core.QTuple<System.Int64>(data);
        /// <summary>
        /// Starts the operation on the given factory with the single QVoid instance and returns a
        /// task that completes with the result.
        /// </summary>
        public static System.Threading.Tasks.Task<global::System.Int64> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<SNIPPET.group_test, global::Microsoft.Quantum.Simulation.Core.QVoid, global::System.Int64>(global::Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }
}
namespace SNIPPET
{
    /// <summary>
    /// Takes (generator, N) and returns a positive r with generator^r mod N equal to 1, refining
    /// the guess over repeated frequency estimations until that holds.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_0f13d27d-c9c1-4473-8aec-8c40c438a206.qs", OperationFunctor.Body, 2, -1)]
    public class GetPeriod : global::Microsoft.Quantum.Simulation.Core.Operation<global::System.ValueTuple<global::System.Int64,global::System.Int64>, global::System.Int64>, global::Microsoft.Quantum.Simulation.Core.ICallable
    {
        public GetPeriod(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "GetPeriod"; }
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.GetPeriod"; }
        }
        /// <summary>
        /// Every callee below is resolved in __Init__, and the generic Snd is fetched untyped and
        /// given its type argument only at the call site.
        /// </summary>
        protected ICallable<(long,long),bool> determ_coprime__ { get; set; }
        protected ICallable<long,long> Microsoft__Quantum__Math__BitSizeI { get; set; }
        protected ICallable<long,long> determ_precision__ { get; set; }
        protected ICallable<(IUnitary,long),long> GetFrequency__ { get; set; }
        protected IUnitary<(long,long,long,IQArray<Qubit>)> modularOracle__ { get; set; }
        protected ICallable<(long,long),Microsoft.Quantum.Math.Fraction> Microsoft__Quantum__Math__Fraction { get; set; }
        protected ICallable<(Microsoft.Quantum.Math.Fraction,Int64),Microsoft.Quantum.Math.Fraction> Microsoft__Quantum__Math__ContinuedFractionConvergentI { get; set; }
        protected ICallable<long,long> Microsoft__Quantum__Math__AbsI { get; set; }
        protected ICallable Microsoft__Quantum__Canon__Snd { get; set; }
        protected ICallable<(Int64,Int64),Int64> Microsoft__Quantum__Math__GreatestCommonDivisorI { get; set; }
        protected ICallable<String,QVoid> Message__ { get; set; }
        protected ICallable<(Int64,Int64,Int64),Int64> Microsoft__Quantum__Math__ExpModI { get; set; }
        // Overriding Body.
        public override System.Func<global::System.ValueTuple<global::System.Int64,global::System.Int64>, global::System.Int64> __Body__ => ((__in__) =>
        {
            var (generator, N) = __in__;
            var coprime = this.determ_coprime__.Apply((generator, N));
            // p is the bit width of N, for example 4 for N = 15, and it is passed to GetFrequency
            // along with the oracle.
            var p = this.Microsoft__Quantum__Math__BitSizeI.Apply(N);
            // precision sets the denominator 2^precision that each measured frequency is divided
            // by.
            var precision = this.determ_precision__.Apply(N);
            // The guess starts at 1 because it is built up as a least common multiple, and lcm(1,
            // c) is just c.
            var period_guess = 1L;
            var period = 0L;
            while (true)
            {
                // Partial fixes generator and N, so GetFrequency receives a unitary that needs
                // only an integer and a qubit register, matching the last two oracle arguments.
                period = this.GetFrequency__.Apply((this.modularOracle__.Partial(new Func<(Int64,IQArray<Qubit>),(Int64,Int64,Int64,IQArray<Qubit>)>((__arg1__) => (generator, N, __arg1__.Item1, __arg1__.Item2))), p));
                if (period != 0L)
                {
                    // Frequency 6 with precision 3 becomes the fraction 6/8, the measured phase as
                    // a share of the full register range.
                    var f = new Microsoft.Quantum.Math.Fraction((period, Microsoft.Quantum.Simulation.Core.Extensions.Pow(2L, precision)));
                    // Asks for the continued-fraction convergent of the phase whose denominator
                    // stays within N, since no true period can be larger than N.
                    var convergent = this.Microsoft__Quantum__Math__ContinuedFractionConvergentI.Apply((f, N));
                    // Snd takes the second item of the convergent's data, its denominator, and
                    // AbsI keeps it non-negative.
                    var convergent_period = this.Microsoft__Quantum__Math__AbsI.Apply(this.Microsoft__Quantum__Canon__Snd.Apply<long>(convergent.Data));
                    // Merges the new denominator into the guess as a least common multiple, so
                    // partial periods from separate runs combine. A guess of 4 and a denominator
                    // of 6 give 4 * 6 / 2 = 12.
                    period_guess = convergent_period * period_guess / this.Microsoft__Quantum__Math__GreatestCommonDivisorI.Apply((period_guess, convergent_period));
                }
                else 
                {
                    // A zero frequency leaves the guess unchanged, and the loop goes on to a fresh
                    // estimation.
                    this.Message__.Apply("The frequency was 0 from fraction calculation");
                    this.Message__.Apply("run another frequency estimation");
                }

            
            // The check runs after every estimation, zero or not. For generator 2 and N = 15 it
            // stops at guess 4, because 2^4 = 16 and 16 mod 15 = 1.
            if (this.Microsoft__Quantum__Math__ExpModI.Apply((generator, period_guess, N)) == 1L)
                {
                    break;
                }
            }
            return period_guess;
        }
    );
        public override void __Init__()
        {
            this.determ_coprime__ = this.__Factory__.Get<ICallable<(long,long),bool>>(typeof(SNIPPET.determ_coprime));
            this.Microsoft__Quantum__Math__BitSizeI = this.__Factory__.Get<ICallable<long,long>>(typeof(Microsoft.Quantum.Math.BitSizeI));
            this.determ_precision__ = this.__Factory__.Get<ICallable<long,long>>(typeof(SNIPPET.determ_precision));
            this.GetFrequency__ = this.__Factory__.Get<ICallable<(IUnitary,long),long>>(typeof(SNIPPET.GetFrequency));
            this.modularOracle__ = this.__Factory__.Get<IUnitary<(long,long,long,IQArray<Qubit>)>>(typeof(SNIPPET.modularOracle));
            this.Microsoft__Quantum__Math__Fraction = this.__Factory__.Get<ICallable<(long,long),Microsoft.Quantum.Math.Fraction>>(typeof(Microsoft.Quantum.Math.Fraction));
            this.Microsoft__Quantum__Math__ContinuedFractionConvergentI = this.__Factory__.Get<ICallable<(Microsoft.Quantum.Math.Fraction,Int64),Microsoft.Quantum.Math.Fraction>>(typeof(Microsoft.Quantum.Math.ContinuedFractionConvergentI));
            this.Microsoft__Quantum__Math__AbsI = this.__Factory__.Get<ICallable<long,long>>(typeof(Microsoft.Quantum.Math.AbsI));
            this.Microsoft__Quantum__Canon__Snd = this.__Factory__.Get<ICallable>(typeof(global::Microsoft.Quantum.Canon.Snd<,>));
            this.Microsoft__Quantum__Math__GreatestCommonDivisorI = this.__Factory__.Get<ICallable<(Int64,Int64),Int64>>(typeof(Microsoft.Quantum.Math.GreatestCommonDivisorI));
            this.Message__ = this.__Factory__.Get<ICallable<String,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.Microsoft__Quantum__Math__ExpModI = this.__Factory__.Get<ICallable<(Int64,Int64,Int64),Int64>>(typeof(Microsoft.Quantum.Math.ExpModI));
        }

        /// <summary>
        /// The (generator, N) pair is wrapped in In so the simulator can treat it as apply data.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(global::System.ValueTuple<global::System.Int64,global::System.Int64> data) => new In(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(System.Int64 data) => new Microsoft.Quantum.Simulation.Core.QTuple<System.Int64>(data);
        public class In : Microsoft.Quantum.Simulation.Core.QTuple<global::System.ValueTuple<global::System.Int64,global::System.Int64>>, Microsoft.Quantum.Simulation.Core.IApplyData
        {
            public In(global::System.ValueTuple<global::System.Int64,global::System.Int64> data) : base(data)
            {
            }
            /// <summary>
            /// The input is only two integers, so In reports null for its qubits instead of a
            /// collection.
            /// </summary>
            global::System.Collections.Generic.IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        /// <summary>
        /// Packs generator and N into a tuple and runs GetPeriod on the given factory.
        /// </summary>
        public static System.Threading.Tasks.Task<global::System.Int64> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, global::System.Int64 generator, global::System.Int64 N)
        {
            return __m__.Run<SNIPPET.GetPeriod, global::System.ValueTuple<global::System.Int64,global::System.Int64>, global::System.Int64>(new global::System.ValueTuple<global::System.Int64,global::System.Int64>(generator, N));
        }
    }
}
namespace SNIPPET
{
    /// <summary>
    /// Takes (x, N, prec), runs phase estimation with a prec-qubit estimation register and returns
    /// the measured bits as an integer from 0 to 2^prec - 1.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_71d1fd1f-45e7-4f19-9d4c-c25320ad7046.qs", OperationFunctor.Body, 2, -1)]
    public class ConstructPhaseEstimation : global::Microsoft.Quantum.Simulation.Core.Operation<global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64>, global::System.Int64>, global::Microsoft.Quantum.Simulation.Core.ICallable
    {
        public ConstructPhaseEstimation(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "ConstructPhaseEstimation"; }
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.ConstructPhaseEstimation"; }
        }
        /// <summary>
        /// Allocate and Release hand out and return the qubit registers used in __Body__, and the
        /// remaining callees are resolved in __Init__ like those in the other classes.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected ICallable<long,long> Microsoft__Quantum__Math__BitSizeI { get; set; }
        protected IUnitary<Qubit> X__ { get; set; }
        protected ICallable<(long,long,IQArray<Qubit>,IQArray<Qubit>),QVoid> QPE_Reference__ { get; set; }
        protected ICallable<Qubit,Result> Microsoft__Quantum__Measurement__MResetZ { get; set; }
        // Overriding Body.
        public override System.Func<global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64>, global::System.Int64> __Body__ => ((__in__) =>
        {
            var (x, N, prec) = __in__;
            var freq_guess = 0L;
            // The target register has one qubit per bit of N, for example 4 qubits for N = 15.
            var target = this.Allocate__.Apply(this.Microsoft__Quantum__Math__BitSizeI.Apply(N));
            // Each register has a flag that the catch clause clears, so the finally block releases
            // the register only when the body completed without an exception.
            var releaseTarget = true;
            try
            {
                // Flipping target[0] moves the target away from the all-zero state before
                // estimation starts.
                this.X__.Apply(target[0L]);
                // The estimation register is allocated inside the outer try, so it is released
                // before the target register.
                var estimation = this.Allocate__.Apply(prec);
                var releaseEstimation = true;
                try
                {
                    // QPE_Reference acts on both registers, and its outcome is left in the
                    // estimation qubits for measurement.
                    this.QPE_Reference__.Apply((x, N, estimation, target));
                    // QRange is inclusive at both ends, so there are exactly prec iterations, and
                    // a prec of 0 gives no iterations and a result of 0.
                    foreach (var i in new QRange(0L, prec - 1L))
                    {
                        // Each measured bit is shifted into the low end, so the first qubit
                        // measured becomes the most significant bit. Bits 1, 0, 1 give 5. MResetZ
                        // also returns each qubit to zero before release.
                        freq_guess = this.Microsoft__Quantum__Measurement__MResetZ.Apply(estimation[i]) == Result.One ? freq_guess * 2L + 1L : freq_guess * 2L;
                    }
                }
                catch
                {
                    // An exception skips the estimation release and is rethrown to the outer
                    // handler, which also clears its own flag.
                    releaseEstimation = false;
                    throw;
                }
                finally
                {
                    // On the normal path the estimation qubits have already been reset by MResetZ
                    // before they are released.
                    if (releaseEstimation)
                    {
                        this.Release__.Apply(estimation);
                    }
                }
            }
            catch
            {
                releaseTarget = false;
                throw;
            }
            finally
            {
                // The target register is released only when no exception passed through the outer
                // try.
                if (releaseTarget)
                {
                    this.Release__.Apply(target);
                }
            }

            // freq_guess holds every measured bit, with the first qubit measured as the most
            // significant.
            return freq_guess;
        }
    );
        /// <summary>
        /// Resolves the allocator, the releaser, the X gate, QPE_Reference, MResetZ and BitSizeI
        /// from the factory.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.Microsoft__Quantum__Math__BitSizeI = this.__Factory__.Get<ICallable<long,long>>(typeof(Microsoft.Quantum.Math.BitSizeI));
            this.X__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.QPE_Reference__ = this.__Factory__.Get<ICallable<(long,long,IQArray<Qubit>,IQArray<Qubit>),QVoid>>(typeof(SNIPPET.QPE_Reference));
            this.Microsoft__Quantum__Measurement__MResetZ = this.__Factory__.Get<ICallable<Qubit,Result>>(typeof(Microsoft.Quantum.Measurement.MResetZ));
        }

        /// <summary>
        /// The (x, N, prec) triple is wrapped in In so the simulator can treat it as apply data.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64> data) => new In(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(System.Int64 data) => new Microsoft.Quantum.Simulation.Core.QTuple<System.Int64>(data);
        public class In : Microsoft.Quantum.Simulation.Core.QTuple<global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64>>, Microsoft.Quantum.Simulation.Core.IApplyData
        {
            public In(global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64> data) : base(data)
            {
            }
            /// <summary>
            /// The three integer inputs hold no qubits, so In reports null for its qubits.
            /// </summary>
            global::System.Collections.Generic.IEnumerable<Qubit> IApplyData.Qubits => null;
        }
        /// <summary>
        /// Packs x, N and prec into a tuple and runs ConstructPhaseEstimation on the given factory.
        /// </summary>
        public static System.Threading.Tasks.Task<global::System.Int64> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, global::System.Int64 x, global::System.Int64 N, global::System.Int64 prec)
        {
            return __m__.Run<SNIPPET.ConstructPhaseEstimation, global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64>, global::System.Int64>(new global::System.ValueTuple<global::System.Int64,global::System.Int64,global::System.Int64>(x, N, prec));
        }
    }
}
namespace SNIPPET
{
    /// <summary>
    /// Takes one integer and returns a factor of it, or 1 when determ_prime says the number is
    /// prime, printing its progress at each step.
    /// </summary>
    [global::Microsoft.Quantum.Simulation.Core.SourceLocation("/snippet_cda10005-5e38-46f4-a162-a12b69f66be8.qs", OperationFunctor.Body, 2, -1)]
    public class Factorization : global::Microsoft.Quantum.Simulation.Core.Operation<global::System.Int64, global::System.Int64>, global::Microsoft.Quantum.Simulation.Core.ICallable
    {
        public Factorization(global::Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get { return "Factorization"; }
        }
        global::System.String global::Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get { return "SNIPPET.Factorization"; }
        }
        /// <summary>
        /// Every callee is resolved in __Init__ before __Body__ can use it.
        /// </summary>
        protected ICallable<long,bool> determ_prime__ { get; set; }
        protected ICallable<String,QVoid> Message__ { get; set; }
        protected ICallable<(long,long),long> Microsoft__Quantum__Random__DrawRandomInt { get; set; }
        protected ICallable<(long,long),bool> Microsoft__Quantum__Math__IsCoprimeI { get; set; }
        protected ICallable<(long,long),long> GetPeriod__ { get; set; }
        protected ICallable<(Int64,Int64,Int64),(Boolean,Int64)> update_guess__ { get; set; }
        protected ICallable<(Int64,Int64),Int64> Microsoft__Quantum__Math__GreatestCommonDivisorI { get; set; }
        // Overriding Body.
        public override System.Func<global::System.Int64, global::System.Int64> __Body__ => ((__in__) =>
        {
            var number = __in__;
            if (this.determ_prime__.Apply(number))
            {
                // A prime input returns 1 at once, with no generator drawn and no messages
                // printed.
                return 1L;
            }
            else 
            {
                // factor and cofactor start at 1 and are overwritten by whichever branch ends the
                // search.
                var factor = 1L;
                var cofactor = 1L;
                var fin_guess = false;
                this.Message__.Apply($"Factoring {number} in process");
                while (true)
                {
                    // The generator is drawn from 2 through number - 2. For number 15 that means 2
                    // to 13.
                    var gen = this.Microsoft__Quantum__Random__DrawRandomInt.Apply((2L, number - 2L));
                    this.Message__.Apply($"The random chosen generator is {gen}");
                    // A coprime generator needs period finding, while a non-coprime one already
                    // shares a divisor with number.
                    if (this.Microsoft__Quantum__Math__IsCoprimeI.Apply((gen, number)))
                    {
                        this.Message__.Apply("Finding the period...");
                        var r = this.GetPeriod__.Apply((gen, number));
                        this.Message__.Apply($"The period is {r}");
                        // update_guess receives the generator, the period and number, and returns
                        // a success flag with a candidate factor.
                        var (fin, guess) = this.update_guess__.Apply((gen, r, number));
                        fin_guess = fin;
                        factor = guess;
                        // The cofactor is found by integer division. For number 15 and guess 3 it
                        // is 5.
                        cofactor = number / guess;
                        if (fin_guess)
                        {
                            this.Message__.Apply($"Successed, the new guesses is {guess}");
                        }
                        else 
                        {
                            this.Message__.Apply("Failed, execute another period finding");
                        }
                    }
                    else 
                    {
                        // The shared divisor gives a factor directly. For number 15 and generator
                        // 6, the gcd is 3.
                        var g = this.Microsoft__Quantum__Math__GreatestCommonDivisorI.Apply((number, gen));Message__.Apply($"Luckily, the random chosen generator {gen} contains co-factor");
                        if (g != 1L || !(g == number))
                        {
                            factor = g;
                            cofactor = number / g;
                        }
                        else 
                        {
                            factor = gen;
                        }
                        // This branch always ends the search, because a shared divisor counts as a
                        // finished guess.
                        fin_guess = true;
                    }
                
                // Without success the loop draws a new random generator, so it repeats until a
                // guess is accepted.
                if (fin_guess)
                    {
                        break;
                    }
                }
                // Reports the last factor and cofactor, which were set in the same pass that ended
                // the loop.
                this.Message__.Apply($"The factors are {factor} and {cofactor}");
                return factor;
            }
        }
    );
        /// <summary>
        /// Looks up determ_prime, GetPeriod, update_guess and the library helpers by type from the
        /// factory.
        /// </summary>
        public override void __Init__()
        {
            this.determ_prime__ = this.__Factory__.Get<ICallable<long,bool>>(typeof(SNIPPET.determ_prime));
            this.Message__ = this.__Factory__.Get<ICallable<String,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
            this.Microsoft__Quantum__Random__DrawRandomInt = this.__Factory__.Get<ICallable<(long,long),long>>(typeof(Microsoft.Quantum.Random.DrawRandomInt));
            this.Microsoft__Quantum__Math__IsCoprimeI = this.__Factory__.Get<ICallable<(long,long),bool>>(typeof(Microsoft.Quantum.Math.IsCoprimeI));
            this.GetPeriod__ = this.__Factory__.Get<ICallable<(long,long),long>>(typeof(SNIPPET.GetPeriod));
            this.update_guess__ = this.__Factory__.Get<ICallable<(Int64,Int64,Int64),(Boolean,Int64)>>(typeof(SNIPPET.update_guess));
            this.Microsoft__Quantum__Math__GreatestCommonDivisorI = this.__Factory__.Get<ICallable<(Int64,Int64),Int64>>(typeof(Microsoft.Quantum.Math.GreatestCommonDivisorI));
        }

        /// <summary>
        /// Both the single Int64 input and the Int64 output are wrapped in a one-item QTuple to
        /// serve as apply data.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(System.Int64 data) => new Microsoft.Quantum.Simulation.Core.QTuple<System.Int64>(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(System.Int64 data) => new Microsoft.Quantum.Simulation.Core.QTuple<System.Int64>(data);
        /// <summary>
        /// Runs Factorization on the given factory for one number and returns a task that yields
        /// the factor.
        /// </summary>
        public static System.Threading.Tasks.Task<global::System.Int64> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, global::System.Int64 number)
        {
            return __m__.Run<SNIPPET.Factorization, global::System.Int64, global::System.Int64>(number);
        }
    }
}

#pragma warning restore 1591
