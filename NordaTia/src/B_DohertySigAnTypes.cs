/*
 * Declares the request and reply messages of the analyzer block, each a BlockMessage with public
 * fields and two constructors: an empty one for building a message in code, and one that passes a
 * native data pointer to the base. Requests carry a command's inputs and replies its outputs, and
 * many carry none. The three structs at the end hold the block's port names, the names of the
 * commands it serves, and the commands it requires, of which it has none.
 */
using System;
using RS_Common;

namespace NordaTia
{
	// Request and reply of each command this block serves or sends, in the field order every
	// block that uses the command shares.
	public class InitType : BlockMessage
	{
		/// <summary>
		/// Handed to the runtime's force-command setting by Init.
		/// </summary>
		public bool ForceScpi;
		/// <summary>
		/// Kept by the block after Init, so Open can reconnect without a new request.
		/// </summary>
		public string VisaResource;
		public InitType() { }
		/// <summary>
		/// Used when a command arrives from the runtime with a native data pointer.
		/// </summary>
		public InitType(IntPtr Data) : base(Data) { }
	}

	public class ReplyInitType : BlockMessage
	{
		/// <summary>
		/// Carries the *IDN? answer, or the open failure text when the connection could not be
		/// opened.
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
		/// InitDoherty sends these four values, NoSamples and the scaled Frequency in a single
		/// write.
		/// </summary>
		public double InputAttenuation;
		public double RefLevOffset;
		public double AclrSpan;
		public double CcdfResBandw;
		public int NoSamples;
		/// <summary>
		/// When true, InitDoherty resets the instrument and marks all parameters dirty before it
		/// writes the settings.
		/// </summary>
		public bool ResetInstrument;
		/// <summary>
		/// An int, multiplied by 1e6 before it is sent.
		/// </summary>
		public int Frequency;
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

	public class InitCalType : BlockMessage
	{
		public InitCalType() { }
		public InitCalType(IntPtr Data) : base(Data) { }
	}

	public class ReplyInitCalType : BlockMessage
	{
		public ReplyInitCalType() { }
		public ReplyInitCalType(IntPtr Data) : base(Data) { }
	}

	public class InitImmType : BlockMessage
	{
		public InitImmType() { }
		public InitImmType(IntPtr Data) : base(Data) { }
	}

	public class ReplyInitImmType : BlockMessage
	{
		/// <summary>
		/// The parsed *OPC? answer; 0 when the answer does not parse as an integer.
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
		/// Comma-separated result; when it has three fields they are read as power, lower ACLR and
		/// upper ACLR.
		/// </summary>
		public string AclrString;
		public ReplyQueryAcPowerType() { }
		public ReplyQueryAcPowerType(IntPtr Data) : base(Data) { }
	}

	public class SetOutputLossType : BlockMessage
	{
		/// <summary>
		/// Together with Frequency, the key of the loss lookup; both are cached beside the loss so
		/// an unchanged request sends nothing.
		/// </summary>
		public string OutputPath;
		public double Frequency;
		public SetOutputLossType() { }
		public SetOutputLossType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetOutputLossType : BlockMessage
	{
		public ReplySetOutputLossType() { }
		public ReplySetOutputLossType(IntPtr Data) : base(Data) { }
	}

	public class SetAnalyzerType : BlockMessage
	{
		/// <summary>
		/// A double here, unlike InitDoherty's int; it is multiplied by 1e9 before it is sent.
		/// </summary>
		public double Frequency;
		public SetAnalyzerType() { }
		public SetAnalyzerType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetAnalyzerType : BlockMessage
	{
		public ReplySetAnalyzerType() { }
		public ReplySetAnalyzerType(IntPtr Data) : base(Data) { }
	}

	public class AnalyzerMeasureType : BlockMessage
	{
		public AnalyzerMeasureType() { }
		public AnalyzerMeasureType(IntPtr Data) : base(Data) { }
	}

	public class ReplyAnalyzerMeasureType : BlockMessage
	{
		public ReplyAnalyzerMeasureType() { }
		public ReplyAnalyzerMeasureType(IntPtr Data) : base(Data) { }
	}

