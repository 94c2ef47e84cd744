/*
 * Adds two 64-bit integers as a simulator operation with no quantum work. Body unpacks the input
 * pair and returns the sum. The nested In class wraps the pair as apply data, and __dataOut wraps
 * the result in a one-element tuple. Run packs its two arguments into the tuple the factory
 * expects.
 */
using System;
using System.Collections.Generic;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace SNIPPET
{
public class Soma : Operation<(long, long), long>, ICallable, IApplyData
{
    public Soma(IOperationFactory m) : base(m)
    {
    }

    string ICallable.Name => "Soma";
    string ICallable.FullName => "SNIPPET.Soma";

    #region Body

    public override Func<(long, long), long> Body => (__in__) => 
    {
        var (a, b) = __in__;
        // For example, the input (1, 2) gives 3.
        var s = a + b;

        return s;
    }
    ;

    #endregion

    #region Init

    public override void Init()
    {
    }

    #endregion

    #region Dynamic Apply

    public class In : QTuple<(long, long)>, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public In((long, long) data) : base(data)
        {
        }
        /// <summary>
        /// Two integers hold no qubits, so this reports null rather than a list.
        /// </summary>
        IEnumerable<Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => null;
    }

    public override IApplyData __dataIn((long, long) data) => new Soma.In(data);
    public override IApplyData __dataOut(long data) => new QTuple<long>(data);

    #endregion

    #region Static Run

    public static System.Threading.Tasks.Task<long> Run(IOperationFactory __m__, long a, long b)
    {
        return __m__.Run<Soma, (long, long), long>((a, b));
    }

    #endregion

} // Soma


} // SNIPPET
