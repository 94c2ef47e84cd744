// Stand-in for the quantum runtime's simulator (Microsoft.Quantum.Simulation.Simulators), which
// no registry here serves: a state vector over the qubits now allocated, with true measurement
// probabilities, and the factory that hands the generated operations their callees.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Microsoft.Quantum.Simulation.Core;

namespace Microsoft.Quantum.Simulation.Simulators
{
    public class QuantumSimulator : IOperationFactory
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        // A qubit's place in this list is its bit in a basis-state index: qubit 0 is the lowest.
        private readonly List<Qubit> qubits = new List<Qubit>();
        private Complex[] state = { Complex.One };
        private int nextId;

        /// <summary>
        /// One instance per operation type, initialised once before first use; an open generic
        /// type gives a callable that picks its type arguments when applied, and a user-defined
        /// type gives the callable that builds it.
        /// </summary>
        public T Get<T>(Type type)
        {
            if (type.IsGenericTypeDefinition)
            {
                return (T)(object)new GenericCallable(this, type);
            }
            if (!instances.TryGetValue(type, out var instance))
            {
                var udt = type.BaseType;
                while (udt != null && !(udt.IsGenericType && udt.GetGenericTypeDefinition() == typeof(UDTBase<>)))
                {
                    udt = udt.BaseType;
                }
                instance = udt == null
                    ? Activator.CreateInstance(type, this)
                    : Activator.CreateInstance(typeof(UdtConstructor<,>).MakeGenericType(udt.GetGenericArguments()[0], type), this);
                instances[type] = instance;
                instance.GetType().GetMethod("__Init__")?.Invoke(instance, null);
            }
            return (T)instance;
        }

        public Task<O> Run<T, I, O>(I args) => Task.FromResult(Get<ICallable<I, O>>(typeof(T)).Apply(args));

        internal Qubit Allocate()
        {
            var qubit = new Qubit(nextId++);
            Array.Resize(ref state, state.Length * 2);
            qubits.Add(qubit);
            return qubit;
        }

        /// <summary>Drops the qubit from the state, measuring it back to |0> first if it is not there.</summary>
        internal void Release(Qubit qubit)
        {
            var bit = 1 << Bit(qubit);
            if (Enumerable.Range(0, state.Length).Any(i => (i & bit) != 0 && state[i].Magnitude > 1e-9))
            {
                Reset(qubit);
            }
            var next = new Complex[state.Length / 2];
            for (var i = 0; i < next.Length; i++)
            {
                next[i] = state[(i & (bit - 1)) | ((i & ~(bit - 1)) << 1)];
            }
            qubits.Remove(qubit);
            // With no qubit left, what remains is a global phase, which no later state shows.
            state = qubits.Count == 0 ? new[] { Complex.One } : next;
        }

        /// <summary>Applies the 2x2 matrix to the target wherever every control is |1>.</summary>
        internal void Apply(Complex[,] matrix, IEnumerable<Qubit> controls, Qubit target)
        {
            var t = 1 << Bit(target);
            var c = Mask(controls);
            for (var i = 0; i < state.Length; i++)
            {
                if ((i & t) == 0 && (i & c) == c)
                {
                    var (a0, a1) = (state[i], state[i | t]);
                    state[i] = matrix[0, 0] * a0 + matrix[0, 1] * a1;
                    state[i | t] = matrix[1, 0] * a0 + matrix[1, 1] * a1;
                }
            }
        }

        /// <summary>
        /// Maps each basis state |x> of the register (qubit 0 its lowest bit) to |f(x)>, wherever
        /// every control is |1>; f must be a bijection of the register's values.
        /// </summary>
        internal void Permute(IEnumerable<Qubit> controls, IEnumerable<Qubit> register, Func<long, long> f)
        {
            var c = Mask(controls);
            var bits = register.Select(Bit).ToArray();
            var next = new Complex[state.Length];
            for (var i = 0; i < state.Length; i++)
            {
                if ((i & c) != c)
                {
                    next[i] += state[i];
                    continue;
                }
                var x = 0L;
                for (var j = 0; j < bits.Length; j++)
                {
                    x |= (long)((i >> bits[j]) & 1) << j;
                }
                var y = f(x);
                var k = i;
                for (var j = 0; j < bits.Length; j++)
                {
                    k = ((y >> j) & 1) == 1 ? k | (1 << bits[j]) : k & ~(1 << bits[j]);
                }
                next[k] += state[i];
            }
            state = next;
        }

