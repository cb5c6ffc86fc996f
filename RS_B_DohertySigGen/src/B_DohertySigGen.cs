/*
 * Drives a two-path signal generator over VISA. Init stores the resource name, opens it and reads
 * *IDN?, so Init must run before Open, which reuses that name. Every setting goes through Send,
 * which waits for the instrument to finish before returning. Waveform, ARB state and RF path loss
 * are written only when their IsDirtyOrDiffOrForced check passes, after which the SetValue calls
 * record the new value. Reset, InitDoherty (with a reset) and InitCal mark cached values dirty
 * because the commands they send change the instrument behind the cache.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using RS_Common;

namespace RS_B_DohertySigGen
{
	/// <summary>
	/// The two-path signal generator (paths A and B) feeding the Doherty amplifier.
	/// </summary>
	public class B_DohertySigGen : B_DohertySigGenDefinition
	{
		/// <summary>
		/// This is the 10 s limit that Send gives every write-and-wait.
		/// </summary>
		private const int DoneTimeoutMs = 10000;
		/// <summary>
		/// The field is null until Init sets it. Open reopens whatever value Init stored.
		/// </summary>
		private string VisaResource;

		public B_DohertySigGen(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface)
			: base(BlockId, BlockName, LogLvl, callbackInterface)
		{
		}

		public override ReplyInitType Init(InitType Data)
		{
			VisaResource = Data.VisaResource;
			RS_QuickStep.Runtime.SetForceCommand(BlockId, Data.ForceScpi);
			// The identity string starts as the failure text. It is replaced by the *IDN? answer
			// only when the open returned 0, so the reply always carries either the identity or
			// the VISA status.
			int status = VisaStdOpen(VisaResource);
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
			// The open status is only logged; the reply looks the same whether or not the open
			// succeeded.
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
			Send("*RST;*CLS");
			// The reset discards instrument settings, so every cached value is marked dirty.
			// Without this, SelectWaveform and ArbsOn could skip writes the instrument now needs.
			SetDirtyAllParameters();
			return CreateReplyResetType();
		}

		public override ReplyInitDohertyType InitDoherty(InitDohertyType Data)
		{
			if (Data.ResetInstrument)
			{
				Send("*RST");
				SetDirtyAllParameters();
			}
			// Frequency is multiplied by 1e6 and reused as {0} for both paths. For example, 3500
			// sends "SOUR1:FREQ 3500000000;SOUR2:FREQ 3500000000".
			Send(Format("SOUR1:FREQ {0};SOUR2:FREQ {0}", Data.Frequency * 1e6));
			SelectWaveform(Data.Waveform);
			return CreateReplyInitDohertyType();
		}

		public override ReplyInitCalType InitCal(InitCalType Data)
		{
			SelectWaveform(Data.Waveform);
			Send(Format("SOUR1:POW {0};SOUR2:POW {0}", Data.CalPower));
			// Phase, baseband delay and level offset are zeroed on both paths, so calibration
			// starts without offsets.
			Send("SOUR1:PHAS 0;SOUR2:PHAS 0;SOUR1:BB:DEL 0;SOUR2:BB:DEL 0;SOUR1:POW:OFFS 0;SOUR2:POW:OFFS 0");
			// The level offsets now differ from the path loss that SetRFPathLoss cached.
			SetDirtyCurrentInputLoss();
			ArbsOn();
			Send("OUTP1:STAT ON;OUTP2:STAT ON");
			return CreateReplyInitCalType();
		}

		public override ReplyInitSweepType InitSweep(InitSweepType Data)
		{
			ArbsOn();
			Send("OUTP1:STAT ON;OUTP2:STAT ON");
			return CreateReplyInitSweepType();
		}

		public override ReplySetPhaseOffsetType SetPhaseOffset(SetPhaseOffsetType Data)
		{
			SendToPath(Data.Channel, "SOUR{0}:PHAS {1}", Data.PhaseOffset);
			return CreateReplySetPhaseOffsetType();
		}

		public override ReplySetPowerOffsetType SetPowerOffset(SetPowerOffsetType Data)
		{
			SendToPath(Data.Channel, "SOUR{0}:POW:OFFS {1}", Data.PowerOffset);
			return CreateReplySetPowerOffsetType();
		}

		public override ReplySetDelayOffsetType SetDelayOffset(SetDelayOffsetType Data)
		{
			SendToPath(Data.Channel, "SOUR{0}:BB:DEL {1}", Data.DelayOffset);
			return CreateReplySetDelayOffsetType();
		}

		public override ReplySetLevelType SetLevel(SetLevelType Data)
		{
			SendToPath(Data.Channel, "SOUR{0}:POW {1}", Data.Level);
			return CreateReplySetLevelType();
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

		public override ReplyCopyFilesType CopyFiles(CopyFilesType Data)
		{
			int copied = 0;
			string[] names;
			try
			{
				// The command file lists one file name per line. Names are resolved against the
				// command file's own folder, and unreadable files are logged and skipped.
				names = File.ReadAllLines(Data.CommandFile);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				SendLogConsole(eLogLevel.Error, "CopyFiles: " + e.Message);
				return CreateReplyCopyFilesType(0);
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(Data.CommandFile));
			foreach (string name in names)
			{
				if (name.Trim().Length == 0)
					continue;
				string path = Path.Combine(folder, name.Trim());
				byte[] content;
				try
				{
					content = File.ReadAllBytes(path);
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
				{
					SendLogConsole(eLogLevel.Error, "CopyFiles: " + e.Message);
					continue;
				}
				string length = content.Length.ToString(CultureInfo.InvariantCulture);
				// Each file is sent as a definite-length block: '#', the digit count, the byte
				// count, then the bytes. For example, 1234 bytes gives "#41234". Latin1 maps each
				// byte to one char, and only sends that return 0 count as copied.
				if (Send("MMEM:DATA '" + Path.GetFileName(path) + "',#" + length.Length + length + Encoding.Latin1.GetString(content)) == 0)
					copied++;
			}
			return CreateReplyCopyFilesType(copied);
		}

		public override ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
		{
			return CreateReplySCPIWriteTillDoneType(VisaStdWriteAndWaitTillDone(Data.ScpiCmd, Data.TimeoutSec * 1000, Data.WaitForever));
		}

		public override ReplyOutputOnOffType OutputOnOff(OutputOnOffType Data)
		{
			SendToPath(Data.Channel, "OUTP{0}:STAT {1}", Data.OnOff);
			return CreateReplyOutputOnOffType();
		}

		public override ReplySetRFPathLossType SetRFPathLoss(SetRFPathLossType Data)
		{
			int path = PathOf(Data.SmwChannel);
			if (path == 0)
				return CreateReplySetRFPathLossType();
			if (!DohertyBench.LossTable.TryLossAt(Data.InputPath, Data.RFFrequency, out double loss, out string problem))
			{
				SendLogConsole(eLogLevel.Error, "SetRFPathLoss: " + problem);
				return CreateReplySetRFPathLossType();
			}
			// The offset is rewritten if the loss, the input path or the frequency needs it. All
			// three are then recorded, so repeating the same request sends nothing.
			if (IsDirtyOrDiffOrForcedCurrentInputLoss(loss) || IsDirtyOrDiffOrForcedCurrentInputPath(Data.InputPath) || IsDirtyOrDiffOrForcedCurrentInputLossFreq(Data.RFFrequency))
			{
				Send(Format("SOUR{0}:POW:OFFS {1}", path, loss));
				SetValueCurrentInputLoss(loss);
				SetValueCurrentInputPath(Data.InputPath);
				SetValueCurrentInputLossFreq(Data.RFFrequency);
			}
			return CreateReplySetRFPathLossType();
		}

		public override ReplySetGeneratorType SetGenerator(SetGeneratorType Data)
		{
			if (SendSyncGetSkipFlagStatus(B_DohertySigGenPorts.BlockOutPort).SkipFlag)
			{
				SendLogConsole(eLogLevel.Info, "SetGenerator skipped: the skip flag is set.");
				return CreateReplySetGeneratorType();
			}
			// Path B's level is PowerA plus PowerBdelta. For example, PowerA -10 and delta 3 give
			// -7, which is refused when MaxPower is -8. A level equal to MaxPower is allowed.
			double levelB = Data.PowerA + Data.PowerBdelta;
			if (Data.PowerA > Data.MaxPower || levelB > Data.MaxPower)
			{
				SendLogConsole(eLogLevel.Error, Format("SetGenerator refused: level A {0} or B {1} dBm above MaxPower {2} dBm.", Data.PowerA, levelB, Data.MaxPower));
				return CreateReplySetGeneratorType();
			}
			// One command line sets both frequencies, both levels and path B's phase, so it costs
			// a single wait.
			Send(Format("SOUR1:FREQ {0};SOUR2:FREQ {0};SOUR1:POW {1};SOUR2:POW {2};SOUR2:PHAS {3}", Data.Frequency * 1e6, Data.PowerA, levelB, Data.PhaseB));
			return CreateReplySetGeneratorType();
		}

		public override ReplyCheckSystemErrorType CheckSystemError(CheckSystemErrorType Data)
		{
			string errors = "";
			// Individual errors are logged only when the saved queue count is above zero.
			if (VisaStdSaveErrorQueue() > 0)
			{
				VisaStdGetSavedErrors(ref errors, 4096);
				foreach (string error in errors.Split('\n'))
					SendLogConsole(eLogLevel.Warning, "System error: " + error);
			}
			else
				SendLogConsole(eLogLevel.Info, "No system error.");
			return CreateReplyCheckSystemErrorType();
		}

		/// <summary>Path 1 for channel A, 2 for B; another name is logged and gives 0.</summary>
		private int PathOf(string Channel)
		{
			if (Channel == "A")
				return 1;
			if (Channel == "B")
				return 2;
			SendLogConsole(eLogLevel.Error, "Unknown generator channel '" + Channel + "': use A or B.");
			return 0;
		}

		private void SendToPath(string Channel, string command, object value)
		{
			// An unknown channel is logged by PathOf and nothing is sent, yet the caller still
			// gets a normal reply.
			int path = PathOf(Channel);
			if (path != 0)
				Send(Format(command, path, value));
		}

		private void SelectWaveform(string Waveform)
		{
			if (IsDirtyOrDiffOrForcedCurrentWaveform(Waveform))
			{
				Send(Format("SOUR1:BB:ARB:WAV:SEL '{0}';SOUR2:BB:ARB:WAV:SEL '{0}'", Waveform));
				SetValueCurrentWaveform(Waveform);
			}
		}

		private void ArbsOn()
		{
			if (IsDirtyOrDiffOrForcedArbsAreOn(true))
			{
				Send("SOUR1:BB:ARB:STAT ON;SOUR2:BB:ARB:STAT ON");
				SetValueArbsAreOn(true);
			}
		}

		/// <summary>
		/// A setting the analyzer or supply measures next must be applied first, so each waits
		/// for the generator's *OPC?.
		/// </summary>
		private int Send(string command)
		{
			// Returns VisaStdWriteAndWaitTillDone's result, which CopyFiles treats as success when
			// it is 0.
			return VisaStdWriteAndWaitTillDone(command, DoneTimeoutMs, false);
		}

		private static string Format(string format, params object[] values)
		{
			// The invariant culture keeps the decimal point as '.', so 1.5 is never written as
			// "1,5" on other locales.
			return string.Format(CultureInfo.InvariantCulture, format, values);
		}
	}
}
