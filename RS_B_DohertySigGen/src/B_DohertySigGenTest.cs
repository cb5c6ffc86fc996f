#pragma warning disable 1591

namespace RS_B_DohertySigGen
{
	using RS_Common;
	using RS_QuickStep;
	using System;

	/// <summary>
	/// Derives from B_DohertySigGen to use its PrepareData and SendAsyncMsgData. It keeps no fields
	/// of its own, so each method works only from its arguments and the base instance, and calls
	/// for different operations share nothing but that base.
	/// </summary>
	public class B_DohertySigGenTest : B_DohertySigGen
	{
		/// <summary>
		/// Passes all four arguments unchanged to the base constructor and adds no setup. The log
		/// level and callback interface mean only what the base class does with them.
		/// </summary>
		public B_DohertySigGenTest(string Id, string BlockName, RS_Common. eLogLevel LogLevel, int callbackInterface) : base(Id, BlockName, LogLevel, callbackInterface)
		{
		}

		/// <summary>
		/// ForceScpi and VisaResource are copied into an InitType and sent synchronously. The
		/// method returns only when Runtime.SendSyncMsgData hands back a reply pointer, which is
		/// then wrapped in ReplyInitType.
		/// </summary>
		public ReplyInitType SendSyncInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
		{
			// Both pointers start at zero and are filled through the ref calls below. _array
			// receives the request's payload and _msg the prepared message, and both are freed
			// before the method returns.
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitType request = new InitType()
			{
		ForceScpi = ForceScpi, 
		VisaResource = VisaResource		};
			// AllocateMessage has to run first because the length it returns is the input
			// PrepareData takes. If the two calls were swapped, PrepareData would get an unset
			// length.
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitType>(ref _msg, length);
			// The literal "Init" names the message on the wire. The same literal appears in all
			// four Init methods, so renaming the message means changing it in each of them.
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "Init", _msg, _array, msgLen);
			// Both buffers are released as soon as the send returns and before the reply is
			// wrapped. Nothing after this point may read _msg or _array.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			// The reply pointer is passed to ReplyInitType without being freed in this method.
			return new ReplyInitType(_reply);
		}

