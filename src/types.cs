/*
 * Defines two small value types: coord wraps a pair of longs and complex wraps a pair of doubles.
 * Both derive from UDTBase and implement IApplyData, which lets them serve as operation inputs and
 * outputs.
 */
namespace SNIPPET {
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.Quantum.Core;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Logic;
    using Microsoft.Quantum.Math;
    using Microsoft.Quantum.Simulation.Core;

    public class coord : Microsoft.Quantum.Simulation.Core.UDTBase<(long, long)>, Microsoft.Quantum.Simulation.Core.IApplyData {
        /// <summary>
        /// The parameterless constructor stores (0, 0).
        /// </summary>
        public coord() 
        : base(default((long, long))) {
        }
        
        public coord((long, long) data) 
        : base(data) {
        }
        
        public long Item1 => Data.Item1;


        public long Item2 => Data.Item2;


        public void Deconstruct(out long item1, out long item2){
            item1 = Data.Item1;
            item2 = Data.Item2;
        }


        /// <summary>
        /// Returns null because the wrapped pair holds only numbers and no qubits.
        /// </summary>
        System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => null;

    }

    public class complex : Microsoft.Quantum.Simulation.Core.UDTBase<(double, double)>, Microsoft.Quantum.Simulation.Core.IApplyData {
        public complex() 
        : base(default((double, double))) {
        }
        
        public complex((double, double) data) 
        : base(data) {
        }
        
        /// <summary>
        /// Re and Im read the same fields as Item1 and Item2, the first and second elements of the
        /// pair.
        /// </summary>
        public double Re => Data.Item1;


        public double Im => Data.Item2;


        public double Item1 => Data.Item1;


        public double Item2 => Data.Item2;


        /// <summary>
        /// Lets callers write var (re, im) = value, with the order matching the constructor's
        /// tuple.
        /// </summary>
        public void Deconstruct(out double item1, out double item2){
            item1 = Data.Item1;
            item2 = Data.Item2;
        }


        System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => null;

    }
}
