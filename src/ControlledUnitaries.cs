/*
 * Applies controlled powers of a given unitary to one target qubit, one power per control qubit.
 * Each qubit in the control array drives U raised to a power of two. The first qubit takes the
 * largest power and the last takes U itself, so the array is read most-significant first. The math
 * callables are resolved in __Init__ and serve only to compute those exponents; the class keeps no
 * other state between calls.
 */
namespace SNIPPET {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Quantum.Simulation.Core;
    using Microsoft.Quantum.Simulation.Simulators;


    [SourceLocation("C:\\snippet_628b2a3b-6a53-4328-94ab-0f284a2eae9f.qs", OperationFunctor.Body, 2, -1)]
    public class ControlledUnitaries : Operation<(IQArray<Qubit>,IUnitary,Qubit), QVoid>, ICallable
    {
        public ControlledUnitaries(IOperationFactory m) : base(m)
        {
        }

        String ICallable.Name => "ControlledUnitaries";
        String ICallable.FullName => "SNIPPET.ControlledUnitaries";

        protected ICallable Length__ { get; set; }
        protected ICallable Microsoft__Quantum__Canon__OperationPowCA { get; set; }
        protected ICallable<Double,Int64> Microsoft__Quantum__Math__Truncate { get; set; }
        protected ICallable<(Double,Double),Double> Microsoft__Quantum__Math__PowD { get; set; }
        protected ICallable<Int64,Double> Microsoft__Quantum__Convert__IntAsDouble { get; set; }
        
        /// <summary>
        /// With n control qubits the loop runs idx from 0 to n-1; an empty array gives the range
        /// 0..-1, so nothing is applied.
        /// </summary>
        public override Func<(IQArray<Qubit>,IUnitary,Qubit), QVoid> __Body__ => (__in__) =>
        {
            var (estimation_qs, U, target_qubit) = __in__;
            foreach (var idx in new QRange(0L, estimation_qs.Length - 1L))
            {
                // The exponent is 2^(n-1-idx), computed in floating point and truncated to Int64;
                // for n = 3 the qubits at idx 0, 1 and 2 get U^4, U^2 and U^1.
                var op = Microsoft__Quantum__Canon__OperationPowCA.Apply<IUnitary>((U, Microsoft__Quantum__Math__Truncate.Apply(Microsoft__Quantum__Math__PowD.Apply((2D, Microsoft__Quantum__Convert__IntAsDouble.Apply(estimation_qs.Length - 1L - idx))))));
                // Each power is controlled by exactly one qubit, wrapped in a one-element array,
                // and acts only on the single target qubit.
                op.Controlled.Apply(((IQArray<Qubit>)new QArray<Qubit>(estimation_qs[idx]), target_qubit));
            }

            return QVoid.Instance;
        };


        
        public override void __Init__()
        {
            Length__ = __Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Core.Length<>));
            Microsoft__Quantum__Canon__OperationPowCA = __Factory__.Get<ICallable>(typeof(Microsoft.Quantum.Canon.OperationPowCA<>));
            Microsoft__Quantum__Math__Truncate = __Factory__.Get<ICallable<Double,Int64>>(typeof(Microsoft.Quantum.Math.Truncate));
            Microsoft__Quantum__Math__PowD = __Factory__.Get<ICallable<(Double,Double),Double>>(typeof(Microsoft.Quantum.Math.PowD));
            Microsoft__Quantum__Convert__IntAsDouble = __Factory__.Get<ICallable<Int64,Double>>(typeof(Microsoft.Quantum.Convert.IntAsDouble));
        }


        public override IApplyData __DataIn__((IQArray<Qubit>,IUnitary,Qubit) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        public static System.Threading.Tasks.Task<QVoid> Run(global::Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, IQArray<Qubit> estimation_qs, IUnitary U, Qubit target_qubit)
        {
            return __m__.Run<ControlledUnitaries, (IQArray<Qubit>,IUnitary,Qubit), QVoid>((estimation_qs, U, target_qubit));
        }


        public class In : QTuple<(IQArray<Qubit>,IUnitary,Qubit)>, IApplyData
        {
            public In((IQArray<Qubit>,IUnitary,Qubit) data) : base(data) { }
            /// <summary>
            /// Gathers the qubits carried by all three inputs; the ?. operator turns a null element
            /// into a null qubit list rather than a dereference.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => Qubit.Concat(((IApplyData)Data.Item1)?.Qubits, ((IApplyData)Data.Item2)?.Qubits, ((IApplyData)Data.Item3)?.Qubits);
        }
    }
}
