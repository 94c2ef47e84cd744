/*
 * Three quantum operations run on a simulator through an IOperationFactory. RunTeleport allocates
 * three qubits, passes them in the same order to Preparation and then Teleport, measures the third
 * qubit and returns that result after resetting qubits. CreateEntagledPair applies H and then CNOT
 * to two qubits. FinalMeasure measures two qubits and uses the two outcomes to pick a Y, Z or X
 * correction on the remaining one, then resets it. Each class fills its callee properties in
 * __Init__, so __Init__ must have run before __Body__ is invoked, or those properties are still
 * null.
 */
using System;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;
using Microsoft.Quantum.Intrinsic;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Quantum.Intrinsic.Interfaces;
using Microsoft.Quantum.Canon;
namespace SNIPPET {

#line hidden
    [SourceLocation("/snippet_a4ba389c-6773-458b-9b8e-f1e8327a7193.qs", OperationFunctor.Body, 2, -1)]
    public class RunTeleport : Operation<QVoid, Result>, ICallable
    {

        public RunTeleport(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "RunTeleport";

        string ICallable.FullName => "SNIPPET.RunTeleport";

        protected Allocate Allocate__ { get; set; }
        protected Release Release__ { get; set; }
        /// <summary>
        /// Preparation__ and Teleport__ share one signature and receive the identical (q0,q1,q2)
        /// tuple, so their qubit roles are fixed by position.
        /// </summary>
        protected ICallable<ValueTuple<Qubit,Qubit,Qubit>,QVoid> Preparation__ { get; set; }
        protected ICallable<ValueTuple<Qubit,Qubit,Qubit>,QVoid> Teleport__ { get; set; }
        protected ICallable<Qubit,Result> M__ { get; set; }
        protected ICallable<IQArray<Qubit>,QVoid> ResetAll__ { get; set; }

        public override Func<QVoid, Result> __Body__ => (__in__) =>
        {
            // Three qubits are requested at once, so q is indexed 0 to 2.
            var q = Allocate__.Apply(3);
            // The flag lets the finally block tell a normal return from an exception that is
            // propagating.
            bool releaseQubits = true;
            try
            {
                var q0 = q[0];
                var q1 = q[1];
                var q2 = q[2];
                Preparation__.Apply((q0,q1,q2));
                Teleport__.Apply((q0,q1,q2));
                // This single measurement of q2 is the value the operation returns.
                var MesRes = M__.Apply(q2);
                // Only q0 and q2 are passed to ResetAll before the finally block releases all
                // three.
                ResetAll__.Apply(new QArray<Qubit>(q0, q2));
                return MesRes;
            }
            catch
            {
                // Clearing the flag makes finally skip Release__ while the exception is rethrown,
                // so release happens only after a normal return.
                releaseQubits = false;
                throw;
            }
            finally
            {
                if (releaseQubits)
                {
                    Release__.Apply(q);
                }
            }
        }

        ;

        public override void __Init__()
        {
            // Callees are resolved by type from the factory, so the factory decides which
            // implementation each property holds.
            Allocate__ = this.__Factory__.Get<Allocate>(typeof(Allocate));
            Release__ = this.__Factory__.Get<Release>(typeof(Release));
            Preparation__ = this.__Factory__.Get<ICallable<ValueTuple<Qubit,Qubit,Qubit>,QVoid>>(typeof(Preparation));
            Teleport__ = this.__Factory__.Get<ICallable<ValueTuple<Qubit,Qubit,Qubit>,QVoid>>(typeof(Teleport));
            M__ = this.__Factory__.Get<ICallable<Qubit,Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            ResetAll__ = this.__Factory__.Get<ICallable<IQArray<Qubit>,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.ResetAll));
        }

        public override IApplyData __DataIn__(QVoid data) => data;
        /// <summary>
        /// The Result is wrapped in a one-element QTuple, while QVoid input passes through
        /// unchanged.
        /// </summary>
        public override IApplyData __DataOut__(Result data) => new QTuple<Result>(data);  

        /// <summary>
        ///  Convenience method to simulate the operation without allocating and passing a context. 
        /// </summary>
        public static System.Threading.Tasks.Task<Result> Run( IOperationFactory __m__)
        {
            // With no arguments to pass, QVoid.Instance is supplied and the simulator's task
            // yields the returned Result.
            return __m__.Run<RunTeleport,QVoid, Result>( QVoid.Instance);
        }

    }

