using System.Globalization;
using System.Linq;
using InstrumentStandIn;
using NordaTia;
using RS_Common;

namespace DohertyBench.Tests
{
    /// <summary>B_DohertySigAn's commands, sent by B_DohertySigAnTest to a block created through its Interface.</summary>
    public class SigAnTests
    {
        private const string In = Fixture.In;
        private readonly Bench bench;
        private readonly Instrument instrument;
        private readonly string resource;
        private readonly string analyzer;
        private readonly B_DohertySigAnTest test = new B_DohertySigAnTest(Fixture.Id("SigAnTest"), "B_DohertySigAnTest", eLogLevel.Info, 0);

        public SigAnTests()
        {
            var stand = Fixture.StartBench("/300");
            bench = stand.Bench;
            instrument = bench.Analyzer;
            resource = stand.Analyzer;
            B_DohertySigAnInterface block = new B_DohertySigAnInterface();
            analyzer = Fixture.Create("SigAn", block.ReceiveMessageUserCallback, block.CreateBlock);
            test.SendSyncInit(analyzer, In, false, resource);
        }

        /// <summary>A setting the block wrote, once the analyzer has worked through what came before.</summary>
        private string Get(string header)
        {
            // *OPC? returns only after the analyzer has handled earlier commands, so the read
            // below sees what they wrote.
            test.SendSyncSCPIQuery(analyzer, In, "*OPC?");
            return instrument.Get(header);
        }

        /// <summary>
        /// The first comma-separated field of the ACP reply is the channel power in dBm.
        /// </summary>
        private double Power() => double.Parse(test.SendSyncQueryAcPower(analyzer, In).AclrString.Split(',')[0], CultureInfo.InvariantCulture);

        [Fact]
        public void ConnectionIdentityAndReset()
        {
            Assert.Equal("BenchStandIn,SpectrumAnalyzer,100001,1.0", test.SendSyncInit(analyzer, In, false, resource).ReplyMessage);
            test.SendSyncPrintIdentity(analyzer, In);
            Assert.True(Fixture.Logged(analyzer, "Info: BenchStandIn,SpectrumAnalyzer,100001,1.0"));

            test.SendSyncSetAnalyzer(analyzer, In, 3.5);
            test.SendSyncReset(analyzer, In);
            // Reset clears all settings, including the centre frequency SetAnalyzer wrote.
            Assert.Empty(instrument.Settings);

            test.SendSyncClose(analyzer, In);
            // After Close the query's reply message is null; Open reconnects to the resource Init
            // used.
            Assert.Null(test.SendSyncSCPIQuery(analyzer, In, "*IDN?").ReplyMessage);
            test.SendSyncOpen(analyzer, In);
            Assert.Equal("BenchStandIn,SpectrumAnalyzer,100001,1.0", test.SendSyncSCPIQuery(analyzer, In, "*IDN?").ReplyMessage);
        }

        [Fact]
        public void DohertySweepAndCalibrationSetUp()
        {
            // A sweep time set beforehand is gone after InitDoherty, so the call clears earlier
            // settings before writing its own.
            Fixture.Apply(instrument, "SENS:SWE:TIME 0.01");
            // The arguments, in the order the checks below read them, are: attenuation 10,
            // reference level offset 1.5, span 20e6 Hz, resolution bandwidth 1e6 Hz, 1000 samples,
            // a flag, and the centre frequency in MHz, with 3500 giving 3500000000 Hz.
            test.SendSyncInitDoherty(analyzer, In, 10, 1.5, 20e6, 1e6, 1000, true, 3500);
            Assert.Null(Get("SENS:SWE:TIME"));
            Assert.Equal("10", Get("INP:ATT"));
            Assert.Equal("1.5", Get("DISP:TRAC:Y:RLEV:OFFS"));
            Assert.Equal("20000000", Get("SENS:FREQ:SPAN"));
            Assert.Equal("1000000", Get("SENS:BAND:RES"));
            Assert.Equal("1000", Get("CALC:STAT:NSAM"));
            Assert.Equal("3500000000", Get("SENS:FREQ:CENT"));

            test.SendSyncInitSweep(analyzer, In);
            Assert.Equal("OFF", Get("INIT:CONT"));
            // Continuous sweep is switched on again so that InitCal can be seen to turn it off.
            Fixture.Apply(instrument, "INIT:CONT ON");
            test.SendSyncInitCal(analyzer, In);
            Assert.Equal("ACP", Get("CALC:MARK:FUNC:POW:SEL"));
            Assert.Equal("OFF", Get("INIT:CONT"));
        }

