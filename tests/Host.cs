using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Quantum.Diagnostics;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using Xunit;

// The tests capture standard output, which is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>What the notebook host did around an operation: run it, read what it printed.</summary>
    internal static class Host
    {
        internal static async Task<(string[] Lines, T Value)> Capture<T>(Func<Task<T>> run)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                var value = await run();
                return (output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), value);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        internal static async Task<string[]> Printed<T>(Func<Task<T>> run) => (await Capture(run)).Lines;

        /// <summary>The machine dumps among the lines: basis state to amplitude, one map a dump.</summary>
        internal static List<Dictionary<long, Complex>> Dumps(IEnumerable<string> lines)
        {
            var dumps = new List<Dictionary<long, Complex>>();
            foreach (var line in lines)
            {
                var amplitude = Regex.Match(line, @"^\|(\d+)>\s+(-?[\d.]+) ([+-]) ([\d.]+)i$");
                if (line.StartsWith("#"))
                {
                    dumps.Add(new Dictionary<long, Complex>());
                }
                else if (amplitude.Success)
                {
                    double Number(int group) => double.Parse(amplitude.Groups[group].Value, CultureInfo.InvariantCulture);
                    dumps[^1][long.Parse(amplitude.Groups[1].Value)] = new Complex(Number(2), (amplitude.Groups[3].Value == "-" ? -1 : 1) * Number(4));
                }
            }
            return dumps;
        }

        /// <summary>The state of every qubit now allocated, as DumpMachine prints it.</summary>
        internal static Dictionary<long, Complex> State(QuantumSimulator sim) =>
            Dumps(Capture(() => Task.FromResult(sim.Get<ICallable>(typeof(DumpMachine<>)).Apply(QVoid.Instance))).Result.Lines).Single();

        /// <summary>A fresh register of n qubits holding value, qubit 0 its lowest bit.</summary>
        internal static IQArray<Qubit> Register(QuantumSimulator sim, long n, long value)
        {
            var qubits = sim.Get<Allocate>(typeof(Allocate)).Apply(n);
            foreach (var i in Enumerable.Range(0, (int)n).Where(i => ((value >> i) & 1) == 1))
            {
                sim.Get<IUnitary<Qubit>>(typeof(X)).Apply(qubits[i]);
            }
            return qubits;
        }

        /// <summary>Measures the register as an integer, qubit 0 its lowest bit.</summary>
        internal static long Read(QuantumSimulator sim, IQArray<Qubit> qubits) =>
            qubits.Select((q, i) => sim.Get<ICallable<Qubit, Result>>(typeof(M)).Apply(q) == Result.One ? 1L << i : 0L).Sum();

        internal static void AssertClose(Complex expected, Complex actual) =>
            Assert.True(Complex.Abs(expected - actual) < 1e-3, $"expected {expected}, got {actual}");
    }
}
