/*
 * Prints a fixed greeting as a simulator operation that takes no input and returns nothing. Init
 * fetches the intrinsic Message callable from the operation factory into a property. Body then
 * applies that callable, so Body depends on Init having run first, since the property starts out
 * null. Run hands the operation to a factory and returns a task.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

namespace SNIPPET
{
public class Hello : Operation<QVoid, QVoid>, ICallable, IApplyData
{
    public Hello(IOperationFactory m) : base(m)
    {
    }

    string ICallable.Name => "Hello";
    string ICallable.FullName => "SNIPPET.Hello";
    protected ICallable<string, QVoid> MicrosoftQuantumIntrinsicMessage { get; set; }

    #region Body

    public override Func<QVoid, QVoid> Body => (__in__) => 
    {
        MicrosoftQuantumIntrinsicMessage.Apply("Hello World!!");
        return QVoid.Instance;
    }
    ;

    #endregion

    #region Init

    public override void Init()
    {
                this.MicrosoftQuantumIntrinsicMessage = this.Factory.Get<ICallable<string, QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Message));
    }

    #endregion

    #region Dynamic Apply

    /// <summary>
    /// QVoid serves as its own apply data in both directions, so no wrapper type is needed.
    /// </summary>
    public override IApplyData __dataIn(QVoid data) => data;
    public override IApplyData __dataOut(QVoid data) => data;

    #endregion

    #region Static Run

    public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__)
    {
        return __m__.Run<Hello, QVoid, QVoid>(QVoid.Instance);
    }

    #endregion

} // Hello


} // SNIPPET
