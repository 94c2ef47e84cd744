#pragma warning disable 1591

namespace SNIPPET
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Quantum.Simulation.Core;
    

    public class Rotate : Operation<(QArray<Qubit>,QArray<double>), QVoid>, ICallable, IApplyData
    {
        public Rotate (IOperationFactory m) : base(m)
        {
        }

        string ICallable.Name => "Rotate";
        string ICallable.FullName => "SNIPPET.Rotate";


        protected IUnitary<(Double,Qubit)> MicrosoftQuantumPrimitiveRy
        {
            get;
            set;
        }


        public override Func<(QArray<Qubit>,QArray<double>), QVoid> Body => (__in__) =>
        {
            var (q,angles) = __in__;
            this.MicrosoftQuantumPrimitiveRy.Apply((angles[0L],q[0L]));
            this.MicrosoftQuantumPrimitiveRy.Apply((angles[1L],q[1L]));
            this.MicrosoftQuantumPrimitiveRy.Apply((angles[2L],q[2L]));
            this.MicrosoftQuantumPrimitiveRy.Apply((angles[3L],q[3L]));
            return QVoid.Instance;
        }
        ;

        public override void Init()
        {
            this.MicrosoftQuantumPrimitiveRy = this.Factory.Get<IUnitary<(Double,Qubit)>>(typeof(Microsoft.Quantum.Primitive.Ry));
        }


        public class In : QTuple<(QArray<Qubit>,QArray<double>)>, IApplyData
        {
            public In((QArray<Qubit>, QArray<double>) data) : base(data) { }
            IEnumerable<Qubit> IApplyData.Qubits => (Data.Item1 as IApplyData)?.Qubits;
        }

        public override IApplyData __dataIn((QArray<Qubit>,QArray<double>) data) => new In(data);
        public override IApplyData __dataOut(QVoid data) => data;


        #region Static methods. Mainly added for the C# syntax sugar

        /// <summary>
        /// Calls this operation and runs synchronously. See the definition of <see cref="Run{__Result__}(IOperationFactory, __Result__)"/>.
        /// </summary>
        public static System.Threading.Tasks.Task<QVoid> Run(IOperationFactory __m__, QArray<Qubit> q, QArray<double> angles)
        {
            return __m__.Run<Rotate,(QArray<Qubit>,QArray<double>),QVoid>((q,angles));
        }
        #endregion
    }
}
#pragma warning restore 1591
