/*
 * Registers a user block with the runtime, using a block description read from an embedded
 * resource, and routes the runtime's command messages to overridable handlers that by default
 * return empty replies. An incoming message is wrapped in a typed request and passed to the
 * matching handler. When the runtime supplies a replier, the reply is marshalled into unmanaged
 * buffers, sent and freed. The same handlers can be called directly from C# through overloads that
 * build the request from plain arguments. Named device parameters, each a value plus a dirty flag,
 * are kept in the runtime per instrument connection. The id-less accessors and the Std instrument
 * calls use the standard connection id, which is 0 until VisaStdOpen stores a real one; while it
 * is 0 the Std calls log an error and return a failure value instead of reaching the instrument.
 */
using System;
using RS_Common;
using RS_QuickStep;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

namespace NordaTia
{
	//Create class for User Block declaration
	public class B_DohertySigAnDefinition : RS_Common.BlockDefinitionBase
	{
		//Pre-implement Block Functions
		public virtual ReplyInitType Init(InitType Data)
		{
			// Each virtual handler in this group returns a default-constructed reply and changes
			// no state. Both ReceiveMessageUserCallback and the argument overloads further down
			// call through these methods, so an override in a derived class takes effect on both
			// paths. A handler that is not overridden still produces a reply object, and the
			// callback sends it whenever a replier is present.
			return new ReplyInitType();
		}
		public virtual ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
		{
			return new ReplyPrintIdentityType();
		}
		public virtual ReplyOpenType Open(OpenType Data)
		{
			return new ReplyOpenType();
		}
		public virtual ReplyCloseType Close(CloseType Data)
		{
			return new ReplyCloseType();
		}
		public virtual ReplyResetType Reset(ResetType Data)
		{
			return new ReplyResetType();
		}
		public virtual ReplyInitDohertyType InitDoherty(InitDohertyType Data)
		{
			return new ReplyInitDohertyType();
		}

		public virtual ReplyInitSweepType InitSweep(InitSweepType Data)
		{
			return new ReplyInitSweepType();
		}

        public virtual ReplyInitCalType InitCal(InitCalType Data)
		{
			return new ReplyInitCalType();
		}

		public virtual ReplyInitImmType InitImm(InitImmType Data)
		{
			return new ReplyInitImmType();
		}

		public virtual ReplyQueryAcPowerType QueryAcPower(QueryAcPowerType Data)
		{
			return new ReplyQueryAcPowerType();
		}

		public virtual ReplySetOutputLossType SetOutputLoss(SetOutputLossType Data)
		{
			return new ReplySetOutputLossType();
		}

		public virtual ReplySetAnalyzerType SetAnalyzer(SetAnalyzerType Data)
		{
			return new ReplySetAnalyzerType();
		}

		public virtual ReplyAnalyzerMeasureType AnalyzerMeasure(AnalyzerMeasureType Data)
		{
			return new ReplyAnalyzerMeasureType();
		}

		public virtual ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
		{
			return new ReplySCPIWriteTillDoneType();
		}

		public virtual ReplySCPIWriteType SCPIWrite(SCPIWriteType Data)
		{
			return new ReplySCPIWriteType();
		}

		public virtual ReplySCPIReadType SCPIRead(SCPIReadType Data)
		{
			return new ReplySCPIReadType();
		}

		public virtual ReplySCPIQueryType SCPIQuery(SCPIQueryType Data)
		{
			return new ReplySCPIQueryType();
		}

		public virtual ReplyGetSkipFlagStatusType GetSkipFlagStatus(GetSkipFlagStatusType Data)
		{
			return new ReplyGetSkipFlagStatusType();
		}

		public virtual ReplySetAbortCriteriaType SetAbortCriteria(SetAbortCriteriaType Data)
		{
			return new ReplySetAbortCriteriaType();
		}

		public virtual ReplyCheckAbortCriteriaType CheckAbortCriteria(CheckAbortCriteriaType Data)
		{
			return new ReplyCheckAbortCriteriaType();
		}

		public virtual ReplyCheckSystemErrorType CheckSystemError(CheckSystemErrorType Data)
		{
			return new ReplyCheckSystemErrorType();
		}

		//Declare and initialzie Ports for active Block
		public B_DohertySigAnPortsType B_DohertySigAnPorts = new B_DohertySigAnPortsType() { BlockInPort = "BlockInPort", BlockOutPort = "BlockOutPort" };

		//Declare c# class member as string to store the names of QS Block SCPT functions
		protected B_DohertySigAnProvidedFunctionsType B_DohertySigAnProvidedFunctions = new B_DohertySigAnProvidedFunctionsType() { Init = "Init", PrintIdentity = "PrintIdentity", Open = "Open", Close = "Close", Reset = "Reset", InitDoherty = "InitDoherty", InitSweep = "InitSweep", InitCal = "InitCal", InitImm = "InitImm", QueryAcPower = "QueryAcPower", SetOutputLoss = "SetOutputLoss", SetAnalyzer = "SetAnalyzer", AnalyzerMeasure = "AnalyzerMeasure", SCPIWriteTillDone = "SCPIWriteTillDone", SCPIWrite = "SCPIWrite", SCPIRead = "SCPIRead", SCPIQuery = "SCPIQuery", GetSkipFlagStatus = "GetSkipFlagStatus", SetAbortCriteria = "SetAbortCriteria", CheckAbortCriteria = "CheckAbortCriteria", CheckSystemError = "CheckSystemError" };
		/// <summary>
		/// The initializer sets no members, unlike the provided-functions object above, which maps
		/// every handler name to the identical string.
		/// </summary>
		protected B_DohertySigAnRequiredFunctionsType B_DohertySigAnRequiredFunctions = new B_DohertySigAnRequiredFunctionsType() {  };

		//Declare and initialzie Parameters for active Block
		//Output Parameters
		public string CurrentOutputLoss = "CurrentOutputLoss";
		/// <summary>
		/// Like CurrentOutputLoss above, each of these fields holds the name under which a device
		/// parameter is stored in the runtime. Every accessor below reads the field at call time
		/// and passes it as the key. These fields are public and not readonly, so reassigning one
		/// changes the key that all its accessors use from then on.
		/// </summary>
		public string CurrentOutputPath = "CurrentOutputPath";
		public string CurrentOutputLossFreq = "CurrentOutputLossFreq";
		public string SkipFlag = "SkipFlag";
		public string LastAclr = "LastAclr";
		public string LastPout = "LastPout";
		public string LastEfficiency = "LastEfficiency";
		public string LastIamp = "LastIamp";
		public string LastBPhase = "LastBPhase";

		//Delegate whose function pointer the runtime calls; held here so that it lives as long as the block
		private CallbackPointer cpReceiveMessageDelegate;

		/// <summary>
		/// Loads the block description, registers the block with the runtime under the fixed type
		/// name "B_DohertySigAn", and then records its identity on the base class. The value of
		/// callbackInterface selects how the runtime delivers messages. With 0, the runtime calls
		/// ReceiveMessageUserCallback through a managed delegate. With any other value, that
		/// integer is handed to the runtime instead, and this class makes no callback delegate of
		/// its own.
		/// </summary>
		public B_DohertySigAnDefinition(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface, uint CoreAffinity = 8)
		{
			string BlockData;
			Assembly assembly = Assembly.GetExecutingAssembly();
			// This manifest resource name must match the embedded resource exactly. If no resource
			// has this name, GetManifestResourceStream returns null and the StreamReader
			// constructor throws ArgumentNullException before any registration takes place.
			var resourceName = "B_DohertySigAn.B_DohertySigAn.bdf.res";

			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			using (StreamReader reader = new StreamReader(stream))
			{
				// The whole description is read as text and passed unchanged to CreateUserBlockCs.
				// The using blocks dispose the reader and stream before registration starts.
				BlockData = reader.ReadToEnd();
			}

			// Zero selects the managed-callback path. A nonzero callbackInterface skips delegate
			// creation entirely, so cpReceiveMessageDelegate stays null and only the integer
			// reaches the runtime.
			if (callbackInterface == 0)
			{
				cpReceiveMessageDelegate = new CallbackPointer(ReceiveMessageUserCallback);
				// The native pointer is taken from the delegate stored in the field, not from a
				// temporary. It is the only link the runtime keeps to ReceiveMessageUserCallback.
				IntPtr ptrFuncReceiveMessage = Marshal.GetFunctionPointerForDelegate(cpReceiveMessageDelegate);
				// The log level enum is cast to int for the runtime call, and CoreAffinity is
				// forwarded unchanged from the caller or from its default.
				Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertySigAn", (int)LogLvl, BlockData, ptrFuncReceiveMessage, CoreAffinity);
			}
			else
				Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertySigAn", (int)LogLvl, BlockData, callbackInterface, CoreAffinity);


			// BlockId and BlockName are assigned only after registration. BlockId is later used as
			// the key for the force-command checks and as the owner passed to VisaOpenConn.
			this.BlockId = BlockId;
			this.BlockName = BlockName;
			// PortId stays empty until the first message arrives. ReceiveMessageUserCallback
			// overwrites it on every call.
			PortId = string.Empty;
			// A standard connection id of 0 means no standard connection is open. Every VisaStd
			// method tests for this value before calling the runtime.
			DeviceControlStdConnId = 0;
		}

