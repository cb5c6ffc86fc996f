/*
 * Drives the spectrum analyzer at the amplifier output over the block's standard VISA connection,
 * and keeps the per-point state a sweep uses to decide when to stop. Init opens the connection and
 * reads the identity. InitDoherty and InitCal set up the measurement, and each point runs InitImm
 * and then QueryAcPower to read the power/ACLR string. SetOutputLoss writes a reference level
 * offset only when the loss, path or frequency it last sent has to be sent again, and InitDoherty
 * marks the cached loss dirty. InitSweep clears the skip flag and the Last values; for each point,
 * SetAbortCriteria stores the readings and CheckAbortCriteria compares efficiency with the point
 * before, setting the flag that GetSkipFlagStatus reports.
 */
using System;
using System.Globalization;
using RS_Common;

namespace NordaTia
{
	/// <summary>
	/// The spectrum analyzer at the amplifier output; it also keeps the sweep's abort state.
	/// </summary>
	public class B_DohertySigAn : B_DohertySigAnDefinition
	{
		/// <summary>
		/// Timeout in milliseconds for the two reset writes, which wait for completion with
		/// WaitForever false.
		/// </summary>
		private const int DoneTimeoutMs = 10000;
		/// <summary>
		/// Resource string stored by Init; Open reconnects with it after Close has closed the
		/// standard connection.
		/// </summary>
		private string VisaResource;
		/// <summary>
		/// Set by SetAbortCriteria and read by the next CheckAbortCriteria, so the two calls have
		/// to come in that order for each sweep point.
		/// </summary>
		private double MeasCurrent;
		private double SetVoltage;
		private double MeasAclr;
		private double MeasPout;

		public B_DohertySigAn(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface)
			: base(BlockId, BlockName, LogLvl, callbackInterface)
		{
		}

		public override ReplyInitType Init(InitType Data)
		{
			VisaResource = Data.VisaResource;
			// Hands the request's ForceScpi to the runtime for this block id before any command
			// goes to the instrument.
			RS_QuickStep.Runtime.SetForceCommand(BlockId, Data.ForceScpi);
			int status = VisaStdOpen(VisaResource);
			// Preset to the failure text so that the reply and the log carry it when the open
			// fails; only a status of 0 replaces it with the *IDN? answer.
			string identity = "Open of " + VisaResource + " failed with VISA status " + status;
			if (status == 0)
				VisaStdQuery("*IDN?", out identity);
			SendLogConsole(status != 0 ? eLogLevel.Error : eLogLevel.Info, identity);
			return CreateReplyInitType(identity);
		}

		public override ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
		{
			VisaStdQuery("*IDN?", out string identity);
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
			// After *RST the instrument no longer holds the settings the runtime has cached, so
			// every parameter is marked dirty and is sent again on its next set.
			VisaStdWriteAndWaitTillDone("*RST;*CLS", DoneTimeoutMs, false);
			SetDirtyAllParameters();
			return CreateReplyResetType();
		}

		public override ReplyInitDohertyType InitDoherty(InitDohertyType Data)
		{
			if (Data.ResetInstrument)
			{
				VisaStdWriteAndWaitTillDone("*RST", DoneTimeoutMs, false);
				SetDirtyAllParameters();
			}
			// All six settings go in one semicolon-joined write; Frequency is an int scaled by
			// 1e6, so 3500 is sent as 3500000000.
			VisaStdWrite(Format("INP:ATT {0};DISP:TRAC:Y:RLEV:OFFS {1};SENS:FREQ:SPAN {2};SENS:BAND:RES {3};CALC:STAT:NSAM {4};SENS:FREQ:CENT {5}",
				Data.InputAttenuation, Data.RefLevOffset, Data.AclrSpan, Data.CcdfResBandw, Data.NoSamples, Data.Frequency * 1e6));
			// The reference level offset no longer holds the output loss SetOutputLoss cached.
			SetDirtyCurrentOutputLoss();
			return CreateReplyInitDohertyType();
		}