		/// <summary>
		/// Builds the same Init request as the synchronous call, but sends it through the base
		/// class's SendAsyncMsgData and returns nothing. The caller gets no reply object from this
		/// method.
		/// </summary>
		public void SendAsyncInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitType request = new InitType()
			{
		ForceScpi = ForceScpi, 
		VisaResource = VisaResource		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "Init", _msg, _array, msgLen);
			// As in the synchronous form, both buffers are freed right after the asynchronous send
			// call returns.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Sends Init through Runtime.SendAsyncReplyMsgData and returns nothing. To get the
		/// ReplyInitType, call WaitAsyncReplyInit afterwards with the same BlockId and PortId.
		/// </summary>
		public void SendAsyncReplyInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitType request = new InitType()
			{
		ForceScpi = ForceScpi, 
		VisaResource = VisaResource		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Init", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Builds no request. It wraps whatever pointer Runtime.WaitForAsyncReply returns for this
		/// block and port, so it belongs after SendAsyncReplyInit for the same pair.
		/// </summary>
		public ReplyInitType WaitAsyncReplyInit(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyInitType(_reply);
		}

		/// <summary>
		/// PrintIdentity carries no fields, yet the request still goes through AllocateMessage and
		/// PrepareData. The buffer handling and both frees therefore match the operations that do
		/// carry data.
		/// </summary>
		public ReplyPrintIdentityType SendSyncPrintIdentity(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// The empty initializer leaves every field of the request at its default value.
			PrintIdentityType request = new PrintIdentityType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<PrintIdentityType>(ref _msg, length);
			// The send blocks until the runtime returns a reply pointer. Only after that are the
			// two buffers released and ReplyPrintIdentityType built.
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "PrintIdentity", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyPrintIdentityType(_reply);
		}

		/// <summary>
		/// Fire-and-forget version of PrintIdentity. The empty request goes to the base class's
		/// SendAsyncMsgData, and no reply is produced here.
		/// </summary>
		public void SendAsyncPrintIdentity(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			PrintIdentityType request = new PrintIdentityType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<PrintIdentityType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "PrintIdentity", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Sends the empty PrintIdentity request through Runtime.SendAsyncReplyMsgData. The result
		/// is picked up later by WaitAsyncReplyPrintIdentity with the same block and port.
		/// </summary>
		public void SendAsyncReplyPrintIdentity(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			PrintIdentityType request = new PrintIdentityType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<PrintIdentityType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "PrintIdentity", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplyPrintIdentityType. Call it
		/// after SendAsyncReplyPrintIdentity for the same BlockId and PortId.
		/// </summary>
		public ReplyPrintIdentityType WaitAsyncReplyPrintIdentity(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyPrintIdentityType(_reply);
		}

		/// <summary>
		/// Open takes no arguments besides the routing pair. An empty OpenType is serialized and
		/// sent synchronously, and the reply comes back as ReplyOpenType.
		/// </summary>
		public ReplyOpenType SendSyncOpen(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OpenType request = new OpenType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			// PrepareData is given the type argument OpenType so it prepares the message for this
			// request type. It uses the length just returned by AllocateMessage.
			int msgLen = base.PrepareData<OpenType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "Open", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyOpenType(_reply);
		}

		/// <summary>
		/// Asynchronous Open with no reply value. The buffers are still freed as soon as the base
		/// send returns.
		/// </summary>
		public void SendAsyncOpen(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OpenType request = new OpenType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<OpenType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "Open", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Open variant that sends through Runtime.SendAsyncReplyMsgData. Collect its result with
		/// WaitAsyncReplyOpen for the same block and port.
		/// </summary>
		public void SendAsyncReplyOpen(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OpenType request = new OpenType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<OpenType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Open", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Turns the pointer from Runtime.WaitForAsyncReply into ReplyOpenType. This method does no
		/// other checking or conversion.
		/// </summary>
		public ReplyOpenType WaitAsyncReplyOpen(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyOpenType(_reply);
		}

		/// <summary>
		/// Close has no request fields. The empty CloseType follows the usual allocate, prepare,
		/// send and free sequence and returns ReplyCloseType.
		/// </summary>
		public ReplyCloseType SendSyncClose(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CloseType request = new CloseType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CloseType>(ref _msg, length);
			// "Close" is the message name passed to the runtime. It must stay identical to the
			// literal used in the other three Close methods.
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "Close", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyCloseType(_reply);
		}

		/// <summary>
		/// Sends Close asynchronously through the base class. Unlike SendSyncClose, nothing comes
		/// back to the caller.
		/// </summary>
		public void SendAsyncClose(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CloseType request = new CloseType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CloseType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "Close", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Sends Close through Runtime.SendAsyncReplyMsgData. The ReplyCloseType is obtained
		/// separately through WaitAsyncReplyClose.
		/// </summary>
		public void SendAsyncReplyClose(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CloseType request = new CloseType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CloseType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Close", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Waits through Runtime.WaitForAsyncReply for the given block and port and wraps the
		/// result as ReplyCloseType.
		/// </summary>
		public ReplyCloseType WaitAsyncReplyClose(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyCloseType(_reply);
		}

		/// <summary>
		/// Reset has no request fields. The empty ResetType is sent synchronously, and the returned
		/// pointer becomes ReplyResetType.
		/// </summary>
		public ReplyResetType SendSyncReset(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			ResetType request = new ResetType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<ResetType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "Reset", _msg, _array, msgLen);
			// These frees run after the send has returned but before the reply object exists. The
			// reply therefore never depends on _msg or _array.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyResetType(_reply);
		}

		/// <summary>
		/// Asynchronous Reset through the base class's SendAsyncMsgData, with no reply object
		/// returned.
		/// </summary>
		public void SendAsyncReset(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			ResetType request = new ResetType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<ResetType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "Reset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Reset variant for the send-then-wait pattern. Follow it with WaitAsyncReplyReset using
		/// the same block and port.
		/// </summary>
		public void SendAsyncReplyReset(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			ResetType request = new ResetType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<ResetType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Reset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply pointer as ReplyResetType. No request is built and nothing is
		/// freed here.
		/// </summary>
		public ReplyResetType WaitAsyncReplyReset(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyResetType(_reply);
		}

		/// <summary>
		/// Copies Waveform, ResetInstrument and Frequency into an InitDohertyType and sends it
		/// synchronously. For example, the arguments ("w", true, 1000) give a request with those
		/// three values, sent as "InitDoherty".
		/// </summary>
		public ReplyInitDohertyType SendSyncInitDoherty(string BlockId, string PortId, string Waveform, bool ResetInstrument, int Frequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// Frequency is an int here, so only whole values can be passed through these four
			// methods. The value goes into the request unchanged.
			InitDohertyType request = new InitDohertyType()
			{
		Waveform = Waveform, 
		ResetInstrument = ResetInstrument, 
		Frequency = Frequency		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitDohertyType>(ref _msg, length);
			// The send blocks until a reply pointer is returned. That pointer becomes
			// ReplyInitDohertyType once both buffers are freed.
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "InitDoherty", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyInitDohertyType(_reply);
		}

		/// <summary>
		/// Same three-field request as the synchronous form, sent through the base class's
		/// SendAsyncMsgData without a reply.
		/// </summary>
		public void SendAsyncInitDoherty(string BlockId, string PortId, string Waveform, bool ResetInstrument, int Frequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitDohertyType request = new InitDohertyType()
			{
		Waveform = Waveform, 
		ResetInstrument = ResetInstrument, 
		Frequency = Frequency		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitDohertyType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "InitDoherty", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Sends InitDoherty through Runtime.SendAsyncReplyMsgData. The caller then gets the result
		/// with WaitAsyncReplyInitDoherty.
		/// </summary>
		public void SendAsyncReplyInitDoherty(string BlockId, string PortId, string Waveform, bool ResetInstrument, int Frequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitDohertyType request = new InitDohertyType()
			{
		Waveform = Waveform, 
		ResetInstrument = ResetInstrument, 
		Frequency = Frequency		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitDohertyType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitDoherty", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer returned by Runtime.WaitForAsyncReply as ReplyInitDohertyType for the
		/// given block and port.
		/// </summary>
		public ReplyInitDohertyType WaitAsyncReplyInitDoherty(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyInitDohertyType(_reply);
		}

		/// <summary>
		/// Copies Waveform and the double CalPower into an InitCalType, sends it synchronously as
		/// "InitCal" and returns ReplyInitCalType.
		/// </summary>
		public ReplyInitCalType SendSyncInitCal(string BlockId, string PortId, string Waveform, double CalPower)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitCalType request = new InitCalType()
			{
		Waveform = Waveform, 
		CalPower = CalPower		};
			// Waveform is a string, so the request's size depends on its content. AllocateMessage
			// reports that size, and PrepareData receives it.
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitCalType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "InitCal", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyInitCalType(_reply);
		}

		/// <summary>
		/// Asynchronous InitCal. The same two fields go through the base class's SendAsyncMsgData,
		/// and nothing is returned.
		/// </summary>
		public void SendAsyncInitCal(string BlockId, string PortId, string Waveform, double CalPower)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitCalType request = new InitCalType()
			{
		Waveform = Waveform, 
		CalPower = CalPower		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitCalType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "InitCal", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// InitCal for the send-then-wait pattern. Pair it with WaitAsyncReplyInitCal on the same
		/// block and port.
		/// </summary>
		public void SendAsyncReplyInitCal(string BlockId, string PortId, string Waveform, double CalPower)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitCalType request = new InitCalType()
			{
		Waveform = Waveform, 
		CalPower = CalPower		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitCalType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitCal", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply pointer as ReplyInitCalType.
		/// </summary>
		public ReplyInitCalType WaitAsyncReplyInitCal(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyInitCalType(_reply);
		}

		/// <summary>
		/// InitSweep carries no fields. The empty InitSweepType is sent synchronously, and the
		/// reply comes back as ReplyInitSweepType.
		/// </summary>
		public ReplyInitSweepType SendSyncInitSweep(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitSweepType request = new InitSweepType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitSweepType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "InitSweep", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyInitSweepType(_reply);
		}

		/// <summary>
		/// Sends the empty InitSweep request asynchronously through the base class, with no reply.
		/// </summary>
		public void SendAsyncInitSweep(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitSweepType request = new InitSweepType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitSweepType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "InitSweep", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Sends InitSweep through Runtime.SendAsyncReplyMsgData. Collect the result with
		/// WaitAsyncReplyInitSweep.
		/// </summary>
		public void SendAsyncReplyInitSweep(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			InitSweepType request = new InitSweepType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<InitSweepType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitSweep", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplyInitSweepType.
		/// </summary>
		public ReplyInitSweepType WaitAsyncReplyInitSweep(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyInitSweepType(_reply);
		}

		/// <summary>
		/// Sets one channel's phase offset. For example, ("A", 12.5) becomes a SetPhaseOffsetType
		/// with Channel "A" and PhaseOffset 12.5, sent synchronously as "SetPhaseOffset".
		/// </summary>
		public ReplySetPhaseOffsetType SendSyncSetPhaseOffset(string BlockId, string PortId, string Channel, double PhaseOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// Channel is passed through as given. No check on its value happens in this method.
			SetPhaseOffsetType request = new SetPhaseOffsetType()
			{
		Channel = Channel, 
		PhaseOffset = PhaseOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPhaseOffsetType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetPhaseOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetPhaseOffsetType(_reply);
		}

		/// <summary>
		/// Asynchronous SetPhaseOffset with the same Channel and PhaseOffset fields and no reply
		/// object.
		/// </summary>
		public void SendAsyncSetPhaseOffset(string BlockId, string PortId, string Channel, double PhaseOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetPhaseOffsetType request = new SetPhaseOffsetType()
			{
		Channel = Channel, 
		PhaseOffset = PhaseOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPhaseOffsetType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetPhaseOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetPhaseOffset through Runtime.SendAsyncReplyMsgData. Follow it with
		/// WaitAsyncReplySetPhaseOffset for the same block and port.
		/// </summary>
		public void SendAsyncReplySetPhaseOffset(string BlockId, string PortId, string Channel, double PhaseOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetPhaseOffsetType request = new SetPhaseOffsetType()
			{
		Channel = Channel, 
		PhaseOffset = PhaseOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPhaseOffsetType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetPhaseOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySetPhaseOffsetType.
		/// </summary>
		public ReplySetPhaseOffsetType WaitAsyncReplySetPhaseOffset(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetPhaseOffsetType(_reply);
		}

		/// <summary>
		/// Same channel-plus-double shape as SetPhaseOffset, but the value lands in PowerOffset and
		/// is sent as "SetPowerOffset". The reply comes back as ReplySetPowerOffsetType.
		/// </summary>
		public ReplySetPowerOffsetType SendSyncSetPowerOffset(string BlockId, string PortId, string Channel, double PowerOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// Both fields are copied straight from the arguments. PowerOffset keeps the full
			// double value.
			SetPowerOffsetType request = new SetPowerOffsetType()
			{
		Channel = Channel, 
		PowerOffset = PowerOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPowerOffsetType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetPowerOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetPowerOffsetType(_reply);
		}

		/// <summary>
		/// Asynchronous SetPowerOffset through the base class, returning nothing.
		/// </summary>
		public void SendAsyncSetPowerOffset(string BlockId, string PortId, string Channel, double PowerOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetPowerOffsetType request = new SetPowerOffsetType()
			{
		Channel = Channel, 
		PowerOffset = PowerOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPowerOffsetType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetPowerOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetPowerOffset for the send-then-wait pattern. The reply is read later by
		/// WaitAsyncReplySetPowerOffset.
		/// </summary>
		public void SendAsyncReplySetPowerOffset(string BlockId, string PortId, string Channel, double PowerOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetPowerOffsetType request = new SetPowerOffsetType()
			{
		Channel = Channel, 
		PowerOffset = PowerOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetPowerOffsetType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetPowerOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplySetPowerOffsetType.
		/// </summary>
		public ReplySetPowerOffsetType WaitAsyncReplySetPowerOffset(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetPowerOffsetType(_reply);
		}

		/// <summary>
		/// Sends Channel and DelayOffset synchronously as "SetDelayOffset". For example, ("B",
		/// 0.002) becomes a request with exactly those two values.
		/// </summary>
		public ReplySetDelayOffsetType SendSyncSetDelayOffset(string BlockId, string PortId, string Channel, double DelayOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// The request type differs from the power and phase calls only in its value field, so
			// the matching message name must be used for each.
			SetDelayOffsetType request = new SetDelayOffsetType()
			{
		Channel = Channel, 
		DelayOffset = DelayOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetDelayOffsetType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetDelayOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetDelayOffsetType(_reply);
		}

		/// <summary>
		/// Asynchronous SetDelayOffset through the base class's SendAsyncMsgData, with no reply.
		/// </summary>
		public void SendAsyncSetDelayOffset(string BlockId, string PortId, string Channel, double DelayOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetDelayOffsetType request = new SetDelayOffsetType()
			{
		Channel = Channel, 
		DelayOffset = DelayOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetDelayOffsetType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetDelayOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetDelayOffset sent through Runtime.SendAsyncReplyMsgData. Use
		/// WaitAsyncReplySetDelayOffset to obtain the result.
		/// </summary>
		public void SendAsyncReplySetDelayOffset(string BlockId, string PortId, string Channel, double DelayOffset)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetDelayOffsetType request = new SetDelayOffsetType()
			{
		Channel = Channel, 
		DelayOffset = DelayOffset		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetDelayOffsetType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetDelayOffset", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySetDelayOffsetType.
		/// </summary>
		public ReplySetDelayOffsetType WaitAsyncReplySetDelayOffset(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetDelayOffsetType(_reply);
		}

		/// <summary>
		/// Sets a channel's Level. For example, ("A", -10.0) builds a SetLevelType with Channel "A"
		/// and Level -10.0, sent synchronously as "SetLevel".
		/// </summary>
		public ReplySetLevelType SendSyncSetLevel(string BlockId, string PortId, string Channel, double Level)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetLevelType request = new SetLevelType()
			{
		Channel = Channel, 
		Level = Level		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetLevelType>(ref _msg, length);
			// The blocking send returns the reply pointer. The buffers are freed next, and then
			// ReplySetLevelType wraps the pointer.
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetLevel", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetLevelType(_reply);
		}

		/// <summary>
		/// Asynchronous SetLevel with the same two fields and no reply object.
		/// </summary>
		public void SendAsyncSetLevel(string BlockId, string PortId, string Channel, double Level)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetLevelType request = new SetLevelType()
			{
		Channel = Channel, 
		Level = Level		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetLevelType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetLevel", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetLevel for the send-then-wait pattern. Follow it with WaitAsyncReplySetLevel on the
		/// same pair.
		/// </summary>
		public void SendAsyncReplySetLevel(string BlockId, string PortId, string Channel, double Level)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetLevelType request = new SetLevelType()
			{
		Channel = Channel, 
		Level = Level		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetLevelType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetLevel", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplySetLevelType.
		/// </summary>
		public ReplySetLevelType WaitAsyncReplySetLevel(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetLevelType(_reply);
		}

		/// <summary>
		/// Forwards a raw command string as ScpiCmd in a synchronous "SCPIWrite" message. The text
		/// is not checked or altered here.
		/// </summary>
		public ReplySCPIWriteType SendSyncSCPIWrite(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// ScpiCmd is the only field. Its length decides the size AllocateMessage reports.
			SCPIWriteType request = new SCPIWriteType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIWrite", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySCPIWriteType(_reply);
		}

		/// <summary>
		/// Asynchronous SCPIWrite through the base class. The caller receives no reply object.
		/// </summary>
		public void SendAsyncSCPIWrite(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIWriteType request = new SCPIWriteType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SCPIWrite", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SCPIWrite through Runtime.SendAsyncReplyMsgData. Read the result with
		/// WaitAsyncReplySCPIWrite.
		/// </summary>
		public void SendAsyncReplySCPIWrite(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIWriteType request = new SCPIWriteType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIWrite", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySCPIWriteType.
		/// </summary>
		public ReplySCPIWriteType WaitAsyncReplySCPIWrite(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySCPIWriteType(_reply);
		}

		/// <summary>
		/// SCPIRead sends an empty request. Whatever the block returns arrives in
		/// ReplySCPIReadType, so the useful data here is on the reply side.
		/// </summary>
		public ReplySCPIReadType SendSyncSCPIRead(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIReadType request = new SCPIReadType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIReadType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIRead", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySCPIReadType(_reply);
		}

		/// <summary>
		/// Sends the empty SCPIRead request asynchronously. With no reply object, this form returns
		/// nothing read.
		/// </summary>
		public void SendAsyncSCPIRead(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIReadType request = new SCPIReadType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIReadType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SCPIRead", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SCPIRead through Runtime.SendAsyncReplyMsgData. The data comes back through
		/// WaitAsyncReplySCPIRead.
		/// </summary>
		public void SendAsyncReplySCPIRead(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIReadType request = new SCPIReadType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIReadType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIRead", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplySCPIReadType.
		/// </summary>
		public ReplySCPIReadType WaitAsyncReplySCPIRead(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySCPIReadType(_reply);
		}

		/// <summary>
		/// Sends ScpiCmd as "SCPIQuery" and blocks until the reply arrives, combining a command and
		/// its answer in one call. This differs from a separate SCPIWrite followed by SCPIRead.
		/// </summary>
		public ReplySCPIQueryType SendSyncSCPIQuery(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIQueryType request = new SCPIQueryType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIQueryType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIQuery", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySCPIQueryType(_reply);
		}

		/// <summary>
		/// Asynchronous SCPIQuery. The command is sent, but this form gives the caller no answer.
		/// </summary>
		public void SendAsyncSCPIQuery(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIQueryType request = new SCPIQueryType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIQueryType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SCPIQuery", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SCPIQuery through Runtime.SendAsyncReplyMsgData. The answer is fetched with
		/// WaitAsyncReplySCPIQuery.
		/// </summary>
		public void SendAsyncReplySCPIQuery(string BlockId, string PortId, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIQueryType request = new SCPIQueryType()
			{
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIQueryType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIQuery", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySCPIQueryType.
		/// </summary>
		public ReplySCPIQueryType WaitAsyncReplySCPIQuery(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySCPIQueryType(_reply);
		}

		/// <summary>
		/// Sends the CommandFile string synchronously as "CopyFiles" and returns
		/// ReplyCopyFilesType. The path text is passed through unchanged.
		/// </summary>
		public ReplyCopyFilesType SendSyncCopyFiles(string BlockId, string PortId, string CommandFile)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CopyFilesType request = new CopyFilesType()
			{
		CommandFile = CommandFile		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CopyFilesType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "CopyFiles", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyCopyFilesType(_reply);
		}

		/// <summary>
		/// Asynchronous CopyFiles through the base class's SendAsyncMsgData, with no reply.
		/// </summary>
		public void SendAsyncCopyFiles(string BlockId, string PortId, string CommandFile)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CopyFilesType request = new CopyFilesType()
			{
		CommandFile = CommandFile		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CopyFilesType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "CopyFiles", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// CopyFiles through Runtime.SendAsyncReplyMsgData. Collect the result with
		/// WaitAsyncReplyCopyFiles.
		/// </summary>
		public void SendAsyncReplyCopyFiles(string BlockId, string PortId, string CommandFile)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CopyFilesType request = new CopyFilesType()
			{
		CommandFile = CommandFile		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CopyFilesType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CopyFiles", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplyCopyFilesType.
		/// </summary>
		public ReplyCopyFilesType WaitAsyncReplyCopyFiles(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyCopyFilesType(_reply);
		}

		/// <summary>
		/// Copies TimeoutSec, WaitForever and ScpiCmd into the request and sends it synchronously.
		/// For example, (30, false, "cmd") gives a request with exactly those values, and no
		/// combination of the two timing fields is checked here.
		/// </summary>
		public ReplySCPIWriteTillDoneType SendSyncSCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// The synchronous call still blocks until the runtime returns a reply, whatever
			// TimeoutSec and WaitForever hold.
			SCPIWriteTillDoneType request = new SCPIWriteTillDoneType()
			{
		TimeoutSec = TimeoutSec, 
		WaitForever = WaitForever, 
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteTillDoneType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIWriteTillDone", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySCPIWriteTillDoneType(_reply);
		}

		/// <summary>
		/// Asynchronous SCPIWriteTillDone with the same three fields and no reply object.
		/// </summary>
		public void SendAsyncSCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIWriteTillDoneType request = new SCPIWriteTillDoneType()
			{
		TimeoutSec = TimeoutSec, 
		WaitForever = WaitForever, 
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteTillDoneType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SCPIWriteTillDone", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SCPIWriteTillDone through Runtime.SendAsyncReplyMsgData. Follow it with
		/// WaitAsyncReplySCPIWriteTillDone for the same block and port.
		/// </summary>
		public void SendAsyncReplySCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SCPIWriteTillDoneType request = new SCPIWriteTillDoneType()
			{
		TimeoutSec = TimeoutSec, 
		WaitForever = WaitForever, 
		ScpiCmd = ScpiCmd		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SCPIWriteTillDoneType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIWriteTillDone", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySCPIWriteTillDoneType.
		/// </summary>
		public ReplySCPIWriteTillDoneType WaitAsyncReplySCPIWriteTillDone(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySCPIWriteTillDoneType(_reply);
		}

		/// <summary>
		/// Both Channel and OnOff are strings, so the on/off state travels as text exactly as the
		/// caller gives it. The request is sent synchronously as "OutputOnOff".
		/// </summary>
		public ReplyOutputOnOffType SendSyncOutputOnOff(string BlockId, string PortId, string Channel, string OnOff)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OutputOnOffType request = new OutputOnOffType()
			{
		Channel = Channel, 
		OnOff = OnOff		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<OutputOnOffType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "OutputOnOff", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyOutputOnOffType(_reply);
		}

		/// <summary>
		/// Asynchronous OutputOnOff through the base class, with no reply.
		/// </summary>
		public void SendAsyncOutputOnOff(string BlockId, string PortId, string Channel, string OnOff)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OutputOnOffType request = new OutputOnOffType()
			{
		Channel = Channel, 
		OnOff = OnOff		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<OutputOnOffType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "OutputOnOff", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// OutputOnOff through Runtime.SendAsyncReplyMsgData. Read the result with
		/// WaitAsyncReplyOutputOnOff.
		/// </summary>
		public void SendAsyncReplyOutputOnOff(string BlockId, string PortId, string Channel, string OnOff)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			OutputOnOffType request = new OutputOnOffType()
			{
		Channel = Channel, 
		OnOff = OnOff		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<OutputOnOffType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "OutputOnOff", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplyOutputOnOffType.
		/// </summary>
		public ReplyOutputOnOffType WaitAsyncReplyOutputOnOff(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyOutputOnOffType(_reply);
		}

		/// <summary>
		/// Copies SmwChannel, InputPath and the double RFFrequency into a SetRFPathLossType and
		/// sends it synchronously. Unlike the int Frequency elsewhere in this class, RFFrequency
		/// can carry fractional values.
		/// </summary>
		public ReplySetRFPathLossType SendSyncSetRFPathLoss(string BlockId, string PortId, string SmwChannel, string InputPath, double RFFrequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetRFPathLossType request = new SetRFPathLossType()
			{
		SmwChannel = SmwChannel, 
		InputPath = InputPath, 
		RFFrequency = RFFrequency		};
			// Two string fields make the payload length depend on both texts. AllocateMessage
			// returns that combined length for PrepareData.
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetRFPathLossType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetRFPathLoss", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetRFPathLossType(_reply);
		}

		/// <summary>
		/// Asynchronous SetRFPathLoss through the base class's SendAsyncMsgData, returning nothing.
		/// </summary>
		public void SendAsyncSetRFPathLoss(string BlockId, string PortId, string SmwChannel, string InputPath, double RFFrequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetRFPathLossType request = new SetRFPathLossType()
			{
		SmwChannel = SmwChannel, 
		InputPath = InputPath, 
		RFFrequency = RFFrequency		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetRFPathLossType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetRFPathLoss", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetRFPathLoss through Runtime.SendAsyncReplyMsgData. The result comes from
		/// WaitAsyncReplySetRFPathLoss.
		/// </summary>
		public void SendAsyncReplySetRFPathLoss(string BlockId, string PortId, string SmwChannel, string InputPath, double RFFrequency)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetRFPathLossType request = new SetRFPathLossType()
			{
		SmwChannel = SmwChannel, 
		InputPath = InputPath, 
		RFFrequency = RFFrequency		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetRFPathLossType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetRFPathLoss", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply as ReplySetRFPathLossType.
		/// </summary>
		public ReplySetRFPathLossType WaitAsyncReplySetRFPathLoss(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetRFPathLossType(_reply);
		}

		/// <summary>
		/// The largest request in this class: an int Frequency plus four doubles. For example,
		/// (1000, 20.0, 10.0, -3.0, 90.0) fills Frequency, MaxPower, PowerA, PowerBdelta and PhaseB
		/// in that order and is sent as "SetGenerator".
		/// </summary>
		public ReplySetGeneratorType SendSyncSetGenerator(string BlockId, string PortId, int Frequency, double MaxPower, double PowerA, double PowerBdelta, double PhaseB)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			// Each argument goes into the field of the same name. Swapping the positions of two
			// double arguments at a call site compiles fine but sends the wrong values.
			SetGeneratorType request = new SetGeneratorType()
			{
		Frequency = Frequency, 
		MaxPower = MaxPower, 
		PowerA = PowerA, 
		PowerBdelta = PowerBdelta, 
		PhaseB = PhaseB		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetGeneratorType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "SetGenerator", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplySetGeneratorType(_reply);
		}

		/// <summary>
		/// Asynchronous SetGenerator with the same five fields and no reply object.
		/// </summary>
		public void SendAsyncSetGenerator(string BlockId, string PortId, int Frequency, double MaxPower, double PowerA, double PowerBdelta, double PhaseB)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetGeneratorType request = new SetGeneratorType()
			{
		Frequency = Frequency, 
		MaxPower = MaxPower, 
		PowerA = PowerA, 
		PowerBdelta = PowerBdelta, 
		PhaseB = PhaseB		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetGeneratorType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "SetGenerator", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// SetGenerator through Runtime.SendAsyncReplyMsgData. Pair it with
		/// WaitAsyncReplySetGenerator on the same block and port.
		/// </summary>
		public void SendAsyncReplySetGenerator(string BlockId, string PortId, int Frequency, double MaxPower, double PowerA, double PowerBdelta, double PhaseB)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			SetGeneratorType request = new SetGeneratorType()
			{
		Frequency = Frequency, 
		MaxPower = MaxPower, 
		PowerA = PowerA, 
		PowerBdelta = PowerBdelta, 
		PhaseB = PhaseB		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<SetGeneratorType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetGenerator", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the pointer from Runtime.WaitForAsyncReply as ReplySetGeneratorType.
		/// </summary>
		public ReplySetGeneratorType WaitAsyncReplySetGenerator(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplySetGeneratorType(_reply);
		}

		/// <summary>
		/// CheckSystemError sends an empty request synchronously. The information sits entirely in
		/// the returned ReplyCheckSystemErrorType.
		/// </summary>
		public ReplyCheckSystemErrorType SendSyncCheckSystemError(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CheckSystemErrorType request = new CheckSystemErrorType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CheckSystemErrorType>(ref _msg, length);
			IntPtr _reply = Runtime.SendSyncMsgData(BlockId, PortId, "CheckSystemError", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
			return new ReplyCheckSystemErrorType(_reply);
		}

		/// <summary>
		/// Asynchronous CheckSystemError. Because no reply object comes back, the caller gets none
		/// of the returned information from this form.
		/// </summary>
		public void SendAsyncCheckSystemError(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CheckSystemErrorType request = new CheckSystemErrorType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CheckSystemErrorType>(ref _msg, length);
			base.SendAsyncMsgData(PortId, "CheckSystemError", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// CheckSystemError through Runtime.SendAsyncReplyMsgData. The reply is read with
		/// WaitAsyncReplyCheckSystemError.
		/// </summary>
		public void SendAsyncReplyCheckSystemError(string BlockId, string PortId)
		{
			IntPtr _msg = IntPtr.Zero;
			IntPtr _array = IntPtr.Zero;
			CheckSystemErrorType request = new CheckSystemErrorType()
			{
		
		};
			int length = request.AllocateMessage(ref _array);
			int msgLen = base.PrepareData<CheckSystemErrorType>(ref _msg, length);
			Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CheckSystemError", _msg, _array, msgLen);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_msg);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(_array);
		}

		/// <summary>
		/// Wraps the awaited reply pointer as ReplyCheckSystemErrorType, matching the wait methods
		/// of every other operation in this class.
		/// </summary>
		public ReplyCheckSystemErrorType WaitAsyncReplyCheckSystemError(string BlockId, string PortId)
		{
			IntPtr _reply = Runtime.WaitForAsyncReply(BlockId, PortId);
			return new ReplyCheckSystemErrorType(_reply);
		}
	}
}
#pragma warning restore 1591