        /// <summary>Measures the parity of the qubits in the Z basis: Zero for even.</summary>
        internal Result Measure(IEnumerable<Qubit> measured)
        {
            var mask = Mask(measured);
            var odd = Enumerable.Range(0, state.Length).Where(i => Odd(i & mask)).Sum(i => state[i].Magnitude * state[i].Magnitude);
            var one = System.Random.Shared.NextDouble() < odd;
            var norm = System.Math.Sqrt(one ? odd : 1 - odd);
            for (var i = 0; i < state.Length; i++)
            {
                state[i] = Odd(i & mask) == one ? state[i] / norm : Complex.Zero;
            }
            return one ? Result.One : Result.Zero;
        }

        internal Result M(Qubit qubit) => Measure(new[] { qubit });

        internal void Reset(Qubit qubit)
        {
            if (M(qubit) == Result.One)
            {
                Apply(Matrices.X, null, qubit);
            }
        }

        /// <summary>Prints the amplitude of every basis state that has one, qubit 0 the lowest bit.</summary>
        internal void Dump()
        {
            Console.WriteLine($"# {qubits.Count} qubits (ids {string.Join(", ", qubits.Select(q => q.Id))}), qubit 0 the lowest bit");
            for (var i = 0; i < state.Length; i++)
            {
                if (state[i].Magnitude > 1e-9)
                {
                    Console.WriteLine(FormattableString.Invariant($"|{i}>\t{state[i].Real:0.0000} {(state[i].Imaginary < 0 ? '-' : '+')} {System.Math.Abs(state[i].Imaginary):0.0000}i"));
                }
            }
        }

        private int Bit(Qubit qubit)
        {
            var bit = qubits.IndexOf(qubit);
            return bit >= 0 ? bit : throw new InvalidOperationException($"{qubit} is not allocated");
        }

        private int Mask(IEnumerable<Qubit> of) => of?.Aggregate(0, (mask, q) => mask | (1 << Bit(q))) ?? 0;

        private static bool Odd(int bits) => (System.Numerics.BitOperations.PopCount((uint)bits) & 1) == 1;
    }

    /// <summary>The single-qubit gates as matrices.</summary>
    internal static class Matrices
    {
        internal static readonly Complex[,] H = Of(1 / System.Math.Sqrt(2), 1 / System.Math.Sqrt(2), 1 / System.Math.Sqrt(2), -1 / System.Math.Sqrt(2));
        internal static readonly Complex[,] X = Of(0, 1, 1, 0);
        internal static readonly Complex[,] Y = Of(0, -Complex.ImaginaryOne, Complex.ImaginaryOne, 0);
        internal static readonly Complex[,] Z = Of(1, 0, 0, -1);
        internal static readonly Complex[,] I = Of(1, 0, 0, 1);

        /// <summary>diag(1, e^{iθ}).</summary>
        internal static Complex[,] Phase(double theta) => Of(1, 0, 0, Complex.FromPolarCoordinates(1, theta));

        /// <summary>exp(−iθ/2·P).</summary>
        internal static Complex[,] Rotation(Pauli pauli, double theta)
        {
            var (c, s) = (System.Math.Cos(theta / 2), System.Math.Sin(theta / 2));
            var minus = Complex.FromPolarCoordinates(1, -theta / 2);
            return pauli switch
            {
                Pauli.PauliX => Of(c, -Complex.ImaginaryOne * s, -Complex.ImaginaryOne * s, c),
                Pauli.PauliY => Of(c, -s, s, c),
                Pauli.PauliZ => Of(minus, 0, 0, Complex.Conjugate(minus)),
                _ => Of(minus, 0, 0, minus),
            };
        }

        private static Complex[,] Of(Complex a, Complex b, Complex c, Complex d) => new[,] { { a, b }, { c, d } };
    }
}
