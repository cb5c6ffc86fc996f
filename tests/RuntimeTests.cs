using System;
using NordaTia;
using RS_B_DohertyMeas;
using RS_B_DohertyPSU;
using RS_B_DohertySigGen;
using RS_Common;
using RS_QuickStep;

namespace DohertyBench.Tests
{
    /// <summary>The runtime stand-in as the blocks use it: messages, wires, handler faults, cached parameters.</summary>
    public class RuntimeTests
    {
        [Fact]
        public void TestBlockReachesInterfaceBlockSyncAsyncAndAsyncReply()
        {
            B_DohertySigGenInterface target = new B_DohertySigGenInterface();
            string id = Fixture.Create("SigGen", target.ReceiveMessageUserCallback, target.CreateBlock);
            B_DohertySigGenTest test = new B_DohertySigGenTest(Fixture.Id("SigGenTest"), "B_DohertySigGenTest", eLogLevel.Info, 0);
            // The wire serves the asynchronous call below, which addresses the test block's
            // BlockOutPort instead of the target id.
            Runtime.ConnectPorts(test.BlockId, "BlockOutPort", id, Fixture.In);
            string closed = Fixture.ClosedResource();

            // Sync Init to a resource that is not open fails with VI_ERROR_RSRC_NFOUND, and the
            // reply text carries both the resource and the status.
            Assert.Equal("Open of " + closed + " failed with VISA status " + Runtime.VI_ERROR_RSRC_NFOUND, test.SendSyncInit(id, Fixture.In, false, closed).ReplyMessage);
            // GPIB0::7::INSTR fails as an invalid resource name, and the reply is collected later
            // with WaitAsyncReplyInit.
            test.SendAsyncReplyInit(id, Fixture.In, false, "GPIB0::7::INSTR");
            Assert.Equal("Open of GPIB0::7::INSTR failed with VISA status " + Runtime.VI_ERROR_INV_RSRC_NAME, test.WaitAsyncReplyInit(id, Fixture.In).ReplyMessage);
            // A plain async send gets no reply, so the failure is seen only in the log, and
            // WaitForLog waits for it.
            test.SendAsyncInit(id, "BlockOutPort", false, "ASRL1::INSTR");
            Fixture.WaitForLog(id, "Open of ASRL1::INSTR failed");
        }

        [Fact]
        public void BlocksThatHandTheirOwnCallbackToTheRuntimeStillReplyAfterAGarbageCollection()
        {
            BlockDefinitionBase[] blocks =
            {
                new B_DohertyMeas(Fixture.Id("Meas"), "B_DohertyMeas", eLogLevel.Info, 0),
                new B_DohertyPSU(Fixture.Id("PSU"), "B_DohertyPSU", eLogLevel.Info, 0),
                new B_DohertySigAn(Fixture.Id("SigAn"), "B_DohertySigAn", eLogLevel.Info, 0),
                new B_DohertySigGen(Fixture.Id("SigGen"), "B_DohertySigGen", eLogLevel.Info, 0),
            };
            // The collection and finalizer pass run before any message, so the test shows each
            // block's callback is still reachable through the runtime. A non-zero reply pointer
            // shows the block answered. The same PrintIdentity request type is sent to all four
            // blocks.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            foreach (BlockDefinitionBase block in blocks)
                Assert.NotEqual(IntPtr.Zero, Fixture.Send(block.BlockId, "PrintIdentity", new RS_B_DohertySigGen.PrintIdentityType(), reply => reply));
        }

        [Fact]
        public void RequiredFunctionFromOutPortReachesWiredBlockWithItsFields()
        {
            var stand = Fixture.StartBench();
            B_DohertySigGenInterface sigGen = new B_DohertySigGenInterface();
            string gen = Fixture.Create("SigGen", sigGen.ReceiveMessageUserCallback, sigGen.CreateBlock);
            Fixture.Send(gen, "Init", new RS_B_DohertySigGen.InitType { VisaResource = stand.Generator }, p => new RS_B_DohertySigGen.ReplyInitType(p));
            B_DohertyMeasTest meas = new B_DohertyMeasTest(Fixture.Id("Meas"), "B_DohertyMeas", eLogLevel.Info, 0);
            Runtime.ConnectPorts(meas.BlockId, "ToSigGenOutPort", gen, Fixture.In);

            // Channel B maps to SOUR2 and A to SOUR1; the delay comes back as 1.5E-09, the form in
            // which the generator holds it.
            meas.SendSyncSetPhaseOffset("ToSigGenOutPort", "B", -12.5);
            meas.SendSyncSetDelayOffset("ToSigGenOutPort", "A", 1.5e-9);

            Assert.Equal("-12.5", stand.Bench.Generator.Get("SOUR2:PHAS"));
            Assert.Equal("1.5E-09", stand.Bench.Generator.Get("SOUR1:BB:DEL"));
        }

