/*
 * Defines two quantum operations for the Q# simulation runtime. The first is a three-qubit
 * controlled swap built from two CNOTs around a Toffoli. The second is a fixed four-qubit circuit
 * that allocates qubits, applies a sequence of rotations, then measures and resets them. Each
 * operation gets its gates from the operation factory in __Init__, and __Body__ then calls those
 * stored gates, so __Init__ must have run before the body executes. The static Run methods pass
 * their arguments to the factory, which runs the operation and returns a task. __DataIn__ and
 * __DataOut__ expose arguments and results as IApplyData so the runtime can see which qubits a
 * call touches.
 */
using System;
using Microsoft.Quantum.Simulation.Core;

#pragma warning disable 1591

namespace SNIPPET {
  /// # Summary
  /// Controlled swap gate
  [Microsoft.Quantum.Simulation.Core.SourceLocation("C:\\snippet_.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 41, 47)]
  public class cswap : Microsoft.Quantum.Simulation.Core.Operation<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
  {
    public cswap(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
    { }

    String Microsoft.Quantum.Simulation.Core.ICallable.Name => "cswap";
    String Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.cswap";

    protected Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit)> CNOT__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit)> CCNOT__ { get; set; }

    /// # Summary
    /// Controlled swap gate
    public override System.Func<(Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid> __Body__ => (__in__) =>
    {
      // Qubit a is the control; b and c are the pair whose states are exchanged when a is 1.
      var (a,b,c) = __in__;
      
      // The CNOT, CCNOT, CNOT sequence swaps b and c only when a is set. Trace a=1, b=1, c=0:
      // CNOT(c→b) leaves b=1, CCNOT(a,b→c) flips c to 1, and CNOT(c→b) flips b to 0, giving b=0
      // and c=1. With a=0 the Toffoli does nothing and the two CNOTs cancel. Changing the order or
      // the control/target roles of these three calls stops the result from being a swap.
      @CNOT__.Apply((c, b));
      @CCNOT__.Apply((a, b, c));
      @CNOT__.Apply((c, b));
      return Microsoft.Quantum.Simulation.Core.QVoid.Instance;
    };


    public override void __Init__()
    {
      // Resolves the intrinsic CNOT and CCNOT through the factory, so the simulator in use
      // supplies their implementation. __Body__ dereferences these properties, so they must be set
      // here first.
      @CNOT__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
      @CCNOT__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.CCNOT));
    }

    /// <summary>
    /// Wraps the input tuple in In so the runtime can enumerate the three qubits; the QVoid output
    /// already implements IApplyData and is returned as is.
    /// </summary>
    public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__((Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit) data) => new In(data);
    public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
    /// <summary>
    /// Entry point that runs cswap on a, b and c through the given factory and returns the task the
    /// factory produces.
    /// </summary>
    public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, Microsoft.Quantum.Simulation.Core.Qubit a, Microsoft.Quantum.Simulation.Core.Qubit b, Microsoft.Quantum.Simulation.Core.Qubit c)
    {
      return __m__.Run<cswap, (Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid>((a, b, c));
    }

    public class In : Microsoft.Quantum.Simulation.Core.QTuple<(Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit)>, Microsoft.Quantum.Simulation.Core.IApplyData
    {
      public In((Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Qubit) data) : base(data) {}

      /// <summary>
      /// Yields the qubits in argument order a, b, c, matching the tuple layout.
      /// </summary>
      System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits
      {
        get
        {
          yield return Data.Item1;
          yield return Data.Item2;
          yield return Data.Item3;
        }
      }
    }
  }
}
namespace SNIPPET {
  /// # References
  /// - [arXiv:1711.11406 [quant-ph]](https://arxiv.org/pdf/1711.11406.pdf)
  [Microsoft.Quantum.Simulation.Core.SourceLocation("C:\\snippet_.qs", Microsoft.Quantum.Simulation.Core.OperationFunctor.Body, 56, -1)]
  public class Circuit : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
  {
    public Circuit(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base (m)
    { }

    String Microsoft.Quantum.Simulation.Core.ICallable.Name => "Circuit";
    String Microsoft.Quantum.Simulation.Core.ICallable.FullName => "SNIPPET.Circuit";

    protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }

    protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit> H__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.ICallable<(System.Double,System.Double,System.Double,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid> cu3__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.ICallable<(System.Double,System.Double,Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid> u2__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.IUnitary<(System.Double,Microsoft.Quantum.Simulation.Core.Qubit)> Rz__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Result> M__ { get; set; }

    protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid> ResetAll__ { get; set; }

    /// # References
    /// - [arXiv:1711.11406 [quant-ph]](https://arxiv.org/pdf/1711.11406.pdf)
    public override System.Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid> __Body__ => (__in__) =>
    {
      // Allocates four fresh qubits, which the runtime provides in the zero state.
      var q = @Allocate__.Apply(4);
      // This flag is cleared only on the exception path. A throw from any gate or measurement
      // therefore skips releasing the qubits, and the original exception propagates unchanged.
      bool releaseQubits = true;
      try {
        // One Result slot per qubit, filled by index after the gates have run.
        var c = Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>.Create(4);
        // The gates run in this order with fixed angles. cu3 and u2 are resolved from this
        // namespace in __Init__, so their parameter meaning and qubit roles are defined there.
        @H__.Apply(q[0]);
        @cu3__.Apply((5.95335, 5.9837, 3.70626, q[2], q[1]));
        @u2__.Apply((2.10211, 5.33459, q[3]));
        @cu3__.Apply((6.08472, 2.33356, 5.71297, q[3], q[2]));
        // Applies Rz with angle 1.99985 to q[1], controlled by q[0], which is passed as a
        // one-element control array.
        @Rz__.Controlled.Apply((new QArray<Microsoft.Quantum.Simulation.Core.Qubit>(q[0]), (1.99985, q[1])));
        // Each qubit is measured in turn, and its Result is stored at the same index in c.
        c.Modify(0, @M__.Apply(q[0]));
        c.Modify(1, @M__.Apply(q[1]));
        c.Modify(2, @M__.Apply(q[2]));
        c.Modify(3, @M__.Apply(q[3]));
        // Returns every qubit to zero before the finally block releases them, because release
        // expects qubits in that state.
        @ResetAll__.Apply(q);
      } catch {
        releaseQubits = false;
        throw;
      } finally {
        // Release runs after a normal exit, but not after an exception.
        if (releaseQubits) {
          @Release__.Apply(q);
        }
      }
      return Microsoft.Quantum.Simulation.Core.QVoid.Instance;
    };


    public override void __Init__()
    {
      // Binds the allocate and release operations and every gate before __Body__ runs; any
      // property left unset would be null when the body uses it.
      @Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
      @Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
      @H__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Microsoft.Quantum.Simulation.Core.Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
      @cu3__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<(System.Double,System.Double,System.Double,Microsoft.Quantum.Simulation.Core.Qubit,Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.cu3));
      @u2__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<(System.Double,System.Double,Microsoft.Quantum.Simulation.Core.Qubit), Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.u2));
      @Rz__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(System.Double,Microsoft.Quantum.Simulation.Core.Qubit)>>(typeof(Microsoft.Quantum.Intrinsic.Rz));
      @M__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.Qubit, Microsoft.Quantum.Simulation.Core.Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
      @ResetAll__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.IQArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
    }

    /// <summary>
    /// The circuit takes and returns QVoid, which is itself IApplyData and is passed through
    /// unchanged.
    /// </summary>
    public override Microsoft.Quantum.Simulation.Core.IApplyData __DataIn__(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
    public override Microsoft.Quantum.Simulation.Core.IApplyData __DataOut__(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
    /// <summary>
    /// Runs the circuit through the factory with the unit value QVoid.Instance and returns the
    /// resulting task.
    /// </summary>
    public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QVoid> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
    {
      return __m__.Run<Circuit, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QVoid>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
    }
  }
}
#pragma warning restore 1591
