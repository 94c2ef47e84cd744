// Stand-in for the quantum runtime's intrinsic operations (Microsoft.Quantum.Intrinsic, and its
// older name Microsoft.Quantum.Primitive), which no registry here serves: each one acts on the
// QuantumSimulator's state vector, with its Adjoint and Controlled forms.
using System;
using System.Linq;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace Microsoft.Quantum.Intrinsic
{
    public class H : Unitary<Qubit>
    {
        public H(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) => Simulator.Apply(Matrices.H, controls, q);
    }

    public class X : Unitary<Qubit>
    {
        public X(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) => Simulator.Apply(Matrices.X, controls, q);
    }

    public class Y : Unitary<Qubit>
    {
        public Y(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) => Simulator.Apply(Matrices.Y, controls, q);
    }

    public class Z : Unitary<Qubit>
    {
        public Z(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) => Simulator.Apply(Matrices.Z, controls, q);
    }

    public class I : Unitary<Qubit>
    {
        public I(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) => Simulator.Apply(Matrices.I, controls, q);
    }

    public class T : Unitary<Qubit>
    {
        public T(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, Qubit q) =>
            Simulator.Apply(Matrices.Phase((adjoint ? -1 : 1) * System.Math.PI / 4), controls, q);
    }

    public class SWAP : Unitary<(Qubit, Qubit)>
    {
        public SWAP(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (Qubit, Qubit) args) =>
            Simulator.Permute(controls, new[] { args.Item1, args.Item2 }, x => ((x & 1) << 1) | (x >> 1));
    }

    public class CNOT : Unitary<(Qubit, Qubit)>
    {
        public CNOT(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (Qubit, Qubit) args) =>
            Simulator.Apply(Matrices.X, Qubit.Concat(controls, new[] { args.Item1 }), args.Item2);
    }

    public class CCNOT : Unitary<(Qubit, Qubit, Qubit)>
    {
        public CCNOT(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (Qubit, Qubit, Qubit) args) =>
            Simulator.Apply(Matrices.X, Qubit.Concat(controls, new[] { args.Item1, args.Item2 }), args.Item3);
    }

    /// <summary>exp(−iθ/2·P) on the qubit.</summary>
    public class R : Unitary<(Pauli, double, Qubit)>
    {
        public R(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (Pauli, double, Qubit) args) =>
            Simulator.Apply(Matrices.Rotation(args.Item1, adjoint ? -args.Item2 : args.Item2), controls, args.Item3);
    }

    public class Rz : Unitary<(double, Qubit)>
    {
        public Rz(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (double, Qubit) args) =>
            Simulator.Apply(Matrices.Rotation(Pauli.PauliZ, adjoint ? -args.Item1 : args.Item1), controls, args.Item2);
    }

    public class Ry : Unitary<(double, Qubit)>
    {
        public Ry(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (double, Qubit) args) =>
            Simulator.Apply(Matrices.Rotation(Pauli.PauliY, adjoint ? -args.Item1 : args.Item1), controls, args.Item2);
    }

    /// <summary>The phase e^{iθ} on |1>.</summary>
    public class R1 : Unitary<(double, Qubit)>
    {
        public R1(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (double, Qubit) args) =>
            Simulator.Apply(Matrices.Phase(adjoint ? -args.Item1 : args.Item1), controls, args.Item2);
    }

    /// <summary>R1(π·n/2^p).</summary>
    public class R1Frac : Unitary<(long, long, Qubit)>
    {
        public R1Frac(IOperationFactory m) : base(m) { }
        internal override void Run(bool adjoint, IQArray<Qubit> controls, (long, long, Qubit) args) =>
            Simulator.Apply(Matrices.Phase((adjoint ? -1 : 1) * System.Math.PI * args.Item1 / System.Math.Pow(2, args.Item2)), controls, args.Item3);
    }

    public class M : Operation<Qubit, Result>
    {
        public M(IOperationFactory m) : base(m) { }
        public override Func<Qubit, Result> __Body__ => q => Simulator.M(q);
    }

    /// <summary>Measures the joint parity of the qubits, each in its Pauli basis: Zero for even.</summary>
    public class Measure : Operation<(IQArray<Pauli>, IQArray<Qubit>), Result>
    {
        public Measure(IOperationFactory m) : base(m) { }

        public override Func<(IQArray<Pauli>, IQArray<Qubit>), Result> __Body__ => args =>
        {
            var (paulis, qubits) = args;
            // Only qubits.Length Paulis are read here, so extra Paulis are ignored and too few
            // throw on indexing. The runtime's QuantumSimulator instead rejects Pauli and qubit
            // arrays of different lengths.
            var measured = Enumerable.Range(0, (int)qubits.Length).Where(i => paulis[i] != Pauli.PauliI).ToArray();
            foreach (var i in measured)
            {
                TurnToZ(paulis[i], qubits[i], false);
            }
            var result = Simulator.Measure(measured.Select(i => qubits[i]));
            foreach (var i in measured)
            {
                TurnToZ(paulis[i], qubits[i], true);
            }
            return result;
        };

        /// <summary>Turns the qubit's Pauli basis into the Z basis, or back.</summary>
        private void TurnToZ(Pauli pauli, Qubit q, bool back)
        {
            if (pauli == Pauli.PauliY && back)
            {
                Simulator.Apply(Matrices.H, null, q);
            }
            if (pauli == Pauli.PauliY)
            {
                Simulator.Apply(Matrices.Phase((back ? 1 : -1) * System.Math.PI / 2), null, q);
            }
            if (pauli == Pauli.PauliX || pauli == Pauli.PauliY && !back)
            {
                Simulator.Apply(Matrices.H, null, q);
            }
        }
    }

    public class Reset : Operation<Qubit, QVoid>
    {
        public Reset(IOperationFactory m) : base(m) { }
        public override Func<Qubit, QVoid> __Body__ => q =>
        {
            Simulator.Reset(q);
            return QVoid.Instance;
        };
    }

    public class ResetAll : Operation<IQArray<Qubit>, QVoid>
    {
        public ResetAll(IOperationFactory m) : base(m) { }
        public override Func<IQArray<Qubit>, QVoid> __Body__ => qs =>
        {
            foreach (var q in qs)
            {
                Simulator.Reset(q);
            }
            return QVoid.Instance;
        };
    }

    public class Message : Operation<string, QVoid>
    {
        public Message(IOperationFactory m) : base(m) { }
        public override Func<string, QVoid> __Body__ => s =>
        {
            Console.WriteLine(s);
            return QVoid.Instance;
        };
    }

    public class Allocate
    {
        private readonly QuantumSimulator simulator;

        public Allocate(IOperationFactory m) { simulator = (QuantumSimulator)m; }

        public Qubit Apply() => simulator.Allocate();

        public QArray<Qubit> Apply(long n) => QArray.Filled(simulator.Allocate, n);
    }

    public class Release
    {
        private readonly QuantumSimulator simulator;

        public Release(IOperationFactory m) { simulator = (QuantumSimulator)m; }

        /// <summary>
        /// A qubit that is not in |0&gt; is measured and reset to |0&gt; before it is dropped, so
        /// releasing it here never fails. The runtime's QuantumSimulator throws by default when a
        /// released qubit is not in |0&gt;.
        /// </summary>
        public void Apply(Qubit q) => simulator.Release(q);

        public void Apply(IQArray<Qubit> qs)
        {
            foreach (var q in qs)
            {
                simulator.Release(q);
            }
        }
    }

    namespace Interfaces { }
}

namespace Microsoft.Quantum.Primitive
{
    public class Allocate : Intrinsic.Allocate
    {
        public Allocate(IOperationFactory m) : base(m) { }
    }

    public class Release : Intrinsic.Release
    {
        public Release(IOperationFactory m) : base(m) { }
    }

    public class Message : Intrinsic.Message
    {
        public Message(IOperationFactory m) : base(m) { }
    }

    public class Ry : Intrinsic.Ry
    {
        public Ry(IOperationFactory m) : base(m) { }
    }

    public class ResetAll : Operation<QArray<Qubit>, QVoid>
    {
        public ResetAll(IOperationFactory m) : base(m) { }
        public override Func<QArray<Qubit>, QVoid> __Body__ => qs => Factory.Get<Intrinsic.ResetAll>(typeof(Intrinsic.ResetAll)).Apply(qs);
    }
}
