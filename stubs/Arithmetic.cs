// Stand-in for the quantum runtime's arithmetic, oracle and characterization library, which no
// registry here serves: quantum arithmetic on little-endian registers and phase estimation,
// carried out on the QuantumSimulator and written from the factoring files' calls.
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace Microsoft.Quantum.Arithmetic
{
    /// <summary>The user-defined type of a register read as an integer, qubit 0 its lowest bit.</summary>
    public class LittleEndian : UDTBase<IQArray<Qubit>>
    {
        public LittleEndian(IQArray<Qubit> data) : base(data) { }
    }

    /// <summary>XORs the integer into the register.</summary>
    public class ApplyXorInPlace : Unitary<(long, LittleEndian)>
    {
        public ApplyXorInPlace(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (long, LittleEndian) args) =>
            Simulator.Permute(controls, args.Item2.Data, x => x ^ (args.Item1 & ((1L << (int)args.Item2.Data.Length) - 1)));
    }

    /// <summary>Maps |x> to |a·x mod N> for x below N and leaves larger x alone; a must be coprime to N.</summary>
    public class MultiplyByModularInteger : Unitary<(long, long, LittleEndian)>
    {
        public MultiplyByModularInteger(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (long, long, LittleEndian) args)
        {
            var (a, modulus, register) = args;
            var factor = adjoint ? Inverse(a, modulus) : (a % modulus + modulus) % modulus;
            Simulator.Permute(controls, register.Data, x => x < modulus ? x * factor % modulus : x);
        }

        /// <summary>The b with a·b = 1 mod n, by the extended Euclidean algorithm.</summary>
        private static long Inverse(long a, long n)
        {
            var (r, rNext, t, tNext) = (n, (a % n + n) % n, 0L, 1L);
            while (rNext != 0)
            {
                var q = r / rNext;
                (r, rNext, t, tNext) = (rNext, r - q * rNext, tNext, t - q * tNext);
            }
            return (t % n + n) % n;
        }
    }
}

namespace Microsoft.Quantum.Oracles
{
    /// <summary>The user-defined type over a unitary of (power, register) that applies U^power.</summary>
    public class DiscreteOracle : UDTBase<IUnitary>
    {
        public DiscreteOracle(IUnitary data) : base(data) { }
    }
}

namespace Microsoft.Quantum.Characterization
{
    using Microsoft.Quantum.Oracles;

    /// <summary>
    /// Estimates, in radians, the phase φ of the eigenvalue e^{iφ} of the oracle's U on the
    /// register, to the given number of bits: iterative phase estimation with one control qubit,
    /// learning the lowest bit first from U^(2^(bits−1)) and correcting each later round by the
    /// bits already measured.
    /// </summary>
    public class RobustPhaseEstimation : Operation<(long, DiscreteOracle, IQArray<Qubit>), double>
    {
        public RobustPhaseEstimation(IOperationFactory m) : base(m) { }

        public override Func<(long, DiscreteOracle, IQArray<Qubit>), double> __Body__ => args =>
        {
            var (bits, oracle, register) = args;
            var control = Simulator.Allocate();
            var measured = 0L;
            for (var k = bits - 1; k >= 0; k--)
            {
                Simulator.Apply(Matrices.H, null, control);
                ((ICallable)oracle.Data.Controlled).Apply(((IQArray<Qubit>)new QArray<Qubit>(control), (1L << (int)k, register)));
                Simulator.Apply(Matrices.Phase(-2 * System.Math.PI * measured / (1L << (int)(bits - k))), null, control);
                Simulator.Apply(Matrices.H, null, control);
                if (Simulator.M(control) == Result.One)
                {
                    measured |= 1L << (int)(bits - 1 - k);
                    Simulator.Apply(Matrices.X, null, control);
                }
            }
            Simulator.Release(control);
            return 2 * System.Math.PI * measured / (1L << (int)bits);
        };
    }
}
