// Stand-in for the bench's instruments: a two-path signal generator, a spectrum analyzer and a
// DC supply, served over SCPI by Program.cs, with this small bench model behind their answers.
//
// Generator path p (1 = A, 2 = B): level L (SOUR<p>:POW, dBm), level offset O (SOUR<p>:POW:OFFS,
// dB, added to the output), phase offset phi (SOUR<p>:PHAS, deg), baseband delay d
// (SOUR<p>:BB:DEL, s), RF output (OUTP<p>:STAT ON|OFF). Path B carries a fixed skew: PhaseSkewB,
// DelaySkewB and LevelSkewB. At each of Points frequencies f spread evenly across
// SignalBandwidthHz around the carrier, a path is the phasor
//     a_p(f) = 10^((L + O + level skew) / 20) * exp(j * (phi + phase skew + 360 * f * (d + delay skew)) deg)
// (0 while its output is off); a delay turns the phase across the band, not at its centre. The
// combiner takes B at its inverting input, so the analyzer's power is
//     P = 10 * log10(mean over f of |a_A(f) - a_B(f)|^2 + 10^(NoiseFloorDbm / 10)) + reference level offset
// (DISP:TRAC:Y:RLEV:OFFS), and B cancels A when its offsets cancel the skew: phase -PhaseSkewB,
// delay -DelaySkewB, level offset -LevelSkewB. ACLR (dBc) is -60 up to P = -10 dBm and rises
// 1 dB per dB above it, no worse than -20; the upper channel is 0.5 dB worse than the lower.
// CALC:MARK:FUNC:POW:RES? ACP answers "P,lower,upper".
//
// Supply: each output on (OUTP<c>:STAT ON, c = 1, 2) draws QuiescentCurrent plus
// CurrentPerMilliwatt for each mW the generator's two outputs drive; every MEAS:CURR? reading
// moves halfway from the last reading to that total, so successive readings settle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;

namespace InstrumentStandIn
{
    public class Bench
    {
        public double PhaseSkewB = 25;
        public double DelaySkewB = 2e-9;
        public double LevelSkewB = -1.5;
        public double NoiseFloorDbm = -90;
        public double SignalBandwidthHz = 20e6;
        public int Points = 5;
        public double QuiescentCurrent = 0.2;
        public double CurrentPerMilliwatt = 0.1;

        public readonly Instrument Generator;
        public readonly Instrument Analyzer;
        public readonly Instrument Supply;
        private double lastCurrent;

        public Bench()
        {
            Generator = new Instrument(this, "SignalGenerator", "ARB,DUALPATH");
            Analyzer = new Instrument(this, "SpectrumAnalyzer", "ACLR,CCDF");
            Supply = new Instrument(this, "PowerSupply", "DUALCHANNEL");
        }

        public double AnalyzerPower()
        {
            double sum = 0;
            for (int k = 0; k < Points; k++)
            {
                double f = SignalBandwidthHz * ((double)k / (Points - 1) - 0.5);
                double magnitude = (Path(1, f) - Path(2, f)).Magnitude;
                sum += magnitude * magnitude;
            }
            return 10 * Math.Log10(sum / Points + Math.Pow(10, NoiseFloorDbm / 10)) + Analyzer.Number("DISP:TRAC:Y:RLEV:OFFS", 0);
        }

        private Complex Path(int p, double f)
        {
            if (!Generator.IsOn("OUTP" + p + ":STAT"))
                return Complex.Zero;
            bool b = p == 2;
            double level = Generator.Number("SOUR" + p + ":POW", -30) + Generator.Number("SOUR" + p + ":POW:OFFS", 0) + (b ? LevelSkewB : 0);
            double degrees = Generator.Number("SOUR" + p + ":PHAS", 0) + (b ? PhaseSkewB : 0)
                + 360 * f * (Generator.Number("SOUR" + p + ":BB:DEL", 0) + (b ? DelaySkewB : 0));
            return Complex.FromPolarCoordinates(Math.Pow(10, level / 20), degrees * Math.PI / 180);
        }