	public class SCPIWriteTillDoneType : BlockMessage
	{
		/// <summary>
		/// Multiplied by 1000 into the millisecond timeout of the wait.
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
		/// Status returned by the wait-till-done call on the standard connection.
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
		/// <summary>
		/// Answer of a plain read, with no command written first.
		/// </summary>
		public string ReplyMessage;
		public ReplySCPIReadType() { }
		public ReplySCPIReadType(IntPtr Data) : base(Data) { }
	}

	public class SCPIQueryType : BlockMessage
	{
		public string ScpiCmd;
		public SCPIQueryType() { }
		public SCPIQueryType(IntPtr Data) : base(Data) { }
	}

	public class ReplySCPIQueryType : BlockMessage
	{
		/// <summary>
		/// Answer to ScpiCmd, written and read in one query.
		/// </summary>
		public string ReplyMessage;
		public ReplySCPIQueryType() { }
		public ReplySCPIQueryType(IntPtr Data) : base(Data) { }
	}

	public class GetSkipFlagStatusType : BlockMessage
	{
		public GetSkipFlagStatusType() { }
		public GetSkipFlagStatusType(IntPtr Data) : base(Data) { }
	}

	public class ReplyGetSkipFlagStatusType : BlockMessage
	{
		/// <summary>
		/// True once CheckAbortCriteria has seen efficiency fall; cleared by InitSweep.
		/// </summary>
		public bool SkipFlag;
		public ReplyGetSkipFlagStatusType() { }
		public ReplyGetSkipFlagStatusType(IntPtr Data) : base(Data) { }
	}

	public class SetAbortCriteriaType : BlockMessage
	{
		/// <summary>
		/// Readings for one sweep point: MeasPout is treated as dBm, while MeasCurrent and
		/// SetVoltage make up the DC power in the efficiency; MeasAclr is only stored.
		/// </summary>
		public double MeasCurrent;
		public double SetVoltage;
		public double MeasAclr;
		public double MeasPout;
		public SetAbortCriteriaType() { }
		public SetAbortCriteriaType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetAbortCriteriaType : BlockMessage
	{
		public ReplySetAbortCriteriaType() { }
		public ReplySetAbortCriteriaType(IntPtr Data) : base(Data) { }
	}

	public class CheckAbortCriteriaType : BlockMessage
	{
		/// <summary>
		/// Only logged and stored as the last B phase; it plays no part in the comparison.
		/// </summary>
		public double BPhase;
		public CheckAbortCriteriaType() { }
		public CheckAbortCriteriaType(IntPtr Data) : base(Data) { }
	}

	public class ReplyCheckAbortCriteriaType : BlockMessage
	{
		public ReplyCheckAbortCriteriaType() { }
		public ReplyCheckAbortCriteriaType(IntPtr Data) : base(Data) { }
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

	/// <summary>
	/// Names of the block's two ports.
	/// </summary>
	public struct B_DohertySigAnPortsType
	{
		public string BlockInPort;
		public string BlockOutPort;
	}

	/// <summary>
	/// One field per command the block serves, each meant to hold that command's name.
	/// </summary>
	public struct B_DohertySigAnProvidedFunctionsType
	{
		public string Init;
		public string PrintIdentity;
		public string Open;
		public string Close;
		public string Reset;
		public string InitDoherty;
		public string InitSweep;
		public string InitCal;
		public string InitImm;
		public string QueryAcPower;
		public string SetOutputLoss;
		public string SetAnalyzer;
		public string AnalyzerMeasure;
		public string SCPIWriteTillDone;
		public string SCPIWrite;
		public string SCPIRead;
		public string SCPIQuery;
		public string GetSkipFlagStatus;
		public string SetAbortCriteria;
		public string CheckAbortCriteria;
		public string CheckSystemError;
	}

	/// <summary>
	/// Empty, so this block sends no commands to other blocks.
	/// </summary>
	public struct B_DohertySigAnRequiredFunctionsType
	{
	}
}
