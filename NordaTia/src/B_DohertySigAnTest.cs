/*
 * Lets test code drive 21 named messages on another block's port, each in four forms: a
 * synchronous call that returns a typed reply, a plain asynchronous send, an asynchronous send
 * whose reply is collected later, and the wait that collects it. Every sender builds the message's
 * payload object from its arguments. AllocateMessage fills one unmanaged pointer and returns its
 * size. PrepareData takes that size, fills a second pointer and returns the size that travels with
 * the message. Both pointers go to the runtime with the message name, then both are freed with
 * Marshal.FreeHGlobal. The class keeps no state of its own, so the caller must pair each
 * SendAsyncReply call with its WaitAsyncReply call on the same block and port.
 */
namespace NordaTia
{
    #region Using directives

    using System;
    using System.Runtime.InteropServices;
    using RS_Common;
    using RS_QuickStep;

    #endregion

    /// <summary>
    /// Adds no fields to B_DohertySigAn, so each method below works only from its arguments and
    /// from members reached through the base class and the imported namespaces.
    /// </summary>
    public class B_DohertySigAnTest : B_DohertySigAn
    {
        /// <summary>
        /// Hands all four arguments unchanged to the base constructor and does nothing else, so any
        /// setup tied to the id, name, log level or callback interface lives in B_DohertySigAn.
        /// </summary>
        public B_DohertySigAnTest(string Id, string BlockName, eLogLevel LogLevel, Int32 callbackInterface) : base(Id, BlockName, LogLevel, callbackInterface) {}

        /// <summary>
        /// Synchronous Init. ForceScpi and VisaResource are the only payload fields. The returned
        /// ReplyInitType is built from the pointer SendSyncMsgData gives back, and that pointer is
        /// available only after the send has returned.
        /// </summary>
        public ReplyInitType SendSyncInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
        {
            // Both pointers start as IntPtr.Zero and are filled by reference in the next two
            // steps; these two are the only allocations this method frees.
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // The payload object exists only to produce its unmanaged form and is dropped when the
            // method returns.
            InitType data = new InitType(){ForceScpi = ForceScpi, VisaResource = VisaResource};
            // AllocateMessage fills pCData and returns its size. PrepareData needs that size, so
            // this call must run first.
            int cdataSz = data.AllocateMessage(ref pCData);
            // PrepareData<InitType> takes the payload size and fills pData. The int it returns is
            // the size the runtime is given for the whole message.
            int dataSz = PrepareData<InitType>(ref pData, cdataSz);
            // The string "Init" names the message for the receiving block, so it must change
            // together with the InitType payload and the ReplyInitType result. Both buffers are
            // still allocated while this call runs.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "Init", pData, pCData, dataSz);
            // The frees come only after the runtime call has returned; moving them above the send
            // would pass it released memory.
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            // The reply pointer goes to ReplyInitType as is; this method does not free it.
            return new ReplyInitType(pReply);
        }

        /// <summary>
        /// Asynchronous Init with no result. It is built the same way as the synchronous form but
        /// is handed to the inherited SendAsyncMsgData instead of Runtime.
        /// </summary>
        public void SendAsyncInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitType data = new InitType(){ForceScpi = ForceScpi, VisaResource = VisaResource};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitType>(ref pData, cdataSz);
            // Unlike the synchronous and reply forms, this send goes through the base class and
            // gets the port but not the block id.
            SendAsyncMsgData(PortId, "Init", pData, pCData, dataSz);
            // The buffers are released as soon as the inherited send returns.
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Sends Init through Runtime.SendAsyncReplyMsgData and returns nothing. The reply is read
        /// afterwards by WaitAsyncReplyInit with the same BlockId and PortId.
        /// </summary>
        public void SendAsyncReplyInit(string BlockId, string PortId, bool ForceScpi, string VisaResource)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitType data = new InitType(){ForceScpi = ForceScpi, VisaResource = VisaResource};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitType>(ref pData, cdataSz);
            // Same arguments as the synchronous call, but no pointer comes back; the reply is
            // fetched only by the matching wait.
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Init", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Takes no message name. WaitForAsyncReply is keyed only by block and port, so the caller
        /// must already have called SendAsyncReplyInit on that pair. Otherwise the returned pointer
        /// is still wrapped as ReplyInitType, whatever it holds.
        /// </summary>
        public ReplyInitType WaitAsyncReplyInit(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous PrintIdentity. PrintIdentityType gets no fields set, yet AllocateMessage and
        /// PrepareData still run, so two buffers are created and freed for a message with no
        /// arguments.
        /// </summary>
        public ReplyPrintIdentityType SendSyncPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            PrintIdentityType data = new PrintIdentityType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<PrintIdentityType>(ref pData, cdataSz);
            // The name string and the PrintIdentityType payload must agree, as in every method
            // here.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "PrintIdentity", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyPrintIdentityType(pReply);
        }

