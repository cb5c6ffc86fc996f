/*
 * Declares the request and reply message classes for the power-supply block's commands. Each class
 * derives from BlockMessage and has two constructors: a parameterless one for building a message,
 * and an IntPtr one that passes the pointer to the BlockMessage base. Classes without fields carry
 * only what BlockMessage holds. Several names also appear in the signal-generator namespace, but
 * those are separate classes. InitDohertyType and OutputOnOffType share names with
 * signal-generator types yet hold different fields.
 */
using System;
using RS_Common;

namespace RS_B_DohertyPSU
{
      // Request and reply of each command this block serves or sends, in the field order every
      // block that uses the command shares.
      public class InitType : BlockMessage
      {
            /// <summary>
            /// These are the same two fields as the signal-generator InitType, whose Init handler
            /// passes ForceScpi to RS_QuickStep.Runtime.SetForceCommand and opens VisaResource.
            /// </summary>
            public bool ForceScpi;
            public string VisaResource;
            public InitType() { }
            public InitType(IntPtr Data) : base(Data) { }
      }

      public class ReplyInitType : BlockMessage
      {
            /// <summary>
            /// In the signal-generator block, the matching field carries the *IDN? answer, or an
            /// open-failure message with the VISA status.
            /// </summary>
            public string ReplyMessage;
            public ReplyInitType() { }
            public ReplyInitType(IntPtr Data) : base(Data) { }
      }

      public class PrintIdentityType : BlockMessage
      {
            public PrintIdentityType() { }
            public PrintIdentityType(IntPtr Data) : base(Data) { }
      }

      public class ReplyPrintIdentityType : BlockMessage
      {
            public ReplyPrintIdentityType() { }
            public ReplyPrintIdentityType(IntPtr Data) : base(Data) { }
      }

      public class OpenType : BlockMessage
      {
            public OpenType() { }
            public OpenType(IntPtr Data) : base(Data) { }
      }

      public class ReplyOpenType : BlockMessage
      {
            public ReplyOpenType() { }
            public ReplyOpenType(IntPtr Data) : base(Data) { }
      }

      public class CloseType : BlockMessage
      {
            public CloseType() { }
            public CloseType(IntPtr Data) : base(Data) { }
      }

      public class ReplyCloseType : BlockMessage
      {
            public ReplyCloseType() { }
            public ReplyCloseType(IntPtr Data) : base(Data) { }
      }

      public class ResetType : BlockMessage
      {
            public ResetType() { }
            public ResetType(IntPtr Data) : base(Data) { }
      }

      public class ReplyResetType : BlockMessage
      {
            public ReplyResetType() { }
            public ReplyResetType(IntPtr Data) : base(Data) { }
      }

      public class InitDohertyType : BlockMessage
      {
            /// <summary>
            /// This request carries a voltage and a current. The signal-generator request of the
            /// same name carries a waveform, a reset flag and a frequency instead.
            /// </summary>
            public double Voltage;
            public double Current;
            public InitDohertyType() { }
            public InitDohertyType(IntPtr Data) : base(Data) { }
      }

      public class ReplyInitDohertyType : BlockMessage
      {
            public ReplyInitDohertyType() { }
            public ReplyInitDohertyType(IntPtr Data) : base(Data) { }
      }

      public class InitSweepType : BlockMessage
      {
            public InitSweepType() { }
            public InitSweepType(IntPtr Data) : base(Data) { }
      }

      public class ReplyInitSweepType : BlockMessage
      {
            public ReplyInitSweepType() { }
            public ReplyInitSweepType(IntPtr Data) : base(Data) { }
      }

      public class SCPIWriteTillDoneType : BlockMessage
      {
            /// <summary>
            /// TimeoutSec is in seconds. The signal-generator block multiplies the same field by
            /// 1000 before the wait call, so 5 becomes 5000 ms, and it passes WaitForever through
            /// unchanged.
            /// </summary>
            public int TimeoutSec;
            public bool WaitForever;
            public string ScpiCmd;
            public SCPIWriteTillDoneType() { }
            public SCPIWriteTillDoneType(IntPtr Data) : base(Data) { }
      }

