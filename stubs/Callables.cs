// Stand-in for the quantum runtime's callables (Microsoft.Quantum.Simulation.Core), which no
// registry here serves: the interfaces and base classes that the generated files in src/ derive
// from, with Adjoint, Controlled and Partial forms, written from their callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Quantum.Simulation.Simulators;

namespace Microsoft.Quantum.Simulation.Core
{
    public interface ICallable
    {
        string Name { get; }
        string FullName { get; }
        object Apply(object args);
        O Apply<O>(object args);
    }

    public interface ICallable<I, O> : ICallable
    {
        O Apply(I args);
        ICallable<P, O> Partial<P>(Func<P, I> mapper);
    }

    public interface IAdjointable<I> : ICallable<I, QVoid>
    {
        IAdjointable<I> Adjoint { get; }
    }

    public interface IUnitary : ICallable
    {
        IUnitary Adjoint { get; }
        IUnitary Controlled { get; }
    }

    public interface IUnitary<I> : IAdjointable<I>, IUnitary
    {
        new IUnitary<I> Adjoint { get; }
        new IUnitary<(IQArray<Qubit>, I)> Controlled { get; }
        new IUnitary<P> Partial<P>(Func<P, I> mapper);
    }

    public interface IOperationFactory
    {
        T Get<T>(Type type);
        Task<O> Run<T, I, O>(I args);
    }

    /// <summary>
    /// What every generated operation and function derives from. A generated class overrides
    /// one name of each pair (__Init__ or Init, __Body__ or Body, ...); the other one forwards.
    /// </summary>
    public abstract class Operation<I, O> : ICallable<I, O>, IApplyData
    {
        protected Operation(IOperationFactory m) { __Factory__ = m; }

        protected IOperationFactory __Factory__ { get; }

        protected IOperationFactory Factory => __Factory__;

        internal QuantumSimulator Simulator => (QuantumSimulator)__Factory__;

        public virtual void __Init__() => Init();

        public virtual void Init() { }

        public virtual Func<I, O> Body => null;

        public virtual Func<I, O> __Body__ => Body;

        public virtual IApplyData __dataIn(I data) => null;

        public virtual IApplyData __DataIn__(I data) => __dataIn(data);

        public virtual IApplyData __dataOut(O data) => null;

        public virtual IApplyData __DataOut__(O data) => __dataOut(data);

        string ICallable.Name => GetType().Name;

        string ICallable.FullName => GetType().FullName;

        /// <summary>
        /// This stub calls the body directly. The runtime's Operation.Apply also reports the call's
        /// start and end to the factory around the body, passing __DataIn__ and __DataOut__.
        /// </summary>
        public virtual O Apply(I args) => __Body__(args);

        object ICallable.Apply(object args) => Apply(Args.To<I>(args));

        O2 ICallable.Apply<O2>(object args) => (O2)(object)Apply(Args.To<I>(args));

        public ICallable<P, O> Partial<P>(Func<P, I> mapper) => new PartialCallable<P, I, O>(this, mapper);

        IEnumerable<Qubit> IApplyData.Qubits => null;
    }

    public abstract class Function<I, O> : Operation<I, O>
    {
        protected Function(IOperationFactory m) : base(m) { }
    }

    public abstract class Adjointable<I> : Operation<I, QVoid>, IAdjointable<I>
    {
        protected Adjointable(IOperationFactory m) : base(m) { }

        public virtual Func<I, QVoid> __AdjointBody__ => null;

        public IAdjointable<I> Adjoint => new Functored<I, I>(this, true, args => (null, args));

        public override QVoid Apply(I args)
        {
            Run(false, null, args);
            return QVoid.Instance;
        }

        /// <summary>Applies the body or its adjoint, conditioned on the controls if any.</summary>
        internal virtual void Run(bool adjoint, IQArray<Qubit> controls, I args)
        {
            if (controls != null && controls.Length > 0)
            {
                // This stub lets Adjoint.Controlled reach an operation that is only adjointable,
                // and it then fails here at run time. In the runtime, such an operation has no
                // Controlled form at all.
                throw new InvalidOperationException($"{GetType().Name} has no controlled form");
            }
            (adjoint ? __AdjointBody__ : __Body__)(args);
        }
    }

