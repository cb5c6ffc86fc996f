/*
 * Drives a two-channel DC supply over VISA by sending SCPI text, mapping each block request to one
 * or a few instrument commands and answering with a reply object. Init stores the VISA resource
 * and opens the session; Open reuses that stored resource, so Init must run first. Reset and
 * SCPIWriteTillDone wait for the instrument to finish, while the other commands write or query
 * without waiting. MeasStableCurrent polls the measured current through ReadCurrent until it
 * settles.
 */
using System;
using System.Globalization;
using RS_Common;

namespace RS_B_DohertyPSU
{
      /// <summary>
      /// The DC supply of the amplifier, channels 1 and 2.
      /// </summary>
      public class B_DohertyPSU : B_DohertyPSUDefinition
      {
         private const int DoneTimeoutMs = 10000;
         /// <summary>
         /// Set only by Init, so Open passes null if Init has not run.
         /// </summary>
         private string VisaResource;

         public B_DohertyPSU(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface)
            : base(BlockId, BlockName, LogLvl, callbackInterface)
         {
         }

         public override ReplyInitType Init(InitType Data)
         {
            VisaResource = Data.VisaResource;
            RS_QuickStep.Runtime.SetForceCommand(BlockId, Data.ForceScpi);
            int status = VisaStdOpen(VisaResource);
            // Starts as the failure text; a zero status means the open worked, and only then does
            // the *IDN? answer replace it, so the log and reply carry either the identity or the
            // failure.
            string identity = "Open of " + VisaResource + " failed with VISA status " + status;
            if (status == 0)
               VisaStdQuery("*IDN?", ref identity);
            SendLogConsole(status != 0 ? eLogLevel.Error : eLogLevel.Info, identity);
            return CreateReplyInitType(identity);
         }

         public override ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
         {
            string identity = "";
            VisaStdQuery("*IDN?", ref identity);
            SendLogConsole(eLogLevel.Info, identity);
            return CreateReplyPrintIdentityType();
         }

         public override ReplyOpenType Open(OpenType Data)
         {
            SendLogConsole(eLogLevel.Info, "Open " + VisaResource + ": VISA status " + VisaStdOpen(VisaResource));
            return CreateReplyOpenType();
         }

         public override ReplyCloseType Close(CloseType Data)
         {
            VisaStdClose();
            return CreateReplyCloseType();
         }

         public override ReplyResetType Reset(ResetType Data)
         {
            // Waits up to DoneTimeoutMs, ten seconds, with the third argument passed the way
            // SCPIWriteTillDone passes WaitForever.
            VisaStdWriteAndWaitTillDone("*RST;*CLS", DoneTimeoutMs, false);
            SetDirtyAllParameters();
            return CreateReplyResetType();
         }

         public override ReplyInitDohertyType InitDoherty(InitDohertyType Data)
         {
            // Placeholders {0} and {1} are reused, so both channels get the same voltage and
            // current; the invariant culture keeps a decimal point, so 28.5 is sent as "28.5"
            // rather than "28,5".
            VisaStdWrite(string.Format(CultureInfo.InvariantCulture, "SOUR1:VOLT {0};SOUR1:CURR {1};SOUR2:VOLT {0};SOUR2:CURR {1}", Data.Voltage, Data.Current));
            return CreateReplyInitDohertyType();
         }

         public override ReplyInitSweepType InitSweep(InitSweepType Data)
         {
            VisaStdWrite("OUTP1:STAT ON;OUTP2:STAT ON");
            return CreateReplyInitSweepType();
         }

         public override ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
         {
            // The timeout is given in seconds and passed on in milliseconds, so 5 becomes 5000.
            return CreateReplySCPIWriteTillDoneType(VisaStdWriteAndWaitTillDone(Data.ScpiCmd, Data.TimeoutSec * 1000, Data.WaitForever));
         }

         public override ReplySCPIWriteType SCPIWrite(SCPIWriteType Data)
         {
            VisaStdWrite(Data.ScpiCmd);
            return CreateReplySCPIWriteType();
         }

         public override ReplySCPIReadType SCPIRead(SCPIReadType Data)
         {
            string answer = "";
            VisaStdRead(ref answer);
            return CreateReplySCPIReadType(answer);
         }

         public override ReplySCPIQueryType SCPIQuery(SCPIQueryType Data)
         {
            string answer = "";
            VisaStdQuery(Data.ScpiCmd, ref answer);
            return CreateReplySCPIQueryType(answer);
         }

         /// <summary>
         /// Reads the supply current until two successive readings lie within CurrentWindow, or
         /// MaxIterations readings were taken; nothing is read while the analyzer's skip flag is set.
         /// </summary>
         public override ReplyMeasStableCurrentType MeasStableCurrent(MeasStableCurrentType Data)
         {
            // With the skip flag set, the reply carries 0 and no reading is taken.
            if (SendSyncGetSkipFlagStatus(B_DohertyPSUPorts.BlockOutPort).SkipFlag)
            {
               SendLogConsole(eLogLevel.Info, "MeasStableCurrent skipped: the skip flag is set.");
               return CreateReplyMeasStableCurrentType(0);
            }
            double current = ReadCurrent();
            // Counting the first reading, at most MaxIterations readings are taken: with 3, the
            // loop runs for readings 1 and 2. With 1 or less, only one reading is taken.
            for (int reading = 1; reading < Data.MaxIterations; reading++)
            {
               double previous = current;
               current = ReadCurrent();
               // Any comparison with NaN is false, so an unparsable reading never counts as
               // stable.
               if (Math.Abs(current - previous) <= Data.CurrentWindow)
                  break;
            }
            // Holds the last reading, not an average; after MaxIterations readings it may still be
            // unsettled.
            return CreateReplyMeasStableCurrentType(current);
         }

         public override ReplyOutputOnOffType OutputOnOff(OutputOnOffType Data)
         {
            // Channel and Status are joined as given, so channel 2 with "ON" sends "OUTP2:STAT
            // ON".
            VisaStdWrite("OUTP" + Data.Channel + ":STAT " + Data.Status);
            return CreateReplyOutputOnOffType();
         }

         public override ReplyCheckSystemErrorType CheckSystemError(CheckSystemErrorType Data)
         {
            string errors = "";
            if (VisaStdSaveErrorQueue() > 0)
            {
               VisaStdGetSavedErrors(ref errors, 4096);
               // The saved errors come back as one string, and each newline-separated line is
               // logged as its own warning.
               foreach (string error in errors.Split('\n'))
                  SendLogConsole(eLogLevel.Warning, "System error: " + error);
            }
            else
               SendLogConsole(eLogLevel.Info, "No system error.");
            return CreateReplyCheckSystemErrorType();
         }

         private double ReadCurrent()
         {
            string answer = "";
            VisaStdQuery("MEAS:CURR?", ref answer);
            // NaN marks a failed parse.
            return double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out double current) ? current : double.NaN;
         }
      }
}
