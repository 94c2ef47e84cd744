/*
 * Estimates the phase of an oracle's eigenvalue and returns it as an integer count. __Init__
 * fetches each needed operation from the factory into the protected properties, and __Body__ then
 * allocates bit_size qubits, writes the integer 1 into them, and runs robust phase estimation with
 * the oracle wrapped as a DiscreteOracle. It then resets and releases the qubits. The estimated
 * phase is scaled by 2^(L-1)/π and rounded, so the caller gets an integer rather than an angle. In
 * and the static Run helper carry the (oracle, bit_size) pair into the simulator.
 */
namespace SNIPPET
{
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Canon;
    using Microsoft.Quantum.Characterization;
    using Microsoft.Quantum.Convert;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logical;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Measurement;
    using Microsoft.Quantum.Oracles;
    using Microsoft.Quantum.Preparation;
    using Microsoft.Quantum.Simulation.Core;
    using System;
    using System.Collections.Generic;
    
    [SourceLocation("/snippet_bc974132-56ad-44d9-a5b1-358034f25e03.qs", OperationFunctor.Body, 4, -1)]
    public class GetFrequency : Operation<(IUnitary,long), long>, ICallable
    {
        public GetFrequency (IOperationFactory m) : base(m)
        {
        }
        
        string ICallable.Name
        {
            get
            {
                return "GetFrequency";
            }
        }
        string ICallable.FullName
        {
            get
            {
                return "SNIPPET.GetFrequency";
            }
        }
        protected Allocate Allocate__
        {
            get;
            set;
        }
        protected Release Release__
        {
            get;
            set;
        }
        protected IUnitary<(long,LittleEndian)> Microsoft__Quantum__Arithmetic__ApplyXorInPlace
        {
            get;
            set;
        }
        protected ICallable<IQArray<Qubit>, LittleEndian> Microsoft__Quantum__Arithmetic__LittleEndian
        {
            get;
            set;
        }
        protected ICallable<(long,DiscreteOracle,IQArray<Qubit>), double> Microsoft__Quantum__Characterization__RobustPhaseEstimation
        {
            get;
            set;
        }
        protected ICallable<IUnitary, DiscreteOracle> Microsoft__Quantum__Oracles__DiscreteOracle
        {
            get;
            set;
        }
        protected ICallable<IQArray<Qubit>, QVoid> ResetAll__
        {
            get;
            set;
        }
        protected ICallable<double, long> Microsoft__Quantum__Math__Round
        {
            get;
            set;
        }
        protected ICallable<long, double> Microsoft__Quantum__Convert__IntAsDouble
        {
            get;
            set;
        }
        protected ICallable<QVoid, double> Microsoft__Quantum__Math__PI
        {
            get;
            set;
        }
        
        public override Func<(IUnitary,long), long> __Body__ => (__in) =>
        {
            var (Oracle,bit_size) = __in;
            // Freshly allocated qubits start in the zero state, so the XOR below leaves exactly
            // the integer 1 in the register.
            var register = Allocate__.Apply(bit_size);
            var releaseRegister = true;
            try
            {
                // L is the number of bits of precision asked of the estimator: bit_size = 4 gives
                // L = 9.
                var L = ((2L * bit_size) + 1L);
                // XOR with 1 in little-endian order flips only register[0], which prepares the
                // integer 1 as the input state for the estimation.
                Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Apply((1L, new LittleEndian(register)));
                // The returned double is the estimated phase in radians, and the register is
                // handed over as its plain qubit array.
                var eigenval = Microsoft__Quantum__Characterization__RobustPhaseEstimation.Apply((L, new DiscreteOracle(Oracle), new LittleEndian(register).Data));
                // Qubits must be back in the zero state before they are released, so they are
                // reset as soon as the estimate is taken.
                ResetAll__.Apply(register);
                // Multiplying by 2^(L-1)/π equals phase/(2π)·2^L. With L = 9 and a phase of π/2,
                // the result is 0.25·512 = 128. Since 2^(L-1) is 2^(2·bit_size), it fits in a long
                // only while bit_size is at most 31.
                return Microsoft__Quantum__Math__Round.Apply((((eigenval * Microsoft__Quantum__Convert__IntAsDouble.Apply(2L.Pow((L - 1L)))) / Microsoft__Quantum__Math__PI.Apply(QVoid.Instance))));
            }
            catch
            {
                // On an exception the flag stops the finally block from calling Release, and the
                // exception then propagates unchanged.
                releaseRegister = false;
                throw;
            }
            finally
            {
                if (releaseRegister)
                {
                    Release__.Apply(register);
                }
            }
        }
        ;
        /// <summary>
        /// Each dependency is looked up once from the factory, and __Body__ relies on all of these
        /// properties having been set first.
        /// </summary>
        public override void __Init__()
        {
            Allocate__ = this.__Factory__.Get<Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            Release__ = this.__Factory__.Get<Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            Microsoft__Quantum__Arithmetic__ApplyXorInPlace = this.__Factory__.Get<IUnitary<(long,LittleEndian)>>(typeof(Microsoft.Quantum.Arithmetic.ApplyXorInPlace));
            Microsoft__Quantum__Arithmetic__LittleEndian = this.__Factory__.Get<ICallable<IQArray<Qubit>, LittleEndian>>(typeof(Microsoft.Quantum.Arithmetic.LittleEndian));
            Microsoft__Quantum__Characterization__RobustPhaseEstimation = this.__Factory__.Get<ICallable<(long,DiscreteOracle,IQArray<Qubit>), double>>(typeof(Microsoft.Quantum.Characterization.RobustPhaseEstimation));
            Microsoft__Quantum__Oracles__DiscreteOracle = this.__Factory__.Get<ICallable<IUnitary, DiscreteOracle>>(typeof(Microsoft.Quantum.Oracles.DiscreteOracle));
            ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Qubit>, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
            Microsoft__Quantum__Math__Round = this.__Factory__.Get<ICallable<double, long>>(typeof(Microsoft.Quantum.Math.Round));
            Microsoft__Quantum__Convert__IntAsDouble = this.__Factory__.Get<ICallable<long, double>>(typeof(Microsoft.Quantum.Convert.IntAsDouble));
            Microsoft__Quantum__Math__PI = this.__Factory__.Get<ICallable<QVoid, double>>(typeof(Microsoft.Quantum.Math.PI));
        }
        public override IApplyData __DataIn__((IUnitary,long) data) => new In(data);
        public override IApplyData __DataOut__(long data) => new QTuple<long>(data);
        
        public class In : QTuple<(IUnitary,long)>, IApplyData
        {
            public In ((IUnitary,long) data) : base (data)
            {
            }
            
            /// <summary>
            /// Reports the qubits held by the oracle so the simulator can track them. It yields
            /// null when the oracle is null, and bit_size contributes no qubits.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => ((IApplyData)(Data.Item1))?.Qubits;
        }
        
        /// <summary>
        ///  Runs `GetFrequency` 
        /// </summary>
        public static System.Threading.Tasks.Task<long> Run(IOperationFactory __m__, IUnitary Oracle, long bit_size)
        {
            return __m__.Run<GetFrequency, (IUnitary,long), long>((Oracle, bit_size));
        }
    }
}
