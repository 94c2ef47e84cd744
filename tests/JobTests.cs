/*
 * Runs each notebook operation through its generated Run on a QuantumSimulator and checks what it
 * returns or prints. Host swaps Console.Out for a buffer, splits the text into trimmed, non-empty
 * lines, and Dumps turns DumpMachine text into maps from basis state to amplitude. Operations with
 * random outcomes are checked against the set of allowed values or against relations among their
 * own outputs, not against exact values. One test starts the separate example build as a child
 * process and checks its exit codes and output. All tests share the process-wide console, so the
 * assembly turns off test parallelization.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using SNIPPET;
using Xunit;
using static Tests.Host;

namespace Tests
{
    /// <summary>Each job of the notebook, run the way the host ran it: by its Run, on a new simulator.</summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each Fact, so every test below starts on
        /// a simulator of its own.
        /// </summary>
        private readonly QuantumSimulator sim = new QuantumSimulator();

        [Fact]
        public async Task Greetings()
        {
            Assert.Equal(new[] { "Hello World!!" }, await Printed(() => Hello.Run(sim)));
            Assert.Equal(new[] { "Hello Ada!" }, await Printed(() => SayHello.Run(sim, "Ada")));
            Assert.Equal(new[] { "Hello Ada!" }, await Printed(() => HelloQ.Run(sim, "Ada")));
            Assert.Equal(new[] { "Hello Norvezo!" }, await Printed(() => HelloNorvezo.Run(sim)));
            // The expected text is formatted with the invariant culture, so the check does not
            // depend on the machine's decimal separator; Printed trims each line, so trailing
            // spaces and line endings do not matter.
            Assert.Equal(new[] { $"Hello {Math.PI.ToString(System.Globalization.CultureInfo.InvariantCulture)}!" }, await Printed(() => HelloPi.Run(sim)));
        }

        [Fact]
        public async Task LanguageBasics()
        {
            // Printed drops empty lines, so blank lines between these five messages would not fail
            // the check.
            Assert.Equal(new[] { "Int: 10", "Double: 3.141592", "Bool: true", "String: Hello World!!!", "Result: true" }, await Printed(() => TiposPrimitivos.Run(sim)));
            Assert.Equal(10L, await VarImutavel.Run(sim));
            Assert.Equal(4L, await VarMutavel.Run(sim));
            // These are the ten values 2i+1 for i from 0 to 9, that is 1, 3, …, 19, as strings
            // that match printed lines; For and WhileRep must both print this sequence.
            var odd = Enumerable.Range(0, 10).Select(i => (2 * i + 1).ToString()).ToArray();
            Assert.Equal(odd, await Printed(() => For.Run(sim)));
            Assert.Equal(odd, await Printed(() => WhileRep.Run(sim)));
            Assert.Equal(new[] { "Valor Menor que 10", "Valor diferente de 10" }, await Printed(() => estruturasdecisao.Run(sim)));
            // NovosTipos returns a user-defined type, and its Data property holds the underlying
            // tuple, compared here as a pair of longs.
            Assert.Equal((1L, 2L), (await NovosTipos.Run(sim)).Data);
            Assert.Equal(new[] { "Re:1 Im:0" }, await Printed(() => ComplexNumber.Run(sim)));
            Assert.Equal(5L, await Soma.Run(sim, 2, 3));
            Assert.Equal(3L, await teste.Run(sim));
        }

        [Fact]
        public async Task DeutschTellsConstantFromBalanced()
        {
            // Testes prints other lines as well; only lines starting with "Is " are verdicts, and
            // the four of them must appear in exactly this order.
            var verdicts = (await Printed(() => Testes.Run(sim))).Where(line => line.StartsWith("Is "));
            Assert.Equal(new[] { "Is constant!", "Is balanced!", "Is constant!", "Is balanced!" }, verdicts);
            // sim.Get<ICallable>(type) passes the oracle operation to the algorithm as a callable
            // argument.
            Assert.Equal(new[] { "Is balanced!" }, await Printed(() => DeutschAlgorithm.Run(sim, sim.Get<ICallable>(typeof(Oracle_Z2)))));
            // Each oracle type is paired with the single verdict line that the minimal algorithm
            // must print for it.
            foreach (var (oracle, verdict) in new[] { (typeof(Oracle_I), "constant"), (typeof(Oracle_Z), "balanced"), (typeof(Oracle_Menos_I), "constant"), (typeof(Oracle_Menos_Z), "balanced") })
            {
                Assert.Equal(new[] { $"Is {verdict}!" }, await Printed(() => MinimalDeutschAlgorithm.Run(sim, sim.Get<ICallable>(oracle))));
            }
        }

        [Fact]
        public async Task BernsteinVaziraniReadsTheSecretFlags()
        {
            // The expected bits are fixed, so this run must give the same result every time.
            Assert.Equal(new[] { 1L, 0L, 0L, 1L, 0L, 0L }, await BernsteinVazirani.Run(sim));
        }

        [Fact]
        public async Task BB84KeepsTheBitsWhereTheBasesMatch()
        {
            // With 8 as the argument, each of the four arrays must hold 8 entries, and the key
            // comes back alongside them.
            var (basesA, basesB, bitsA, bitsB, key) = await BB84.Run(sim, 8);
            Assert.All(new[] { basesA, basesB, bitsA, bitsB }, a => Assert.Equal(8L, a.Length));
            // These are the indices where both bases agree. At each of them the two bit arrays
            // must match, and the key must equal the first party's bits at those indices, in
            // order; for example, agreement at 0, 3 and 5 gives a three-bit key.
            var same = Enumerable.Range(0, 8).Where(i => basesA[i] == basesB[i]).ToArray();
            Assert.All(same, i => Assert.Equal(bitsA[i], bitsB[i]));
            Assert.Equal(same.Select(i => bitsA[i]), key);
        }

        [Fact]
        public async Task RandomBits()
        {
            // The bit is random, so only its range is checked; NextRandomBit is run just to show
            // that it completes.
            Assert.Contains(await RandomBit.Run(sim), new[] { 0L, 1L });
            await NextRandomBit.Run(sim);
            var (lines, result) = await Capture(() => TestPrepareQubits.Run(sim));
            var prepared = lines.Where(line => line.StartsWith("Prepared")).ToArray();
            Assert.Equal(3, prepared.Length);
            Assert.Single(Dumps(lines));
            // The expected result is the parity of the |-⟩ preparations: one or three of them give
            // One, zero or two give Zero.
            Assert.Equal(prepared.Count(line => line == "Prepared |-⟩") % 2 == 1 ? Result.One : Result.Zero, result);
        }

        [Fact]
        public async Task TeleportationRuns()
        {
            // The teleported outcome is random, so the test only checks that it is a valid Result.
            Assert.Contains(await RunTeleport.Run(sim), new[] { Result.Zero, Result.One });
        }

        [Fact]
        public async Task BellPairsAlwaysAgree()
        {
            // Twenty runs must print nine sample lines and then a tally line. With Zero, Zero
            // every sample agrees and the tally counts all 20; with Zero, One every sample
            // disagrees and the tally reads 0.
            var equal = await Printed(() => TestBellState.Run(sim, 20, Result.Zero, Result.Zero));
            Assert.Equal(10, equal.Length);
            Assert.All(equal.Take(9), line => Assert.Contains(line, new[] { "true true", "false false" }));
            Assert.Equal("- Iguais: 20", equal[9]);
            var unequal = await Printed(() => TestBellState.Run(sim, 20, Result.Zero, Result.One));
            Assert.All(unequal.Take(9), line => Assert.Contains(line, new[] { "true false", "false true" }));
            Assert.Equal("- Iguais: 0", unequal[9]);
        }

        [Fact]
        public async Task PhaseEstimationOfT()
        {
            var (lines, phase) = await Capture(() => QPE.Run(sim));
            Assert.Single(Dumps(lines));
            // QPE must print a single dump and MysteryQPE must print three; both must return a
            // phase of either 0 or 0.5.
            Assert.Contains(phase, new[] { 0.0, 0.5 });
            (lines, phase) = await Capture(() => MysteryQPE.Run(sim));
            Assert.Equal(3, Dumps(lines).Count);
            Assert.Contains(phase, new[] { 0.0, 0.5 });
        }

        [Fact]
        public async Task FactoringSplitsItsNumbers()
        {
            var (lines, factor) = await Capture(() => Factorization.Run(sim, 15));
            // Only the product of the printed pair is checked, so the order of the two factors
            // does not matter.
            Assert.Contains(factor, new[] { 3L, 5L });
            var factors = Regex.Match(lines.Last(), @"^The factors are (\d+) and (\d+)$");
            Assert.Equal(15, int.Parse(factors.Groups[1].Value) * int.Parse(factors.Groups[2].Value));
            // The powers of 7 mod 15 run 7, 4, 13, 1, so the period is 4.
            Assert.Equal(4L, await GetPeriod.Run(sim, 7, 15));
            // 7 has period 4 mod 15, so four counting qubits read 16·s/4 exactly: a multiple of 4.
            for (var run = 0; run < 8; run++)
            {
                // The reading is random, so eight runs are made, and each one must land on one of
                // the four multiples.
                Assert.Contains(await ConstructPhaseEstimation.Run(sim, 7, 15, 4), new[] { 0L, 4L, 8L, 12L });
            }
            Assert.Equal((5L, 5L), await single_test2.Run(sim));
            // Only lines that match the factor message count, and their products, in order, must
            // equal these five numbers.
            var products = (await Printed(() => group_test.Run(sim))).Select(line => Regex.Match(line, @"^The factors are (\d+) and (\d+)$"))
                .Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value) * int.Parse(m.Groups[2].Value));
            Assert.Equal(new[] { 21, 15, 12, 9, 99 }, products);
        }

        [Fact]
        public async Task ModularSuperpositionCompletes()
        {
            // The test only checks that Unitary_Mod completes without throwing.
            await Unitary_Mod.Run(sim, 1, 2, 7, 15);
        }

        [Fact]
        public async Task GeneticSearch()
        {
            var (lines, best) = await Capture(() => QGA.Run(sim));
            // Exactly one line may end in "generation: 150", and that line must announce winner 0;
            // Single throws on zero or on several matches.
            Assert.Contains("Winner is: 0 and eval: ", lines.Single(line => line.EndsWith("generation: 150")));
            Assert.Equal(4L, best.Length);
            // Each angle is rounded to two decimals before it is compared with the four allowed
            // values.
            Assert.All(await prepareInitAngles.Run(sim, 4, 1), angle => Assert.Contains(Math.Round(angle, 2), new[] { 0, 0.39, 0.79, 1.18 }));
            Assert.Equal(3.77, Math.Round(await Eval.Run(sim, 15), 2));
        }

        [Fact]
        public async Task FixedCircuits()
        {
            var program = await Program.Run(sim);
            // The first element is not checked; every later one must be false.
            Assert.Equal(new[] { false, false, false }, program.Skip(1));
            Assert.Equal(3L, (await TketCircuit.Run(sim)).Length);
            await P1Circuit.Run(sim);
            await P1Circuit2.Run(sim);
            // Each circuit must leave exactly two basis states, each with amplitude √½ ≈ 0.707:
            // states 0 and 3 for the first three circuits, states 1 and 2 for the last two.
            foreach (var (circuit, states) in new (Func<Task<Result>>, long[])[]
            {
                (() => P2Circuit.Run(sim), new[] { 0L, 3L }), (() => P2Circuit1.Run(sim), new[] { 0L, 3L }), (() => P2Circuit2.Run(sim), new[] { 0L, 3L }),
                (() => P2Circuit3.Run(sim), new[] { 1L, 2L }), (() => P2Circuit4.Run(sim), new[] { 1L, 2L }),
            })
            {
                var dump = Dumps((await Capture(circuit)).Lines).Single();
                Assert.Equal(states, dump.Keys.OrderBy(k => k));
                Assert.All(dump.Values, a => AssertClose(Math.Sqrt(0.5), a));
            }
            var dumps = Dumps((await Capture(() => P3Circuit.Run(sim))).Lines);
            Assert.Equal(2, dumps.Count);
            // Every amplitude in both dumps must be 0.5; appending dumps[1][3] also requires the
            // second dump to contain state 3, and the indexer throws if it is missing.
            Assert.All(dumps.SelectMany(d => d.Values).Append(dumps[1][3]), a => AssertClose(0.5, a));
            await Circuit.Run(sim);
        }

        [Fact]
        public async Task HostRunsAnOperationByName()
        {
            // The path to the example build is derived from this test's own output path by
            // replacing its tests/bin segment, which only matches forward-slash paths.
            var example = AppContext.BaseDirectory.Replace("/tests/bin/", "/example/bin/") + "example.dll";
            // This local function hides the statically imported Host class. It runs "dotnet
            // example.dll" with the given arguments and returns the exit code together with the
            // whole of standard output.
            async Task<(int, string)> Host(params string[] args)
            {
                var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
                start.ArgumentList.Add(example);
                args.ToList().ForEach(start.ArgumentList.Add);
                using var process = System.Diagnostics.Process.Start(start);
                var output = await process.StandardOutput.ReadToEndAsync();
                await process.WaitForExitAsync();
                return (process.ExitCode, output);
            }
            // The output is compared raw, so the trailing newline is part of the expected value.
            Assert.Equal((0, "5\n"), await Host("Soma", "2", "3"));
            Assert.Equal((0, "Is balanced!\n"), await Host("MinimalDeutschAlgorithm", "Oracle_Z"));
            // A missing argument must give exit code 1 and exactly one line of usage text; an
            // unknown operation name must also exit with 1.
            var (code, usage) = await Host("Soma", "2");
            Assert.Equal(1, code);
            Assert.Single(usage.Split('\n', StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(1, (await Host("Nothing")).Item1);
        }
    }
}