		/// <summary>
		/// Dispatches one runtime message by its Command string. Each known command follows the
		/// same three steps. First, the native Data pointer is wrapped in that command's request
		/// type. Second, the virtual handler runs. Third, the reply is sent back only when Replier
		/// is non-zero.
		/// </summary>
		public void ReceiveMessageUserCallback(string BlockId, string InPortId, string Command, string BlockFuncInstanceName, ref IntPtr Data, ref IntPtr Replier, string Identity)
		{
			// The port and function instance are stored before dispatch so that handler code can
			// read them through PortId and BlockFunctionName. They keep these values after the
			// handler returns, until the next message replaces them.
			PortId = InPortId;
			BlockFunctionName = BlockFuncInstanceName;

			// Commands are matched with ordinal, case-sensitive string equality in this fixed
			// order. For example, "init" matches no branch and falls through to the
			// unknown-command branch at the end.
			if (Command == "Init")
			{
				// Data is passed by value to the wrapper, so the ref on the callback parameter is
				// not used to hand a changed pointer back to the runtime.
				InitType Param = GetParamInit(Data);
				ReplyInitType replyMsg = Init(Param);
				// A zero Replier suppresses only the reply. The handler has already run, so its
				// side effects happen whether or not anything is sent back.
				if (Replier != IntPtr.Zero)
					SendReplyInit(ref Replier, Identity, replyMsg);
			}
			else if (Command == "PrintIdentity")
			{
				PrintIdentityType Param = GetParamPrintIdentity(Data);
				ReplyPrintIdentityType replyMsg = PrintIdentity(Param);
				if (Replier != IntPtr.Zero)
					SendReplyPrintIdentity(ref Replier, Identity, replyMsg);
			}
			else if (Command == "Open")
			{
				OpenType Param = GetParamOpen(Data);
				ReplyOpenType replyMsg = Open(Param);
				if (Replier != IntPtr.Zero)
					SendReplyOpen(ref Replier, Identity, replyMsg);
			}
			else if (Command == "Close")
			{
				CloseType Param = GetParamClose(Data);
				ReplyCloseType replyMsg = Close(Param);
				if (Replier != IntPtr.Zero)
					SendReplyClose(ref Replier, Identity, replyMsg);
			}
			else if (Command == "Reset")
			{
				ResetType Param = GetParamReset(Data);
				ReplyResetType replyMsg = Reset(Param);
				if (Replier != IntPtr.Zero)
					SendReplyReset(ref Replier, Identity, replyMsg);
			}
			else if (Command == "InitDoherty")
			{
				// InitDoherty follows the same parse, handle, reply sequence as Init; the request
				// type is what changes between branches.
				InitDohertyType Param = GetParamInitDoherty(Data);
				ReplyInitDohertyType replyMsg = InitDoherty(Param);
				if (Replier != IntPtr.Zero)
					SendReplyInitDoherty(ref Replier, Identity, replyMsg);
			}
			else if (Command == "InitSweep")
			{
				InitSweepType Param = GetParamInitSweep(Data);
				ReplyInitSweepType replyMsg = InitSweep(Param);
				if (Replier != IntPtr.Zero)
					SendReplyInitSweep(ref Replier, Identity, replyMsg);
			}
			else if (Command == "InitCal")
			{
				InitCalType Param = GetParamInitCal(Data);
				ReplyInitCalType replyMsg = InitCal(Param);
				if (Replier != IntPtr.Zero)
					SendReplyInitCal(ref Replier, Identity, replyMsg);
			}
			else if (Command == "InitImm")
			{
				InitImmType Param = GetParamInitImm(Data);
				ReplyInitImmType replyMsg = InitImm(Param);
				if (Replier != IntPtr.Zero)
					SendReplyInitImm(ref Replier, Identity, replyMsg);
			}
			else if (Command == "QueryAcPower")
			{
				QueryAcPowerType Param = GetParamQueryAcPower(Data);
				ReplyQueryAcPowerType replyMsg = QueryAcPower(Param);
				if (Replier != IntPtr.Zero)
					SendReplyQueryAcPower(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SetOutputLoss")
			{
				SetOutputLossType Param = GetParamSetOutputLoss(Data);
				ReplySetOutputLossType replyMsg = SetOutputLoss(Param);
				if (Replier != IntPtr.Zero)
					SendReplySetOutputLoss(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SetAnalyzer")
			{
				SetAnalyzerType Param = GetParamSetAnalyzer(Data);
				ReplySetAnalyzerType replyMsg = SetAnalyzer(Param);
				if (Replier != IntPtr.Zero)
					SendReplySetAnalyzer(ref Replier, Identity, replyMsg);
			}
			else if (Command == "AnalyzerMeasure")
			{
				AnalyzerMeasureType Param = GetParamAnalyzerMeasure(Data);
				ReplyAnalyzerMeasureType replyMsg = AnalyzerMeasure(Param);
				if (Replier != IntPtr.Zero)
					SendReplyAnalyzerMeasure(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SCPIWriteTillDone")
			{
				// SCPIWriteTillDone is a separate command from SCPIWrite and has its own request
				// and reply types, even though both names share a prefix.
				SCPIWriteTillDoneType Param = GetParamSCPIWriteTillDone(Data);
				ReplySCPIWriteTillDoneType replyMsg = SCPIWriteTillDone(Param);
				if (Replier != IntPtr.Zero)
					SendReplySCPIWriteTillDone(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SCPIWrite")
			{
				SCPIWriteType Param = GetParamSCPIWrite(Data);
				ReplySCPIWriteType replyMsg = SCPIWrite(Param);
				if (Replier != IntPtr.Zero)
					SendReplySCPIWrite(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SCPIRead")
			{
				SCPIReadType Param = GetParamSCPIRead(Data);
				ReplySCPIReadType replyMsg = SCPIRead(Param);
				if (Replier != IntPtr.Zero)
					SendReplySCPIRead(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SCPIQuery")
			{
				SCPIQueryType Param = GetParamSCPIQuery(Data);
				ReplySCPIQueryType replyMsg = SCPIQuery(Param);
				if (Replier != IntPtr.Zero)
					SendReplySCPIQuery(ref Replier, Identity, replyMsg);
			}
			else if (Command == "GetSkipFlagStatus")
			{
				GetSkipFlagStatusType Param = GetParamGetSkipFlagStatus(Data);
				ReplyGetSkipFlagStatusType replyMsg = GetSkipFlagStatus(Param);
				if (Replier != IntPtr.Zero)
					SendReplyGetSkipFlagStatus(ref Replier, Identity, replyMsg);
			}
			else if (Command == "SetAbortCriteria")
			{
				SetAbortCriteriaType Param = GetParamSetAbortCriteria(Data);
				ReplySetAbortCriteriaType replyMsg = SetAbortCriteria(Param);
				if (Replier != IntPtr.Zero)
					SendReplySetAbortCriteria(ref Replier, Identity, replyMsg);
			}
			else if (Command == "CheckAbortCriteria")
			{
				CheckAbortCriteriaType Param = GetParamCheckAbortCriteria(Data);
				ReplyCheckAbortCriteriaType replyMsg = CheckAbortCriteria(Param);
				if (Replier != IntPtr.Zero)
					SendReplyCheckAbortCriteria(ref Replier, Identity, replyMsg);
			}
			else if (Command == "CheckSystemError")
			{
				CheckSystemErrorType Param = GetParamCheckSystemError(Data);
				ReplyCheckSystemErrorType replyMsg = CheckSystemError(Param);
				if (Replier != IntPtr.Zero)
					SendReplyCheckSystemError(ref Replier, Identity, replyMsg);
			}
			else //unknown command
			{
				// For an unknown command no handler runs and nothing is sent, even when a replier
				// is present. PortId and BlockFunctionName, which were just set from this message,
				// are reset to empty strings.
				PortId = "";
				InPortId = "";
				BlockFunctionName = "";
				BlockFuncInstanceName = "";
			}
		}

		//DeviceControl User Block Function
		public bool IsDirtyOrDiffOrForcedCurrentOutputLoss(double value, int DeviceControlId)
		{
			// Returns true unless the stored value equals value exactly and the dirty flag is
			// clear; a force command set for this block also returns true. For example, stored 3.5
			// and clean, value 3.5, no force gives false. Value 3.6 gives true, and so does stored
			// 3.5 marked dirty. The force check is keyed on BlockId, not on DeviceControlId, so it
			// applies whichever connection is checked. The doubles are compared with ==, so 0.1 +
			// 0.2 does not match a stored 0.3.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLoss) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLoss))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedCurrentOutputLoss(double value)
		{
			// Uses the standard connection id with no guard. Before VisaStdOpen the id is 0, and
			// this call reads the parameter stored under connection 0.
			return IsDirtyOrDiffOrForcedCurrentOutputLoss(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffCurrentOutputLoss(double value, int DeviceControlId)
		{
			// Same test as the forced variant without the force check: true when the stored value
			// differs or the flag is dirty. For example, stored 2.0 and clean with value 2.0 gives
			// false. Stored 2.0 and dirty gives true even with a matching value.
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLoss) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLoss);
		}

		public bool IsDirtyOrDiffCurrentOutputLoss(double value)
		{
			return IsDirtyOrDiffCurrentOutputLoss(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyCurrentOutputLoss(int DeviceControlId)
		{
			// Marks the parameter dirty without changing its value, so the next IsDirtyOrDiff
			// check returns true even when the value matches.
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLoss, true);
		}

		public void SetDirtyCurrentOutputLoss()
		{
			SetDirtyCurrentOutputLoss(this.DeviceControlStdConnId);
		}

		public void SetValueCurrentOutputLoss(double value, int DeviceControlId)
		{
			// The value is written first and the dirty flag is cleared second. Once both calls
			// finish, a later check with the same value returns false unless the force command is
			// set.
			Runtime.SetDeviceParamDouble(DeviceControlId, CurrentOutputLoss, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLoss, false);
		}

		public void SetValueCurrentOutputLoss(double value)
		{
			SetValueCurrentOutputLoss(value, this.DeviceControlStdConnId);
		}

		public double GetValueCurrentOutputLoss(int DeviceControlId, ref bool bIsDirty)
		{
			// The dirty flag comes back through the ref parameter, which the runtime call fills as
			// an out argument. The caller's prior value of bIsDirty is not read.
			return Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLoss, out bIsDirty);
		}

		public double GetValueCurrentOutputLoss(ref bool bIsDirty)
		{
			// Same read as the overload above, against the standard connection id, which is 0
			// before VisaStdOpen.
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, CurrentOutputLoss, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedCurrentOutputPath(string value, int DeviceControlId)
		{
			// The empty initial value is always overwritten, because the runtime call assigns str
			// through an out argument.
			string str = string.Empty;
			Runtime.GetDeviceParamCharPtr(DeviceControlId, CurrentOutputPath, out str);
			// Strings are compared with ordinal, case-sensitive ==. A stored "A" against value "a"
			// counts as different, and an empty stored string does not equal a null value.
			return !((str == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputPath))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedCurrentOutputPath(string value)
		{
			return IsDirtyOrDiffOrForcedCurrentOutputPath(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffCurrentOutputPath(string value, int DeviceControlId)
		{
			string str = string.Empty;
			Runtime.GetDeviceParamCharPtr(DeviceControlId, CurrentOutputPath, out str);
			// True when the stored path differs from value or the path is marked dirty. Unlike the
			// forced variant above, the block's force command is ignored.
			return !(str == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputPath);
		}

		public bool IsDirtyOrDiffCurrentOutputPath(string value)
		{
			return IsDirtyOrDiffCurrentOutputPath(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyCurrentOutputPath(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputPath, true);
		}

		public void SetDirtyCurrentOutputPath()
		{
			SetDirtyCurrentOutputPath(this.DeviceControlStdConnId);
		}

		public void SetValueCurrentOutputPath(string value, int DeviceControlId)
		{
			// The string value is written first and the dirty flag is cleared after it, in the
			// same order as the numeric setters.
			Runtime.SetDeviceParamCharPtr(DeviceControlId, CurrentOutputPath, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputPath, false);
		}

		public void SetValueCurrentOutputPath(string value)
		{
			SetValueCurrentOutputPath(value, this.DeviceControlStdConnId);
		}

		public string GetValueCurrentOutputPath(int DeviceControlId, ref bool bIsDirty)
		{
			string str = string.Empty;
			// This runtime overload returns both the dirty flag and the string through out
			// arguments. The string is returned and the flag reaches the caller through the ref
			// parameter.
			Runtime.GetDeviceParamCharPtr(DeviceControlId, CurrentOutputPath, out bIsDirty, out str);
			return str;
		}

		public string GetValueCurrentOutputPath(ref bool bIsDirty)
		{
			string str = string.Empty;
			Runtime.GetDeviceParamCharPtr(this.DeviceControlStdConnId, CurrentOutputPath, out bIsDirty, out str);
			return str;
		}

		public bool IsDirtyOrDiffOrForcedCurrentOutputLossFreq(double value, int DeviceControlId)
		{
			// Same rule as for CurrentOutputLoss, applied to the CurrentOutputLossFreq parameter.
			// For example, stored 1.8 and clean with value 1.8 and no force gives false; any other
			// stored value gives true.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLossFreq) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLossFreq))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedCurrentOutputLossFreq(double value)
		{
			return IsDirtyOrDiffOrForcedCurrentOutputLossFreq(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffCurrentOutputLossFreq(double value, int DeviceControlId)
		{
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLossFreq) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLossFreq);
		}

		public bool IsDirtyOrDiffCurrentOutputLossFreq(double value)
		{
			return IsDirtyOrDiffCurrentOutputLossFreq(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyCurrentOutputLossFreq(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLossFreq, true);
		}

		public void SetDirtyCurrentOutputLossFreq()
		{
			SetDirtyCurrentOutputLossFreq(this.DeviceControlStdConnId);
		}

		public void SetValueCurrentOutputLossFreq(double value, int DeviceControlId)
		{
			// Calls VisaOpen and VisaStdOpen use this setter to store 0 when a connection is
			// opened, and then mark the parameter dirty again.
			Runtime.SetDeviceParamDouble(DeviceControlId, CurrentOutputLossFreq, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, CurrentOutputLossFreq, false);
		}

		public void SetValueCurrentOutputLossFreq(double value)
		{
			SetValueCurrentOutputLossFreq(value, this.DeviceControlStdConnId);
		}

		public double GetValueCurrentOutputLossFreq(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, CurrentOutputLossFreq, out bIsDirty);
		}

		public double GetValueCurrentOutputLossFreq(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, CurrentOutputLossFreq, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedSkipFlag(bool value, int DeviceControlId)
		{
			// The same test for a bool parameter. For example, stored false and clean with value
			// false and no force gives false. Value true, a dirty flag, or a force command each
			// give true.
			return !((Runtime.GetDeviceParamBool(DeviceControlId, SkipFlag) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, SkipFlag))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedSkipFlag(bool value)
		{
			return IsDirtyOrDiffOrForcedSkipFlag(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffSkipFlag(bool value, int DeviceControlId)
		{
			// True when the stored flag differs from value or is marked dirty. The block's force
			// command is not consulted here.
			return !(Runtime.GetDeviceParamBool(DeviceControlId, SkipFlag) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, SkipFlag);
		}

		public bool IsDirtyOrDiffSkipFlag(bool value)
		{
			return IsDirtyOrDiffSkipFlag(value, this.DeviceControlStdConnId);
		}

		public void SetDirtySkipFlag(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, SkipFlag, true);
		}

		public void SetDirtySkipFlag()
		{
			SetDirtySkipFlag(this.DeviceControlStdConnId);
		}

		public void SetValueSkipFlag(bool value, int DeviceControlId)
		{
			// The flag is written first and the dirty marker is cleared second, following the same
			// order as the numeric setters.
			Runtime.SetDeviceParamBool(DeviceControlId, SkipFlag, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, SkipFlag, false);
		}

		public void SetValueSkipFlag(bool value)
		{
			SetValueSkipFlag(value, this.DeviceControlStdConnId);
		}

		public bool GetValueSkipFlag(int DeviceControlId, ref bool bIsDirty)
		{
			// Returns the stored flag and fills bIsDirty. No comparison is made, so this read does
			// not depend on the force command.
			return Runtime.GetDeviceParamBool(DeviceControlId, SkipFlag, out bIsDirty);
		}

		public bool GetValueSkipFlag(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamBool(this.DeviceControlStdConnId, SkipFlag, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedLastAclr(double value, int DeviceControlId)
		{
			// Same exact-equality rule for LastAclr. For example, stored -45.0 and clean with
			// value -45.0 gives false, while value -45.01 gives true.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, LastAclr) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastAclr))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedLastAclr(double value)
		{
			return IsDirtyOrDiffOrForcedLastAclr(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffLastAclr(double value, int DeviceControlId)
		{
			// The non-forced test for LastAclr: true when the stored value differs or the flag is
			// dirty.
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, LastAclr) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastAclr);
		}

		public bool IsDirtyOrDiffLastAclr(double value)
		{
			return IsDirtyOrDiffLastAclr(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyLastAclr(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastAclr, true);
		}

		public void SetDirtyLastAclr()
		{
			SetDirtyLastAclr(this.DeviceControlStdConnId);
		}

		public void SetValueLastAclr(double value, int DeviceControlId)
		{
			// Stores the value and clears the dirty flag, so a later IsDirtyOrDiffLastAclr with
			// the same number returns false.
			Runtime.SetDeviceParamDouble(DeviceControlId, LastAclr, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastAclr, false);
		}

		public void SetValueLastAclr(double value)
		{
			SetValueLastAclr(value, this.DeviceControlStdConnId);
		}

		public double GetValueLastAclr(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, LastAclr, out bIsDirty);
		}

		public double GetValueLastAclr(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, LastAclr, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedLastPout(double value, int DeviceControlId)
		{
			// Same rule for LastPout. For example, stored 30.0 and clean with value 30.0 gives
			// false unless the block's force command is set.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, LastPout) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastPout))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedLastPout(double value)
		{
			return IsDirtyOrDiffOrForcedLastPout(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffLastPout(double value, int DeviceControlId)
		{
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, LastPout) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastPout);
		}

		public bool IsDirtyOrDiffLastPout(double value)
		{
			return IsDirtyOrDiffLastPout(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyLastPout(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastPout, true);
		}

		public void SetDirtyLastPout()
		{
			SetDirtyLastPout(this.DeviceControlStdConnId);
		}

		public void SetValueLastPout(double value, int DeviceControlId)
		{
			// Stores LastPout and then clears its dirty flag, following the same order as the
			// other setters.
			Runtime.SetDeviceParamDouble(DeviceControlId, LastPout, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastPout, false);
		}

		public void SetValueLastPout(double value)
		{
			SetValueLastPout(value, this.DeviceControlStdConnId);
		}

		public double GetValueLastPout(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, LastPout, out bIsDirty);
		}

		public double GetValueLastPout(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, LastPout, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedLastEfficiency(double value, int DeviceControlId)
		{
			// Same rule for LastEfficiency, with exact double equality and the block-wide force
			// check.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, LastEfficiency) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastEfficiency))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedLastEfficiency(double value)
		{
			return IsDirtyOrDiffOrForcedLastEfficiency(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffLastEfficiency(double value, int DeviceControlId)
		{
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, LastEfficiency) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastEfficiency);
		}

		public bool IsDirtyOrDiffLastEfficiency(double value)
		{
			return IsDirtyOrDiffLastEfficiency(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyLastEfficiency(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastEfficiency, true);
		}

		public void SetDirtyLastEfficiency()
		{
			SetDirtyLastEfficiency(this.DeviceControlStdConnId);
		}

		public void SetValueLastEfficiency(double value, int DeviceControlId)
		{
			// Stores LastEfficiency and then clears its dirty flag.
			Runtime.SetDeviceParamDouble(DeviceControlId, LastEfficiency, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastEfficiency, false);
		}

		public void SetValueLastEfficiency(double value)
		{
			SetValueLastEfficiency(value, this.DeviceControlStdConnId);
		}

		public double GetValueLastEfficiency(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, LastEfficiency, out bIsDirty);
		}

		public double GetValueLastEfficiency(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, LastEfficiency, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedLastIamp(double value, int DeviceControlId)
		{
			// Same rule for LastIamp: a differing value, a dirty flag or the force command each
			// make the result true.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, LastIamp) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastIamp))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedLastIamp(double value)
		{
			return IsDirtyOrDiffOrForcedLastIamp(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffLastIamp(double value, int DeviceControlId)
		{
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, LastIamp) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastIamp);
		}

		public bool IsDirtyOrDiffLastIamp(double value)
		{
			return IsDirtyOrDiffLastIamp(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyLastIamp(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastIamp, true);
		}

		public void SetDirtyLastIamp()
		{
			SetDirtyLastIamp(this.DeviceControlStdConnId);
		}

		public void SetValueLastIamp(double value, int DeviceControlId)
		{
			// Stores LastIamp and then clears its dirty flag.
			Runtime.SetDeviceParamDouble(DeviceControlId, LastIamp, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastIamp, false);
		}

		public void SetValueLastIamp(double value)
		{
			SetValueLastIamp(value, this.DeviceControlStdConnId);
		}

		public double GetValueLastIamp(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, LastIamp, out bIsDirty);
		}

		public double GetValueLastIamp(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, LastIamp, out bIsDirty);
		}

		public bool IsDirtyOrDiffOrForcedLastBPhase(double value, int DeviceControlId)
		{
			// Same rule for LastBPhase. For example, stored 0 and dirty right after a connection
			// opens gives true even for value 0.
			return !((Runtime.GetDeviceParamDouble(DeviceControlId, LastBPhase) == value) && (!Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastBPhase))) || Runtime.GetForceCommand(BlockId);
		}

		public bool IsDirtyOrDiffOrForcedLastBPhase(double value)
		{
			return IsDirtyOrDiffOrForcedLastBPhase(value, this.DeviceControlStdConnId);
		}

		public bool IsDirtyOrDiffLastBPhase(double value, int DeviceControlId)
		{
			return !(Runtime.GetDeviceParamDouble(DeviceControlId, LastBPhase) == value) || Runtime.GetDeviceParamDirtyFlag(DeviceControlId, LastBPhase);
		}

		public bool IsDirtyOrDiffLastBPhase(double value)
		{
			return IsDirtyOrDiffLastBPhase(value, this.DeviceControlStdConnId);
		}

		public void SetDirtyLastBPhase(int DeviceControlId)
		{
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastBPhase, true);
		}

		public void SetDirtyLastBPhase()
		{
			SetDirtyLastBPhase(this.DeviceControlStdConnId);
		}

		public void SetValueLastBPhase(double value, int DeviceControlId)
		{
			// Stores LastBPhase and then clears its dirty flag.
			Runtime.SetDeviceParamDouble(DeviceControlId, LastBPhase, value);
			Runtime.SetDeviceParamDirtyFlag(DeviceControlId, LastBPhase, false);
		}

		public void SetValueLastBPhase(double value)
		{
			SetValueLastBPhase(value, this.DeviceControlStdConnId);
		}

		public double GetValueLastBPhase(int DeviceControlId, ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(DeviceControlId, LastBPhase, out bIsDirty);
		}

		public double GetValueLastBPhase(ref bool bIsDirty)
		{
			return Runtime.GetDeviceParamDouble(this.DeviceControlStdConnId, LastBPhase, out bIsDirty);
		}

		public void SetDirtyAllParameters(int DeviceControlId)
		{
			// Delegates to the runtime for the given connection. VisaOpen and VisaStdOpen call it
			// after zeroing every parameter, which leaves every parameter reporting dirty.
			Runtime.SetDirtyAllParameters(DeviceControlId);
		}

		public void SetDirtyAllParameters()
		{
			// Marks every parameter of the standard connection dirty. There is no guard, so this
			// runs against id 0 when no standard connection is open.
			Runtime.SetDirtyAllParameters(this.DeviceControlStdConnId);
		}

		//Create function for Script Block Function
		public InitType CreateInitType(bool ForceScpi, string VisaResource)
		{
			// Builds the Init request from plain arguments so that C# callers can reach the same
			// virtual Init that the message path uses.
			InitType Param = new InitType();

			Param.ForceScpi = ForceScpi;
			Param.VisaResource = VisaResource;

			return Param;
		}

		public PrintIdentityType CreatePrintIdentityType()
		{
			PrintIdentityType Param = new PrintIdentityType();


			return Param;
		}

		public OpenType CreateOpenType()
		{
			OpenType Param = new OpenType();


			return Param;
		}

		public CloseType CreateCloseType()
		{
			CloseType Param = new CloseType();


			return Param;
		}

		public ResetType CreateResetType()
		{
			ResetType Param = new ResetType();


			return Param;
		}

		public InitDohertyType CreateInitDohertyType(double InputAttenuation, double RefLevOffset, double AclrSpan, double CcdfResBandw, int NoSamples, bool ResetInstrument, int Frequency)
		{
			// Copies the arguments field by field. No range or consistency checks are made, so
			// values such as a negative NoSamples reach the handler unchanged.
			InitDohertyType Param = new InitDohertyType();

			Param.InputAttenuation = InputAttenuation;
			Param.RefLevOffset = RefLevOffset;
			Param.AclrSpan = AclrSpan;
			Param.CcdfResBandw = CcdfResBandw;
			Param.NoSamples = NoSamples;
			Param.ResetInstrument = ResetInstrument;
			Param.Frequency = Frequency;

			return Param;
		}

		public InitSweepType CreateInitSweepType()
		{
			InitSweepType Param = new InitSweepType();


			return Param;
		}

		public InitCalType CreateInitCalType()
		{
			InitCalType Param = new InitCalType();


			return Param;
		}

		public InitImmType CreateInitImmType()
		{
			InitImmType Param = new InitImmType();


			return Param;
		}

		public QueryAcPowerType CreateQueryAcPowerType()
		{
			QueryAcPowerType Param = new QueryAcPowerType();


			return Param;
		}

		public SetOutputLossType CreateSetOutputLossType(string OutputPath, double Frequency)
		{
			// OutputPath and Frequency are copied as given. A null OutputPath is not rejected
			// here.
			SetOutputLossType Param = new SetOutputLossType();

			Param.OutputPath = OutputPath;
			Param.Frequency = Frequency;

			return Param;
		}

		public SetAnalyzerType CreateSetAnalyzerType(double Frequency)
		{
			SetAnalyzerType Param = new SetAnalyzerType();

			Param.Frequency = Frequency;

			return Param;
		}

		public AnalyzerMeasureType CreateAnalyzerMeasureType()
		{
			AnalyzerMeasureType Param = new AnalyzerMeasureType();


			return Param;
		}

		public SCPIWriteTillDoneType CreateSCPIWriteTillDoneType(int TimeoutSec, bool WaitForever, string ScpiCmd)
		{
			// TimeoutSec, WaitForever and ScpiCmd are copied unchanged. This builder does not
			// decide how they relate to each other; the handler does.
			SCPIWriteTillDoneType Param = new SCPIWriteTillDoneType();

			Param.TimeoutSec = TimeoutSec;
			Param.WaitForever = WaitForever;
			Param.ScpiCmd = ScpiCmd;

			return Param;
		}

		public SCPIWriteType CreateSCPIWriteType(string ScpiCmd)
		{
			SCPIWriteType Param = new SCPIWriteType();

			Param.ScpiCmd = ScpiCmd;

			return Param;
		}

		public SCPIReadType CreateSCPIReadType()
		{
			SCPIReadType Param = new SCPIReadType();


			return Param;
		}

		public SCPIQueryType CreateSCPIQueryType(string ScpiCmd)
		{
			SCPIQueryType Param = new SCPIQueryType();

			Param.ScpiCmd = ScpiCmd;

			return Param;
		}

		public GetSkipFlagStatusType CreateGetSkipFlagStatusType()
		{
			GetSkipFlagStatusType Param = new GetSkipFlagStatusType();


			return Param;
		}

		public SetAbortCriteriaType CreateSetAbortCriteriaType(double MeasCurrent, double SetVoltage, double MeasAclr, double MeasPout)
		{
			// The four criteria values are copied into the request without validation, and
			// CheckAbortCriteria later receives only a BPhase value.
			SetAbortCriteriaType Param = new SetAbortCriteriaType();

			Param.MeasCurrent = MeasCurrent;
			Param.SetVoltage = SetVoltage;
			Param.MeasAclr = MeasAclr;
			Param.MeasPout = MeasPout;

			return Param;
		}

		public CheckAbortCriteriaType CreateCheckAbortCriteriaType(double BPhase)
		{
			CheckAbortCriteriaType Param = new CheckAbortCriteriaType();

			Param.BPhase = BPhase;

			return Param;
		}

		public CheckSystemErrorType CreateCheckSystemErrorType()
		{
			CheckSystemErrorType Param = new CheckSystemErrorType();


			return Param;
		}



		//Create Script function for user block access
		public ReplyInitType Init(bool ForceScpi, string VisaResource)
		{
			// Builds the request and calls the virtual Init. A derived class that overrides
			// Init(InitType) therefore handles calls from this overload as well as runtime
			// messages.
			return Init(CreateInitType(ForceScpi, VisaResource));
		}
		public ReplyPrintIdentityType PrintIdentity()
		{
			return PrintIdentity(CreatePrintIdentityType());
		}
		public ReplyOpenType Open()
		{
			return Open(CreateOpenType());
		}
		public ReplyCloseType Close()
		{
			return Close(CreateCloseType());
		}
		public ReplyResetType Reset()
		{
			return Reset(CreateResetType());
		}
		public ReplyInitDohertyType InitDoherty(double InputAttenuation, double RefLevOffset, double AclrSpan, double CcdfResBandw, int NoSamples, bool ResetInstrument, int Frequency)
		{
			// The arguments are forwarded in the same order to CreateInitDohertyType, which copies
			// them into the request before the virtual handler runs.
			return InitDoherty(CreateInitDohertyType(InputAttenuation, RefLevOffset, AclrSpan, CcdfResBandw, NoSamples, ResetInstrument, Frequency));
		}

		public ReplyInitSweepType InitSweep()
		{
			return InitSweep(CreateInitSweepType());
		}

		public ReplyInitCalType InitCal()
		{
			return InitCal(CreateInitCalType());
		}

		public ReplyInitImmType InitImm()
		{
			return InitImm(CreateInitImmType());
		}

		public ReplyQueryAcPowerType QueryAcPower()
		{
			return QueryAcPower(CreateQueryAcPowerType());
		}

		public ReplySetOutputLossType SetOutputLoss(string OutputPath, double Frequency)
		{
			return SetOutputLoss(CreateSetOutputLossType(OutputPath, Frequency));
		}

		public ReplySetAnalyzerType SetAnalyzer(double Frequency)
		{
			return SetAnalyzer(CreateSetAnalyzerType(Frequency));
		}

		public ReplyAnalyzerMeasureType AnalyzerMeasure()
		{
			return AnalyzerMeasure(CreateAnalyzerMeasureType());
		}

		public ReplySCPIWriteTillDoneType SCPIWriteTillDone(int TimeoutSec, bool WaitForever, string ScpiCmd)
		{
			return SCPIWriteTillDone(CreateSCPIWriteTillDoneType(TimeoutSec, WaitForever, ScpiCmd));
		}

		public ReplySCPIWriteType SCPIWrite(string ScpiCmd)
		{
			return SCPIWrite(CreateSCPIWriteType(ScpiCmd));
		}

		public ReplySCPIReadType SCPIRead()
		{
			return SCPIRead(CreateSCPIReadType());
		}

		public ReplySCPIQueryType SCPIQuery(string ScpiCmd)
		{
			return SCPIQuery(CreateSCPIQueryType(ScpiCmd));
		}

		public ReplyGetSkipFlagStatusType GetSkipFlagStatus()
		{
			return GetSkipFlagStatus(CreateGetSkipFlagStatusType());
		}

		public ReplySetAbortCriteriaType SetAbortCriteria(double MeasCurrent, double SetVoltage, double MeasAclr, double MeasPout)
		{
			return SetAbortCriteria(CreateSetAbortCriteriaType(MeasCurrent, SetVoltage, MeasAclr, MeasPout));
		}

		public ReplyCheckAbortCriteriaType CheckAbortCriteria(double BPhase)
		{
			return CheckAbortCriteria(CreateCheckAbortCriteriaType(BPhase));
		}

		public ReplyCheckSystemErrorType CheckSystemError()
		{
			return CheckSystemError(CreateCheckSystemErrorType());
		}

		//Get parameters data structure
		protected InitType GetParamInit(IntPtr Data)
		{
			// Wraps the native Data pointer in the request type's constructor. How the pointer is
			// read depends on that type. The callback calls this only for the Init command.
			return new InitType(Data);
		}
		protected PrintIdentityType GetParamPrintIdentity(IntPtr Data)
		{
			return new PrintIdentityType(Data);
		}
		protected OpenType GetParamOpen(IntPtr Data)
		{
			return new OpenType(Data);
		}
		protected CloseType GetParamClose(IntPtr Data)
		{
			return new CloseType(Data);
		}
		protected ResetType GetParamReset(IntPtr Data)
		{
			return new ResetType(Data);
		}
		protected InitDohertyType GetParamInitDoherty(IntPtr Data)
		{
			return new InitDohertyType(Data);
		}

		protected InitSweepType GetParamInitSweep(IntPtr Data)
		{
			return new InitSweepType(Data);
		}

		protected InitCalType GetParamInitCal(IntPtr Data)
		{
			return new InitCalType(Data);
		}

		protected InitImmType GetParamInitImm(IntPtr Data)
		{
			return new InitImmType(Data);
		}

		protected QueryAcPowerType GetParamQueryAcPower(IntPtr Data)
		{
			return new QueryAcPowerType(Data);
		}

		protected SetOutputLossType GetParamSetOutputLoss(IntPtr Data)
		{
			return new SetOutputLossType(Data);
		}

		protected SetAnalyzerType GetParamSetAnalyzer(IntPtr Data)
		{
			return new SetAnalyzerType(Data);
		}

		protected AnalyzerMeasureType GetParamAnalyzerMeasure(IntPtr Data)
		{
			return new AnalyzerMeasureType(Data);
		}

		protected SCPIWriteTillDoneType GetParamSCPIWriteTillDone(IntPtr Data)
		{
			return new SCPIWriteTillDoneType(Data);
		}

		protected SCPIWriteType GetParamSCPIWrite(IntPtr Data)
		{
			return new SCPIWriteType(Data);
		}

		protected SCPIReadType GetParamSCPIRead(IntPtr Data)
		{
			return new SCPIReadType(Data);
		}

		protected SCPIQueryType GetParamSCPIQuery(IntPtr Data)
		{
			return new SCPIQueryType(Data);
		}

		protected GetSkipFlagStatusType GetParamGetSkipFlagStatus(IntPtr Data)
		{
			return new GetSkipFlagStatusType(Data);
		}

		protected SetAbortCriteriaType GetParamSetAbortCriteria(IntPtr Data)
		{
			return new SetAbortCriteriaType(Data);
		}

		protected CheckAbortCriteriaType GetParamCheckAbortCriteria(IntPtr Data)
		{
			return new CheckAbortCriteriaType(Data);
		}

		protected CheckSystemErrorType GetParamCheckSystemError(IntPtr Data)
		{
			return new CheckSystemErrorType(Data);
		}


		//Create function for reply message
		public ReplyInitType CreateReplyInitType(string ReplyMessage)
		{
			// Fills ReplyMessage, the only member this helper sets. A handler can build its reply
			// here and return it, and the callback then sends it as is.
			ReplyInitType replyMsg = new ReplyInitType();
			replyMsg.ReplyMessage = ReplyMessage;


			return replyMsg;
		}
		public ReplyPrintIdentityType CreateReplyPrintIdentityType()
		{
			ReplyPrintIdentityType replyMsg = new ReplyPrintIdentityType();


			return replyMsg;
		}
		public ReplyOpenType CreateReplyOpenType()
		{
			ReplyOpenType replyMsg = new ReplyOpenType();


			return replyMsg;
		}
		public ReplyCloseType CreateReplyCloseType()
		{
			ReplyCloseType replyMsg = new ReplyCloseType();


			return replyMsg;
		}
		public ReplyResetType CreateReplyResetType()
		{
			ReplyResetType replyMsg = new ReplyResetType();


			return replyMsg;
		}
		public ReplyInitDohertyType CreateReplyInitDohertyType()
		{
			ReplyInitDohertyType replyMsg = new ReplyInitDohertyType();


			return replyMsg;
		}

		public ReplyInitSweepType CreateReplyInitSweepType()
		{
			ReplyInitSweepType replyMsg = new ReplyInitSweepType();


			return replyMsg;
		}

		public ReplyInitCalType CreateReplyInitCalType()
		{
			ReplyInitCalType replyMsg = new ReplyInitCalType();


			return replyMsg;
		}

		public ReplyInitImmType CreateReplyInitImmType(int Reply)
		{
			ReplyInitImmType replyMsg = new ReplyInitImmType();
			// Sets the integer Reply and nothing else. ReplySCPIWriteTillDoneType is built the
			// same way further down.
			replyMsg.Reply = Reply;


			return replyMsg;
		}

		public ReplyQueryAcPowerType CreateReplyQueryAcPowerType(string AclrString)
		{
			ReplyQueryAcPowerType replyMsg = new ReplyQueryAcPowerType();
			// AclrString is stored unchanged; this helper does no parsing or formatting of it.
			replyMsg.AclrString = AclrString;


			return replyMsg;
		}

		public ReplySetOutputLossType CreateReplySetOutputLossType()
		{
			ReplySetOutputLossType replyMsg = new ReplySetOutputLossType();


			return replyMsg;
		}

		public ReplySetAnalyzerType CreateReplySetAnalyzerType()
		{
			ReplySetAnalyzerType replyMsg = new ReplySetAnalyzerType();


			return replyMsg;
		}

		public ReplyAnalyzerMeasureType CreateReplyAnalyzerMeasureType()
		{
			ReplyAnalyzerMeasureType replyMsg = new ReplyAnalyzerMeasureType();


			return replyMsg;
		}

		public ReplySCPIWriteTillDoneType CreateReplySCPIWriteTillDoneType(int Reply)
		{
			ReplySCPIWriteTillDoneType replyMsg = new ReplySCPIWriteTillDoneType();
			replyMsg.Reply = Reply;


			return replyMsg;
		}

		public ReplySCPIWriteType CreateReplySCPIWriteType()
		{
			ReplySCPIWriteType replyMsg = new ReplySCPIWriteType();


			return replyMsg;
		}

		public ReplySCPIReadType CreateReplySCPIReadType(string ReplyMessage)
		{
			ReplySCPIReadType replyMsg = new ReplySCPIReadType();
			replyMsg.ReplyMessage = ReplyMessage;


			return replyMsg;
		}

		public ReplySCPIQueryType CreateReplySCPIQueryType(string ReplyMessage)
		{
			ReplySCPIQueryType replyMsg = new ReplySCPIQueryType();
			replyMsg.ReplyMessage = ReplyMessage;


			return replyMsg;
		}

		public ReplyGetSkipFlagStatusType CreateReplyGetSkipFlagStatusType(bool SkipFlag)
		{
			ReplyGetSkipFlagStatusType replyMsg = new ReplyGetSkipFlagStatusType();
			// The reply's SkipFlag member is set from the argument. It is not read from the
			// SkipFlag device parameter.
			replyMsg.SkipFlag = SkipFlag;


			return replyMsg;
		}

		public ReplySetAbortCriteriaType CreateReplySetAbortCriteriaType()
		{
			ReplySetAbortCriteriaType replyMsg = new ReplySetAbortCriteriaType();


			return replyMsg;
		}

		public ReplyCheckAbortCriteriaType CreateReplyCheckAbortCriteriaType()
		{
			ReplyCheckAbortCriteriaType replyMsg = new ReplyCheckAbortCriteriaType();


			return replyMsg;
		}

		public ReplyCheckSystemErrorType CreateReplyCheckSystemErrorType()
		{
			ReplyCheckSystemErrorType replyMsg = new ReplyCheckSystemErrorType();


			return replyMsg;
		}

		//Send Reply message back to Port, if  attribute in function is True for having return message routed back everytime when function is called
		private void SendReplyInit(ref IntPtr Replier, string Identity, ReplyInitType replyMsg)
		{
			// Both pointers start at zero and are filled by the allocation calls below. This
			// method owns both buffers and frees them before returning.
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			// The reply serialises itself into msgPtr and returns the length in bytes. PrepareData
			// uses that length to size the data block.
			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			// PrepareData is given the request type InitType, not the reply type, together with
			// the message length. The resulting block and length are what SendReplyMsgData sends.
			int dataLength = PrepareData<InitType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			// Both buffers are released with FreeHGlobal after the send, once the runtime call has
			// returned.
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}
		private void SendReplyPrintIdentity(ref IntPtr Replier, string Identity, ReplyPrintIdentityType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<PrintIdentityType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}
		private void SendReplyOpen(ref IntPtr Replier, string Identity, ReplyOpenType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<OpenType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}
		private void SendReplyClose(ref IntPtr Replier, string Identity, ReplyCloseType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<CloseType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}
		private void SendReplyReset(ref IntPtr Replier, string Identity, ReplyResetType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<ResetType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}
		private void SendReplyInitDoherty(ref IntPtr Replier, string Identity, ReplyInitDohertyType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			// Same allocate, send and free sequence, keyed on InitDohertyType for the data block.
			int dataLength = PrepareData<InitDohertyType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyInitSweep(ref IntPtr Replier, string Identity, ReplyInitSweepType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<InitSweepType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyInitCal(ref IntPtr Replier, string Identity, ReplyInitCalType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<InitCalType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyInitImm(ref IntPtr Replier, string Identity, ReplyInitImmType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<InitImmType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyQueryAcPower(ref IntPtr Replier, string Identity, ReplyQueryAcPowerType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<QueryAcPowerType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySetOutputLoss(ref IntPtr Replier, string Identity, ReplySetOutputLossType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			// Same sequence as SendReplyInit, keyed on SetOutputLossType for the data block.
			int dataLength = PrepareData<SetOutputLossType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySetAnalyzer(ref IntPtr Replier, string Identity, ReplySetAnalyzerType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<SetAnalyzerType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyAnalyzerMeasure(ref IntPtr Replier, string Identity, ReplyAnalyzerMeasureType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<AnalyzerMeasureType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySCPIWriteTillDone(ref IntPtr Replier, string Identity, ReplySCPIWriteTillDoneType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			// Same sequence, keyed on SCPIWriteTillDoneType for the data block.
			int dataLength = PrepareData<SCPIWriteTillDoneType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySCPIWrite(ref IntPtr Replier, string Identity, ReplySCPIWriteType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<SCPIWriteType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySCPIRead(ref IntPtr Replier, string Identity, ReplySCPIReadType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<SCPIReadType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySCPIQuery(ref IntPtr Replier, string Identity, ReplySCPIQueryType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<SCPIQueryType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyGetSkipFlagStatus(ref IntPtr Replier, string Identity, ReplyGetSkipFlagStatusType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<GetSkipFlagStatusType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplySetAbortCriteria(ref IntPtr Replier, string Identity, ReplySetAbortCriteriaType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<SetAbortCriteriaType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyCheckAbortCriteria(ref IntPtr Replier, string Identity, ReplyCheckAbortCriteriaType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			int dataLength = PrepareData<CheckAbortCriteriaType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}

		private void SendReplyCheckSystemError(ref IntPtr Replier, string Identity, ReplyCheckSystemErrorType replyMsg)
		{
			IntPtr dataPtr = IntPtr.Zero;
			IntPtr msgPtr = IntPtr.Zero;

			int msgLength = replyMsg.AllocateMessage(ref msgPtr);
			// The last of the reply senders, keyed on CheckSystemErrorType. Each sender is called
			// only from its own branch in ReceiveMessageUserCallback.
			int dataLength = PrepareData<CheckSystemErrorType>(ref dataPtr, msgLength);
			SendReplyMsgData(ref Replier, Identity, dataPtr, msgPtr, dataLength);
			Marshal.FreeHGlobal(dataPtr);
			Marshal.FreeHGlobal(msgPtr);
		}


		public ReplyCheckBlockType CreateReplyCheckBlockType(bool result, string exception)
		{
			// Sets both members from the arguments. Neither of the two methods here is called from
			// the message dispatch in this class.
			ReplyCheckBlockType replyMsg = new ReplyCheckBlockType();
			replyMsg.Result = result;
			replyMsg.Exception = exception;

			return replyMsg;
		}

		public ReplyCatchType CreateReplyCatchType()
		{
			// Returns a reply with no members set.
			ReplyCatchType replyMsg = new ReplyCatchType();

			return replyMsg;
		}

		/// <summary>
		/// The id of the new connection is returned through Id, and the runtime status is the
		/// return value. The parameters reset below are those of the new connection.
		/// </summary>
		public int VisaOpen(string ResourceString, ref int Id)
		{
			// The status starts at 0 and is replaced by the runtime's return value on both
			// branches below.
			int retval = 0;
			//check sub-address
			if (ResourceString.Contains("/"))
			{
				// A "/" separates the resource from a numeric sub-address. For example, "ADDR/2"
				// opens "ADDR" with sub-address 2, and any text after a second "/" is ignored. A
				// non-numeric part such as "ADDR/x" makes Convert.ToUInt32 throw FormatException,
				// and "ADDR/-1" throws OverflowException, before the runtime is called.
				string[] ArrAddr = ResourceString.Split('/');
				retval = Runtime.VisaOpenConn(ArrAddr[0], BlockId, out Id, Convert.ToUInt32(ArrAddr[1]));
			}
			else
			{
				// Without a "/", the whole string is passed as the resource and no sub-address is
				// given.
				retval = Runtime.VisaOpenConn(ResourceString, BlockId, out Id);
			}

			//init all parameters
			SetValueCurrentOutputLoss(0, Id);
			// Parameter initialisation runs whatever retval holds, so a failed open still writes
			// zero values under whatever Id the runtime returned.
			SetValueCurrentOutputPath(String.Empty, Id);
			SetValueCurrentOutputLossFreq(0, Id); //freq in GHz 
			SetValueSkipFlag(false, Id);
			SetValueLastAclr(0, Id);
			// Each parameter gets its zero value here and is then marked dirty again below.
			SetValueLastPout(0, Id); //unit: dBm
			SetValueLastEfficiency(0, Id);
			SetValueLastIamp(0, Id);
			SetValueLastBPhase(0, Id); //unit degrees

			// The setters above each cleared their dirty flag, and this marks every parameter
			// dirty again. The first IsDirtyOrDiff check on any parameter therefore returns true,
			// even for a value of 0.
			SetDirtyAllParameters(Id);


			// Only the runtime status is returned. The new connection id reaches the caller
			// through Id.
			return retval;
		}

		public int VisaStdOpen(string ResourceString)
		{
			// Same open logic as VisaOpen, but the runtime writes the id straight into
			// DeviceControlStdConnId. The Std methods and the id-less accessors use this id from
			// then on.
			int retval = 0;
			//check sub-address
			if (ResourceString.Contains("/"))
			{
				string[] ArrAddr = ResourceString.Split('/');
				// Same "/" split as VisaOpen: "ADDR/2" opens "ADDR" with sub-address 2, and a
				// non-numeric sub-address throws before the runtime is called.
				retval = Runtime.VisaOpenConn(ArrAddr[0], BlockId, out DeviceControlStdConnId, Convert.ToUInt32(ArrAddr[1]));
			}
			else
			{
				retval = Runtime.VisaOpenConn(ResourceString, BlockId, out DeviceControlStdConnId);
			}

			//init all parameters
			SetValueCurrentOutputLoss(0);
			// These id-less setters now act on the id that was just stored, so the zero values
			// land on the new standard connection.
			SetValueCurrentOutputPath(String.Empty);
			SetValueCurrentOutputLossFreq(0); //freq in GHz 
			SetValueSkipFlag(false);
			SetValueLastAclr(0);
			SetValueLastPout(0); //unit: dBm
			SetValueLastEfficiency(0);
			SetValueLastIamp(0);
			SetValueLastBPhase(0); //unit degrees

			// Marks every parameter of the standard connection dirty, matching the state VisaOpen
			// leaves a new connection in.
			SetDirtyAllParameters();

			return retval;
		}

		public int VisaClose(int VisaConnId)
		{

			// Closes the given connection only. DeviceControlStdConnId is not changed, even if it
			// holds this same id.
			return Runtime.VisaCloseConn(VisaConnId);
		}

		public Int64 VisaGetStatus(int VisaConnId)
		{

			return Runtime.VisaGetStatus(VisaConnId);
		}

		public void VisaResetStatus(int VisaConnId)
		{
			Runtime.VisaResetStatus(VisaConnId);
		}

		public int VisaWrite(int VisaConnId, string WriteStr)
		{

			return Runtime.VisaWriteConn(VisaConnId, WriteStr);
		}

		public int VisaRead(int VisaConnId, out string readStr, int readLength = 1024)
		{

			// The result is capped at readLength, 1024 by default. The string comes back through
			// the out parameter and the return value is the runtime status.
			return Runtime.VisaReadConn(VisaConnId, out readStr, readLength);
		}

		public int VisaQuery(int VisaConnId, string WriteStr, out string readStr, int readLength = 1024)
		{

			// Writes WriteStr and reads the reply in one runtime call. The reply length is limited
			// by readLength in the same way as VisaRead.
			return Runtime.VisaQueryConn(VisaConnId, WriteStr, out readStr, readLength);
		}

		public int VisaReadUntilBufferEmpty(int VisaConnId, out string readStr)
		{

			return Runtime.VisaReadUntilBufferEmpty(VisaConnId, out readStr);
		}

		public int VisaWriteAndWaitTillDone(int VisaConnId, string WriteStr, int TimeoutmSec, bool WaitForever)
		{

			// The timeout and wait flag are forwarded unchanged. How WaitForever combines with
			// TimeoutmSec is decided by the runtime.
			return Runtime.VisaWriteAndWaitTillDone(VisaConnId, WriteStr, TimeoutmSec, WaitForever);
		}

		public bool VisaCheckOption(int VisaConnId, string Option)
		{

			return Runtime.VisaCheckOption(VisaConnId, Option);
		}

		public int VisaSaveErrorQueue(int VisaConnId)
		{

			// Returns the runtime status. VisaGetSavedErrors retrieves whatever this call stored.
			return Runtime.VisaSaveErrorQueue(VisaConnId);
		}

		public void VisaGetSavedErrors(int VisaConnId, out string buf, int bufsz)
		{
			// Fills buf from the runtime with bufsz as the size limit. The method itself returns
			// nothing.
			Runtime.VisaGetSavedErrors(VisaConnId, out buf, bufsz);
		}

		public void VisaGetResource(int VisaConnId, out string address)
		{
			Runtime.VisaGetResource(VisaConnId, out address);
		}

		public int VisaSetAttr(int VisaConnId, UInt32 attrName, UInt32 attrValue)
		{

			// Attribute name and value are passed through as raw unsigned integers; nothing here
			// interprets them.
			return Runtime.VisaConnSetAttr(VisaConnId, attrName, attrValue);
		}

		public int VisaGetAttr(int VisaConnId, UInt32 attrName, out UInt32 attrValue)
		{

			return Runtime.VisaConnGetAttr(VisaConnId, attrName, out attrValue);
		}

		/// <summary>
		/// This returns 0 until VisaStdOpen has run, and again after VisaStdClose.
		/// </summary>
		public int VisaStdGetConnId()
		{

			return DeviceControlStdConnId;
		}

		public int VisaStdClose()
		{
			// A zero id means VisaStdOpen has not set DeviceControlStdConnId. The constructor puts
			// 0 there, and a close resets it, so later Std calls stop at this guard.
			if (DeviceControlStdConnId != 0)
			{
				// The runtime status is captured before the id is cleared, so the caller gets the
				// close result even though the id is reset regardless of that result.
				int retval = Runtime.VisaCloseConn(DeviceControlStdConnId);
				// The id is reset even when the close failed. Later Std calls are then rejected by
				// their guards until VisaStdOpen runs again.
				DeviceControlStdConnId = 0;
				return retval;
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdClose: Visa standard connection not opened. Call VisaStdOpen first.");
				return -1;
			}
		}

		public Int64 VisaStdGetStatus()
		{
			// Guard used by every Std method: the runtime is called only when a standard
			// connection id has been stored.
			if (DeviceControlStdConnId != 0)
			{

				return Runtime.VisaGetStatus(DeviceControlStdConnId);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdGetStatus: Visa standard connection not opened. Call VisaStdOpen first.");
				// Without a standard connection, a fixed negative status is returned after the
				// error is logged, and no runtime call is made.
				return -1073807346L;
			}
		}

		public int VisaStdWrite(string command)
		{
			// Returns the runtime status on success, or -1 after logging when no standard
			// connection is open.
			if (DeviceControlStdConnId != 0)
			{

				return Runtime.VisaWriteConn(DeviceControlStdConnId, command);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.");
				return -1;
			}
		}
		public int VisaStdRead(out string readStr, int readLength = 1024)
		{
			if (DeviceControlStdConnId != 0)
			{

				return Runtime.VisaReadConn(DeviceControlStdConnId, out readStr, readLength);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdRead: Visa standard connection not opened. Call VisaStdOpen first.");
				// The out string must be assigned on every path, so it is set to null here. A
				// caller that reads it without checking the -1 return gets null.
				readStr = null;
				return -1;
			}
		}
		public int VisaStdQuery(string command, out string readStr, int readLength = 1024)
		{
			if (DeviceControlStdConnId != 0)
			{

				// On success, both the reply and the status come from a single runtime query on
				// the standard connection.
				return Runtime.VisaQueryConn(DeviceControlStdConnId, command, out readStr, readLength);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdQuery: Visa standard connection not opened. Call VisaStdOpen first.");
				readStr = null;
				return -1;
			}
		}

		public int VisaStdReadUntilBufferEmpty(out string readStr)
		{
			if (DeviceControlStdConnId != 0)
			{

				// Reads from the standard connection until the runtime reports its buffer empty.
				// No readLength limit applies here.
				return Runtime.VisaReadUntilBufferEmpty(DeviceControlStdConnId, out readStr);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdReadUntilBufferEmpty: Visa standard connection not opened. Call VisaStdOpen first.");
				readStr = null;
				return -1;
			}
		}
		public int VisaStdWriteAndWaitTillDone(string WriteStr, int TimeoutmSec, bool WaitForever)
		{
			if (DeviceControlStdConnId != 0)
			{

				// Forwards to the same runtime call as VisaWriteAndWaitTillDone, using the
				// standard connection id.
				return Runtime.VisaWriteAndWaitTillDone(DeviceControlStdConnId, WriteStr, TimeoutmSec, WaitForever);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaWriteAndWaitTillDone: Visa standard connection not opened. Call VisaStdOpen first.");
				return -1;
			}
		}

		public bool VisaStdCheckOption(string Option)
		{
			if (DeviceControlStdConnId != 0)
			{

				// Returns the runtime's answer. On the path below, false means no standard
				// connection is open, which the caller cannot tell apart from a missing option.
				return Runtime.VisaCheckOption(DeviceControlStdConnId, Option);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdCheckOption: Visa standard connection not opened. Call VisaStdOpen first.");
				// Without a connection the result is false, so a caller sees the same value as for
				// an option the instrument lacks; only the logged error tells the two apart.
				return false;
			}
		}

		public int VisaStdSaveErrorQueue()
		{
			if (DeviceControlStdConnId != 0)
			{

				return Runtime.VisaSaveErrorQueue(DeviceControlStdConnId);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaSaveErrorQueue: Visa standard connection not opened. Call VisaStdOpen first.");
				return -1;
			}
		}

		public void VisaStdGetSavedErrors(out string buf, int bufsz)
		{
			if (DeviceControlStdConnId != 0)
			{
				// Fills buf from the standard connection's saved errors, using bufsz as the limit.
				Runtime.VisaGetSavedErrors(DeviceControlStdConnId, out buf, bufsz);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdGetSavedErrors: Visa standard connection not opened. Call VisaStdOpen first.");
				// buf is set to null because out parameters must be assigned; no error text is
				// produced on this path.
				buf = null;
			}
		}

		public void VisaStdGetResource(out string address)
		{
			if (DeviceControlStdConnId != 0)
			{
				// Returns the resource address of the standard connection through address.
				Runtime.VisaGetResource(DeviceControlStdConnId, out address);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdGetResource: Visa standard connection not opened. Call VisaStdOpen first.");
				address = null;
			}
		}

		public int VisaStdSetAttr(UInt32 attrName, UInt32 attrValue)
		{
			if (DeviceControlStdConnId != 0)
			{

				// Attribute name and value are forwarded unchanged; the runtime status is
				// returned.
				return Runtime.VisaConnSetAttr(DeviceControlStdConnId, attrName, attrValue);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdSetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
				return -1;
			}
		}

		public int VisaStdGetAttr(UInt32 attrName, out UInt32 attrValue)
		{
			if (DeviceControlStdConnId != 0)
			{

				return Runtime.VisaConnGetAttr(DeviceControlStdConnId, attrName, out attrValue);
			}
			else
			{
				SendLogConsole(eLogLevel.Error, "VisaStdGetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
				// attrValue is set to 0 on the failure path, so a caller must check the -1 return
				// rather than the value.
				attrValue = 0;
				return -1;
			}
		}
	}
}