    public abstract class Unitary<I> : Adjointable<I>, IUnitary<I>
    {
        protected Unitary(IOperationFactory m) : base(m) { }

        public virtual Func<(IQArray<Qubit>, I), QVoid> __ControlledBody__ => null;

        public virtual Func<(IQArray<Qubit>, I), QVoid> __ControlledAdjointBody__ => null;

        public new IUnitary<I> Adjoint => new Functored<I, I>(this, true, args => (null, args));

        public IUnitary<(IQArray<Qubit>, I)> Controlled =>
            new Functored<(IQArray<Qubit>, I), I>(this, false, args => (args.Item1, args.Item2));

        public new IUnitary<P> Partial<P>(Func<P, I> mapper) => new Functored<P, I>(this, false, p => (null, mapper(p)));

        IUnitary IUnitary.Adjoint => Adjoint;

        IUnitary IUnitary.Controlled => Controlled;

        internal override void Run(bool adjoint, IQArray<Qubit> controls, I args)
        {
            if (controls == null || controls.Length == 0)
            {
                base.Run(adjoint, null, args);
            }
            else
            {
                (adjoint ? __ControlledAdjointBody__ : __ControlledBody__)((controls, args));
            }
        }
    }

    /// <summary>
    /// An adjointable operation seen through Adjoint, Controlled and Partial: J is what it takes
    /// now, split tells which controls and which input of the operation that J stands for.
    /// </summary>
    internal class Functored<J, I> : IUnitary<J>, IApplyData
    {
        private readonly Adjointable<I> target;
        private readonly bool adjoint;
        private readonly Func<J, (IQArray<Qubit>, I)> split;

        internal Functored(Adjointable<I> target, bool adjoint, Func<J, (IQArray<Qubit>, I)> split)
        {
            this.target = target;
            this.adjoint = adjoint;
            this.split = split;
        }

        public QVoid Apply(J args)
        {
            var (controls, inner) = split(args);
            target.Run(adjoint, controls, inner);
            return QVoid.Instance;
        }

        public IUnitary<J> Adjoint => new Functored<J, I>(target, !adjoint, split);

        public IUnitary<(IQArray<Qubit>, J)> Controlled => new Functored<(IQArray<Qubit>, J), I>(target, adjoint, args =>
        {
            var (controls, inner) = split(args.Item2);
            return (controls == null ? args.Item1 : new QArray<Qubit>(args.Item1.Concat(controls)), inner);
        });

        public IUnitary<P> Partial<P>(Func<P, J> mapper) => new Functored<P, I>(target, adjoint, p => split(mapper(p)));

        IAdjointable<J> IAdjointable<J>.Adjoint => Adjoint;

        IUnitary IUnitary.Adjoint => Adjoint;

        IUnitary IUnitary.Controlled => Controlled;

        ICallable<P, QVoid> ICallable<J, QVoid>.Partial<P>(Func<P, J> mapper) => Partial(mapper);

        string ICallable.Name => ((ICallable)target).Name;

        string ICallable.FullName => ((ICallable)target).FullName;

        object ICallable.Apply(object args) => Apply(Args.To<J>(args));

        O ICallable.Apply<O>(object args) => (O)(object)Apply(Args.To<J>(args));

        IEnumerable<Qubit> IApplyData.Qubits => null;
    }

    /// <summary>A callable of P that maps its argument and applies the callable of I.</summary>
    internal class PartialCallable<P, I, O> : ICallable<P, O>, IApplyData
    {
        private readonly ICallable<I, O> target;
        private readonly Func<P, I> mapper;

        internal PartialCallable(ICallable<I, O> target, Func<P, I> mapper)
        {
            this.target = target;
            this.mapper = mapper;
        }

        public O Apply(P args) => target.Apply(mapper(args));

        public ICallable<Q, O> Partial<Q>(Func<Q, P> outer) => new PartialCallable<Q, P, O>(this, outer);

        string ICallable.Name => target.Name;

