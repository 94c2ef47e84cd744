// Stand-in for the quantum runtime's standard library (Measurement, Canon, Arrays, Core, Convert,
// Math, Random, Diagnostics and the older Extensions names), which no registry here serves:
// the operations and functions that the files in src/ call, written from their callers.
using System;
using System.Linq;
using System.Numerics;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace Microsoft.Quantum.Measurement
{
    public class MResetZ : Operation<Qubit, Result>
    {
        public MResetZ(IOperationFactory m) : base(m) { }
        public override Func<Qubit, Result> __Body__ => q =>
        {
            var result = Simulator.M(q);
            Simulator.Reset(q);
            return result;
        };
    }
}

namespace Microsoft.Quantum.Canon
{
    public class ApplyToEach<T> : Operation<(ICallable<T, QVoid>, IQArray<T>), QVoid>
    {
        public ApplyToEach(IOperationFactory m) : base(m) { }
        public override Func<(ICallable<T, QVoid>, IQArray<T>), QVoid> __Body__ => args =>
        {
            foreach (var item in args.Item2)
            {
                args.Item1.Apply(item);
            }
            return QVoid.Instance;
        };
    }

    /// <summary>The operation controlled on its control register holding the integer n (qubit 0 lowest).</summary>
    public class ControlledOnInt<T> : Function<(long, IUnitary<T>), IUnitary<(IQArray<Qubit>, T)>>
    {
        public ControlledOnInt(IOperationFactory m) : base(m) { }
        public override Func<(long, IUnitary<T>), IUnitary<(IQArray<Qubit>, T)>> __Body__ =>
            args => new OnInt(__Factory__, args.Item1, args.Item2);

        private class OnInt : Unitary<(IQArray<Qubit>, T)>
        {
            private readonly long n;
            private readonly IUnitary<T> op;

            internal OnInt(IOperationFactory m, long n, IUnitary<T> op) : base(m)
            {
                this.n = n;
                this.op = op;
            }

            internal override void Run(bool adjoint, IQArray<Qubit> controls, (IQArray<Qubit>, T) args)
            {
                var zeros = args.Item1.Where((q, i) => ((n >> i) & 1) == 0).ToArray();
                foreach (var q in zeros)
                {
                    Simulator.Apply(Matrices.X, null, q);
                }
                (adjoint ? op.Adjoint : op).Controlled.Apply((new QArray<Qubit>(Qubit.Concat(controls, args.Item1)), args.Item2));
                foreach (var q in zeros)
                {
                    Simulator.Apply(Matrices.X, null, q);
                }
            }
        }
    }

    /// <summary>The operation applied k times.</summary>
    public class OperationPowCA<T> : Function<(IUnitary<T>, long), IUnitary<T>>
    {
        public OperationPowCA(IOperationFactory m) : base(m) { }
        public override Func<(IUnitary<T>, long), IUnitary<T>> __Body__ => args => new Power(__Factory__, args.Item1, args.Item2);

        private class Power : Unitary<T>
        {
            private readonly IUnitary<T> op;
            private readonly long k;

            internal Power(IOperationFactory m, IUnitary<T> op, long k) : base(m)
            {
                this.op = op;
                this.k = k;
            }

            internal override void Run(bool adjoint, IQArray<Qubit> controls, T args)
            {
                for (var i = 0L; i < k; i++)
                {
                    (adjoint ? op.Adjoint : op).Controlled.Apply((controls ?? new QArray<Qubit>(), args));
                }
            }
        }
    }

    public class Snd<T, U> : Function<(T, U), U>
    {
        public Snd(IOperationFactory m) : base(m) { }
        public override Func<(T, U), U> __Body__ => args => args.Item2;
    }

    public class MultiM : Operation<QArray<Qubit>, QArray<Result>>
    {
        public MultiM(IOperationFactory m) : base(m) { }
        public override Func<QArray<Qubit>, QArray<Result>> __Body__ => qs => new QArray<Result>(qs.Select(Simulator.M));
    }

    /// <summary>A random multiple of 2^−bits in [0, 1).</summary>
    public class RandomReal : Operation<long, double>
    {
        public RandomReal(IOperationFactory m) : base(m) { }
        public override Func<long, double> __Body__ => bits => System.Random.Shared.NextInt64(1L << (int)bits) / (double)(1L << (int)bits);
    }
}

namespace Microsoft.Quantum.Arrays
{
    public class Most<T> : Function<IQArray<T>, IQArray<T>>
    {
        public Most(IOperationFactory m) : base(m) { }
        public override Func<IQArray<T>, IQArray<T>> __Body__ => a => new QArray<T>(a.Take((int)a.Length - 1));
    }

