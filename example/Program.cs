// Stands in for the notebook host that ran the snippets, which no registry here serves: it runs
// one operation of SNIPPET by name on a new QuantumSimulator and prints what it returns.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Quantum.Simulation.Core;
using Microsoft.Quantum.Simulation.Simulators;

var name = args.FirstOrDefault() ?? "";
var run = typeof(SNIPPET.Hello).Assembly.GetType("SNIPPET." + name)?.GetMethod("Run", BindingFlags.Public | BindingFlags.Static);
if (run == null)
{
    Console.WriteLine($"usage: dotnet run --project example -- NAME [ARG...]; no operation named '{name}' has a Run to call");
    return 1;
}
var parameters = run.GetParameters().Skip(1).ToArray();
if (parameters.Length != args.Length - 1)
{
    Console.WriteLine($"{name}.Run takes ({string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name))})");
    return 1;
}

var simulator = new QuantumSimulator();
object Convert(Type type, string text) =>
    type == typeof(Result) ? Enum.Parse<Result>(text)
    : typeof(ICallable).IsAssignableFrom(type) ? simulator.Get<ICallable>(typeof(SNIPPET.Hello).Assembly.GetType("SNIPPET." + text, true))
    : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
var inputs = parameters.Select((p, i) => Convert(p.ParameterType, args[i + 1]));

var task = (Task)run.Invoke(null, new object[] { simulator }.Concat(inputs).ToArray());
task.Wait();
var result = task.GetType().GetProperty("Result").GetValue(task);
if (result is not QVoid)
{
    // A QTuple reads as its data: arrays as [a, b], tuples as (a, b), UDTs by their data.
    Console.WriteLine(new QTuple<object>(result));
}
return 0;