#line hidden
    [SourceLocation("/snippet_7e6003ff-4110-4378-a351-daecf38757b2.qs", OperationFunctor.Body, 2, -1)]
    public class CreateEntagledPair : Operation<ValueTuple<Qubit,Qubit>,QVoid>, ICallable
    {

        public CreateEntagledPair(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "CreateEntagledPair";

        string ICallable.FullName => "SNIPPET.CreateEntagledPair";

        protected IUnitary<Qubit> H__ { get; set; }
        protected IUnitary<ValueTuple<Qubit,Qubit>> CNOT__ { get; set; }

        public override Func<ValueTuple<Qubit,Qubit>,QVoid> __Body__ => (__in__) =>
        {
            // qC is the qubit H acts on and the CNOT control, and qT is the CNOT target.
            var (qC,qT) = __in__;
            // The order matters: H then CNOT takes two qubits that start in |0> to (|00> +
            // |11>)/√2, while CNOT first would leave them in |00>.
            H__.Apply(qC);
            CNOT__.Apply((qC,qT));
            return QVoid.Instance;
        }

        ;

        public override void __Init__()
        {
            H__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            CNOT__ = this.__Factory__.Get<IUnitary<ValueTuple<Qubit,Qubit>>>(typeof(Microsoft.Quantum.Intrinsic.CNOT));
        }

        /// <summary>
        /// In reports the two argument qubits through IApplyData.Qubits in tuple order: first, then
        /// second.
        /// </summary>
        public class In : QTuple<ValueTuple<Qubit,Qubit>>, IApplyData
        {
             
             public In(ValueTuple<Qubit,Qubit> data) : base(data) { }

            #pragma warning disable 618

            IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    yield return Data.Item1;
                    yield return Data.Item2;
                }
            }

            #pragma warning restore 618

        }

        public override IApplyData __DataIn__(ValueTuple<Qubit,Qubit> data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        /// <summary>
        ///  Convenience method to simulate the operation without allocating and passing a context. 
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run( IOperationFactory __m__, Qubit first, Qubit second)
        {
            return __m__.Run<CreateEntagledPair,ValueTuple<Qubit,Qubit>, QVoid>( (first , second));
        }

    }

#line hidden
    [SourceLocation("/snippet_.qs", OperationFunctor.Body, 2, -1)]
    public class FinalMeasure : Operation<ValueTuple<Qubit,Qubit,Qubit>,QVoid>, ICallable
    {

        public FinalMeasure(IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "FinalMeasure";

        string ICallable.FullName => "SNIPPET.FinalMeasure";

        protected ICallable<Qubit,Result> M__ { get; set; }
        protected IUnitary<Qubit> Y__ { get; set; }
        protected IUnitary<Qubit> Z__ { get; set; }
        protected IUnitary<Qubit> X__ { get; set; }
        protected ICallable<Qubit,QVoid> Reset__ { get; set; }

        public override Func<ValueTuple<Qubit,Qubit,Qubit>,QVoid> __Body__ => (__in__) =>
        {
            var (phi,psi__1,psi__2) = __in__;
            // The two outcomes choose the correction. phi One and psi__2 One gives Y, phi One and
            // psi__2 Zero gives Z, phi Zero and psi__2 One gives X, and both Zero applies nothing.
            // On every path psi__2 is measured exactly once.
            if (M__.Apply(phi) == Result.One) {
                if (M__.Apply(psi__2) == Result.One)
                    Y__.Apply(psi__1);
                else 
                    Z__.Apply(psi__1);
                }
            else if (M__.Apply(psi__2) == Result.One)
                X__.Apply(psi__1);
            // psi__1 is reset after any correction, while phi and psi__2 are left in their
            // measured states.
            Reset__.Apply(psi__1);
            return QVoid.Instance;
        }

        ;

        public override void __Init__()
        {
            M__ = this.__Factory__.Get<ICallable<Qubit,Result>>(typeof(Microsoft.Quantum.Intrinsic.M));
            Y__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.Y));
            Z__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.Z));
            X__ = this.__Factory__.Get<IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            Reset__ = this.__Factory__.Get<ICallable<Qubit,QVoid>>(typeof(Microsoft.Quantum.Intrinsic.Reset));
        }

        /// <summary>
        /// In lists all three argument qubits (phi, psi__1, psi__2) in tuple order.
        /// </summary>
        public class In : QTuple<ValueTuple<Qubit,Qubit,Qubit>>, IApplyData
        {
             
             public In(ValueTuple<Qubit,Qubit,Qubit> data) : base(data) { }

            #pragma warning disable 618

            IEnumerable<Qubit> IApplyData.Qubits
            {
                get
                {
                    yield return Data.Item1;
                    yield return Data.Item2;
                    yield return Data.Item3;
                }
            }

            #pragma warning restore 618

        }

        public override IApplyData __DataIn__(ValueTuple<Qubit,Qubit,Qubit> data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;

        /// <summary>
        ///  Convenience method to simulate the operation without allocating and passing a context. 
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run( IOperationFactory __m__, Qubit phi, Qubit psi_1, Qubit psi_2)
        {
            // The arguments are packed in the order phi, psi_1, psi_2, matching the deconstruction
            // in __Body__.
            return __m__.Run<FinalMeasure,ValueTuple<Qubit,Qubit,Qubit>, QVoid>( (phi , psi_1 , psi_2));
        }

    }
}
