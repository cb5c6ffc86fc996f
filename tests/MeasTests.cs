using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using InstrumentStandIn;
using RS_B_DohertyMeas;
using RS_Common;
using RS_QuickStep;
using Gen = RS_B_DohertySigGen;
using An = NordaTia;

namespace DohertyBench.Tests
{
    /// <summary>
    /// B_DohertyMeas wired to a generator and an analyzer block (each created through its
    /// Interface), driven by B_DohertyMeasTest, with a known skew on path B.
    /// </summary>
    public class MeasTests
    {
        private const string In = Fixture.In;
        private readonly Bench bench;
        private readonly Instrument generator;
        private readonly string meas;
        private readonly B_DohertyMeasTest test = new B_DohertyMeasTest(Fixture.Id("MeasTest"), "B_DohertyMeasTest", eLogLevel.Info, 0);

        public MeasTests()
        {
            var stand = Fixture.StartBench();
            bench = stand.Bench;
            generator = bench.Generator;
            // The calibrations should end at the negatives of these skews: phase -40 degrees,
            // delay -3e-9 s and level offset +2 dB.
            bench.PhaseSkewB = 40;
            bench.DelaySkewB = 3e-9;
            bench.LevelSkewB = -2;
            Gen.B_DohertySigGenInterface sigGen = new Gen.B_DohertySigGenInterface();
            string gen = Fixture.Create("SigGen", sigGen.ReceiveMessageUserCallback, sigGen.CreateBlock);
            Fixture.Send(gen, "Init", new Gen.InitType { VisaResource = stand.Generator }, p => p);
            Fixture.Send(gen, "InitCal", new Gen.InitCalType { Waveform = "cal.wv", CalPower = 0 }, p => p);
            An.B_DohertySigAnInterface sigAn = new An.B_DohertySigAnInterface();
            string analyzer = Fixture.Create("SigAn", sigAn.ReceiveMessageUserCallback, sigAn.CreateBlock);
            Fixture.Send(analyzer, "Init", new An.InitType { VisaResource = stand.Analyzer }, p => p);
            Fixture.Send(analyzer, "InitCal", new An.InitCalType(), p => p);
            B_DohertyMeasInterface block = new B_DohertyMeasInterface();
            meas = Fixture.Create("Meas", block.ReceiveMessageUserCallback, block.CreateBlock);
            // These out port names are the ones the measurement block sends through; without the
            // two wires its requests to the generator and analyzer reach no block.
            Runtime.ConnectPorts(meas, "ToSigGenOutPort", gen, In);
            Runtime.ConnectPorts(meas, "ToSigAnOutPort", analyzer, In);
        }

        /// <summary>
        /// Path B is source 2 on the generator, so B("PHAS") reads SOUR2:PHAS and parses it in
        /// invariant culture.
        /// </summary>
        private double B(string setting) => double.Parse(generator.Get("SOUR2:" + setting), CultureInfo.InvariantCulture);

        /// <summary>
        /// Collects every logged rejection ratio in log order, so index 0 is the first report a
        /// test made.
        /// </summary>
        private double[] RejectionRatios() => Fixture.Log(meas).Select(l => Regex.Match(l, @"Rejection ratio (\S+) dB")).Where(m => m.Success)
            .Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();

        [Fact]
        public void CalibratePhaseCancelsThePhaseSkewWithinOneFinalStep()
        {
            // The arguments are the search range, the number of rounds, then the number of points
            // per round: 360 degrees over 13 points gives the first 30 degree step, and the last
            // step of 0.14 degrees is the tolerance.
            test.SendSyncCalibratePhase(meas, In, -180, 180, 4, 13);
            // Steps of 30 degrees, then 5, 0.83 and 0.14.
            Assert.Equal(-40, B("PHAS"), 0.14);
            // The logged offset must equal the string the generator holds, so the block logs the
            // value it wrote.
            Assert.True(Fixture.Logged(meas, "Info: Phase offset of B (deg): " + generator.Get("SOUR2:PHAS")));
        }

        [Fact]
        public void CalibrateDelayCancelsTheDelaySkewWithinOneFinalStep()
        {
            // 11 points over 2e-8 s give 2e-9 s steps. Each later round spans one step either side
            // with 11 points, a fifth of the step, so the fourth round's step is 2e-9 * 0.2^3 =
            // 1.6e-11 s, the tolerance below.
            test.SendSyncCalibrateDelay(meas, In, -1e-8, 1e-8, 4, 11);
            Assert.Equal(-3e-9, B("BB:DEL"), 2e-9 * 0.2 * 0.2 * 0.2);
            Assert.True(Fixture.Logged(meas, "Info: Delay offset of B (s): "));
        }

