using System.IO;
using System.Linq;
using InstrumentStandIn;
using NordaTia;
using RS_B_DohertySigGen;
using RS_Common;
using RS_QuickStep;

namespace DohertyBench.Tests
{
    /// <summary>B_DohertySigGen's commands, sent by B_DohertySigGenTest to a block created through its Interface.</summary>
    public class SigGenTests
    {
        private const string In = Fixture.In;
        private readonly Bench bench;
        private readonly Instrument instrument;
        private readonly string resource;
        private readonly string analyzerResource;
        private readonly string gen;
        private readonly B_DohertySigGenTest test = new B_DohertySigGenTest(Fixture.Id("SigGenTest"), "B_DohertySigGenTest", eLogLevel.Info, 0);

        public SigGenTests()
        {
            var stand = Fixture.StartBench("/300");
            bench = stand.Bench;
            instrument = bench.Generator;
            analyzerResource = stand.Analyzer;
            resource = stand.Generator;
            B_DohertySigGenInterface block = new B_DohertySigGenInterface();
            gen = Fixture.Create("SigGen", block.ReceiveMessageUserCallback, block.CreateBlock);
            test.SendSyncInit(gen, In, false, resource);
        }

        [Fact]
        public void ConnectionIdentityAndReset()
        {
            Assert.Equal("BenchStandIn,SignalGenerator,100001,1.0", test.SendSyncInit(gen, In, false, resource).ReplyMessage);
            test.SendSyncPrintIdentity(gen, In);
            Assert.True(Fixture.Logged(gen, "Info: BenchStandIn,SignalGenerator,100001,1.0"));

            // SetLevel writes a setting so that Reset can be seen to clear all of them.
            test.SendSyncSetLevel(gen, In, "A", -7);
            test.SendSyncReset(gen, In);
            Assert.Empty(instrument.Settings);

            test.SendSyncClose(gen, In);
            // After Close the query reply is an empty string; Open reconnects to the resource Init
            // used.
            Assert.Equal("", test.SendSyncSCPIQuery(gen, In, "*IDN?").ReplyMessage);
            test.SendSyncOpen(gen, In);
            Assert.Equal("BenchStandIn,SignalGenerator,100001,1.0", test.SendSyncSCPIQuery(gen, In, "*IDN?").ReplyMessage);
        }

        [Fact]
        public void DohertyCalibrationAndSweepSetUp()
        {
            // The frequency is given in MHz and set on both paths, and with the flag true the
            // waveform is selected on source 2.
            test.SendSyncInitDoherty(gen, In, "doherty.wv", true, 3500);
            Assert.Equal("3500000000", instrument.Get("SOUR1:FREQ"));
            Assert.Equal("3500000000", instrument.Get("SOUR2:FREQ"));
            Assert.Equal("'doherty.wv'", instrument.Get("SOUR2:BB:ARB:WAV:SEL"));

            // This phase offset must be back at 0 after InitCal.
            test.SendSyncSetPhaseOffset(gen, In, "B", 30);
            test.SendSyncInitCal(gen, In, "cal.wv", -10);
            foreach (int path in new[] { 1, 2 })
            {
                Assert.Equal("'cal.wv'", instrument.Get("SOUR" + path + ":BB:ARB:WAV:SEL"));
                Assert.Equal("-10", instrument.Get("SOUR" + path + ":POW"));
                Assert.Equal("0", instrument.Get("SOUR" + path + ":PHAS"));
                Assert.Equal("0", instrument.Get("SOUR" + path + ":BB:DEL"));
                Assert.Equal("0", instrument.Get("SOUR" + path + ":POW:OFFS"));
                Assert.Equal("ON", instrument.Get("SOUR" + path + ":BB:ARB:STAT"));
                Assert.Equal("ON", instrument.Get("OUTP" + path + ":STAT"));
            }

            // The outputs are switched off directly so InitSweep can be seen to turn both back on.
            Fixture.Apply(instrument, "OUTP1:STAT OFF;OUTP2:STAT OFF");
            test.SendSyncInitSweep(gen, In);
            Assert.Equal("ON", instrument.Get("OUTP1:STAT"));
            Assert.Equal("ON", instrument.Get("OUTP2:STAT"));
        }

        [Fact]
        public void OffsetsLevelAndOutputsOfEachPath()
        {
            test.SendSyncSetPhaseOffset(gen, In, "B", 12.5);
            test.SendSyncSetPowerOffset(gen, In, "A", 1.25);
            test.SendSyncSetDelayOffset(gen, In, "B", 3e-9);
            test.SendSyncSetLevel(gen, In, "A", -7);
            test.SendSyncOutputOnOff(gen, In, "B", "ON");

            Assert.Equal("12.5", instrument.Get("SOUR2:PHAS"));
            Assert.Equal("1.25", instrument.Get("SOUR1:POW:OFFS"));
            // The delay is held in exponent form, 3E-09.
            Assert.Equal("3E-09", instrument.Get("SOUR2:BB:DEL"));
            Assert.Equal("-7", instrument.Get("SOUR1:POW"));
            Assert.Equal("ON", instrument.Get("OUTP2:STAT"));
        }

