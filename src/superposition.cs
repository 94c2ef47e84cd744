/*
 * Defines a Q# operation that uses one temporary qubit to put a register into a superposition of
 * two XOR-ed values. The input is two integers and a LittleEndian register. The helper qubit is
 * put into superposition. Integer a is XOR-ed into the register on the qubit's zero branch and
 * integer m on its one branch. Y is then applied to the helper wherever the register reads m. The
 * adjoint, controlled and controlled-adjoint bodies repeat this sequence, reversed and/or under
 * extra controls. __Init__ must resolve every dependency from the factory before any body runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Canon;

namespace SNIPPET
{
    using Microsoft.Quantum.Arithmetic;
    using Microsoft.Quantum.Intrinsic;
    using Microsoft.Quantum.Canon;
    /// <summary>
    /// Tags every functor of the operation with the same Q# source position, and makes the class a
    /// unitary taking (a, m, register), so all four functor bodies below are available.
    /// </summary>
    [SourceLocation("/snippet_adc1ebf9-c383-4539-bcca-44a8bc0a44ef.qs", OperationFunctor.Body, 2, -1)]
    [SourceLocation("/snippet_adc1ebf9-c383-4539-bcca-44a8bc0a44ef.qs", OperationFunctor.Adjoint, 2, -1)]
    [SourceLocation("/snippet_adc1ebf9-c383-4539-bcca-44a8bc0a44ef.qs", OperationFunctor.Controlled, 2, -1)]
    [SourceLocation("/snippet_adc1ebf9-c383-4539-bcca-44a8bc0a44ef.qs", OperationFunctor.ControlledAdjoint, 2, -1)]
    public class superposition : Unitary<(Int64,Int64,LittleEndian)>, ICallable
    {
        public superposition (IOperationFactory m) : base (m)
        {
        }
        
        String ICallable.Name => "superposition";
        String ICallable.FullName => "SNIPPET.superposition";
        /// <summary>
        /// These callables stay null until __Init__ assigns them from the factory, so a body
        /// invoked before __Init__ would dereference null.
        /// </summary>
        protected Microsoft.Quantum.Intrinsic.Allocate Allocate__ { get; set; }
        protected Microsoft.Quantum.Intrinsic.Release Release__ { get; set; }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Qubit> H__ { get; set; }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Qubit> X__ { get; set; }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<(Int64,LittleEndian)> Microsoft__Quantum__Arithmetic__ApplyXorInPlace { get; set; }
        protected Microsoft.Quantum.Simulation.Core.ICallable Microsoft__Quantum__Canon__ControlledOnInt { get; set; }
        protected Microsoft.Quantum.Simulation.Core.IUnitary<Qubit> Y__ { get; set; }
        
        public override Func<(Int64,Int64,LittleEndian), QVoid> __Body__ => (__in__) =>
        {
            // Example with r = 0, a = 3, m = 5: the qubit x = 0 branch leaves r = 3 and the x = 1
            // branch leaves r = 5. Y then hits only the x = 1 branch, because r equals m only
            // there.
            var (a,m,r) = __in__;
            Qubit x = this.Allocate__.Apply();
            // The flag lets the finally block release x only when the body finished normally.
            bool releaseQubit = true;
            
            try
            {
                this.H__.Apply(x);
                // Flipping x makes the next XOR, which is controlled on x being one, fire on the
                // branch where x was originally zero.
                this.X__.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Apply((new QArray<Qubit>(x), (a, r)));
                // Undoing the flip restores x, so the XOR of m fires on the original one branch.
                this.X__.Adjoint.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Apply((new QArray<Qubit>(x), (m, r)));
                // ControlledOnInt with m builds a Y controlled on r's qubits encoding the value m.
                // If a equals m, both branches match and Y acts on all of x.
                this.Microsoft__Quantum__Canon__ControlledOnInt.Apply<Microsoft.Quantum.Simulation.Core.IUnitary>((m, this.Y__)).Apply((r.Data, x));
            }
            catch
            {
                // On any exception x is left unreleased, and the exception is rethrown unchanged.
                releaseQubit = false;
                throw;
            }
            finally
            {
                if (releaseQubit)
                {
                    this.Release__.Apply(x);
                }
            }
            return QVoid.Instance;
        };
        
        /// <summary>
        /// Applies the adjoint of every step of __Body__ in reverse order, so running the body then
        /// this one returns r to its starting value.
        /// </summary>
        public override Func<(Int64,Int64,LittleEndian), QVoid> __AdjointBody__ => (__in__) =>
        {
            var (a,m,r) = __in__;
            Qubit x = this.Allocate__.Apply();
            bool releaseQubit = true;
            
            try
            {
                this.Microsoft__Quantum__Canon__ControlledOnInt.Apply<Microsoft.Quantum.Simulation.Core.IUnitary>((m, this.Y__)).Adjoint.Apply((r.Data, x));
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Adjoint.Apply((new QArray<Qubit>(x), (m, r)));
                // This X and the X adjoint after the XOR reproduce the body's flip around the XOR
                // of a, in reverse order.
                this.X__.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Adjoint.Apply((new QArray<Qubit>(x), (a, r)));
                this.X__.Adjoint.Apply(x);
                this.H__.Adjoint.Apply(x);
            }
            catch
            {
                releaseQubit = false;
                throw;
            }
            finally
            {
                if (releaseQubit)
                {
                    this.Release__.Apply(x);
                }
            }
            return QVoid.Instance;
        };
        
        /// <summary>
        /// Only the H and the two XORs carry the external controls. The X pair cancels and the
        /// final Y is wrapped in Controlled, so with controls off, r is untouched apart from x's H
        /// being skipped.
        /// </summary>
        public override Func<(IQArray<Qubit>,(Int64,Int64,LittleEndian)), QVoid> __ControlledBody__ => (__in__) =>
        {
            var (__controlQubits__, (a, m, r)) = __in__;
            Qubit x = this.Allocate__.Apply();
            bool releaseQubit = true;
            
            try
            {
                this.H__.Controlled.Apply((__controlQubits__, x));
                // X is applied without the controls because it is paired with the X adjoint two
                // steps later and cancels whatever the controls' state.
                this.X__.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Controlled.Apply((__controlQubits__, (new QArray<Qubit>(x), (a, r))));
                this.X__.Adjoint.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Controlled.Apply((__controlQubits__, (new QArray<Qubit>(x), (m, r))));
                this.Microsoft__Quantum__Canon__ControlledOnInt.Apply<Microsoft.Quantum.Simulation.Core.IUnitary>((m, this.Y__)).Controlled.Apply((__controlQubits__, (r.Data, x)));
            }
            catch
            {
                releaseQubit = false;
                throw;
            }
            finally
            {
                if (releaseQubit)
                {
                    this.Release__.Apply(x);
                }
            }
            return QVoid.Instance;
        };
        
        /// <summary>
        /// Mirrors __ControlledBody__ in reverse order with each step adjointed, keeping the
        /// external controls on the same steps.
        /// </summary>
        public override Func<(IQArray<Qubit>,(Int64,Int64,LittleEndian)), QVoid> __ControlledAdjointBody__ => (__in__) =>
        {
            var (__controlQubits__, (a, m, r)) = __in__;
            Qubit x = this.Allocate__.Apply();
            bool releaseQubit = true;
            
            try
            {
                this.Microsoft__Quantum__Canon__ControlledOnInt.Apply<Microsoft.Quantum.Simulation.Core.IUnitary>((m, this.Y__)).Adjoint.Controlled.Apply((__controlQubits__, (r.Data, x)));
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Adjoint.Controlled.Apply((__controlQubits__, (new QArray<Qubit>(x), (m, r))));
                this.X__.Apply(x);
                this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace.Controlled.Adjoint.Controlled.Apply((__controlQubits__, (new QArray<Qubit>(x), (a, r))));
                this.X__.Adjoint.Apply(x);
                this.H__.Adjoint.Controlled.Apply((__controlQubits__, x));
            }
            catch
            {
                releaseQubit = false;
                throw;
            }
            finally
            {
                if (releaseQubit)
                {
                    this.Release__.Apply(x);
                }
            }
            return QVoid.Instance;
        };
        
        /// <summary>
        /// Each dependency is looked up by its type, and the generic ControlledOnInt is requested
        /// as an open generic and closed per call with IUnitary.
        /// </summary>
        public override void __Init__()
        {
            this.Allocate__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Allocate>(typeof(Microsoft.Quantum.Intrinsic.Allocate));
            this.Release__ = this.__Factory__.Get<Microsoft.Quantum.Intrinsic.Release>(typeof(Microsoft.Quantum.Intrinsic.Release));
            this.H__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.H));
            this.X__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.X));
            this.Microsoft__Quantum__Arithmetic__ApplyXorInPlace = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<(Int64,LittleEndian)>>(typeof(Microsoft.Quantum.Arithmetic.ApplyXorInPlace));
            this.Microsoft__Quantum__Canon__ControlledOnInt = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.ICallable>(typeof(Microsoft.Quantum.Canon.ControlledOnInt<>));
            this.Y__ = this.__Factory__.Get<Microsoft.Quantum.Simulation.Core.IUnitary<Qubit>>(typeof(Microsoft.Quantum.Intrinsic.Y));
        }
        
        /// <summary>
        /// Wraps the input tuple so the simulator can list which qubits the call touches.
        /// </summary>
        public class In : QTuple<(Int64,Int64,LittleEndian)>, IApplyData
        {
            public In((Int64,Int64,LittleEndian) data) : base (data)
            {
            }
            
            /// <summary>
            /// Only the register's qubits are reported. The integers carry none, and a null
            /// register yields null through the null-conditional operators.
            /// </summary>
            IEnumerable<Qubit> IApplyData.Qubits => ((IApplyData)Data.Item3?.Data)?.Qubits;
        }
        
        public override IApplyData __DataIn__((Int64,Int64,LittleEndian) data) => new In(data);
        public override IApplyData __DataOut__(QVoid data) => data;
        
        /// <summary>
        /// Runs the operation to completion through the given factory, packing the two integers and
        /// register into the operation's input tuple.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, Int64 integer1, Int64 integer2, LittleEndian register)
        {
            return __m__.Run<SNIPPET.superposition, (Int64,Int64,LittleEndian), QVoid>((integer1, integer2, register));
        }
    }
}
