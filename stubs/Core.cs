// Stand-in for the quantum runtime's core types (Microsoft.Quantum.Simulation.Core), which no
// registry here serves: written from what the files in src/ call, nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Microsoft.Quantum.Simulation.Core
{
    /// <summary>Data that can name the qubits it holds.</summary>
    public interface IApplyData
    {
        IEnumerable<Qubit> Qubits { get; }
    }

    /// <summary>A handle on one qubit of the simulator that allocated it.</summary>
    public class Qubit : IApplyData
    {
        internal Qubit(int id) { Id = id; }

        internal int Id { get; }

        IEnumerable<Qubit> IApplyData.Qubits => new[] { this };

        public static IEnumerable<Qubit> Concat(params IEnumerable<Qubit>[] sequences) =>
            sequences.Where(s => s != null).SelectMany(s => s);

        public override string ToString() => $"q:{Id}";
    }

    /// <summary>
    /// Result is an enum in this stub; the runtime declares Result as a class whose Zero and One
    /// are static instances.
    /// </summary>
    public enum Result { Zero, One }

    public enum Pauli { PauliI, PauliX, PauliZ, PauliY }

    /// <summary>The unit value.</summary>
    public class QVoid : IApplyData
    {
        public static readonly QVoid Instance = new QVoid();

        IEnumerable<Qubit> IApplyData.Qubits => null;

        public override string ToString() => "()";
    }

    public interface IQArray<T> : IEnumerable<T>, IApplyData
    {
        long Length { get; }
        T this[long index] { get; }
        QArray<T> Copy();
    }

    /// <summary>An array whose size is fixed once it is built.</summary>
    public class QArray<T> : IQArray<T>
    {
        private readonly T[] items;

        public QArray(params T[] items) { this.items = (T[])items.Clone(); }

        public QArray(IEnumerable<T> items) { this.items = items.ToArray(); }

        public QArray(long n) { items = new T[n]; }

        public static QArray<T> Create(long n) => new QArray<T>(n);

        public static QArray<T> Add(IQArray<T> a, IQArray<T> b) => new QArray<T>(a.Concat(b));

        public long Length => items.LongLength;

        public T this[long index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public QArray<T> Modify(long index, T value)
        {
            items[index] = value;
            return this;
        }

        public QArray<T> Copy() => new QArray<T>(items);

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        IEnumerable<Qubit> IApplyData.Qubits => ApplyData.QubitsIn(items);

        public override string ToString() => "[" + string.Join(", ", items.Select(item => Format.Value(item))) + "]";
    }

    public static class QArray
    {
        public static QArray<T> Filled<T>(Func<T> make, long n) =>
            new QArray<T>(Enumerable.Range(0, (int)n).Select(_ => make()));
    }

    /// <summary>The longs from start to end, both included, in steps of step.</summary>
    public class QRange : IEnumerable<long>
    {
        public QRange(long start, long end) : this(start, 1L, end) { }

        public QRange(long start, long step, long end)
        {
            Start = start;
            Step = step;
            End = end;
        }

        internal long Start { get; }
        internal long Step { get; }
        internal long End { get; }

        public IEnumerator<long> GetEnumerator()
        {
            for (var i = Start; Step > 0 ? i <= End : i >= End; i += Step)
            {
                yield return i;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => $"{Start}..{Step}..{End}";
    }

    /// <summary>The older name of QRange.</summary>
    public class Range : QRange
    {
        public Range(long start, long end) : base(start, end) { }
    }

    public class QTuple<T> : IApplyData
    {
        public QTuple(T data) { Data = data; }

        public T Data { get; }

        IEnumerable<Qubit> IApplyData.Qubits => ApplyData.QubitsIn(new object[] { Data });

        public override string ToString() => Format.Value(Data);
    }

    /// <summary>A user-defined type: a named wrapper around its data.</summary>
    public class UDTBase<T> : QTuple<T>
    {
        public UDTBase(T data) : base(data) { }
    }

    public enum OperationFunctor { Body, Adjoint, Controlled, ControlledAdjoint }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SourceLocationAttribute : Attribute
    {
        /// <summary>
        /// The stub drops all four arguments; the runtime's attribute keeps the file, functor and
        /// line span as properties.
        /// </summary>
        public SourceLocationAttribute(string file, OperationFunctor functor, int start, int end) { }
    }

    public static class Extensions
    {
        public static long Pow(this long x, long power)
        {
            var result = 1L;
            for (var i = 0L; i < power; i++)
            {
                result *= x;
            }
            return result;
        }
    }

    internal static class ApplyData
    {
        /// <summary>The qubits held in the items, looking inside tuples and arrays.</summary>
        internal static IEnumerable<Qubit> QubitsIn(IEnumerable items) =>
            items.Cast<object>().SelectMany(item => item switch
            {
                ITuple tuple => QubitsIn(Enumerable.Range(0, tuple.Length).Select(i => tuple[i])),
                IApplyData data => data.Qubits ?? Enumerable.Empty<Qubit>(),
                _ => Enumerable.Empty<Qubit>(),
            });
    }

    /// <summary>How runtime values read as text: arrays as [a, b], tuples as (a, b).</summary>
    internal static class Format
    {
        internal static string Value(object value) => value switch
        {
            null => "null",
            string s => s,
            bool b => b ? "true" : "false",
            IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
            ITuple t => "(" + string.Join(", ", Enumerable.Range(0, t.Length).Select(i => Value(t[i]))) + ")",
            _ => value.ToString(),
        };
    }
}
