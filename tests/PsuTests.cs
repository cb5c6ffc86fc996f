using System;
using System.Globalization;
using System.Linq;
using InstrumentStandIn;
using B_DohertySigAn = NordaTia.B_DohertySigAn;
using RS_B_DohertyPSU;
using RS_Common;
using RS_QuickStep;

namespace DohertyBench.Tests
{
    /// <summary>B_DohertyPSU's commands, sent through the runtime the way the host does.</summary>
    public class PsuTests
    {
        private readonly Bench bench;
        private readonly Instrument instrument;
        private readonly string resource;
        private readonly string analyzerResource;
        private readonly string psu;

        public PsuTests()
        {
            var stand = Fixture.StartBench("/300");
            bench = stand.Bench;
            instrument = bench.Supply;
            analyzerResource = stand.Analyzer;
            resource = stand.Supply;
            B_DohertyPSUInterface block = new B_DohertyPSUInterface();
            psu = Fixture.Create("PSU", block.ReceiveMessageUserCallback, block.CreateBlock);
            Init();
        }

        /// <summary>
        /// Returns Init's reply text, which is the supply's identity string.
        /// </summary>
        private string Init() => Fixture.Send(psu, "Init", new InitType { VisaResource = resource }, p => new ReplyInitType(p)).ReplyMessage;

        private void Send(string command, BlockMessage request) => Fixture.Send(psu, command, request, p => p);

        private string Query(string command) => Fixture.Send(psu, "SCPIQuery", new SCPIQueryType { ScpiCmd = command }, p => new ReplySCPIQueryType(p)).ReplyMessage;

        /// <summary>
        /// Returns the current the block settled on. CurrentWindow is the largest change between
        /// two readings that still counts as stable, and MaxIterations caps the number of readings.
        /// </summary>
        private double MeasStableCurrent(double window, int iterations) =>
            Fixture.Send(psu, "MeasStableCurrent", new MeasStableCurrentType { CurrentWindow = window, MaxIterations = iterations }, p => new ReplyMeasStableCurrentType(p)).MeasuredCurrent;

        /// <summary>A setting the block wrote, once the supply has worked through what came before.</summary>
        private string Get(string header)
        {
            // *OPC? is answered only after earlier commands are done, so the following read sees
            // what they wrote.
            Query("*OPC?");
            return instrument.Get(header);
        }

        /// <summary>Both outputs on with path A driving 1 mW: 0.3 A each, readings settle towards 0.6 A.</summary>
        private const double Settled = 0.6;

        private void DriveTheAmplifier()
        {
            // Path A at 0 dBm is 1 mW; InitSweep then switches both supply outputs on, which
            // starts the reading series towards Settled.
            Fixture.Apply(bench.Generator, "OUTP1:STAT ON;SOUR1:POW 0");
            Send("InitSweep", new InitSweepType());
        }

        [Fact]
        public void ConnectionIdentityAndReset()
        {
            Assert.Equal("BenchStandIn,PowerSupply,100001,1.0", Init());
            Send("PrintIdentity", new PrintIdentityType());
            Assert.True(Fixture.Logged(psu, "Info: BenchStandIn,PowerSupply,100001,1.0"));

            Send("InitSweep", new InitSweepType());
            Send("Reset", new ResetType());
            // Reset clears every setting, including the output states InitSweep has just turned
            // on.
            Assert.Empty(instrument.Settings);

            Send("Close", new CloseType());
            // After Close the query gets an empty reply; Open takes no resource and reconnects to
            // the one Init used.
            Assert.Equal("", Query("*IDN?"));
            Send("Open", new OpenType());
            Assert.Equal("BenchStandIn,PowerSupply,100001,1.0", Query("*IDN?"));
        }

        [Fact]
        public void InitDohertySetsBothChannelsAndInitSweepTurnsThemOn()
        {
            // One InitDoherty sets the same voltage and current on both channels.
            Send("InitDoherty", new InitDohertyType { Voltage = 28, Current = 2.5 });
            foreach (int channel in new[] { 1, 2 })
            {
                Assert.Equal("28", Get("SOUR" + channel + ":VOLT"));
                Assert.Equal("2.5", Get("SOUR" + channel + ":CURR"));
            }
            Send("InitSweep", new InitSweepType());
            Assert.Equal("ON", Get("OUTP1:STAT"));
            Assert.Equal("ON", Get("OUTP2:STAT"));
        }