    public class ForEach<T, U> : Operation<(ICallable<T, U>, IQArray<T>), IQArray<U>>
    {
        public ForEach(IOperationFactory m) : base(m) { }
        public override Func<(ICallable<T, U>, IQArray<T>), IQArray<U>> __Body__ =>
            args => new QArray<U>(args.Item2.Select(item => args.Item1.Apply(item)).ToArray());
    }

    public class Subarray<T> : Function<(IQArray<long>, IQArray<T>), IQArray<T>>
    {
        public Subarray(IOperationFactory m) : base(m) { }
        public override Func<(IQArray<long>, IQArray<T>), IQArray<T>> __Body__ =>
            args => new QArray<T>(args.Item1.Select(i => args.Item2[i]));
    }
}

namespace Microsoft.Quantum.Core
{
    public class Length<T> : Function<IQArray<T>, long>
    {
        public Length(IOperationFactory m) : base(m) { }
        public override Func<IQArray<T>, long> __Body__ => a => a.Length;
    }

    /// <summary>The same items, last first.</summary>
    public class RangeReverse : Function<QRange, QRange>
    {
        public RangeReverse(IOperationFactory m) : base(m) { }
        public override Func<QRange, QRange> __Body__ =>
            r => r.Any() ? new QRange(r.Start + (r.End - r.Start) / r.Step * r.Step, -r.Step, r.Start) : r;
    }
}

namespace Microsoft.Quantum.Convert
{
    public class IntAsString : Function<long, string>
    {
        public IntAsString(IOperationFactory m) : base(m) { }
        public override Func<long, string> __Body__ => n => Format.Value(n);
    }

    public class IntAsDouble : Function<long, double>
    {
        public IntAsDouble(IOperationFactory m) : base(m) { }
        public override Func<long, double> __Body__ => n => n;
    }

    public class DoubleAsString : Function<double, string>
    {
        public DoubleAsString(IOperationFactory m) : base(m) { }
        public override Func<double, string> __Body__ => d => Format.Value(d);
    }

    public class BoolAsString : Function<bool, string>
    {
        public BoolAsString(IOperationFactory m) : base(m) { }
        public override Func<bool, string> __Body__ => b => Format.Value(b);
    }

    public class ResultAsBool : Function<Result, bool>
    {
        public ResultAsBool(IOperationFactory m) : base(m) { }
        public override Func<Result, bool> __Body__ => r => r == Result.One;
    }

    public class ResultArrayAsBoolArray : Function<IQArray<Result>, IQArray<bool>>
    {
        public ResultArrayAsBoolArray(IOperationFactory m) : base(m) { }
        public override Func<IQArray<Result>, IQArray<bool>> __Body__ => rs => new QArray<bool>(rs.Select(r => r == Result.One));
    }
}

namespace Microsoft.Quantum.Extensions.Convert
{
    public class ToDouble : Quantum.Convert.IntAsDouble
    {
        public ToDouble(IOperationFactory m) : base(m) { }
    }
}

namespace Microsoft.Quantum.Extensions.Math
{
    public class AbsD : Function<double, double>
    {
        public AbsD(IOperationFactory m) : base(m) { }
        public override Func<double, double> __Body__ => System.Math.Abs;
    }

    public class Sin : Function<double, double>
    {
        public Sin(IOperationFactory m) : base(m) { }
        public override Func<double, double> __Body__ => System.Math.Sin;
    }
}

namespace Microsoft.Quantum.Math
{
    public class PI : Function<QVoid, double>
    {
        public PI(IOperationFactory m) : base(m) { }
        public override Func<QVoid, double> __Body__ => _ => System.Math.PI;
    }

    public class PowD : Function<(double, double), double>
    {
        public PowD(IOperationFactory m) : base(m) { }
        public override Func<(double, double), double> __Body__ => args => System.Math.Pow(args.Item1, args.Item2);
    }

    public class Truncate : Function<double, long>
    {
        public Truncate(IOperationFactory m) : base(m) { }
        public override Func<double, long> __Body__ => d => (long)d;
    }

    public class Round : Function<double, long>
    {
        public Round(IOperationFactory m) : base(m) { }
        public override Func<double, long> __Body__ => d => (long)System.Math.Round(d, MidpointRounding.AwayFromZero);
    }

    public class AbsI : Function<long, long>
    {
        public AbsI(IOperationFactory m) : base(m) { }
        public override Func<long, long> __Body__ => System.Math.Abs;
    }

    /// <summary>The number of bits needed to write n.</summary>
    public class BitSizeI : Function<long, long>
    {
        public BitSizeI(IOperationFactory m) : base(m) { }
        /// <summary>
        /// A negative n is read as its unsigned 64-bit pattern, which gives 64 here. The library's
        /// BitSizeI fails on negative input.
        /// </summary>
        public override Func<long, long> __Body__ => n => 64 - System.Numerics.BitOperations.LeadingZeroCount((ulong)n);
    }