        [Fact]
        public void PathLossIsInterpolatedHeldAtTheEndsAndNotSentAgainUnchanged()
        {
            // The rows are in descending frequency, which the interpolation still handles. 3.25
            // lies a quarter of the way from 3.0 to 4.0, so the loss is 1 + 0.25 * (2 - 1) = 1.25
            // dB.
            string table = Fixture.TempFile("4.0,2.0\n3.0,1.0\n");

            test.SendSyncSetRFPathLoss(gen, In, "B", table, 3.25);
            Assert.Equal("1.25", instrument.Get("SOUR2:POW:OFFS"));
            instrument.Settings.Remove("SOUR2:POW:OFFS");
            // An unchanged loss for the same path is not written again, so the removed setting
            // stays absent.
            test.SendSyncSetRFPathLoss(gen, In, "B", table, 3.25);
            Assert.Null(instrument.Get("SOUR2:POW:OFFS"));
            // 5 lies above the table, so the loss is held at the 4.0 row's 2. Below, 2 lies under
            // the table and is held at the 3.0 row's 1.
            test.SendSyncSetRFPathLoss(gen, In, "B", table, 5);
            Assert.Equal("2", instrument.Get("SOUR2:POW:OFFS"));
            test.SendSyncSetRFPathLoss(gen, In, "A", table, 2);
            Assert.Equal("1", instrument.Get("SOUR1:POW:OFFS"));
        }

        [Fact]
        public void SetGeneratorFollowsTheSkipFlagAndRefusesALevelAboveMaxPower()
        {
            B_DohertySigAn analyzer = new B_DohertySigAn(Fixture.Id("SigAn"), "B_DohertySigAn", eLogLevel.Info, 0);
            analyzer.VisaStdOpen(analyzerResource);
            // SetGenerator reads the skip flag through this wire, since the flag lives on the
            // analyzer block.
            Runtime.ConnectPorts(gen, "BlockOutPort", analyzer.BlockId, In);

            // The arguments are frequency 3600 MHz, MaxPower 10 dBm, level A 2 dBm, and B's level
            // relative to A, -3 dB, giving 2 - 3 = -1 dBm. The last is B's phase, 45 degrees.
            test.SendSyncSetGenerator(gen, In, 3600, 10, 2, -3, 45);
            Assert.Equal("3600000000", instrument.Get("SOUR1:FREQ"));
            Assert.Equal("3600000000", instrument.Get("SOUR2:FREQ"));
            Assert.Equal("2", instrument.Get("SOUR1:POW"));
            Assert.Equal("-1", instrument.Get("SOUR2:POW"));
            Assert.Equal("45", instrument.Get("SOUR2:PHAS"));

            // MaxPower 1 dBm is below level A's 2 dBm, so nothing is written and the frequency
            // stays at 3600 MHz.
            test.SendSyncSetGenerator(gen, In, 3700, 1, 2, -3, 10);
            Assert.Equal("3600000000", instrument.Get("SOUR1:FREQ"));
            Assert.True(Fixture.Logged(gen, "Error: SetGenerator refused: level A 2 or B -1 dBm above MaxPower 1 dBm."));

            // With the flag set the call writes nothing and logs that it was skipped.
            analyzer.SetValueSkipFlag(true);
            test.SendSyncSetGenerator(gen, In, 3800, 10, 0, 0, 0);
            Assert.Equal("3600000000", instrument.Get("SOUR1:FREQ"));
            Assert.True(Fixture.Logged(gen, "SetGenerator skipped: the skip flag is set."));
        }

        [Fact]
        public void CopyFilesSendsEachListedFileAndCountsThem()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // The bytes include a zero, a line feed, a carriage return, 0xFF and the SCPI
            // delimiters ';', '#' and a quote, and must reach the instrument unchanged.
            byte[] waveform = { 0, 10, (byte)';', (byte)'#', 0xFF, (byte)'\'', 13 };
            File.WriteAllBytes(Path.Combine(folder, "two_path.wv"), waveform);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "A and B\n");
            // The list has a blank line and a file that does not exist. Only the two files that
            // exist are counted, and the missing one is logged.
            File.WriteAllText(Path.Combine(folder, "files.txt"), "two_path.wv\n\nmissing.wv\nnotes.txt\n");