        [Fact]
        public void CalibratePowerAfterPhaseAndDelayCancelsTheLevelSkewAndTheRejectionRises()
        {
            // A report before any calibration gives the uncalibrated ratio and must leave path B's
            // phase at 0.
            test.SendSyncReportRejectionRatio(meas, In);
            Assert.Equal(0, B("PHAS"));
            test.SendSyncCalibratePhase(meas, In, -180, 180, 4, 13);
            test.SendSyncCalibrateDelay(meas, In, -1e-8, 1e-8, 4, 11);
            // Power is calibrated last, after phase and delay are cancelled; -6 to 6 dB over 13
            // points gives the 1 dB first step.
            test.SendSyncCalibratePower(meas, In, -6, 6, 4, 13);
            // Steps of 1 dB, then 1/6, 1/36 and 1/216.
            Assert.Equal(2, B("POW:OFFS"), 1.0 / 216);
            Assert.True(Fixture.Logged(meas, "Info: Level offset of B (dB): "));
            string calibrated = generator.Get("SOUR2:PHAS");
            test.SendSyncReportRejectionRatio(meas, In);

            double[] ratios = RejectionRatios();
            Assert.InRange(ratios[0], 0, 15);
            Assert.True(ratios[1] > 60, "rejection after calibration: " + ratios[1]);
            // Reporting the ratio must not move the calibrated phase.
            Assert.Equal(calibrated, generator.Get("SOUR2:PHAS"));
        }

        [Fact]
        public void InitIdentityOpenCloseAndReset()
        {
            Fixture.Apply(generator, "SOUR2:PHAS 10;SOUR2:POW:OFFS 1;SOUR2:BB:DEL 1e-9");
            // Init replies with the analyzer's identity and zeroes path B's phase, level offset
            // and delay that were set just before.
            Assert.Equal("BenchStandIn,SpectrumAnalyzer,100001,1.0", test.SendSyncInit(meas, In).ReplyMessage);
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { B("PHAS"), B("POW:OFFS"), B("BB:DEL") });

            test.SendSyncPrintIdentity(meas, In);
            Assert.True(Fixture.Logged(meas, "Info: Analyzer: BenchStandIn,SpectrumAnalyzer,100001,1.0"));
            Assert.True(Fixture.Logged(meas, "Info: Generator: BenchStandIn,SignalGenerator,100001,1.0"));

            // Open switches the analyzer's continuous sweep off and Close switches it back on.
            test.SendSyncOpen(meas, In);
            test.SendSyncPrintIdentity(meas, In);
            Assert.Equal("OFF", bench.Analyzer.Get("INIT:CONT"));
            test.SendSyncClose(meas, In);
            test.SendSyncPrintIdentity(meas, In);
            Assert.Equal("ON", bench.Analyzer.Get("INIT:CONT"));

            // One round of 13 points leaves the phase at -30, the grid point nearest -40, so Reset
            // has a non-zero value to bring back to 0.
            test.SendSyncCalibratePhase(meas, In, -180, 180, 1, 13);
            test.SendSyncReset(meas, In);
            Assert.Equal(0, B("PHAS"));
            test.SendSyncReportRejectionRatio(meas, In);
            Assert.Equal(0, B("PHAS"));
        }

        [Fact]
        public void EachRoundSearchesOneStepEitherSideOfTheBestPoint()
        {
            // Round 1 tries -180, -90, 0, 90 and 180 (0 is nearest -40); round 2 -90, -45, 0, 45 and 90.
            test.SendSyncCalibratePhase(meas, In, -180, 180, 2, 5);
            // -45 is the round-2 grid point nearest -40, so the result is that point and not -40
            // itself.
            Assert.Equal(-45, B("PHAS"));
        }

        [Fact]
        public void TooFewStepsOrRoundsChangeNothing()
        {
            Fixture.Apply(generator, "SOUR2:PHAS 7");
            // The first call has one point per round and the second has zero rounds. Each refusal
            // logs the same message, hence the count of 2, and neither call writes to the
            // generator.
            test.SendSyncCalibratePhase(meas, In, -180, 180, 4, 1);
            test.SendSyncCalibrateDelay(meas, In, -1e-8, 1e-8, 0, 11);
            Assert.Equal(7, B("PHAS"));
            Assert.Equal(0, B("BB:DEL"));
            Assert.Equal(2, Fixture.Log(meas).Count(l => l.Contains("needs NoSteps of 2 or more and NoIterations of 1 or more")));
        }
    }
}