		public override ReplyInitSweepType InitSweep(InitSweepType Data)
		{
			// Switches off continuous sweep, so measurements start only when InitImm triggers
			// them.
			VisaStdWrite("INIT:CONT OFF");
			// Clearing the flag and the Last values starts a fresh sweep; with LastEfficiency at
			// 0, the first CheckAbortCriteria cannot set the flag.
			SetValueSkipFlag(false);
			SetValueLastAclr(0);
			SetValueLastPout(0);
			SetValueLastEfficiency(0);
			SetValueLastIamp(0);
			SetValueLastBPhase(0);
			return CreateReplyInitSweepType();
		}

		public override ReplyInitCalType InitCal(InitCalType Data)
		{
			VisaStdWrite("CALC:MARK:FUNC:POW:SEL ACP;INIT:CONT OFF");
			return CreateReplyInitCalType();
		}

		public override ReplyInitImmType InitImm(InitImmType Data)
		{
			// *OPC? answers once the triggered measurement has completed; an answer that does not
			// parse as an integer leaves reply at 0.
			VisaStdQuery("INIT:IMM;*OPC?", out string done);
			int.TryParse(done, NumberStyles.Integer, CultureInfo.InvariantCulture, out int reply);
			return CreateReplyInitImmType(reply);
		}

		public override ReplyQueryAcPowerType QueryAcPower(QueryAcPowerType Data)
		{
			VisaStdQuery("CALC:MARK:FUNC:POW:RES? ACP", out string result);
			return CreateReplyQueryAcPowerType(result);
		}

		public override ReplySetOutputLossType SetOutputLoss(SetOutputLossType Data)
		{
			// On a failed lookup the problem is logged, and the analyzer keeps both its current
			// offset and its cache.
			if (!DohertyBench.LossTable.TryLossAt(Data.OutputPath, Data.Frequency, out double loss, out string problem))
			{
				SendLogConsole(eLogLevel.Error, "SetOutputLoss: " + problem);
				return CreateReplySetOutputLossType();
			}
			// Writes and caches only when one of the three checks asks for it, so repeated calls
			// for the same path, frequency and loss send nothing.
			if (IsDirtyOrDiffOrForcedCurrentOutputLoss(loss) || IsDirtyOrDiffOrForcedCurrentOutputPath(Data.OutputPath) || IsDirtyOrDiffOrForcedCurrentOutputLossFreq(Data.Frequency))
			{
				VisaStdWrite(Format("DISP:TRAC:Y:RLEV:OFFS {0}", loss));
				SetValueCurrentOutputLoss(loss);
				SetValueCurrentOutputPath(Data.OutputPath);
				SetValueCurrentOutputLossFreq(Data.Frequency);
			}
			return CreateReplySetOutputLossType();
		}

		public override ReplySetAnalyzerType SetAnalyzer(SetAnalyzerType Data)
		{
			// The scale here is 1e9, against 1e6 in InitDoherty: 3.5 is sent as 3500000000.
			VisaStdWrite(Format("SENS:FREQ:CENT {0}", Data.Frequency * 1e9));
			return CreateReplySetAnalyzerType();
		}

		public override ReplyAnalyzerMeasureType AnalyzerMeasure(AnalyzerMeasureType Data)
		{
			InitImm();
			// A null result becomes an empty string, whose split has one element, so it falls to
			// the error log; exactly three fields are read as power, lower ACLR and upper ACLR.
			string[] result = (QueryAcPower().AclrString ?? "").Split(',');
			if (result.Length == 3)
				SendLogConsole(eLogLevel.Info, "Power " + result[0] + " dBm, ACLR lower " + result[1] + " dBc, upper " + result[2] + " dBc");
			else
				SendLogConsole(eLogLevel.Error, "AnalyzerMeasure: no power/ACLR result.");
			return CreateReplyAnalyzerMeasureType();
		}