        [Fact]
        public void OutputOnOffSwitchesOneChannel()
        {
            Send("InitSweep", new InitSweepType());
            Send("OutputOnOff", new OutputOnOffType { Channel = 2, Status = "OFF" });
            Assert.Equal("ON", Get("OUTP1:STAT"));
            Assert.Equal("OFF", Get("OUTP2:STAT"));
        }

        [Fact]
        public void MeasStableCurrentStopsOnceTwoReadingsLieWithinTheWindow()
        {
            DriveTheAmplifier();
            // Reading n is 0.6 * (1 - 2^-n), 0.6 / 2^n above the one before: the 6th is the first within 0.01.
            Assert.Equal(Settled * (1 - Math.Pow(2, -6)), MeasStableCurrent(0.01, 50), 6);
        }

        [Fact]
        public void MeasStableCurrentStopsAtMaxIterationsWhenReadingsNeverSettle()
        {
            DriveTheAmplifier();
            // A window of 0 is never met because each step is still 0.6 / 2^n, so the block stops
            // at the third reading: 0.6 * 7/8 = 0.525 A.
            Assert.Equal(Settled * (1 - Math.Pow(2, -3)), MeasStableCurrent(0, 3), 6);
        }

        [Fact]
        public void MeasStableCurrentMeasuresNothingWhileTheSkipFlagIsSet()
        {
            B_DohertySigAn analyzer = new B_DohertySigAn(Fixture.Id("SigAn"), "B_DohertySigAn", eLogLevel.Info, 0);
            analyzer.VisaStdOpen(analyzerResource);
            // The block reads the skip flag through its BlockOutPort, so that port must be wired
            // to an analyzer block that holds the flag.
            Runtime.ConnectPorts(psu, "BlockOutPort", analyzer.BlockId, Fixture.In);
            analyzer.SetValueSkipFlag(true);
            DriveTheAmplifier();

            // The reply is 0 and no reading is taken. The direct query afterwards returns 0.3 A,
            // which is reading 1 of the series, so the skipped call did not read the supply.
            Assert.Equal(0, MeasStableCurrent(0.01, 50));
            Assert.True(Fixture.Logged(psu, "MeasStableCurrent skipped: the skip flag is set."));
            Assert.Equal(Settled / 2, double.Parse(Query("MEAS:CURR?"), CultureInfo.InvariantCulture), 6);
        }

        [Fact]
        public void ScpiPassThroughAndTheErrorQueue()
        {
            Send("SCPIWrite", new SCPIWriteType { ScpiCmd = "SOUR1:VOLT 30" });
            Assert.Equal("30", Query("SOUR1:VOLT?"));
            // Writing a query leaves its answer pending, and SCPIRead then fetches it.
            Send("SCPIWrite", new SCPIWriteType { ScpiCmd = "*OPT?" });
            Assert.Equal("DUALCHANNEL", Fixture.Send(psu, "SCPIRead", new SCPIReadType(), p => new ReplySCPIReadType(p)).ReplyMessage);
            // The reply is 0 here, and *RST empties the supply's settings.
            Assert.Equal(0, Fixture.Send(psu, "SCPIWriteTillDone", new SCPIWriteTillDoneType { TimeoutSec = 1, ScpiCmd = "*RST" }, p => new ReplySCPIWriteTillDoneType(p)).Reply);
            Assert.Empty(instrument.Settings);

            // With the settings cleared, SOUR1:VOLT? is an undefined header and queues error -113.
            // The first CheckSystemError logs it as a warning, and the second finds the queue
            // empty.
            Query("SOUR1:VOLT?");
            Send("CheckSystemError", new CheckSystemErrorType());
            Assert.True(Fixture.Logged(psu, "Warning: System error: -113,\"Undefined header;SOUR1:VOLT?\""));
            Send("CheckSystemError", new CheckSystemErrorType());
            Assert.True(Fixture.Logged(psu, "Info: No system error."));
        }
    }
}
