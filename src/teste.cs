/*
 * Runs Soma on the fixed pair (1, 2) and returns its result, 3. Init fetches the Soma callable
 * from the factory into a property that Body uses, so Body depends on Init having run first. Run
 * starts the operation with no input and yields the sum as a task.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace SNIPPET
{
public class teste : Operation<QVoid, long>, ICallable, IApplyData
{
    public teste(IOperationFactory m) : base(m)
    {
    }

    string ICallable.Name => "teste";
    string ICallable.FullName => "SNIPPET.teste";
    protected ICallable<(long, long), long> Soma { get; set; }

    #region Body

    public override Func<QVoid, long> Body => (__in__) => 
    {
        return this.Soma.Apply((1L, 2L));
    }
    ;

    #endregion

    #region Init

    public override void Init()
    {
                this.Soma = this.Factory.Get<ICallable<(long, long), long>>(typeof(Soma));
    }

    #endregion

    #region Dynamic Apply

    public override IApplyData __dataIn(QVoid data) => data;
    /// <summary>
    /// The long result is wrapped in a one-element tuple, as Soma does for its own output.
    /// </summary>
    public override IApplyData __dataOut(long data) => new QTuple<long>(data);

    #endregion

    #region Static Run

    public static System.Threading.Tasks.Task<long> Run(IOperationFactory __m__)
    {
        return __m__.Run<teste, QVoid, long>(QVoid.Instance);
    }

    #endregion

} // teste


} // SNIPPET