		public override ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
		{
			// Seconds are turned into milliseconds in int arithmetic: 5 becomes 5000.
			return CreateReplySCPIWriteTillDoneType(VisaStdWriteAndWaitTillDone(Data.ScpiCmd, Data.TimeoutSec * 1000, Data.WaitForever));
		}

		public override ReplySCPIWriteType SCPIWrite(SCPIWriteType Data)
		{
			VisaStdWrite(Data.ScpiCmd);
			return CreateReplySCPIWriteType();
		}

		public override ReplySCPIReadType SCPIRead(SCPIReadType Data)
		{
			VisaStdRead(out string answer);
			return CreateReplySCPIReadType(answer);
		}

		public override ReplySCPIQueryType SCPIQuery(SCPIQueryType Data)
		{
			VisaStdQuery(Data.ScpiCmd, out string answer);
			return CreateReplySCPIQueryType(answer);
		}

		public override ReplyGetSkipFlagStatusType GetSkipFlagStatus(GetSkipFlagStatusType Data)
		{
			bool dirty = false;
			// The dirty flag the getter fills is discarded; only the value goes into the reply.
			return CreateReplyGetSkipFlagStatusType(GetValueSkipFlag(ref dirty));
		}

		public override ReplySetAbortCriteriaType SetAbortCriteria(SetAbortCriteriaType Data)
		{
			MeasCurrent = Data.MeasCurrent;
			SetVoltage = Data.SetVoltage;
			MeasAclr = Data.MeasAclr;
			MeasPout = Data.MeasPout;
			return CreateReplySetAbortCriteriaType();
		}

		/// <summary>
		/// The sweep stops (SkipFlag) at the first point whose efficiency falls below the point before.
		/// </summary>
		public override ReplyCheckAbortCriteriaType CheckAbortCriteria(CheckAbortCriteriaType Data)
		{
			bool dirty = false;
			// Converts output power from dBm to watts and divides by the DC power: 40 dBm is 10^4
			// mW, or 10 W; with 28 V and 0.5 A (14 W), the efficiency is about 0.714. A zero
			// voltage or current makes the quotient infinite.
			double efficiency = Math.Pow(10, MeasPout / 10) / 1000 / (SetVoltage * MeasCurrent);
			double lastEfficiency = GetValueLastEfficiency(ref dirty);
			SendLogConsole(eLogLevel.Info, Format("Efficiency {0:P1} at B phase {1} deg (last {2:P1})", efficiency, Data.BPhase, lastEfficiency));
			// The lastEfficiency > 0 test keeps the first point after InitSweep, where it is 0,
			// from setting the flag; once set, the flag stays set until InitSweep clears it.
			if (lastEfficiency > 0 && efficiency < lastEfficiency)
			{
				SetValueSkipFlag(true);
				SendLogConsole(eLogLevel.Info, "Efficiency fell: the rest of the sweep is skipped.");
			}
			// The current point becomes the one the next check compares against, whether or not
			// the flag was set.
			SetValueLastIamp(MeasCurrent);
			SetValueLastEfficiency(efficiency);
			SetValueLastAclr(MeasAclr);
			SetValueLastPout(MeasPout);
			SetValueLastBPhase(Data.BPhase);
			return CreateReplyCheckAbortCriteriaType();
		}

		public override ReplyCheckSystemErrorType CheckSystemError(CheckSystemErrorType Data)
		{
			// A positive result means errors were saved; they are fetched into a buffer of size
			// 4096 and logged one warning per line.
			if (VisaStdSaveErrorQueue() > 0)
			{
				VisaStdGetSavedErrors(out string errors, 4096);
				foreach (string error in errors.Split('\n'))
					SendLogConsole(eLogLevel.Warning, "System error: " + error);
			}
			else
				SendLogConsole(eLogLevel.Info, "No system error.");
			return CreateReplyCheckSystemErrorType();
		}

		private static string Format(string format, params object[] values)
		{
			// Invariant culture keeps '.' as the decimal mark, so 1.5 is sent as 1.5 on any
			// machine locale.
			return string.Format(CultureInfo.InvariantCulture, format, values);
		}
	}
}
