/*
 * Declares the messages the calibration block serves and sends, each a BlockMessage with an empty
 * constructor and one that passes a native data pointer to the base. The Calibrate requests carry
 * a start, a stop, a round count and a step count. The offset requests carry a channel name and
 * one value, and the SCPI, InitImm and QueryAcPower messages have the same fields as those the
 * analyzer block serves. The structs at the end name the block's ports, the commands it serves and
 * the commands it requires from other blocks.
 */
using System;
using RS_Common;

namespace RS_B_DohertyMeas
{
    // Request and reply of each command this block serves or sends, in the field order every
    // block that uses the command shares.
    public class InitType : BlockMessage
    {
        public InitType() { }
        public InitType(IntPtr Data) : base(Data) { }
    }

    public class ReplyInitType : BlockMessage
    {
        /// <summary>
        /// Carries the analyzer's *IDN? answer.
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

    public class CalibratePhaseType : BlockMessage
    {
        /// <summary>
        /// Ints, unlike the delay range, so phase ranges are whole numbers; they widen to double in
        /// the search.
        /// </summary>
        public int StartPhase;
        public int StopPhase;
        /// <summary>
        /// Search needs at least 1 round and 2 steps; smaller values leave the offset unchanged and
        /// log an error.
        /// </summary>
        public int NoIterations;
        public int NoSteps;
        public CalibratePhaseType() { }
        public CalibratePhaseType(IntPtr Data) : base(Data) { }
    }

    public class ReplyCalibratePhaseType : BlockMessage
    {
        public ReplyCalibratePhaseType() { }
        public ReplyCalibratePhaseType(IntPtr Data) : base(Data) { }
    }

    public class CalibrateDelayType : BlockMessage
    {
        /// <summary>
        /// Doubles, so delay ranges can take fractional values.
        /// </summary>
        public double StartDelay;
        public double StopDelay;
        public int NoIterations;
        public int NoSteps;
        public CalibrateDelayType() { }
        public CalibrateDelayType(IntPtr Data) : base(Data) { }
    }

    public class ReplyCalibrateDelayType : BlockMessage
    {
        public ReplyCalibrateDelayType() { }
        public ReplyCalibrateDelayType(IntPtr Data) : base(Data) { }
    }

    public class CalibratePowerType : BlockMessage
    {
        /// <summary>
        /// Whole numbers, like the phase range.
        /// </summary>
        public int StartPower;
        public int StopPower;
        public int NoIterations;
        public int NoSteps;
        public CalibratePowerType() { }
        public CalibratePowerType(IntPtr Data) : base(Data) { }
    }

    public class ReplyCalibratePowerType : BlockMessage
    {
        public ReplyCalibratePowerType() { }
        public ReplyCalibratePowerType(IntPtr Data) : base(Data) { }
    }

    public class ReportRejectionRatioType : BlockMessage
    {
        public ReportRejectionRatioType() { }
        public ReportRejectionRatioType(IntPtr Data) : base(Data) { }
    }

    public class ReplyReportRejectionRatioType : BlockMessage
    {
        public ReplyReportRejectionRatioType() { }
        public ReplyReportRejectionRatioType(IntPtr Data) : base(Data) { }
    }

    public class SetPhaseOffsetType : BlockMessage
    {
        /// <summary>
        /// The calibration block sends "B" here on every call.
        /// </summary>
        public string Channel;
        /// <summary>
        /// Set to a search value, to BestPhase + 180 or to 0 by the calibration block.
        /// </summary>
        public double PhaseOffset;
        public SetPhaseOffsetType() { }
        public SetPhaseOffsetType(IntPtr Data) : base(Data) { }
    }

    public class ReplySetPhaseOffsetType : BlockMessage
    {
        public ReplySetPhaseOffsetType() { }
        public ReplySetPhaseOffsetType(IntPtr Data) : base(Data) { }
    }

    public class SetPowerOffsetType : BlockMessage
    {
        public string Channel;
        /// <summary>
        /// Set to a search value or to 0.
        /// </summary>
        public double PowerOffset;
        public SetPowerOffsetType() { }
        public SetPowerOffsetType(IntPtr Data) : base(Data) { }
    }

    public class ReplySetPowerOffsetType : BlockMessage
    {
        public ReplySetPowerOffsetType() { }
        public ReplySetPowerOffsetType(IntPtr Data) : base(Data) { }
    }

    public class SetDelayOffsetType : BlockMessage
    {
        public string Channel;
        /// <summary>
        /// Set to a search value or to 0.
        /// </summary>
        public double DelayOffset;
        public SetDelayOffsetType() { }
        public SetDelayOffsetType(IntPtr Data) : base(Data) { }
    }

    public class ReplySetDelayOffsetType : BlockMessage
    {
        public ReplySetDelayOffsetType() { }
        public ReplySetDelayOffsetType(IntPtr Data) : base(Data) { }
    }

    public class SCPIWriteType : BlockMessage
    {
        /// <summary>
        /// Sent with "INIT:CONT OFF" at Open and "INIT:CONT ON" at Close.
        /// </summary>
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
        /// Sent with *IDN? by Init and PrintIdentity.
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

    public class InitImmType : BlockMessage
    {
        public InitImmType() { }
        public InitImmType(IntPtr Data) : base(Data) { }
    }

    public class ReplyInitImmType : BlockMessage
    {
        /// <summary>
        /// MeasurePower ignores this value and goes straight on to the power query.
        /// </summary>
        public int Reply;
        public ReplyInitImmType() { }
        public ReplyInitImmType(IntPtr Data) : base(Data) { }
    }

    public class QueryAcPowerType : BlockMessage
    {
        public QueryAcPowerType() { }
        public QueryAcPowerType(IntPtr Data) : base(Data) { }
    }

    public class ReplyQueryAcPowerType : BlockMessage
    {
        /// <summary>
        /// MeasurePower reads only the text before the first comma.
        /// </summary>
        public string AclrString;
        public ReplyQueryAcPowerType() { }
        public ReplyQueryAcPowerType(IntPtr Data) : base(Data) { }
    }

    /// <summary>
    /// ToSigGenOutPort carries the offset requests, and ToSigAnOutPort carries the SCPI and
    /// measurement requests.
    /// </summary>
    public struct B_DohertyMeasPortsType
    {
        public string BlockInPort;
        public string ToSigGenOutPort;
        public string ToSigAnOutPort;
    }

    /// <summary>
    /// Names of the commands the calibration block serves.
    /// </summary>
    public struct B_DohertyMeasProvidedFunctionsType
    {
        public string Init;
        public string PrintIdentity;
        public string Open;
        public string Close;
        public string Reset;
        public string CalibratePhase;
        public string CalibrateDelay;
        public string CalibratePower;
        public string ReportRejectionRatio;
    }

    /// <summary>
    /// Commands sent through the out ports; each has to be served by the block connected at the
    /// other end.
    /// </summary>
    public struct B_DohertyMeasRequiredFunctionsType
    {
        public string SetPhaseOffset;
        public string SetPowerOffset;
        public string SetDelayOffset;
        public string SCPIWrite;
        public string SCPIRead;
        public string SCPIQuery;
        public string InitImm;
        public string QueryAcPower;
    }
}