            Assert.Equal(2, test.SendSyncCopyFiles(gen, In, Path.Combine(folder, "files.txt")).FilesCopied);
            Assert.Equal(waveform, instrument.Files["two_path.wv"]);
            Assert.Equal("A and B\n", System.Text.Encoding.ASCII.GetString(instrument.Files["notes.txt"]));
            Assert.True(Fixture.Logged(gen, "missing.wv"));
            // A list file that does not exist copies nothing and replies 0.
            Assert.Equal(0, test.SendSyncCopyFiles(gen, In, Path.Combine(folder, "nothing.txt")).FilesCopied);
        }

        [Fact]
        public void ScpiPassThroughAndTheErrorQueue()
        {
            test.SendSyncSCPIWrite(gen, In, "SOUR1:FREQ 1e9");
            Assert.Equal("1e9", test.SendSyncSCPIQuery(gen, In, "SOUR1:FREQ?").ReplyMessage);
            test.SendSyncSCPIWrite(gen, In, "*OPT?");
            Assert.Equal("ARB,DUALPATH", test.SendSyncSCPIRead(gen, In).ReplyMessage);
            // *RST through SCPIWriteTillDone replies 0 and clears SOUR1:FREQ.
            Assert.Equal(0, test.SendSyncSCPIWriteTillDone(gen, In, 1, false, "*RST").Reply);
            Assert.Null(instrument.Get("SOUR1:FREQ"));

            // With the frequency cleared the query hits an undefined header: the reply is empty
            // and error -113 waits for CheckSystemError.
            Assert.Equal("", test.SendSyncSCPIQuery(gen, In, "SOUR1:FREQ?").ReplyMessage);
            test.SendSyncCheckSystemError(gen, In);
            Assert.True(Fixture.Logged(gen, "Warning: System error: -113,\"Undefined header;SOUR1:FREQ?\""));
            test.SendSyncCheckSystemError(gen, In);
            Assert.True(Fixture.Logged(gen, "Info: No system error."));
        }

        [Fact]
        public void WaveformIsSentOnlyWhenItDiffersIsDirtyOrIsForced()
        {
            const string selected = "SOUR1:BB:ARB:WAV:SEL";
            // With the flag false this call selects the waveform on source 1.
            test.SendSyncInitDoherty(gen, In, "a.wv", false, 3500);
            Assert.Equal("'a.wv'", instrument.Get(selected));
            instrument.Settings.Remove(selected);
            // The waveform is the same as the last one sent, so nothing is written and the removed
            // setting stays absent.
            test.SendSyncInitDoherty(gen, In, "a.wv", false, 3500);
            Assert.Null(instrument.Get(selected));
            test.SendSyncInitDoherty(gen, In, "b.wv", false, 3500);
            Assert.Equal("'b.wv'", instrument.Get(selected));

            // After Reset the same waveform counts as needing a write again.
            test.SendSyncReset(gen, In);
            test.SendSyncInitDoherty(gen, In, "b.wv", false, 3500);
            Assert.Equal("'b.wv'", instrument.Get(selected));

            // Init with its flag true forces every later write, so an unchanged waveform is sent
            // even after its setting has been removed.
            test.SendSyncInit(gen, In, true, resource);
            test.SendSyncInitDoherty(gen, In, "b.wv", false, 3500);
            instrument.Settings.Remove(selected);
            test.SendSyncInitDoherty(gen, In, "b.wv", false, 3500);
            Assert.Equal("'b.wv'", instrument.Get(selected));
        }

        [Fact]
        public void ABadChannelOrAnUnreadableLossTableSendsNothing()
        {
            // The test starts from no settings, so any write at all would show.
            instrument.Settings.Clear();
            // Channel names are case-sensitive, so 'C' and lowercase 'a' are both rejected.
            test.SendSyncSetPhaseOffset(gen, In, "C", 5);
            test.SendSyncOutputOnOff(gen, In, "a", "ON");
            // A missing file, a line with no comma-separated pair, and a file holding only a blank
            // line each log a loss-table error, three in all.
            test.SendSyncSetRFPathLoss(gen, In, "A", Path.Combine(Path.GetTempPath(), "no_such_table.csv"), 3.5);
            test.SendSyncSetRFPathLoss(gen, In, "A", Fixture.TempFile("3.5 GHz: 1 dB\n"), 3.5);
            test.SendSyncSetRFPathLoss(gen, In, "A", Fixture.TempFile("\n"), 3.5);

            Assert.Empty(instrument.Settings);
            Assert.True(Fixture.Logged(gen, "Error: Unknown generator channel 'C': use A or B."));
            Assert.True(Fixture.Logged(gen, "Error: Unknown generator channel 'a'"));
            Assert.Equal(3, Fixture.Log(gen).Count(l => l.Contains("SetRFPathLoss: loss table")));
        }
    }
}