      public class ReplySCPIWriteTillDoneType : BlockMessage
      {
            /// <summary>
            /// In the signal-generator counterpart, this holds the int that
            /// VisaStdWriteAndWaitTillDone returned, unchanged.
            /// </summary>
            public int Reply;
            public ReplySCPIWriteTillDoneType() { }
            public ReplySCPIWriteTillDoneType(IntPtr Data) : base(Data) { }
      }

      public class SCPIWriteType : BlockMessage
      {
            public string ScpiCmd;
            public SCPIWriteType() { }
            public SCPIWriteType(IntPtr Data) : base(Data) { }
      }

      public class ReplySCPIWriteType : BlockMessage
      {
            public ReplySCPIWriteType() { }
            public ReplySCPIWriteType(IntPtr Data) : base(Data) { }
      }

      public class SCPIReadType : BlockMessage
      {
            public SCPIReadType() { }
            public SCPIReadType(IntPtr Data) : base(Data) { }
      }

      public class ReplySCPIReadType : BlockMessage
      {
            public string ReplyMessage;
            public ReplySCPIReadType() { }
            public ReplySCPIReadType(IntPtr Data) : base(Data) { }
      }

      public class SCPIQueryType : BlockMessage
      {
            /// <summary>
            /// The signal-generator counterpart sends this text as a query and returns the
            /// instrument's answer in ReplyMessage of the reply type.
            /// </summary>
            public string ScpiCmd;
            public SCPIQueryType() { }
            public SCPIQueryType(IntPtr Data) : base(Data) { }
      }

      public class ReplySCPIQueryType : BlockMessage
      {
            public string ReplyMessage;
            public ReplySCPIQueryType() { }
            public ReplySCPIQueryType(IntPtr Data) : base(Data) { }
      }

      public class MeasStableCurrentType : BlockMessage
      {
            public double CurrentWindow;
            public int MaxIterations;
            public MeasStableCurrentType() { }
            public MeasStableCurrentType(IntPtr Data) : base(Data) { }
      }

      public class ReplyMeasStableCurrentType : BlockMessage
      {
            public double MeasuredCurrent;
            public ReplyMeasStableCurrentType() { }
            public ReplyMeasStableCurrentType(IntPtr Data) : base(Data) { }
      }

      public class OutputOnOffType : BlockMessage
      {
            /// <summary>
            /// Channel is an int here. The signal-generator OutputOnOffType takes the letter "A" or
            /// "B" as a string and names its state field OnOff rather than Status.
            /// </summary>
            public int Channel;
            public string Status;
            public OutputOnOffType() { }
            public OutputOnOffType(IntPtr Data) : base(Data) { }
      }

      public class ReplyOutputOnOffType : BlockMessage
      {
            public ReplyOutputOnOffType() { }
            public ReplyOutputOnOffType(IntPtr Data) : base(Data) { }
      }

      public class CheckSystemErrorType : BlockMessage
      {
            public CheckSystemErrorType() { }
            public CheckSystemErrorType(IntPtr Data) : base(Data) { }
      }

      public class ReplyCheckSystemErrorType : BlockMessage
      {
            public ReplyCheckSystemErrorType() { }
            public ReplyCheckSystemErrorType(IntPtr Data) : base(Data) { }
      }

      public class GetSkipFlagStatusType : BlockMessage
      {
            public GetSkipFlagStatusType() { }
            public GetSkipFlagStatusType(IntPtr Data) : base(Data) { }
      }

      public class ReplyGetSkipFlagStatusType : BlockMessage
      {
            /// <summary>
            /// The signal generator's SetGenerator asks for this status through its
            /// GetSkipFlagStatus call. When SkipFlag comes back true, it logs the skip and returns
            /// without changing any setting.
            /// </summary>
            public bool SkipFlag;
            public ReplyGetSkipFlagStatusType() { }
            public ReplyGetSkipFlagStatusType(IntPtr Data) : base(Data) { }
      }
}
