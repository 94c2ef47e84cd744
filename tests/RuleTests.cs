/*
 * Checks the rules that the notebook's operations rest on, running each directly on qubits that
 * Host.Register prepares in a basis state. Results are read either by measuring with Host.Read or
 * by State, which parses one DumpMachine of every allocated qubit. Operations are fetched with
 * sim.Get, so a test can apply their Adjoint or Controlled forms. Loops release each case's qubits
 * before the next case allocates, so a dump covers only the current case and its basis indices
 * line up with the register just made.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Microsoft.Quantum.Arithmetic;
using Microsoft.Quantum.Intrinsic;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using SNIPPET;
using Xunit;
using static Tests.Host;

namespace Tests
{
    /// <summary>The rules that the jobs rest on, each on a register prepared for it.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Each test gets a new simulator, so qubits left allocated by one test never show up in
        /// another test's dump.
        /// </summary>
        private readonly QuantumSimulator sim = new QuantumSimulator();

        [Fact]
        public void AnOperationThenItsAdjointGivesTheRegisterBack()
        {
            // Each transform is applied and then undone on |6⟩, where qubit 0 holds 0 and qubits 1
            // and 2 hold 1; the measurement must give 6 back.
            foreach (var transform in new[] { typeof(QuantumFourierTransform), typeof(ReverseRegister), typeof(WalshHadamardTransform), typeof(QFT) })
            {
                var op = sim.Get<IAdjointable<IQArray<Qubit>>>(transform);
                var register = Register(sim, 3, 6);
                op.Apply(register);
                op.Adjoint.Apply(register);
                Assert.Equal(6L, Read(sim, register));
                sim.Get<Release>(typeof(Release)).Apply(register);
            }
        }

        [Fact]
        public void FourierTransformsTurnABasisStateIntoItsPhaseWave()
        {
            // Both read qubit 0 as the highest bit: |x> goes to the sum over y of e^{2πi·xy/8}|y>/√8.
            long Reversed(long b) => ((b & 1) << 2) | (b & 2) | (b >> 2);
            foreach (var transform in new[] { typeof(QuantumFourierTransform), typeof(QFT) })
            {
                var register = Register(sim, 3, 6);
                sim.Get<IUnitary<IQArray<Qubit>>>(transform).Apply(register);
                // State dumps every allocated qubit, so this relies on the register being the only
                // one allocated at this point.
                var state = State(sim);
                foreach (var index in Enumerable.Range(0, 8))
                {
                    // Index y must hold √(1/8)·e^{2πi·3·Reversed(y)/8}; for example, index 1
                    // reverses to 4, which gives a phase of 3π and an amplitude of −√(1/8).
                    AssertClose(Complex.FromPolarCoordinates(Math.Sqrt(1.0 / 8), 2 * Math.PI * Reversed(6) * Reversed(index) / 8), state[index]);
                }
                sim.Get<Release>(typeof(Release)).Apply(register);
            }
        }

        [Fact]
        public void ReverseRegisterActsOnlyWhenItsControlIsOne()
        {
            var reverse = sim.Get<IUnitary<IQArray<Qubit>>>(typeof(ReverseRegister));
            // With control 0 the register must stay at 6; with control 1 its three bits are
            // reversed, so 110 becomes 011, which is 3.
            foreach (var (control, expected) in new[] { (0L, 6L), (1L, 3L) })
            {
                var controls = Register(sim, 1, control);
                var register = Register(sim, 3, 6);
                reverse.Controlled.Apply((controls, register));
                Assert.Equal(expected, Read(sim, register));
                // The control and the register are released together as one array.
                sim.Get<Release>(typeof(Release)).Apply(new QArray<Qubit>(controls.Concat(register)));
            }
        }

        [Fact]
        public async Task CswapSwapsOnlyWhenItsControlIsOne()
        {
            // qubits[0] is the control and qubits 1 and 2 are the pair being swapped. With control
            // 1 the start is 0b011, and swapping bits 1 and 2 gives 0b101; with control 0, 0b010
            // must stay unchanged.
            foreach (var (control, expected) in new[] { (0L, 0b010L), (1L, 0b101L) })
            {
                var qubits = Register(sim, 3, 0b010 | control);
                await cswap.Run(sim, qubits[0], qubits[1], qubits[2]);
                Assert.Equal(expected, Read(sim, qubits));
                sim.Get<Release>(typeof(Release)).Apply(qubits);
            }
        }

        [Fact]
        public void MysteryGateTurnsThePhaseOnlyWhenItsControlIsOne()
        {
            var gate = sim.Get<IUnitary<Qubit>>(typeof(MysteryGate));
            var h = sim.Get<IUnitary<Qubit>>(typeof(H));
            // Rz(4π/3) gives |0> the phase e^{-2πi/3} and |1> the phase e^{2πi/3}.
            var (minus, plus) = (Complex.FromPolarCoordinates(Math.Sqrt(0.5), -2 * Math.PI / 3), Complex.FromPolarCoordinates(Math.Sqrt(0.5), 2 * Math.PI / 3));
            foreach (var (control, zero, one) in new[] { (0L, (Complex)Math.Sqrt(0.5), (Complex)Math.Sqrt(0.5)), (1L, minus, plus) })
            {
                var qubits = Register(sim, 2, control);
                // The target, qubit 1, is put in |+⟩ so that both of its basis amplitudes can be
                // checked for phase.
                h.Apply(qubits[1]);
                gate.Controlled.Apply((new QArray<Qubit>(qubits[0]), qubits[1]));
                var state = State(sim);
                // Bit 0 of the index is the control and bit 1 is the target, so state[control] is
                // target 0 and state[control | 2] is target 1; for example, control 1 reads
                // indices 1 and 3.
                AssertClose(zero, state[control]);
                AssertClose(one, state[control | 2]);
                sim.Get<Release>(typeof(Release)).Apply(qubits);
            }
        }

        [Fact]
        public async Task SetLeavesTheQubitInTheAskedStateWhateverItHeld()
        {
            // Three starting states are tried: untouched |0⟩, |1⟩ after X, and |+⟩ after H. For
            // each of them, Set must leave a qubit that measures as the asked Result.
            foreach (var held in new Func<Qubit, QVoid>[] { q => QVoid.Instance, sim.Get<IUnitary<Qubit>>(typeof(X)).Apply, sim.Get<IUnitary<Qubit>>(typeof(H)).Apply })
            {
                foreach (var asked in new[] { Result.Zero, Result.One })
                {
                    var qubit = Register(sim, 1, 0);
                    held(qubit[0]);
                    await Set.Run(sim, qubit[0], asked);
                    Assert.Equal((long)asked, Read(sim, qubit));
                    sim.Get<Release>(typeof(Release)).Apply(qubit);
                }
            }
        }

        [Fact]
        public async Task Task4FlipsItsTargetExactlyForTheInputsItsCommentsName()
        {
            var dump = Dumps((await Capture(() => Task4_DumpMachineWrapper.Run(sim))).Lines).Single();
            // The wrapper must print one dump with 128 entries of equal amplitude √(1/128), so
            // every combination of qubits 0–6 appears exactly once, with qubit 7 set by them.
            Assert.Equal(128, dump.Count);
            Assert.All(dump.Values, a => AssertClose(Math.Sqrt(1.0 / 128), a));
            foreach (var index in dump.Keys)
            {
                bool x(int i) => ((index >> i) & 1) == 1;
                // aux0 and aux1 are bits 0 and 1 of the count of ones among qubits 1, 3 and 5,
                // because the parity of the pairwise ANDs equals bit 1 of the count; aux2 and aux3
                // are the same bits for qubits 0, 2, 4 and 6.
                var aux0 = x(1) ^ x(3) ^ x(5);
                var aux1 = (x(1) && x(3)) ^ (x(1) && x(5)) ^ (x(3) && x(5));
                var aux2 = x(0) ^ x(2) ^ x(4) ^ x(6);
                var aux3 = (x(0) && x(2)) ^ (x(0) && x(4)) ^ (x(0) && x(6)) ^ (x(2) && x(4)) ^ (x(2) && x(6)) ^ (x(4) && x(6));
                var aux4 = x(0) && x(2) && x(4) && x(6);
                // For example, if qubits 0, 2, 4 and 6 are set and 1, 3 and 5 are clear, all four
                // aux bits are 0, so aux11 holds, aux4 holds, and qubit 7 must be 0.
                var aux11 = !(aux0 ^ aux2) && !(aux1 ^ aux3) || !(aux0 ^ aux1) && !(aux2 ^ aux3);
                Assert.Equal((aux4 && !aux11) ^ (aux0 && !aux1 && aux4), x(7));
            }
            // Resource estimation is only run to show that it completes.
            await Task4_ResourceEstimationWrapper.Run(sim);
        }

        [Fact]
        public async Task FitnessReadsFramesWithTheirFirstQubitAsTheHighestBitAndPicksTheFittest()
        {
            // Qubits 1 and 3 are One: frame 0 reads 0101, which is 5 and scores 0; frame 1 reads 1010.
            var register = Register(sim, 5, 0b01010);
            // The two frames overlap: frame 1 starts at qubit 1 and reads 1, 0, 1, 0, which is 10.
            // Its printed line follows frame 0's, and the returned index 1 names it as the fitter
            // frame.
            var (lines, best) = await Capture(() => fitnessMeasure.Run(sim, register.Copy(), 4, 2));
            Assert.Equal(new[] { "x = 5", "x = 10" }, lines);
            Assert.Equal(1L, best);
        }

        [Fact]
        public async Task ModularOracleMultipliesByAPowerAndItsAdjointDividesBack()
        {
            var register = Register(sim, 4, 3);
            await modularOracle.Run(sim, 7, 15, 3, register);
            // 7^3 = 13 mod 15, and 13·3 = 9 mod 15.
            Assert.Equal(9L, Read(sim, register));
            // The adjoint must turn 9 back into 3, that is, multiply by 7, the inverse of 13 mod
            // 15, since 13·7 = 91 ≡ 1 and 9·7 = 63 ≡ 3 mod 15.
            sim.Get<IUnitary<(long, long, long, IQArray<Qubit>)>>(typeof(modularOracle)).Adjoint.Apply((7, 15, 3, register));
            Assert.Equal(3L, Read(sim, register));
        }

        [Fact]
        public async Task SuperpositionMixesItsTwoIntegersEqually()
        {
            var register = Register(sim, 4, 0);
            await superposition.Run(sim, 1, 2, new LittleEndian(register));
            var state = State(sim);
            // Only basis states 1 and 2 may appear, each with magnitude √½ to three decimals;
            // their phases are not checked.
            Assert.Equal(new[] { 1L, 2L }, state.Keys.OrderBy(k => k));
            Assert.All(state.Values, a => Assert.Equal(Math.Sqrt(0.5), a.Magnitude, 3));
        }

        [Fact]
        public async Task UpdateGuessSplitsOnlyWithAnEvenPeriodThatGivesAFactor()
        {
            // A period of 3 is odd, so there is no split and the result is (false, 1). With period
            // 4, 7² = 49 ≡ 4 mod 15, and gcd(3, 15) or gcd(5, 15) gives 3 or 5.
            Assert.Equal((false, 1L), await update_guess.Run(sim, 7, 3, 15));
            var (found, factor) = await update_guess.Run(sim, 7, 4, 15);
            Assert.True(found);
            Assert.Contains(factor, new[] { 3L, 5L });
            // 2^3 = -1 mod 9, so both gcd(7, 9) and gcd(9, 9) are trivial.
            (found, factor) = await update_guess.Run(sim, 2, 6, 9);
            Assert.False(found);
            Assert.Contains(factor, new[] { 1L, 9L });
        }

        [Fact]
        public async Task PrimesAndCoprimesAreToldApart()
        {
            // Each case pairs a call with the one line it must print, or null for no output, and
            // with the value it must return.
            foreach (var (run, notice, answer) in new (Func<Task<bool>>, string, bool)[]
            {
                (() => determ_prime.Run(sim, 13), "The number 13 is a prime, pick another N", true),
                (() => determ_prime.Run(sim, 15), "Checked, 15 is non-prime", false),
                (() => determ_coprime.Run(sim, 7, 15), null, true),
                (() => determ_coprime.Run(sim, 6, 15), "The generator is not coprime with N, pick another generator", false),
            })
            {
                var (lines, value) = await Capture(run);
                // The captured lines must match exactly, so the coprime case with 7 and 15 must
                // print nothing at all.
                Assert.Equal(notice == null ? new string[0] : new[] { notice }, lines);
                Assert.Equal(answer, value);
            }
        }
    }
}
