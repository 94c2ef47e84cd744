using global::System;
using Microsoft.Quantum.Simulation.Core;

namespace SNIPPET
{
    /// <summary>
    /// The body of TestPrepareQubits: three qubits, each prepared in |-⟩ or |+⟩ at random by
    /// PrepareRandomMessage, then measured together in the X basis. |+⟩ counts as even and |-⟩
    /// as odd, so the result is One exactly when an odd number of them went to |-⟩.
    /// </summary>
    public partial class TestPrepareQubits
    {
        private Result MeasureRandomMessages(QVoid __in__)
        {
            var qubits = this.Allocate.Apply(3L);
            bool releaseQubits = true;
            try
            {
                this.MicrosoftQuantumCanonApplyToEach.Apply((this.PrepareRandomMessage, qubits));
                this.MicrosoftQuantumDiagnosticsDumpMachine.Apply(QVoid.Instance);
                var result = this.MicrosoftQuantumIntrinsicMeasure.Apply((new QArray<Pauli>(Pauli.PauliX, Pauli.PauliX, Pauli.PauliX), qubits));
                this.MicrosoftQuantumIntrinsicResetAll.Apply(qubits);
                return result;
            }
            catch
            {
                releaseQubits = false;
                throw;
            }
            finally
            {
                if (releaseQubits)
                {
                    this.Release.Apply(qubits);
                }
            }
        }
    }
}
