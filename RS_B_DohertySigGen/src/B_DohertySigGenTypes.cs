/*
 * Declares the request and reply messages the signal-generator block serves and sends, along with
 * structs listing its ports and command names. Each message derives from BlockMessage and has a
 * parameterless constructor and an IntPtr constructor handed to the base. B_DohertySigGen reads
 * the request fields and builds the replies.
 */
using System;
using RS_Common;

namespace RS_B_DohertySigGen
{
	// Request and reply of each command this block serves or sends, in the field order every
	// block that uses the command shares.
	public class InitType : BlockMessage
	{
		public bool ForceScpi;
		public string VisaResource;
		public InitType() { }
		public InitType(IntPtr Data) : base(Data) { }
	}

	public class ReplyInitType : BlockMessage
	{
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
		/// The waveform name is sent quoted to both paths' ARB selection, and only when the cache
		/// check passes.
		/// </summary>
		public string Waveform;
		public bool ResetInstrument;
		/// <summary>
		/// An int multiplied by 1e6 before it is sent as both paths' frequency.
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

	public class InitCalType : BlockMessage
	{
		public string Waveform;
		/// <summary>
		/// One level applied to both paths before the outputs are switched on.
		/// </summary>
		public double CalPower;
		public InitCalType() { }
		public InitCalType(IntPtr Data) : base(Data) { }
	}

	public class ReplyInitCalType : BlockMessage
	{
		public ReplyInitCalType() { }
		public ReplyInitCalType(IntPtr Data) : base(Data) { }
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

	public class SetPhaseOffsetType : BlockMessage
	{
		/// <summary>
		/// "A" selects path 1 and "B" selects path 2. The match is exact, so "a" or " A" sends
		/// nothing.
		/// </summary>
		public string Channel;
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
		public double DelayOffset;
		public SetDelayOffsetType() { }
		public SetDelayOffsetType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetDelayOffsetType : BlockMessage
	{
		public ReplySetDelayOffsetType() { }
		public ReplySetDelayOffsetType(IntPtr Data) : base(Data) { }
	}

	public class SetLevelType : BlockMessage
	{
		public string Channel;
		public double Level;
		public SetLevelType() { }
		public SetLevelType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetLevelType : BlockMessage
	{
		public ReplySetLevelType() { }
		public ReplySetLevelType(IntPtr Data) : base(Data) { }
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

	public class CopyFilesType : BlockMessage
	{
		/// <summary>
		/// A text file of file names, one per line. Blank lines are ignored, and names are trimmed
		/// and taken relative to this file's folder.
		/// </summary>
		public string CommandFile;
		public CopyFilesType() { }
		public CopyFilesType(IntPtr Data) : base(Data) { }
	}

	public class ReplyCopyFilesType : BlockMessage
	{
		/// <summary>
		/// Counts files whose transfer returned 0; it is 0 when the command file itself cannot be
		/// read.
		/// </summary>
		public int FilesCopied;
		public ReplyCopyFilesType() { }
		public ReplyCopyFilesType(IntPtr Data) : base(Data) { }
	}

	public class SCPIWriteTillDoneType : BlockMessage
	{
		public int TimeoutSec;
		public bool WaitForever;
		public string ScpiCmd;
		public SCPIWriteTillDoneType() { }
		public SCPIWriteTillDoneType(IntPtr Data) : base(Data) { }
	}

	public class ReplySCPIWriteTillDoneType : BlockMessage
	{
		public int Reply;
		public ReplySCPIWriteTillDoneType() { }
		public ReplySCPIWriteTillDoneType(IntPtr Data) : base(Data) { }
	}

	public class OutputOnOffType : BlockMessage
	{
		public string Channel;
		/// <summary>
		/// Inserted as is after "OUTP{n}:STAT ".
		/// </summary>
		public string OnOff;
		public OutputOnOffType() { }
		public OutputOnOffType(IntPtr Data) : base(Data) { }
	}

	public class ReplyOutputOnOffType : BlockMessage
	{
		public ReplyOutputOnOffType() { }
		public ReplyOutputOnOffType(IntPtr Data) : base(Data) { }
	}

	public class SetRFPathLossType : BlockMessage
	{
		public string SmwChannel;
		/// <summary>
		/// Serves as the loss-table key and as one of the three values whose change triggers a
		/// rewrite of the level offset.
		/// </summary>
		public string InputPath;
		/// <summary>
		/// Passed unchanged to the loss lookup and kept for the change check.
		/// </summary>
		public double RFFrequency;
		public SetRFPathLossType() { }
		public SetRFPathLossType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetRFPathLossType : BlockMessage
	{
		public ReplySetRFPathLossType() { }
		public ReplySetRFPathLossType(IntPtr Data) : base(Data) { }
	}

	public class SetGeneratorType : BlockMessage
	{
		public int Frequency;
		public double MaxPower;
		public double PowerA;
		/// <summary>
		/// Path B's level is PowerA plus this delta. Both levels are checked against MaxPower
		/// before anything is sent.
		/// </summary>
		public double PowerBdelta;
		/// <summary>
		/// Written to path 2 only; path 1's phase is left as it is.
		/// </summary>
		public double PhaseB;
		public SetGeneratorType() { }
		public SetGeneratorType(IntPtr Data) : base(Data) { }
	}

	public class ReplySetGeneratorType : BlockMessage
	{
		public ReplySetGeneratorType() { }
		public ReplySetGeneratorType(IntPtr Data) : base(Data) { }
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
		/// When true, SetGenerator logs and returns without writing to the instrument.
		/// </summary>
		public bool SkipFlag;
		public ReplyGetSkipFlagStatusType() { }
		public ReplyGetSkipFlagStatusType(IntPtr Data) : base(Data) { }
	}

	public struct B_DohertySigGenPortsType
	{
		public string BlockInPort;
		/// <summary>
		/// The port SetGenerator uses to ask for the skip-flag status synchronously.
		/// </summary>
		public string BlockOutPort;
	}

	/// <summary>
	/// Has one string per command that B_DohertySigGen overrides, 21 in all, each field named after
	/// its handler.
	/// </summary>
	public struct B_DohertySigGenProvidedFunctionsType
	{
		public string Init;
		public string PrintIdentity;
		public string Open;
		public string Close;
		public string Reset;
		public string InitDoherty;
		public string InitCal;
		public string InitSweep;
		public string SetPhaseOffset;
		public string SetPowerOffset;
		public string SetDelayOffset;
		public string SetLevel;
		public string SCPIWrite;
		public string SCPIRead;
		public string SCPIQuery;
		public string CopyFiles;
		public string SCPIWriteTillDone;
		public string OutputOnOff;
		public string SetRFPathLoss;
		public string SetGenerator;
		public string CheckSystemError;
	}

	public struct B_DohertySigGenRequiredFunctionsType
	{
		/// <summary>
		/// Names the one command this block sends out rather than serves, the skip-flag status
		/// request.
		/// </summary>
		public string GetSkipFlagStatus;
	}
}