        [Fact]
        public void InitImmAndQueryAcPowerFollowTheGenerator()
        {
            Fixture.Apply(bench.Generator, "OUTP1:STAT ON;SOUR1:POW 0");
            // InitImm replies 1, and with path A alone at 0 dBm the measured power is 0 dBm.
            Assert.Equal(1, test.SendSyncInitImm(analyzer, In).Reply);
            Assert.Equal(0, Power(), 3);
            string[] low = test.SendSyncQueryAcPower(analyzer, In).AclrString.Split(',');

            Fixture.Apply(bench.Generator, "SOUR1:POW 10");
            test.SendSyncInitImm(analyzer, In);
            string[] high = test.SendSyncQueryAcPower(analyzer, In).AclrString.Split(',');
            Assert.Equal(10, double.Parse(high[0], CultureInfo.InvariantCulture), 3);
            // Raising path A by 10 dB raises the second ACP field too.
            Assert.True(double.Parse(high[1], CultureInfo.InvariantCulture) > double.Parse(low[1], CultureInfo.InvariantCulture));

            // Path B at the same level with these phase, offset and delay settings brings the
            // reading below -80 dBm, far under path A's 10 dBm alone.
            Fixture.Apply(bench.Generator, "OUTP2:STAT ON;SOUR2:POW 10;SOUR2:PHAS -25;SOUR2:POW:OFFS 1.5;SOUR2:BB:DEL -2e-9");
            Assert.True(Power() < -80);
        }

        [Fact]
        public void AnalyzerMeasureLogsPowerAndAclr()
        {
            Fixture.Apply(bench.Generator, "OUTP1:STAT ON;SOUR1:POW 10");
            test.SendSyncAnalyzerMeasure(analyzer, In);
            // The log shows power and both ACLR values with six decimals.
            Assert.True(Fixture.Logged(analyzer, "Info: Power 10.000000 dBm, ACLR lower -40.000000 dBc, upper -39.500000 dBc"));
        }

        [Fact]
        public void OutputLossIsTheReferenceLevelOffsetSentWhenItDiffersIsDirtyOrIsForced()
        {
            // Each row holds a frequency and a loss. 3.5 lies halfway between 3.0 and 4.0, so the
            // loss is 0.5 + 0.5 * (1.5 - 0.5) = 1 dB.
            string table = Fixture.TempFile("3.0,0.5\n4.0,1.5\n");
            test.SendSyncSetOutputLoss(analyzer, In, table, 3.5);
            Assert.Equal("1", Get("DISP:TRAC:Y:RLEV:OFFS"));
            instrument.Settings.Remove("DISP:TRAC:Y:RLEV:OFFS");
            test.SendSyncSetOutputLoss(analyzer, In, table, 3.5);
            Assert.Null(Get("DISP:TRAC:Y:RLEV:OFFS"));
            // Reset marks the value as needing a write, so the same loss is sent once more.
            test.SendSyncReset(analyzer, In);
            test.SendSyncSetOutputLoss(analyzer, In, table, 3.5);
            Assert.Equal("1", Get("DISP:TRAC:Y:RLEV:OFFS"));
            // 9 lies past the last row, so the loss is held at that row's 1.5.
            test.SendSyncSetOutputLoss(analyzer, In, table, 9);
            Assert.Equal("1.5", Get("DISP:TRAC:Y:RLEV:OFFS"));
            // Init with its flag true forces writes: from then on even an unchanged loss is sent,
            // as the read after the removal shows.
            test.SendSyncInit(analyzer, In, true, resource);
            test.SendSyncSetOutputLoss(analyzer, In, table, 9);
            Assert.Equal("1.5", Get("DISP:TRAC:Y:RLEV:OFFS"));
            instrument.Settings.Remove("DISP:TRAC:Y:RLEV:OFFS");
            test.SendSyncSetOutputLoss(analyzer, In, table, 9);
            Assert.Equal("1.5", Get("DISP:TRAC:Y:RLEV:OFFS"));

            // An unreadable table logs an error naming the path. SetAnalyzer still works
            // afterwards and takes its frequency in GHz, with 3.6 giving 3600000000 Hz.
            test.SendSyncSetOutputLoss(analyzer, In, table + ".missing", 3.5);
            Assert.True(Fixture.Logged(analyzer, "Error: SetOutputLoss: loss table " + table + ".missing unreadable"));
            test.SendSyncSetAnalyzer(analyzer, In, 3.6);
            Assert.Equal("3600000000", Get("SENS:FREQ:CENT"));
        }