        /// <summary>
        /// Asynchronous PrintIdentity through the inherited sender with the port only; both buffers
        /// are released right after it returns.
        /// </summary>
        public void SendAsyncPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            PrintIdentityType data = new PrintIdentityType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<PrintIdentityType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "PrintIdentity", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// PrintIdentity sent so that a reply can be collected; pair it with
        /// WaitAsyncReplyPrintIdentity on the same block and port.
        /// </summary>
        public void SendAsyncReplyPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            PrintIdentityType data = new PrintIdentityType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<PrintIdentityType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "PrintIdentity", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer WaitForAsyncReply returns for this block and port as
        /// ReplyPrintIdentityType. It relies on the caller having sent PrintIdentity through
        /// SendAsyncReplyPrintIdentity.
        /// </summary>
        public ReplyPrintIdentityType WaitAsyncReplyPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyPrintIdentityType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous Open with no arguments. Apart from the name string, only the payload and
        /// reply types differ from the other parameterless calls.
        /// </summary>
        public ReplyOpenType SendSyncOpen(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            OpenType data = new OpenType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<OpenType>(ref pData, cdataSz);
            // "Open" has to match the OpenType payload; a mismatch would pair one message's data
            // with another's name.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "Open", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyOpenType(pReply);
        }

        /// <summary>
        /// Asynchronous Open handed to the base class's SendAsyncMsgData; nothing is returned and
        /// no reply is wrapped.
        /// </summary>
        public void SendAsyncOpen(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            OpenType data = new OpenType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<OpenType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "Open", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Open sent through Runtime.SendAsyncReplyMsgData; the matching WaitAsyncReplyOpen
        /// collects the answer on the same block and port.
        /// </summary>
        public void SendAsyncReplyOpen(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            OpenType data = new OpenType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<OpenType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Open", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Collects the reply for an earlier SendAsyncReplyOpen and wraps it as ReplyOpenType;
        /// nothing here checks that the pointer belongs to Open.
        /// </summary>
        public ReplyOpenType WaitAsyncReplyOpen(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyOpenType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous Close. It has the same shape as Open, with CloseType as the payload and
        /// ReplyCloseType as the result.
        /// </summary>
        public ReplyCloseType SendSyncClose(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CloseType data = new CloseType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CloseType>(ref pData, cdataSz);
            // The runtime call returns the raw reply pointer only after both prepared buffers have
            // been passed to it.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "Close", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyCloseType(pReply);
        }

        /// <summary>
        /// Asynchronous Close with no result, routed through the inherited sender with the port but
        /// not the block.
        /// </summary>
        public void SendAsyncClose(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CloseType data = new CloseType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CloseType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "Close", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Close sent so that a reply can be collected later; follow it with WaitAsyncReplyClose
        /// using the same BlockId and PortId.
        /// </summary>
        public void SendAsyncReplyClose(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CloseType data = new CloseType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CloseType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Close", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the waited-for pointer as ReplyCloseType; the pairing with a prior Close send is
        /// left to the caller.
        /// </summary>
        public ReplyCloseType WaitAsyncReplyClose(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCloseType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous Reset with an empty ResetType payload; the result is ReplyResetType built
        /// from the pointer the runtime returns.
        /// </summary>
        public ReplyResetType SendSyncReset(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            ResetType data = new ResetType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<ResetType>(ref pData, cdataSz);
            // "Reset" has to stay in step with ResetType and ReplyResetType when any of the three
            // is renamed.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "Reset", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyResetType(pReply);
        }

        /// <summary>
        /// Asynchronous Reset through the base class's sender; the caller gets no handle to any
        /// answer.
        /// </summary>
        public void SendAsyncReset(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            ResetType data = new ResetType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<ResetType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "Reset", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Reset sent through the runtime's reply-expecting path; collect the result with
        /// WaitAsyncReplyReset on the same pair.
        /// </summary>
        public void SendAsyncReplyReset(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            ResetType data = new ResetType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<ResetType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Reset", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Turns the pointer for this block and port into ReplyResetType; it should be called only
        /// after SendAsyncReplyReset.
        /// </summary>
        public ReplyResetType WaitAsyncReplyReset(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyResetType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous InitDoherty carrying seven values: InputAttenuation, RefLevOffset, AclrSpan
        /// and CcdfResBandw as doubles, NoSamples and Frequency as int, and ResetInstrument as a
        /// flag. No value is range-checked here. Frequency is an int in this message but a double
        /// in SetOutputLoss and SetAnalyzer.
        /// </summary>
        public ReplyInitDohertyType SendSyncInitDoherty(string BlockId, string PortId, double InputAttenuation, double RefLevOffset, double AclrSpan, double CcdfResBandw, int NoSamples, bool ResetInstrument, int Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // The initializer copies each argument into the field of the same name. A field left
            // out here would keep whatever InitDohertyType holds by default.
            InitDohertyType data = new InitDohertyType(){InputAttenuation = InputAttenuation, RefLevOffset = RefLevOffset, AclrSpan = AclrSpan, CcdfResBandw = CcdfResBandw, NoSamples = NoSamples, ResetInstrument = ResetInstrument, Frequency = Frequency};
            // With seven fields this payload is the largest in the class. Its size still comes
            // only from what AllocateMessage returns, never from a count kept here.
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitDohertyType>(ref pData, cdataSz);
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "InitDoherty", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyInitDohertyType(pReply);
        }

        /// <summary>
        /// Asynchronous InitDoherty with the same seven values. It goes out through the inherited
        /// sender, and the buffers are freed once that call returns.
        /// </summary>
        public void SendAsyncInitDoherty(string BlockId, string PortId, double InputAttenuation, double RefLevOffset, double AclrSpan, double CcdfResBandw, int NoSamples, bool ResetInstrument, int Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // The field list must match the synchronous and reply forms; the three InitDoherty
            // senders build the payload identically.
            InitDohertyType data = new InitDohertyType(){InputAttenuation = InputAttenuation, RefLevOffset = RefLevOffset, AclrSpan = AclrSpan, CcdfResBandw = CcdfResBandw, NoSamples = NoSamples, ResetInstrument = ResetInstrument, Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitDohertyType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "InitDoherty", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// InitDoherty sent so that a reply can be collected; WaitAsyncReplyInitDoherty on the same
        /// block and port reads the answer.
        /// </summary>
        public void SendAsyncReplyInitDoherty(string BlockId, string PortId, double InputAttenuation, double RefLevOffset, double AclrSpan, double CcdfResBandw, int NoSamples, bool ResetInstrument, int Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitDohertyType data = new InitDohertyType(){InputAttenuation = InputAttenuation, RefLevOffset = RefLevOffset, AclrSpan = AclrSpan, CcdfResBandw = CcdfResBandw, NoSamples = NoSamples, ResetInstrument = ResetInstrument, Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitDohertyType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitDoherty", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer as ReplyInitDohertyType. The seven values sent earlier are not
        /// available here, only what the reply carries.
        /// </summary>
        public ReplyInitDohertyType WaitAsyncReplyInitDoherty(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitDohertyType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous InitSweep with an empty payload; it returns ReplyInitSweepType from the
        /// runtime's pointer.
        /// </summary>
        public ReplyInitSweepType SendSyncInitSweep(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitSweepType data = new InitSweepType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitSweepType>(ref pData, cdataSz);
            // The name string tells the receiver which handler to run; "InitSweep" must stay
            // paired with InitSweepType.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "InitSweep", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyInitSweepType(pReply);
        }

        /// <summary>
        /// Asynchronous InitSweep through the base class's SendAsyncMsgData, with no result.
        /// </summary>
        public void SendAsyncInitSweep(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitSweepType data = new InitSweepType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitSweepType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "InitSweep", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// InitSweep sent through the runtime's reply-expecting path; collect the reply with
        /// WaitAsyncReplyInitSweep.
        /// </summary>
        public void SendAsyncReplyInitSweep(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitSweepType data = new InitSweepType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitSweepType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitSweep", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Waits on the block and port and wraps the result as ReplyInitSweepType; it assumes the
        /// last reply-expecting send on that pair was InitSweep.
        /// </summary>
        public ReplyInitSweepType WaitAsyncReplyInitSweep(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitSweepType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous InitCal with an empty InitCalType payload; the result is ReplyInitCalType.
        /// </summary>
        public ReplyInitCalType SendSyncInitCal(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitCalType data = new InitCalType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitCalType>(ref pData, cdataSz);
            // Both prepared buffers and both sizes' sources go to SendSyncMsgData together; pCData
            // is passed as well as pData even though its size is already folded into dataSz.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "InitCal", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyInitCalType(pReply);
        }

        /// <summary>
        /// Asynchronous InitCal handed to the inherited sender with the port only.
        /// </summary>
        public void SendAsyncInitCal(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitCalType data = new InitCalType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitCalType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "InitCal", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// InitCal sent through Runtime.SendAsyncReplyMsgData; WaitAsyncReplyInitCal must follow on
        /// the same block and port.
        /// </summary>
        public void SendAsyncReplyInitCal(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitCalType data = new InitCalType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitCalType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitCal", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer returned for this block and port as ReplyInitCalType.
        /// </summary>
        public ReplyInitCalType WaitAsyncReplyInitCal(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitCalType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous InitImm with no arguments; it has the same allocate, prepare, send, free and
        /// wrap steps as every other synchronous call.
        /// </summary>
        public ReplyInitImmType SendSyncInitImm(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitImmType data = new InitImmType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitImmType>(ref pData, cdataSz);
            // The reply pointer is kept past the two frees below, because only the send buffers
            // are released.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "InitImm", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyInitImmType(pReply);
        }

        /// <summary>
        /// Asynchronous InitImm through the base class; nothing is returned.
        /// </summary>
        public void SendAsyncInitImm(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitImmType data = new InitImmType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitImmType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "InitImm", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// InitImm sent so that a reply can be collected with WaitAsyncReplyInitImm.
        /// </summary>
        public void SendAsyncReplyInitImm(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            InitImmType data = new InitImmType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<InitImmType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "InitImm", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the waited-for pointer as ReplyInitImmType without checking which message produced
        /// it.
        /// </summary>
        public ReplyInitImmType WaitAsyncReplyInitImm(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitImmType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous QueryAcPower with no arguments. Any measured value comes back only inside
        /// ReplyQueryAcPowerType.
        /// </summary>
        public ReplyQueryAcPowerType SendSyncQueryAcPower(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            QueryAcPowerType data = new QueryAcPowerType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<QueryAcPowerType>(ref pData, cdataSz);
            // "QueryAcPower" must match QueryAcPowerType; the request itself carries no fields.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "QueryAcPower", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyQueryAcPowerType(pReply);
        }

        /// <summary>
        /// Asynchronous QueryAcPower with no result. Because it returns void, a caller that needs
        /// the answer should use the synchronous or reply-expecting form instead.
        /// </summary>
        public void SendAsyncQueryAcPower(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            QueryAcPowerType data = new QueryAcPowerType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<QueryAcPowerType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "QueryAcPower", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// QueryAcPower through the runtime's reply-expecting path, to be followed by
        /// WaitAsyncReplyQueryAcPower.
        /// </summary>
        public void SendAsyncReplyQueryAcPower(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            QueryAcPowerType data = new QueryAcPowerType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<QueryAcPowerType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "QueryAcPower", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer as ReplyQueryAcPowerType; the block and port must match those of the
        /// earlier send.
        /// </summary>
        public ReplyQueryAcPowerType WaitAsyncReplyQueryAcPower(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyQueryAcPowerType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SetOutputLoss with an OutputPath string and a double Frequency. A null or
        /// empty path is not checked here and reaches AllocateMessage as is.
        /// </summary>
        public ReplySetOutputLossType SendSyncSetOutputLoss(string BlockId, string PortId, string OutputPath, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // Only these two fields are set; both go into the unmanaged form through
            // AllocateMessage on the next line.
            SetOutputLossType data = new SetOutputLossType(){OutputPath = OutputPath, Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetOutputLossType>(ref pData, cdataSz);
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SetOutputLoss", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySetOutputLossType(pReply);
        }

        /// <summary>
        /// Asynchronous SetOutputLoss with the same two values, through the inherited sender with
        /// the port only.
        /// </summary>
        public void SendAsyncSetOutputLoss(string BlockId, string PortId, string OutputPath, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetOutputLossType data = new SetOutputLossType(){OutputPath = OutputPath, Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetOutputLossType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SetOutputLoss", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SetOutputLoss sent so that a reply can be collected; WaitAsyncReplySetOutputLoss reads
        /// it on the same pair.
        /// </summary>
        public void SendAsyncReplySetOutputLoss(string BlockId, string PortId, string OutputPath, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetOutputLossType data = new SetOutputLossType(){OutputPath = OutputPath, Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetOutputLossType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetOutputLoss", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the reply as ReplySetOutputLossType; the path and frequency sent earlier are not
        /// re-supplied.
        /// </summary>
        public ReplySetOutputLossType WaitAsyncReplySetOutputLoss(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySetOutputLossType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SetAnalyzer with one double Frequency, unlike the int Frequency carried by
        /// InitDoherty.
        /// </summary>
        public ReplySetAnalyzerType SendSyncSetAnalyzer(string BlockId, string PortId, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetAnalyzerType data = new SetAnalyzerType(){Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAnalyzerType>(ref pData, cdataSz);
            // The name string must agree with SetAnalyzerType; both are fixed per method.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SetAnalyzer", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySetAnalyzerType(pReply);
        }

        /// <summary>
        /// Asynchronous SetAnalyzer through the base class's sender; no result.
        /// </summary>
        public void SendAsyncSetAnalyzer(string BlockId, string PortId, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetAnalyzerType data = new SetAnalyzerType(){Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAnalyzerType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SetAnalyzer", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SetAnalyzer through the runtime's reply-expecting path; pair it with
        /// WaitAsyncReplySetAnalyzer.
        /// </summary>
        public void SendAsyncReplySetAnalyzer(string BlockId, string PortId, double Frequency)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetAnalyzerType data = new SetAnalyzerType(){Frequency = Frequency};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAnalyzerType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetAnalyzer", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer for this block and port as ReplySetAnalyzerType.
        /// </summary>
        public ReplySetAnalyzerType WaitAsyncReplySetAnalyzer(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySetAnalyzerType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous AnalyzerMeasure with an empty payload. Any measurement data is read from
        /// ReplyAnalyzerMeasureType.
        /// </summary>
        public ReplyAnalyzerMeasureType SendSyncAnalyzerMeasure(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            AnalyzerMeasureType data = new AnalyzerMeasureType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<AnalyzerMeasureType>(ref pData, cdataSz);
            // The pointer is wrapped after the buffers are freed, so the reply does not depend on
            // pData or pCData staying alive in this method.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "AnalyzerMeasure", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyAnalyzerMeasureType(pReply);
        }

        /// <summary>
        /// Asynchronous AnalyzerMeasure with no result, sent through the inherited sender.
        /// </summary>
        public void SendAsyncAnalyzerMeasure(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            AnalyzerMeasureType data = new AnalyzerMeasureType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<AnalyzerMeasureType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "AnalyzerMeasure", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// AnalyzerMeasure sent so that a reply can be collected; call
        /// WaitAsyncReplyAnalyzerMeasure with the same BlockId and PortId.
        /// </summary>
        public void SendAsyncReplyAnalyzerMeasure(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            AnalyzerMeasureType data = new AnalyzerMeasureType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<AnalyzerMeasureType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "AnalyzerMeasure", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the waited-for pointer as ReplyAnalyzerMeasureType.
        /// </summary>
        public ReplyAnalyzerMeasureType WaitAsyncReplyAnalyzerMeasure(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyAnalyzerMeasureType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SCPIWriteTillDone with TimeoutSec, WaitForever and ScpiCmd. Both the timeout
        /// and the flag go out unchanged; this method does not reconcile them, nor check the
        /// command text.
        /// </summary>
        public ReplySCPIWriteTillDoneType SendSyncSCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // All three arguments are copied into the payload before AllocateMessage runs, so
            // changing the order of fields in this initializer has no effect.
            SCPIWriteTillDoneType data = new SCPIWriteTillDoneType(){TimeoutSec = TimeoutSec, WaitForever = WaitForever, ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteTillDoneType>(ref pData, cdataSz);
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIWriteTillDone", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySCPIWriteTillDoneType(pReply);
        }

        /// <summary>
        /// Asynchronous SCPIWriteTillDone through the base class; the caller returns without
        /// waiting for the command to finish.
        /// </summary>
        public void SendAsyncSCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIWriteTillDoneType data = new SCPIWriteTillDoneType(){TimeoutSec = TimeoutSec, WaitForever = WaitForever, ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteTillDoneType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SCPIWriteTillDone", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SCPIWriteTillDone sent so that a reply can be collected with
        /// WaitAsyncReplySCPIWriteTillDone on the same block and port.
        /// </summary>
        public void SendAsyncReplySCPIWriteTillDone(string BlockId, string PortId, int TimeoutSec, bool WaitForever, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIWriteTillDoneType data = new SCPIWriteTillDoneType(){TimeoutSec = TimeoutSec, WaitForever = WaitForever, ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteTillDoneType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIWriteTillDone", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer as ReplySCPIWriteTillDoneType; any timeout reported is read from that
        /// object.
        /// </summary>
        public ReplySCPIWriteTillDoneType WaitAsyncReplySCPIWriteTillDone(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySCPIWriteTillDoneType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SCPIWrite carrying only ScpiCmd. Unlike SCPIWriteTillDone it has no timeout
        /// or wait flag.
        /// </summary>
        public ReplySCPIWriteType SendSyncSCPIWrite(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIWriteType data = new SCPIWriteType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteType>(ref pData, cdataSz);
            // The command string reaches the runtime only through the buffers prepared above, not
            // as a direct argument.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIWrite", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySCPIWriteType(pReply);
        }

        /// <summary>
        /// Asynchronous SCPIWrite through the inherited sender with the port only.
        /// </summary>
        public void SendAsyncSCPIWrite(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIWriteType data = new SCPIWriteType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SCPIWrite", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SCPIWrite through the runtime's reply-expecting path; collect the reply with
        /// WaitAsyncReplySCPIWrite.
        /// </summary>
        public void SendAsyncReplySCPIWrite(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIWriteType data = new SCPIWriteType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIWriteType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIWrite", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer for this block and port as ReplySCPIWriteType.
        /// </summary>
        public ReplySCPIWriteType WaitAsyncReplySCPIWrite(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySCPIWriteType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SCPIRead with no arguments. Whatever text is read comes back inside
        /// ReplySCPIReadType.
        /// </summary>
        public ReplySCPIReadType SendSyncSCPIRead(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIReadType data = new SCPIReadType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIReadType>(ref pData, cdataSz);
            // "SCPIRead" takes no command; a separate SCPIWrite would have to come first if the
            // read depends on one.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIRead", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySCPIReadType(pReply);
        }

        /// <summary>
        /// Asynchronous SCPIRead. It returns void, so its read result is not available to this
        /// caller.
        /// </summary>
        public void SendAsyncSCPIRead(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIReadType data = new SCPIReadType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIReadType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SCPIRead", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SCPIRead sent so that the read can be collected later with WaitAsyncReplySCPIRead.
        /// </summary>
        public void SendAsyncReplySCPIRead(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIReadType data = new SCPIReadType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIReadType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIRead", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the waited-for pointer as ReplySCPIReadType.
        /// </summary>
        public ReplySCPIReadType WaitAsyncReplySCPIRead(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySCPIReadType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SCPIQuery carrying ScpiCmd. It differs from SCPIWrite only in its name
        /// string and its payload and reply types.
        /// </summary>
        public ReplySCPIQueryType SendSyncSCPIQuery(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIQueryType data = new SCPIQueryType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIQueryType>(ref pData, cdataSz);
            // The name string is what sets this request apart from SCPIWrite on the receiving
            // side, since both payloads carry one ScpiCmd.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SCPIQuery", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySCPIQueryType(pReply);
        }

        /// <summary>
        /// Asynchronous SCPIQuery through the base class's sender; no answer is returned.
        /// </summary>
        public void SendAsyncSCPIQuery(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIQueryType data = new SCPIQueryType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIQueryType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SCPIQuery", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SCPIQuery through the runtime's reply-expecting path; pair it with
        /// WaitAsyncReplySCPIQuery on the same block and port.
        /// </summary>
        public void SendAsyncReplySCPIQuery(string BlockId, string PortId, string ScpiCmd)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SCPIQueryType data = new SCPIQueryType(){ScpiCmd = ScpiCmd};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SCPIQueryType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SCPIQuery", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer as ReplySCPIQueryType; the command sent earlier is not re-supplied.
        /// </summary>
        public ReplySCPIQueryType WaitAsyncReplySCPIQuery(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySCPIQueryType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous GetSkipFlagStatus with an empty payload; the status is read from
        /// ReplyGetSkipFlagStatusType.
        /// </summary>
        public ReplyGetSkipFlagStatusType SendSyncGetSkipFlagStatus(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            GetSkipFlagStatusType data = new GetSkipFlagStatusType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<GetSkipFlagStatusType>(ref pData, cdataSz);
            // The name string and GetSkipFlagStatusType must stay paired.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "GetSkipFlagStatus", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyGetSkipFlagStatusType(pReply);
        }

        /// <summary>
        /// Asynchronous GetSkipFlagStatus with no result, through the inherited sender.
        /// </summary>
        public void SendAsyncGetSkipFlagStatus(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            GetSkipFlagStatusType data = new GetSkipFlagStatusType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<GetSkipFlagStatusType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "GetSkipFlagStatus", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// GetSkipFlagStatus sent so that a reply can be collected; WaitAsyncReplyGetSkipFlagStatus
        /// reads it.
        /// </summary>
        public void SendAsyncReplyGetSkipFlagStatus(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            GetSkipFlagStatusType data = new GetSkipFlagStatusType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<GetSkipFlagStatusType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "GetSkipFlagStatus", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer for this block and port as ReplyGetSkipFlagStatusType.
        /// </summary>
        public ReplyGetSkipFlagStatusType WaitAsyncReplyGetSkipFlagStatus(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyGetSkipFlagStatusType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous SetAbortCriteria with four doubles: MeasCurrent, SetVoltage, MeasAclr and
        /// MeasPout. They are passed through with no range or sign check.
        /// </summary>
        public ReplySetAbortCriteriaType SendSyncSetAbortCriteria(string BlockId, string PortId, double MeasCurrent, double SetVoltage, double MeasAclr, double MeasPout)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            // Each argument fills the field of the same name; keep this list in step with the
            // asynchronous and reply forms below.
            SetAbortCriteriaType data = new SetAbortCriteriaType(){MeasCurrent = MeasCurrent, SetVoltage = SetVoltage, MeasAclr = MeasAclr, MeasPout = MeasPout};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAbortCriteriaType>(ref pData, cdataSz);
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "SetAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplySetAbortCriteriaType(pReply);
        }

        /// <summary>
        /// Asynchronous SetAbortCriteria with the same four limits, through the base class's
        /// sender.
        /// </summary>
        public void SendAsyncSetAbortCriteria(string BlockId, string PortId, double MeasCurrent, double SetVoltage, double MeasAclr, double MeasPout)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetAbortCriteriaType data = new SetAbortCriteriaType(){MeasCurrent = MeasCurrent, SetVoltage = SetVoltage, MeasAclr = MeasAclr, MeasPout = MeasPout};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAbortCriteriaType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "SetAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// SetAbortCriteria through the runtime's reply-expecting path; collect the reply with
        /// WaitAsyncReplySetAbortCriteria.
        /// </summary>
        public void SendAsyncReplySetAbortCriteria(string BlockId, string PortId, double MeasCurrent, double SetVoltage, double MeasAclr, double MeasPout)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            SetAbortCriteriaType data = new SetAbortCriteriaType(){MeasCurrent = MeasCurrent, SetVoltage = SetVoltage, MeasAclr = MeasAclr, MeasPout = MeasPout};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<SetAbortCriteriaType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "SetAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the waited-for pointer as ReplySetAbortCriteriaType.
        /// </summary>
        public ReplySetAbortCriteriaType WaitAsyncReplySetAbortCriteria(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplySetAbortCriteriaType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous CheckAbortCriteria carrying one double, BPhase. The criteria it is checked
        /// against are not sent here.
        /// </summary>
        public ReplyCheckAbortCriteriaType SendSyncCheckAbortCriteria(string BlockId, string PortId, double BPhase)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckAbortCriteriaType data = new CheckAbortCriteriaType(){BPhase = BPhase};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckAbortCriteriaType>(ref pData, cdataSz);
            // "CheckAbortCriteria" must match CheckAbortCriteriaType; the payload holds only
            // BPhase.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "CheckAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyCheckAbortCriteriaType(pReply);
        }

        /// <summary>
        /// Asynchronous CheckAbortCriteria. It returns void, so any abort decision is not seen by
        /// this caller.
        /// </summary>
        public void SendAsyncCheckAbortCriteria(string BlockId, string PortId, double BPhase)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckAbortCriteriaType data = new CheckAbortCriteriaType(){BPhase = BPhase};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckAbortCriteriaType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "CheckAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// CheckAbortCriteria sent so that the outcome can be read with
        /// WaitAsyncReplyCheckAbortCriteria on the same block and port.
        /// </summary>
        public void SendAsyncReplyCheckAbortCriteria(string BlockId, string PortId, double BPhase)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckAbortCriteriaType data = new CheckAbortCriteriaType(){BPhase = BPhase};
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckAbortCriteriaType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CheckAbortCriteria", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer as ReplyCheckAbortCriteriaType; the caller reads the check result from
        /// it.
        /// </summary>
        public ReplyCheckAbortCriteriaType WaitAsyncReplyCheckAbortCriteria(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCheckAbortCriteriaType(pAsyncReply);
        }

        /// <summary>
        /// Synchronous CheckSystemError with an empty payload; any reported error is read from
        /// ReplyCheckSystemErrorType.
        /// </summary>
        public ReplyCheckSystemErrorType SendSyncCheckSystemError(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckSystemErrorType data = new CheckSystemErrorType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckSystemErrorType>(ref pData, cdataSz);
            // The reply pointer is kept while both send buffers are freed on the next two lines.
            IntPtr pReply = Runtime.SendSyncMsgData(BlockId, PortId, "CheckSystemError", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
            return new ReplyCheckSystemErrorType(pReply);
        }

        /// <summary>
        /// Asynchronous CheckSystemError through the inherited sender with the port only.
        /// </summary>
        public void SendAsyncCheckSystemError(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckSystemErrorType data = new CheckSystemErrorType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckSystemErrorType>(ref pData, cdataSz);
            SendAsyncMsgData(PortId, "CheckSystemError", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// CheckSystemError sent through the runtime's reply-expecting path; follow it with
        /// WaitAsyncReplyCheckSystemError.
        /// </summary>
        public void SendAsyncReplyCheckSystemError(string BlockId, string PortId)
        {
            IntPtr pData = IntPtr.Zero;
            IntPtr pCData = IntPtr.Zero;
            CheckSystemErrorType data = new CheckSystemErrorType();
            int cdataSz = data.AllocateMessage(ref pCData);
            int dataSz = PrepareData<CheckSystemErrorType>(ref pData, cdataSz);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CheckSystemError", pData, pCData, dataSz);
            Marshal.FreeHGlobal(pData);
            Marshal.FreeHGlobal(pCData);
        }

        /// <summary>
        /// Wraps the pointer for this block and port as ReplyCheckSystemErrorType. As with every
        /// wait here, no message name is checked.
        /// </summary>
        public ReplyCheckSystemErrorType WaitAsyncReplyCheckSystemError(string BlockId, string PortId)
        {
            IntPtr pAsyncReply = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCheckSystemErrorType(pAsyncReply);
        }
    }
}