        [Fact]
        public void UnwiredOrUnknownPortsDeliverNothingAndLogWhy()
        {
            B_DohertyMeasTest meas = new B_DohertyMeasTest(Fixture.Id("Meas"), "B_DohertyMeas", eLogLevel.Info, 0);

            // Neither send reaches a block, so both replies carry a null message, and the log
            // names the command and the port.
            Assert.Null(meas.SendSyncSCPIQuery("ToSigAnOutPort", "*IDN?").ReplyMessage);
            Assert.Null(meas.SendSyncSCPIQuery("NoSuchPort", "*IDN?").ReplyMessage);
            Assert.True(Fixture.Logged(meas.BlockId, "SCPIQuery: port ToSigAnOutPort is not wired"));
            Assert.True(Fixture.Logged(meas.BlockId, "SCPIQuery: no port NoSuchPort"));
        }

        [Fact]
        public void HandlerExceptionIsLoggedAndCaughtWithoutReplyAndTheBlockGoesOn()
        {
            B_DohertySigGenInterface sigGen = new B_DohertySigGenInterface();
            string gen = Fixture.Create("SigGen", sigGen.ReceiveMessageUserCallback, sigGen.CreateBlock);

            // The definition reads the number after '/' with Convert.ToUInt32, which throws here.
            var reply = Fixture.Send(gen, "Init", new RS_B_DohertySigGen.InitType { VisaResource = "TCPIP::127.0.0.1::1::SOCKET/abc" }, p => new RS_B_DohertySigGen.ReplyInitType(p));

            // The handler threw before replying, so the reply message is null; the exception is
            // both logged and kept for Catch.
            Assert.Null(reply.ReplyMessage);
            Assert.True(Fixture.Logged(gen, "Init failed: FormatException"));
            Assert.Contains("FormatException", ((ReplyCatchType)sigGen.Catch(gen)).Exception);
            // CheckBlock still reports true, and the next command is handled normally, here by
            // rejecting channel Q.
            Assert.True(((ReplyCheckBlockType)sigGen.CheckBlock(gen)).Result);
            Fixture.Send(gen, "SetPhaseOffset", new RS_B_DohertySigGen.SetPhaseOffsetType { Channel = "Q" }, p => new RS_B_DohertySigGen.ReplySetPhaseOffsetType(p));
            Assert.True(Fixture.Logged(gen, "Unknown generator channel 'Q'"));
        }

        [Fact]
        public void CachedParameterIsDirtyAfterOpenCleanAfterSetValueAndForcedByTheFlag()
        {
            var stand = Fixture.StartBench();
            B_DohertySigGen gen = new B_DohertySigGen(Fixture.Id("SigGen"), "B_DohertySigGen", eLogLevel.Info, 0);
            // VisaStdOpen returns 0 when the open succeeds.
            Assert.Equal(0, gen.VisaStdOpen(stand.Generator));

            // Right after opening, the cached waveform is dirty, so any value, even an empty one,
            // counts as needing a write.
            Assert.True(gen.IsDirtyOrDiffOrForcedCurrentWaveform(""));
            gen.SetValueCurrentWaveform("two_path.wv");
            Assert.False(gen.IsDirtyOrDiffOrForcedCurrentWaveform("two_path.wv"));
            Assert.True(gen.IsDirtyOrDiffOrForcedCurrentWaveform("other.wv"));
            // Marking all parameters dirty makes even the stored value count as changed.
            gen.SetDirtyAllParameters();
            Assert.True(gen.IsDirtyOrDiffCurrentWaveform("two_path.wv"));
            gen.SetValueCurrentWaveform("two_path.wv");
            // With the force flag on, only the Forced variant reports true for an unchanged clean
            // value; IsDirtyOrDiff ignores the flag.
            Runtime.SetForceCommand(gen.BlockId, true);
            Assert.True(gen.IsDirtyOrDiffOrForcedCurrentWaveform("two_path.wv"));
            Assert.False(gen.IsDirtyOrDiffCurrentWaveform("two_path.wv"));
        }
    }
}