        [Fact]
        public void SkipFlagRisesOnlyWhenTheEfficiencyFallsAndInitSweepClearsIt()
        {
            // InitSweep clears the skip flag and starts the efficiency comparison afresh.
            test.SendSyncInitSweep(analyzer, In);
            // 40 dBm is 10 W from 28 V at 0.5 A (14 W): 71.4 %.
            test.SendSyncSetAbortCriteria(analyzer, In, 0.5, 28, -45, 40);
            test.SendSyncCheckAbortCriteria(analyzer, In, 0);
            Assert.True(Fixture.Logged(analyzer, "Efficiency 71.4 % at B phase 0 deg"));
            Assert.False(test.SendSyncGetSkipFlagStatus(analyzer, In).SkipFlag);
            // 0.45 A at 28 V is 12.6 W in, giving 79.4 %, a rise, so the flag stays clear.
            test.SendSyncSetAbortCriteria(analyzer, In, 0.45, 28, -44, 40);
            test.SendSyncCheckAbortCriteria(analyzer, In, 30);
            Assert.False(test.SendSyncGetSkipFlagStatus(analyzer, In).SkipFlag);
            // 0.6 A at 28 V is 16.8 W in, giving 59.5 %, below the previous 79.4 %, so the flag
            // rises.
            test.SendSyncSetAbortCriteria(analyzer, In, 0.6, 28, -43, 40);
            test.SendSyncCheckAbortCriteria(analyzer, In, 60);
            Assert.True(test.SendSyncGetSkipFlagStatus(analyzer, In).SkipFlag);

            test.SendSyncInitSweep(analyzer, In);
            Assert.False(test.SendSyncGetSkipFlagStatus(analyzer, In).SkipFlag);
            // After InitSweep the same 59.5 % at phase 0 raises nothing, so only a fall from an
            // earlier check since the last InitSweep counts.
            test.SendSyncSetAbortCriteria(analyzer, In, 0.6, 28, -43, 40);
            test.SendSyncCheckAbortCriteria(analyzer, In, 0);
            Assert.False(test.SendSyncGetSkipFlagStatus(analyzer, In).SkipFlag);
        }

        [Fact]
        public void ScpiPassThroughAndTheErrorQueue()
        {
            test.SendSyncSCPIWrite(analyzer, In, "SENS:FREQ:CENT 3.5e9");
            Assert.Equal("3.5e9", test.SendSyncSCPIQuery(analyzer, In, "SENS:FREQ:CENT?").ReplyMessage);
            // A query sent by SCPIWrite leaves its answer for SCPIRead.
            test.SendSyncSCPIWrite(analyzer, In, "*OPT?");
            Assert.Equal("ACLR,CCDF", test.SendSyncSCPIRead(analyzer, In).ReplyMessage);
            Assert.Equal(0, test.SendSyncSCPIWriteTillDone(analyzer, In, 1, true, "*CLS").Reply);

            test.SendSyncSCPIQuery(analyzer, In, "TRAC:DATA?");
            test.SendSyncSCPIQuery(analyzer, In, "CALC:LIM?");
            test.SendSyncCheckSystemError(analyzer, In);
            Assert.Equal(2, Fixture.Log(analyzer).Count(l => l.Contains("Warning: System error: -113")));
            test.SendSyncCheckSystemError(analyzer, In);
            Assert.True(Fixture.Logged(analyzer, "Info: No system error."));
        }
    }
}
