/*
 * Runs a phase-estimation circuit on freshly allocated qubits and returns the estimate as a
 * Double. The target qubit is flipped to |1⟩. The transform is applied to each estimation qubit,
 * controlled powers of T are applied through ControlledUnitaries, and the adjoint transform is
 * applied to the whole register. The register is then measured bit by bit through MeasureBit, and
 * ThetaDecimal converts those bits into the result. Nested try/finally blocks tie qubit release to
 * normal completion, so the qubits are released only when the body finishes without throwing.
 */
namespace SNIPPET {
    using System;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;


    [SourceLocation("C:\\snippet_ff7888b0-8cfd-4248-8887-1fcc10221525.qs", OperationFunctor.Body, 2, -1)]
    public class QPE : Operation<QVoid, Double>, ICallable
    {
        public QPE(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "QPE";
        String ICallable.FullName => "SNIPPET.QPE";

        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected IUnitary<Qubit> XGate { get; set; }
        protected IUnitary<IQArray<Qubit>> QuantumFourierTransform__ { get; set; }
        protected ICallable<(IQArray<Qubit>,IUnitary,Qubit),QVoid> ControlledUnitaries__ { get; set; }
        protected IUnitary<Qubit> TGate { get; set; }
        protected ICallable Microsoft__Quantum__Diagnostics__DumpMachine { get; set; }
        protected ICallable Microsoft__Quantum__Arrays__ForEach { get; set; }
        private protected ICallable<Qubit,Int64> MeasureBitOp { get; set; }
        protected ICallable<Qubit,QVoid> Reset__ { get; set; }
        protected ICallable<IQArray<Int64>,Double> ThetaDecimal__ { get; set; }
        
        public override Func<QVoid, Double> __Body__ => (__in__) =>
        {
            // The estimation register holds a single qubit, so the estimate has one bit of
            // precision; raising this count adds bits and higher powers of T in
            // ControlledUnitaries.
            var estimation_qs = Allocate__.Apply(1L);
            // These flags decide whether the finally blocks release the qubits: they stay true on
            // a normal return and are cleared when an exception passes through the catch.
            bool releaseEstimation = true;
            try
            {
                var target_qubit = Allocate__.Apply();
                bool releaseTarget = true;
                try
                {
                    // X puts the target, which starts in |0⟩, into |1⟩ before the controlled
                    // unitaries act on it.
                    XGate.Apply(target_qubit);
                    foreach (var qubit in estimation_qs)
                    {
                        // The transform is applied to each estimation qubit on its own, as a
                        // one-element array, rather than to the whole register at once.
                        QuantumFourierTransform__.Apply(new QArray<Qubit>(qubit));
                    }

                    // T is passed as the unitary; with one estimation qubit this applies T^1 once,
                    // controlled by that qubit.
                    ControlledUnitaries__.Apply((estimation_qs, (IUnitary)TGate, target_qubit));
                    // Unlike the earlier per-qubit calls, the adjoint transform acts on the whole
                    // register.
                    QuantumFourierTransform__.Adjoint.Apply(estimation_qs);
                    // DumpMachine outputs the simulator state before measurement and does not
                    // change it.
                    Microsoft__Quantum__Diagnostics__DumpMachine.Apply(QVoid.Instance);
                    // The partial application with an identity lambda gives ForEach a callable to
                    // map over the register, producing one 0 or 1 per estimation qubit in register
                    // order.
                    var results = Microsoft__Quantum__Arrays__ForEach.Apply<IQArray<Int64>>((MeasureBitOp.Partial<Qubit>((Qubit __arg3__) => __arg3__), estimation_qs));
                    // The target is reset to |0⟩ before it is released; the return inside the try
                    // still runs both finally blocks, the inner one first.
                    Reset__.Apply(target_qubit);
                    // ThetaDecimal turns the bit array into the returned Double.
                    return ThetaDecimal__.Apply(results);
                }
                catch
                {
                    releaseTarget = false;
                    throw;
                }
                finally
                {
                    if (releaseTarget)
                    {
                        Release__.Apply(target_qubit);
                    }
                }
            }
            catch
            {
                releaseEstimation = false;
                throw;
            }
            finally
            {
                if (releaseEstimation)
                {
                    Release__.Apply(estimation_qs);
                }
            }
        };


        
        public override void __Init__()
        {
            Allocate__ = __Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            Release__ = __Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            XGate = __Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            QuantumFourierTransform__ = __Factory__.Get<IUnitary<IQArray<Qubit>>>(typeof(global::SNIPPET.QuantumFourierTransform));
            ControlledUnitaries__ = __Factory__.Get<ICallable<(IQArray<Qubit>,IUnitary,Qubit),QVoid>>(typeof(global::SNIPPET.ControlledUnitaries));
            TGate = __Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.T));
            Microsoft__Quantum__Diagnostics__DumpMachine = __Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Diagnostics.DumpMachine<>));
            Microsoft__Quantum__Arrays__ForEach = __Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Arrays.ForEach<,>));
            MeasureBitOp = __Factory__.Get<ICallable<Qubit,Int64>>(typeof(global::SNIPPET.MeasureBit));
            Reset__ = __Factory__.Get<ICallable<Qubit,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Reset));
            ThetaDecimal__ = __Factory__.Get<ICallable<IQArray<Int64>,Double>>(typeof(global::SNIPPET.ThetaDecimal));
        }


        public override IApplyData __DataIn__(QVoid data) => data;
        public override IApplyData __DataOut__(Double data) => new QTuple<Double>(data);

        public static System.Threading.Tasks.Task<Double> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            return __m__.Run<QPE, QVoid, Double>(QVoid.Instance);
        }
    }
}
