/*
 * Searches for a high-scoring four-bit value. nextGen draws random starting angles, applies them
 * to a register of genome*count qubits through Rotate, measures the register and scores each
 * four-result window with getFitness. getFitness packs four results into an integer from 0 to 15
 * and rates it with Eval's |(x - 5) / (2 + sin x)|. nextGen then pulls the angles of every
 * non-winning window toward the winner's bits and repeats the prepare-measure-score pass on a
 * fresh register for each generation. QGA starts the search with fixed parameters, and each
 * operation's Body uses callees that its Init fetches from the factory.
 */
namespace SNIPPET
{
    /// <summary>
    /// Returns genome*count random angles, one for each qubit that nextGen allocates, and these
    /// become the starting angles of the first generation.
    /// </summary>
    public class prepareInitAngles : Microsoft.Quantum.Simulation.Core.Operation<System.ValueTuple<long, long>, Microsoft.Quantum.Simulation.Core.QArray<double>>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public prepareInitAngles(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        /// <summary>
        /// Name is the short name, and FullName adds the SNIPPET namespace.
        /// </summary>
        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "prepareInitAngles";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.prepareInitAngles";
            }
        }

        /// <summary>
        /// Set by Init and called once per angle in Body, so Init must run before Body does.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<long, double> MicrosoftQuantumCanonRandomReal { get; set; }

        public override System.Func<(long, long), Microsoft.Quantum.Simulation.Core.QArray<double>> Body
        {
            get
            {
                return (__in) =>
                {
                    var (genome, count) = __in;
                    // The length genome*count matches the register size in nextGen. A product of
                    // zero gives an empty array, and the inclusive Range 0..-1 below then yields
                    // no index.
                    var all_angles = new Microsoft.Quantum.Simulation.Core.QArray<double>(genome*count);
                    foreach (var j in new Microsoft.Quantum.Simulation.Core.Range(0, genome*count-1))
                    {
                        // Each draw from RandomReal with argument 2 is scaled by 90 * 0.01745 =
                        // 1.5705, so a draw of 0.5 becomes an angle of about 0.785.
                        all_angles[j] = MicrosoftQuantumCanonRandomReal.Apply(2) * 90.0 * 0.01745;
                    }

                    return all_angles;
                }
                ;
            }
        }

        public override void Init()
        {
            // Fetches the callee from the factory, and Body reads it through the property set
            // here.
            this.MicrosoftQuantumCanonRandomReal = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long, double>>(typeof(Microsoft.Quantum.Canon.RandomReal));
        }

        /// <summary>
        /// The input pair is wrapped in In, whose Qubits is null because the pair holds only
        /// integers.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(System.ValueTuple<long, long> data) => new In(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QArray<double> data) => data;

        /// <summary>
        /// Runs the operation through the given factory and completes with the angle array.
        /// </summary>
        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QArray<double>> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, long genome, long count)
        {
            return __m__.Run<prepareInitAngles, (long, long), Microsoft.Quantum.Simulation.Core.QArray<double>>((genome, count));
        }
        /// <summary>
        /// Wraps the (genome, count) pair as apply data for the runtime.
        /// </summary>
        public class In : Microsoft.Quantum.Simulation.Core.QTuple<(long, long)>, Microsoft.Quantum.Simulation.Core.IApplyData
        {
            public In((long, long) data) : base(data)
            {
            }

            System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => null;
        }
    }

    /// <summary>
    /// Measures a whole register once and returns the start index of the best-scoring four-result
    /// window. It returns -1 when no window scores above zero.
    /// </summary>
    public class fitnessMeasure : Microsoft.Quantum.Simulation.Core.Operation<(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long), long>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public fitnessMeasure(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "fitnessMeasure";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.fitnessMeasure";
            }
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> MicrosoftQuantumCanonMultiM { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double> getFitness { get; set; }

        public override System.Func<(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long), long> Body
        {
            get
            {
                return (__in) =>
                {
                    var (q, genome, count) = __in;
                    // The start value of -1 survives only if no window beats 0.0. Eval is zero
                    // only at x = 5, so this happens only when every window decodes to 5.
                    var bestframe = -1L;
                    var maxi = 0.0;
                    // Measures every qubit in one call, and the windows below read these results
                    // by index. For that reason q must hold at least count + 3 qubits.
                    var result = MicrosoftQuantumCanonMultiM.Apply(q?.Copy());
                    foreach (var i in new Microsoft.Quantum.Simulation.Core.Range(0, count-1))
                    {
                        // Window i takes results i..i+3, so windows for neighbouring i share three
                        // results. With count = 2 the windows are 0..3 and 1..4.
                        var frame = new Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>(new[]{result[i], result[i+1], result[i+2], result[i+3]});
                        var fitness = getFitness.Apply(frame?.Copy());
                        // The strict less-than keeps the earliest window among any that tie on
                        // score.
                        if (maxi < fitness)
                        {
                            maxi = fitness;
                            bestframe = i;
                        }
                    }

                    return bestframe;
                }
                ;
            }
        }

        public override void Init()
        {
            // Both callees are fetched here, and Body calls MultiM once and getFitness once per
            // window.
            this.MicrosoftQuantumCanonMultiM = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>>(typeof(Microsoft.Quantum.Canon.MultiM));
            this.getFitness = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double>>(typeof(SNIPPET.getFitness));
        }

        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn((Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long) data) => new In(data);
        /// <summary>
        /// The long result is wrapped in a one-item tuple to serve as output data.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(long data) => new Microsoft.Quantum.Simulation.Core.QTuple<long>(data);

        public static System.Threading.Tasks.Task<long> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit> q, long genome, long count)
        {
            return __m__.Run<fitnessMeasure, (Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long), long>((q, genome, count));
        }
        public class In : Microsoft.Quantum.Simulation.Core.QTuple<(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long)>, Microsoft.Quantum.Simulation.Core.IApplyData
        {
            public In((Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, long, long) data) : base(data)
            {
            }

            /// <summary>
            /// Reports the qubits held in the array as this input's qubits. This differs from the
            /// integer-only In types in this namespace, which report null.
            /// </summary>
            System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => ((Microsoft.Quantum.Simulation.Core.IApplyData)Data.Item1)?.Qubits;
        }
    }

    /// <summary>
    /// Scores an integer x as |(x - 5) / (2 + sin x)|, with sin taken in radians. The denominator
    /// stays between 1 and 3, so it can never be zero.
    /// </summary>
    public class Eval : Microsoft.Quantum.Simulation.Core.Operation<long, double>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public Eval(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "Eval";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.Eval";
            }
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<long, double> MicrosoftQuantumExtensionsConvertToDouble { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<double, double> MicrosoftQuantumExtensionsMathAbsD { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<double, double> MicrosoftQuantumExtensionsMathSin { get; set; }

        public override System.Func<long, double> Body
        {
            get
            {
                return (__in) =>
                {
                    var x = __in;
                    // Examples: x = 5 gives 0, x = 0 gives 5 / 2 = 2.5, and x = 15 gives 10 / (2 +
                    // 0.650), which is about 3.77.
                    var val = (MicrosoftQuantumExtensionsMathAbsD.Apply((MicrosoftQuantumExtensionsConvertToDouble.Apply(x) - 5.0) / (2.0 + MicrosoftQuantumExtensionsMathSin.Apply(MicrosoftQuantumExtensionsConvertToDouble.Apply(x)))));
                    return val;
                }
                ;
            }
        }

        public override void Init()
        {
            // All three math callees are fetched before Body can use them.
            this.MicrosoftQuantumExtensionsConvertToDouble = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long, double>>(typeof(Microsoft.Quantum.Extensions.Convert.ToDouble));
            this.MicrosoftQuantumExtensionsMathAbsD = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<double, double>>(typeof(Microsoft.Quantum.Extensions.Math.AbsD));
            this.MicrosoftQuantumExtensionsMathSin = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<double, double>>(typeof(Microsoft.Quantum.Extensions.Math.Sin));
        }

        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(long data) => new Microsoft.Quantum.Simulation.Core.QTuple<long>(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(double data) => new Microsoft.Quantum.Simulation.Core.QTuple<double>(data);

        public static System.Threading.Tasks.Task<double> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, long x)
        {
            return __m__.Run<Eval, long, double>(x);
        }
    }

    /// <summary>
    /// Decodes the first four results of a window into an integer and returns Eval of that integer.
    /// The array must have at least four entries, and any entries past index 3 are ignored.
    /// </summary>
    public class getFitness : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public getFitness(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "getFitness";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.getFitness";
            }
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> Message { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<long, double> Eval { get; set; }

        public override System.Func<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double> Body
        {
            get
            {
                return (__in) =>
                {
                    var member = __in;
                    var a = 0L;
                    var b = 0L;
                    var c = 0L;
                    var d = 0L;
                    // A result of One sets the matching bit to 1, and any other result leaves it
                    // at 0.
                    if (member[0] == Microsoft.Quantum.Simulation.Core.Result.One)
                    {
                        a = 1L;
                    }

                    if (member[1] == Microsoft.Quantum.Simulation.Core.Result.One)
                    {
                        b = 1L;
                    }

                    if (member[2] == Microsoft.Quantum.Simulation.Core.Result.One)
                    {
                        c = 1L;
                    }

                    if (member[3] == Microsoft.Quantum.Simulation.Core.Result.One)
                    {
                        d = 1L;
                    }

                    // The first result is the most significant bit. For example, [One, Zero, One,
                    // One] gives 8 + 0 + 2 + 1 = 11, and Eval(11) = 6 / (2 + sin 11), which is
                    // about 6.0 because sin 11 is about -1.
                    var x = 8 * a + 4 * b + 2 * c + d;
                    // Logs each decoded value, so every window scored by any caller produces one
                    // message.
                    Message.Apply($"x = {x}");
                    return Eval.Apply(x);
                }
                ;
            }
        }

        public override void Init()
        {
            this.Message = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Primitive.Message));
            // Fetches Message for the log line and Eval for the score.
            this.Eval = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<long, double>>(typeof(SNIPPET.Eval));
        }

        /// <summary>
        /// The result array is passed through as its own apply data.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result> data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(double data) => new Microsoft.Quantum.Simulation.Core.QTuple<double>(data);

        public static System.Threading.Tasks.Task<double> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result> member)
        {
            return __m__.Run<getFitness, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double>(member);
        }
    }

    /// <summary>
    /// Entry point that takes no input. It runs nextGen with genome 4, count 1 and gen 150, and
    /// returns the four results of the winning window.
    /// </summary>
    public class QGA : Microsoft.Quantum.Simulation.Core.Operation<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public QGA(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "QGA";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.QGA";
            }
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<(long, long, long), Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> nextGen { get; set; }

        public override System.Func<Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> Body
        {
            get
            {
                return (__in) =>
                {
                    // These values give a register of 4 * 1 = 4 qubits and a single window, window
                    // 0. Window 0 is therefore always bestframe, so nextGen's update loop skips it
                    // and no angle changes between generations.
                    return nextGen.Apply((4, 1, 150));
                }
                ;
            }
        }

        public override void Init()
        {
            this.nextGen = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<(long, long, long), Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>>(typeof(SNIPPET.nextGen));
        }

        /// <summary>
        /// QVoid carries no data and is passed through unchanged.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn(Microsoft.Quantum.Simulation.Core.QVoid data) => data;
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result> data) => data;

        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__)
        {
            // QVoid.Instance stands for the empty input.
            return __m__.Run<QGA, Microsoft.Quantum.Simulation.Core.QVoid, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>(Microsoft.Quantum.Simulation.Core.QVoid.Instance);
        }
    }

    /// <summary>
    /// Runs the whole search. It makes one scored measurement from random angles, then runs gen + 1
    /// generations, each of which updates the angles and makes a fresh scored measurement. It
    /// returns the four results of the last winner.
    /// </summary>
    public class nextGen : Microsoft.Quantum.Simulation.Core.Operation<(long, long, long), Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>, Microsoft.Quantum.Simulation.Core.ICallable, Microsoft.Quantum.Simulation.Core.IApplyData
    {
        public nextGen(Microsoft.Quantum.Simulation.Core.IOperationFactory m) : base(m)
        {
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.Name
        {
            get
            {
                return "nextGen";
            }
        }

        string Microsoft.Quantum.Simulation.Core.ICallable.FullName
        {
            get
            {
                return "SNIPPET.nextGen";
            }
        }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> MicrosoftQuantumCanonMultiM { get; set; }

        /// <summary>
        /// Allocate and Release bracket each register, and each register is reset before it is
        /// released.
        /// </summary>
        protected Microsoft.Quantum.Primitive.Allocate Allocate { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid> Message { get; set; }

        protected Microsoft.Quantum.Primitive.Release Release { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid> ResetAll { get; set; }

        /// <summary>
        /// Called with the register and the current angle array before every measurement.
        /// </summary>
        protected Microsoft.Quantum.Simulation.Core.ICallable<(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<double>), Microsoft.Quantum.Simulation.Core.QVoid> Rotate { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double> getFitness { get; set; }

        protected Microsoft.Quantum.Simulation.Core.ICallable<(long, long), Microsoft.Quantum.Simulation.Core.QArray<double>> prepareInitAngles { get; set; }

        public override System.Func<(long, long, long), Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> Body
        {
            get
            {
                return (__in) =>
                {
                    // all_angles, q_measure_result and bestframe carry over from one generation to
                    // the next. Each generation reads the previous measurement and winner, then
                    // overwrites them.
                    var (genome, count, gen) = __in;
                    var all_angles = prepareInitAngles.Apply((genome, count));
                    // Holds genome*count results only until the first MultiM call replaces it, and
                    // nothing reads it before then.
                    var q_measure_result = new Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>(genome*count);
                    var bestframe = -1L;
                    var maxi = 0.0;
                    // Step size for angle changes: each comparison that calls for a change moves
                    // that angle by 0.06283185306 up or down.
                    var alpha = 0.06283185306;
                    // One qubit per angle. The windows read below reach index count + 2, so
                    // genome*count must be at least count + 3.
                    var q = Allocate.Apply(genome*count);
                    System.Exception error = null;
                    try
                    {
                        // The first register is prepared from the random starting angles.
                        Rotate.Apply((q?.Copy(), all_angles?.Copy()));
                        bestframe = 0;
                        maxi = 0.0;
                        q_measure_result = MicrosoftQuantumCanonMultiM.Apply(q?.Copy());
                        foreach (var j in new Microsoft.Quantum.Simulation.Core.Range(0, count-1))
                        {
                            var frame = new Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>(new[]{q_measure_result[j], q_measure_result[j+1], q_measure_result[j+2], q_measure_result[j+3]});
                            var fitness = getFitness.Apply(frame?.Copy());
                            // The strict comparison against a start of 0.0 means a frame wins only
                            // with a positive score, and ties keep the earlier frame; with no
                            // positive score the first frame stands, so bestframe is never -1.
                            if (maxi < fitness)
                            {
                                maxi = fitness;
                                bestframe = j;
                                // Logs each new leader during this first scan only, while
                                // generation scans log once after the scan ends.
                                Message.Apply($"Winner is: {bestframe}");
                            }
                        }

                        // Returns the qubits to Zero before Release, which expects reset qubits.
                        // The measured values stay in q_measure_result.
                        ResetAll.Apply(q?.Copy());
                    }
                    catch (System.Exception e)
                    {
                        // A thrown exception is recorded so that the finally block skips Release,
                        // and it then propagates to the caller.
                        error = e;
                        throw;
                    }
                    finally
                    {
                        if (error == null)
                        {
                            Release.Apply(q);
                        }
                    }

                    // The Range is inclusive, so gen = 150 gives 151 generations (i = 0..150), and
                    // gen = 0 still runs one generation.
                    foreach (var i in new Microsoft.Quantum.Simulation.Core.Range(0, gen))
                    {
                        // Logs the first angle at the start of each generation.
                        Message.Apply($"all_anlges[0] = {all_angles[0]}");
                        // Example with bestframe 0 and results 1,0,0,1,1, taking window j = 1:
                        // index 1 compares 0 with 1 and is raised by alpha, index 2 compares 0
                        // with 0 and stays, index 3 compares 1 with 0 and is lowered, and index 4
                        // compares 1 with 1 and stays.
                        foreach (var j in new Microsoft.Quantum.Simulation.Core.Range(0, count-1))
                        {
                            // The winning window keeps its angles. Because windows overlap, one
                            // angle index can be changed by more than one window in the same
                            // generation.
                            if (j != bestframe)
                            {
                                // Where this window has One and the winner has Zero, the angle is
                                // lowered. The four checks after these raise the angle for Zero
                                // against One, and equal bits leave it unchanged.
                                if (q_measure_result[j] == Microsoft.Quantum.Simulation.Core.Result.One && q_measure_result[bestframe] == Microsoft.Quantum.Simulation.Core.Result.Zero)
                                {
                                    all_angles[j] -= alpha;
                                }

                                if (q_measure_result[j+1] == Microsoft.Quantum.Simulation.Core.Result.One && q_measure_result[bestframe+1] == Microsoft.Quantum.Simulation.Core.Result.Zero)
                                {
                                    all_angles[j+1] -= alpha;
                                }

                                if (q_measure_result[j+2] == Microsoft.Quantum.Simulation.Core.Result.One && q_measure_result[bestframe+2] == Microsoft.Quantum.Simulation.Core.Result.Zero)
                                {
                                    all_angles[j+2] -= alpha;
                                }

                                if (q_measure_result[j+3] == Microsoft.Quantum.Simulation.Core.Result.One && q_measure_result[bestframe+3] == Microsoft.Quantum.Simulation.Core.Result.Zero)
                                {
                                    all_angles[j+3] -= alpha;
                                }

                                if (q_measure_result[j] == Microsoft.Quantum.Simulation.Core.Result.Zero && q_measure_result[bestframe] == Microsoft.Quantum.Simulation.Core.Result.One)
                                {
                                    all_angles[j] += alpha;
                                }

                                if (q_measure_result[j+1] == Microsoft.Quantum.Simulation.Core.Result.Zero && q_measure_result[bestframe+1] == Microsoft.Quantum.Simulation.Core.Result.One)
                                {
                                    all_angles[j+1] += alpha;
                                }

                                if (q_measure_result[j+2] == Microsoft.Quantum.Simulation.Core.Result.Zero && q_measure_result[bestframe+2] == Microsoft.Quantum.Simulation.Core.Result.One)
                                {
                                    all_angles[j+2] += alpha;
                                }

                                if (q_measure_result[j+3] == Microsoft.Quantum.Simulation.Core.Result.Zero && q_measure_result[bestframe+3] == Microsoft.Quantum.Simulation.Core.Result.One)
                                {
                                    all_angles[j+3] += alpha;
                                }
                            }
                        }

                        // Each generation allocates a fresh register, which is prepared from the
                        // updated angles.
                        var qnew = Allocate.Apply(genome*count);
                        System.Exception newError = null;
                        try
                        {
                            Rotate.Apply((qnew?.Copy(), all_angles?.Copy()));
                            // Winner and score restart each generation, so they describe only the
                            // latest measurement.
                            bestframe = 0;
                            maxi = 0.0;
                            // Replaces the earlier results, so the next generation compares
                            // against this measurement.
                            q_measure_result = MicrosoftQuantumCanonMultiM.Apply(qnew?.Copy());
                            foreach (var j in new Microsoft.Quantum.Simulation.Core.Range(0, count-1))
                            {
                                var frame = new Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>(new[]{q_measure_result[j], q_measure_result[j+1], q_measure_result[j+2], q_measure_result[j+3]});
                                var fitness = getFitness.Apply(frame?.Copy());
                                if (maxi < fitness)
                                {
                                    maxi = fitness;
                                    bestframe = j;
                                }
                            }

                            // Uses the same reset-then-release order as the first pass.
                            ResetAll.Apply(qnew?.Copy());
                        }
                        catch (System.Exception e)
                        {
                            newError = e;
                            throw;
                        }
                        finally
                        {
                            if (newError == null)
                            {
                                Release.Apply(qnew);
                            }
                        }

                        // Reports this generation's winning window, its score and the generation
                        // index.
                        Message.Apply($"Winner is: {bestframe} and eval: {maxi} and generation: {i}");
                    }

                    Message.Apply($"Final Winner is: {bestframe}");
                    {
                        // Builds the result from the last measurement. bestframe is at least 0
                        // here, so indexes bestframe..bestframe+3 are read.
                        return new Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>(new[]{q_measure_result[bestframe], q_measure_result[bestframe+1], q_measure_result[bestframe+2], q_measure_result[bestframe+3]});
                    }
                }
                ;
            }
        }

        public override void Init()
        {
            // Fetches all eight callees from the factory, and the Body above uses each of them
            // through these properties.
            this.MicrosoftQuantumCanonMultiM = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>>(typeof(Microsoft.Quantum.Canon.MultiM));
            this.Allocate = this.Factory.Get<Microsoft.Quantum.Primitive.Allocate>(typeof(Microsoft.Quantum.Primitive.Allocate));
            this.Message = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<string, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Primitive.Message));
            this.Release = this.Factory.Get<Microsoft.Quantum.Primitive.Release>(typeof(Microsoft.Quantum.Primitive.Release));
            this.ResetAll = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(Microsoft.Quantum.Primitive.ResetAll));
            this.Rotate = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Qubit>, Microsoft.Quantum.Simulation.Core.QArray<double>), Microsoft.Quantum.Simulation.Core.QVoid>>(typeof(SNIPPET.Rotate));
            this.getFitness = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>, double>>(typeof(SNIPPET.getFitness));
            this.prepareInitAngles = this.Factory.Get<Microsoft.Quantum.Simulation.Core.ICallable<(long, long), Microsoft.Quantum.Simulation.Core.QArray<double>>>(typeof(SNIPPET.prepareInitAngles));
        }

        /// <summary>
        /// The input is integer-only, so In reports no qubits.
        /// </summary>
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataIn((long, long, long) data) => new In(data);
        public override Microsoft.Quantum.Simulation.Core.IApplyData __dataOut(Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result> data) => data;

        public static System.Threading.Tasks.Task<Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>> Run(Microsoft.Quantum.Simulation.Core.IOperationFactory __m__, long genome, long count, long gen)
        {
            // Runs the search through the given factory and completes with the four winning
            // results.
            return __m__.Run<nextGen, (long, long, long), Microsoft.Quantum.Simulation.Core.QArray<Microsoft.Quantum.Simulation.Core.Result>>((genome, count, gen));
        }
        public class In : Microsoft.Quantum.Simulation.Core.QTuple<(long, long, long)>, Microsoft.Quantum.Simulation.Core.IApplyData
        {
            public In((long, long, long) data) : base(data)
            {
            }

            System.Collections.Generic.IEnumerable<Microsoft.Quantum.Simulation.Core.Qubit> Microsoft.Quantum.Simulation.Core.IApplyData.Qubits => null;
        }
    }
}