        private double DriveMilliwatt()
        {
            return new[] { 1, 2 }.Where(p => Generator.IsOn("OUTP" + p + ":STAT"))
                .Sum(p => Math.Pow(10, (Generator.Number("SOUR" + p + ":POW", -30) + Generator.Number("SOUR" + p + ":POW:OFFS", 0)) / 10));
        }

        /// <summary>The answer of a query the model makes, or null for the stored-value rule.</summary>
        internal string Measure(Instrument instrument, string header)
        {
            if (instrument == Analyzer && header == "CALC:MARK:FUNC:POW:RES?")
            {
                double power = AnalyzerPower();
                double aclr = Math.Min(-20, -60 + Math.Max(0, power + 10));
                return Format("{0:F6},{1:F6},{2:F6}", power, aclr, aclr + 0.5);
            }
            if (instrument == Supply && header == "MEAS:CURR?")
            {
                int outputs = new[] { 1, 2 }.Count(c => Supply.IsOn("OUTP" + c + ":STAT"));
                double target = outputs * (QuiescentCurrent + CurrentPerMilliwatt * DriveMilliwatt());
                lastCurrent += (target - lastCurrent) / 2;
                return Format("{0:F6}", lastCurrent);
            }
            return null;
        }

        internal void Reset(Instrument instrument)
        {
            if (instrument == Supply)
                lastCurrent = 0;
        }

        internal static string Format(string format, params object[] values)
        {
            return string.Format(CultureInfo.InvariantCulture, format, values);
        }
    }

    /// <summary>
    /// Generic SCPI: "HEADER value" is stored and "HEADER?" answers it; a query of a header never
    /// set queues error -113 and gets no answer. MMEM:DATA '&lt;name&gt;',#&lt;block&gt; stores a file.
    /// </summary>
    public class Instrument
    {
        public readonly string Name;
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly Queue<string> Errors = new Queue<string>();
        private readonly Bench bench;
        private readonly string options;

        public Instrument(Bench bench, string name, string options)
        {
            this.bench = bench;
            Name = name;
            this.options = options;
        }

        public string Get(string header)
        {
            lock (bench)
                return Settings.TryGetValue(header, out string value) ? value : null;
        }

        public double Number(string header, double unset)
        {
            string value = Get(header);
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : unset;
        }

        public bool IsOn(string header)
        {
            string value = Get(header);
            return value == "ON" || value == "1";
        }

        /// <summary>Runs one command; returns its answer, or null when it has none.</summary>
        public string Execute(string command, byte[] block)
        {
            lock (bench)
            {
                int space = command.IndexOfAny(new[] { ' ', '\t' });
                string header = (space < 0 ? command : command.Substring(0, space)).ToUpperInvariant();
                string value = space < 0 ? "" : command.Substring(space + 1).Trim();
                switch (header)
                {
                    case "": return null;
                    case "*IDN?": return "BenchStandIn," + Name + ",100001,1.0";
                    case "*OPT?": return options;
                    case "*OPC?": return "1";
                    case "SYST:ERR?": return Errors.Count > 0 ? Errors.Dequeue() : "0,\"No error\"";
                    case "*RST":
                        Settings.Clear();
                        bench.Reset(this);
                        return null;
                    case "*CLS":
                        Errors.Clear();
                        return null;
                    case "MMEM:DATA":
                        Files[value.Split(',')[0].Trim('\'', '"')] = block ?? new byte[0];
                        return null;
                }
                if (!header.EndsWith("?"))
                {
                    Settings[header] = value.ToUpperInvariant() == "ON" || value.ToUpperInvariant() == "OFF" ? value.ToUpperInvariant() : value;
                    return null;
                }
                string answer = bench.Measure(this, header) ?? (Settings.TryGetValue(header.TrimEnd('?'), out string stored) ? stored : null);
                if (answer == null)
                    Errors.Enqueue("-113,\"Undefined header;" + command + "\"");
                return answer;
            }
        }
    }
}
