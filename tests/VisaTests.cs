using System.Diagnostics;
using RS_B_DohertyPSU;
using RS_Common;
using RS_QuickStep;

namespace DohertyBench.Tests
{
    /// <summary>The VISA members, through a definition's own Visa… and VisaStd… methods, against the instrument stand-in.</summary>
    public class VisaTests
    {
        /// <summary>
        /// A fresh block per test keeps one test's open connection or saved status from reaching
        /// the next.
        /// </summary>
        private static B_DohertyPSU NewBlock() => new B_DohertyPSU(Fixture.Id("PSU"), "B_DohertyPSU", eLogLevel.Info, 0);

        [Fact]
        public void OpenQueryAndCloseTheStandardConnection()
        {
            var stand = Fixture.StartBench("");
            B_DohertyPSU psu = NewBlock();
            string answer = "";
            string resource = "";

            Assert.Equal(0, psu.VisaStdOpen(stand.Supply));
            Assert.True(psu.VisaStdGetConnId() > 0);
            Assert.Equal(0, psu.VisaStdQuery("*IDN?", ref answer));
            Assert.Equal("BenchStandIn,PowerSupply,100001,1.0", answer);
            psu.VisaStdGetResource(ref resource);
            Assert.Equal(stand.Supply, resource);
            Assert.Equal(0, psu.VisaStdClose());
            // After the close, a write returns -1, the same value the guards give before any open.
            Assert.Equal(-1, psu.VisaStdWrite("*CLS"));
        }

        [Fact]
        public void AResourceThatCannotBeOpenedGivesANegativeStatus()
        {
            B_DohertyPSU psu = NewBlock();
            int id = 0;

            Assert.Equal(Runtime.VI_ERROR_RSRC_NFOUND, psu.VisaOpen(Fixture.ClosedResource(), ref id));
            // A failed open leaves the id at 0, and the failed standard open below also leaves the
            // connection id at 0.
            Assert.Equal(0, id);
            Assert.Equal(Runtime.VI_ERROR_INV_RSRC_NAME, psu.VisaStdOpen("GPIB0::5::INSTR"));
            Assert.Equal(0, psu.VisaStdGetConnId());
        }

        [Fact]
        public void WaitTillDoneCheckOptionReadUntilEmptyAndTheSavedErrorQueue()
        {
            var stand = Fixture.StartBench("/300");
            B_DohertyPSU psu = NewBlock();
            psu.VisaStdOpen(stand.Supply);
            string answer = "";
            string errors = "";
            uint timeout = 0;

            Assert.Equal(0, psu.VisaStdWriteAndWaitTillDone("SOUR1:VOLT 28", 1000, false));
            Assert.Equal("28", stand.Bench.Supply.Get("SOUR1:VOLT"));
            Assert.True(psu.VisaStdCheckOption("DUALCHANNEL"));
            Assert.False(psu.VisaStdCheckOption("ARB"));
            psu.VisaStdWrite("*IDN?");
            psu.VisaStdWrite("SOUR1:VOLT?");
            Assert.Equal(0, psu.VisaStdReadUntilBufferEmpty(ref answer));
            // The two queued answers come back in write order, joined by a newline.
            Assert.Equal("BenchStandIn,PowerSupply,100001,1.0\n28", answer);

            Assert.Equal(0, psu.VisaStdGetAttr(Runtime.VI_ATTR_TMO_VALUE, ref timeout));
            Assert.Equal(300u, timeout);
            Stopwatch clock = Stopwatch.StartNew();
            Assert.Equal(Runtime.VI_ERROR_TMO, psu.VisaStdQuery("SOUR2:VOLT?", ref answer));
            Assert.InRange(clock.ElapsedMilliseconds, 250, 2000);
            Assert.Equal(Runtime.VI_ERROR_TMO, psu.VisaStdGetStatus());
            Assert.Equal(1, psu.VisaStdSaveErrorQueue());
            psu.VisaStdGetSavedErrors(ref errors, 4096);
            Assert.Equal("-113,\"Undefined header;SOUR2:VOLT?\"", errors);
            // The first save finds one queued error. This second save finds none, and the status
            // read next is 0 again.
            Assert.Equal(0, psu.VisaStdSaveErrorQueue());
            Assert.Equal(0, psu.VisaStdGetStatus());
        }

        [Fact]
        public void StandardConnectionGuardsAnswerBeforeAnOpen()
        {
            B_DohertyPSU psu = NewBlock();
            string answer = "unchanged";

            Assert.Equal(-1, psu.VisaStdWrite("*RST"));
            Assert.Equal(-1, psu.VisaStdQuery("*IDN?", ref answer));
            // A guarded query leaves the ref string as it was.
            Assert.Equal("unchanged", answer);
            Assert.False(psu.VisaStdCheckOption("ARB"));
            // Before an open, the status is this fixed negative value rather than 0, and a warning
            // is logged as well.
            Assert.Equal(-1073807346L, psu.VisaStdGetStatus());
            Assert.True(Fixture.Logged(psu.BlockId, "Warning: VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first."));
            Assert.True(Fixture.Logged(psu.BlockId, "Warning: VisaStdGetStatus: Visa standard connection not opened."));
        }
    }
}