    /// <summary>a^p mod N.</summary>
    public class ExpModI : Function<(long, long, long), long>
    {
        public ExpModI(IOperationFactory m) : base(m) { }
        public override Func<(long, long, long), long> __Body__ => args => (long)BigInteger.ModPow(args.Item1, args.Item2, args.Item3);
    }

    public class GreatestCommonDivisorI : Function<(long, long), long>
    {
        public GreatestCommonDivisorI(IOperationFactory m) : base(m) { }
        public override Func<(long, long), long> __Body__ => args => (long)BigInteger.GreatestCommonDivisor(args.Item1, args.Item2);
    }

    public class IsCoprimeI : Function<(long, long), bool>
    {
        public IsCoprimeI(IOperationFactory m) : base(m) { }
        public override Func<(long, long), bool> __Body__ => args => BigInteger.GreatestCommonDivisor(args.Item1, args.Item2).IsOne;
    }

    /// <summary>A random integer in [0, n).</summary>
    public class RandomInt : Operation<long, long>
    {
        public RandomInt(IOperationFactory m) : base(m) { }
        public override Func<long, long> __Body__ => n => System.Random.Shared.NextInt64(n);
    }

    /// <summary>The user-defined type (numerator, denominator).</summary>
    public class Fraction : UDTBase<(long, long)>
    {
        public Fraction((long, long) data) : base(data) { }
    }

    /// <summary>
    /// The convergent of the fraction's continued-fraction expansion with the largest denominator
    /// not above the bound; a negative numerator keeps its sign.
    /// </summary>
    public class ContinuedFractionConvergentI : Function<(Fraction, long), Fraction>
    {
        public ContinuedFractionConvergentI(IOperationFactory m) : base(m) { }
        public override Func<(Fraction, long), Fraction> __Body__ => args =>
        {
            var ((numerator, denominator), bound) = (args.Item1.Data, args.Item2);
            var (p, q) = (System.Math.Abs(numerator), System.Math.Abs(denominator));
            var (h, k, hBefore, kBefore) = (1L, 0L, 0L, 1L);
            while (q != 0)
            {
                var a = p / q;
                if (a * k + kBefore > bound)
                {
                    break;
                }
                (h, k, hBefore, kBefore) = (a * h + hBefore, a * k + kBefore, h, k);
                (p, q) = (q, p - a * q);
            }
            return new Fraction((System.Math.Sign(numerator) * System.Math.Sign(denominator) * h, k));
        };
    }
}

namespace Microsoft.Quantum.Random
{
    /// <summary>A random integer from min to max, both included.</summary>
    public class DrawRandomInt : Operation<(long, long), long>
    {
        public DrawRandomInt(IOperationFactory m) : base(m) { }
        public override Func<(long, long), long> __Body__ => args => System.Random.Shared.NextInt64(args.Item1, args.Item2 + 1);
    }

    /// <summary>The user-defined type of a distribution, whose Sample callable (QVoid to long) draws from it.</summary>
    public class DiscreteDistribution : UDTBase<ICallable>
    {
        public DiscreteDistribution(ICallable data) : base(data) { }

        public ICallable Sample => Data;
    }

    public class DiscreteUniformDistribution : Function<(long, long), DiscreteDistribution>
    {
        public DiscreteUniformDistribution(IOperationFactory m) : base(m) { }
        public override Func<(long, long), DiscreteDistribution> __Body__ => args =>
            new DiscreteDistribution(Factory.Get<ICallable<(long, long), long>>(typeof(DrawRandomInt)).Partial((QVoid _) => args));
    }
}

namespace Microsoft.Quantum.Diagnostics
{
    /// <summary>Prints the amplitudes of all allocated qubits.</summary>
    public class DumpMachine<T> : Function<T, QVoid>
    {
        public DumpMachine(IOperationFactory m) : base(m) { }
        public override Func<T, QVoid> __Body__ => location =>
        {
            // The location argument is ignored, and the dump always goes to the console. The
            // library's DumpMachine writes to a file when given a non-empty string path.
            Simulator.Dump();
            return QVoid.Instance;
        };
    }
}

// Namespaces that the files in src/ name only in using lines.
namespace Microsoft.Quantum.Logic { }
namespace Microsoft.Quantum.Logical { }
namespace Microsoft.Quantum.Preparation { }
namespace Microsoft.Quantum.Targeting { }
namespace Microsoft.Quantum.Unstable.Arithmetic { }
namespace Microsoft.Quantum.Simulation.Common { }