        string ICallable.FullName => target.FullName;

        object ICallable.Apply(object args) => Apply(Args.To<P>(args));

        O2 ICallable.Apply<O2>(object args) => (O2)(object)Apply(Args.To<P>(args));

        IEnumerable<Qubit> IApplyData.Qubits => null;
    }

    /// <summary>
    /// An open generic library callable such as Length&lt;&gt;: each application takes its type
    /// arguments from the run-time types of the value it is applied to.
    /// </summary>
    internal class GenericCallable : ICallable
    {
        private readonly IOperationFactory factory;
        private readonly Type definition;

        internal GenericCallable(IOperationFactory factory, Type definition)
        {
            this.factory = factory;
            this.definition = definition;
        }

        public string Name => definition.Name.Split('`')[0];

        public string FullName => definition.Namespace + "." + Name;

        public object Apply(object args) => Resolve(args).Apply(args);

        public O Apply<O>(object args) => (O)Apply(args);

        private ICallable Resolve(object args)
        {
            var input = definition;
            while (input.GetGenericTypeDefinition() != typeof(Operation<,>))
            {
                input = input.BaseType;
            }
            var bound = new Dictionary<Type, Type>();
            Args.Unify(input.GetGenericArguments()[0], args?.GetType() ?? typeof(object), args, bound);
            var types = definition.GetGenericArguments().Select(p => bound.TryGetValue(p, out var t) ? t
                : throw new ArgumentException($"{Name}: cannot tell {p.Name} from {Format.Value(args)}")).ToArray();
            return factory.Get<ICallable>(definition.MakeGenericType(types));
        }
    }

    /// <summary>The callable that builds a user-defined type U from its data D.</summary>
    internal class UdtConstructor<D, U> : Function<D, U>
    {
        public UdtConstructor(IOperationFactory m) : base(m) { }

        public override Func<D, U> __Body__ => data => (U)Activator.CreateInstance(typeof(U), data);
    }

    /// <summary>Run-time conversion and type inference for callables applied to an object.</summary>
    internal static class Args
    {
        internal static T To<T>(object value) => (T)To(typeof(T), value);

        private static object To(Type type, object value)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is ITuple tuple && IsTuple(type) && type.GetGenericArguments().Length == tuple.Length)
            {
                var types = type.GetGenericArguments();
                return Activator.CreateInstance(type, types.Select((t, i) => To(t, tuple[i])).ToArray());
            }
            return value;
        }

        /// <summary>Binds the generic parameters in pattern so that it matches a value of type actual.</summary>
        internal static void Unify(Type pattern, Type actual, object value, Dictionary<Type, Type> bound)
        {
            if (pattern.IsGenericParameter)
            {
                bound.TryAdd(pattern, actual == typeof(object) && value != null ? value.GetType() : actual);
                return;
            }
            if (!pattern.ContainsGenericParameters)
            {
                return;
            }
            if (IsTuple(pattern) && value is ITuple tuple && tuple.Length == pattern.GetGenericArguments().Length)
            {
                var items = IsTuple(actual) ? actual.GetGenericArguments() : null;
                for (var i = 0; i < tuple.Length; i++)
                {
                    Unify(pattern.GetGenericArguments()[i], items?[i] ?? tuple[i]?.GetType() ?? typeof(object), tuple[i], bound);
                }
                return;
            }
            var definition = pattern.GetGenericTypeDefinition();
            foreach (var candidate in new[] { actual, value?.GetType() }.Where(t => t != null))
            {
                var match = Closure(candidate).FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == definition);
                if (match != null)
                {
                    var args = match.GetGenericArguments();
                    for (var i = 0; i < args.Length; i++)
                    {
                        Unify(pattern.GetGenericArguments()[i], args[i], null, bound);
                    }
                    return;
                }
            }
        }

        private static IEnumerable<Type> Closure(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                yield return t;
            }
            foreach (var i in type.GetInterfaces())
            {
                yield return i;
            }
        }

        private static bool IsTuple(Type type) =>
            type.IsGenericType && type.GetGenericTypeDefinition().FullName.StartsWith("System.ValueTuple`");
    }
}
