/*
 * Sends each block command from test code in four forms: a synchronous send that returns a typed
 * reply, an asynchronous send through the base class, an asynchronous reply send through Runtime,
 * and a wait that wraps the pending async reply. Every send method builds the message object and
 * lets AllocateMessage fill a data buffer. PrepareData then builds a second buffer from that size,
 * both pointers go to the runtime, and Marshal.FreeHGlobal releases both. The class keeps no
 * fields of its own, so calls share no state here.
 */
using RS_QuickStep;
using System;
using System.Runtime.InteropServices;

namespace RS_B_DohertyMeas
{
    /// <summary>
    /// Uses PrepareData and SendAsyncMsgData inherited from B_DohertyMeas; the constructor forwards
    /// its arguments unchanged.
    /// </summary>
    public class B_DohertyMeasTest : B_DohertyMeas
    {
        // Constructor
        public B_DohertyMeasTest(String Id, String BlockName, RS_Common.eLogLevel LogLevel, Int32 callbackInterface)
            : base(Id, BlockName, LogLevel, callbackInterface)
        {

        }

        /// <summary>
        /// Sends Init with no parameters and blocks until Runtime.SendSyncMsgData returns, then
        /// wraps the result pointer in ReplyInitType.
        /// </summary>
        public ReplyInitType SendSyncInit(string BlockId, string PortId)
        {
            // Both pointers start as IntPtr.Zero and are filled through the ref calls below:
            // pDataDi by AllocateMessage, pDataRi by PrepareData.
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            InitType msg = new InitType();
            // AllocateMessage must run before PrepareData, because the size it returns is the
            // input PrepareData needs to build pDataRi.
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            // DataRiSize, not AllocDataSize, is the size handed to the runtime along with both
            // pointers.
            Int32 DataRiSize = base.PrepareData<InitType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "Init", pDataRi, pDataDi, DataRiSize);
            // The frees come only after the send has returned, so both buffers stay valid for the
            // whole call. The result pointer res is not freed here; it goes to the reply wrapper.
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyInitType(res);
        }
        /// <summary>
        /// Builds the same Init buffers as SendSyncInit but passes them to base.SendAsyncMsgData,
        /// which receives the port, command and buffers but no block id. The method returns
        /// nothing.
        /// </summary>
        public void SendAsyncInit(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            InitType msg = new InitType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<InitType>(ref pDataRi, AllocDataSize);
            // Both buffers are still released right after this call returns, exactly as in the
            // synchronous form.
            base.SendAsyncMsgData(PortId, "Init", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Builds the same Init buffers but hands them, with BlockId and PortId, to
        /// Runtime.SendAsyncReplyMsgData instead of the base send.
        /// </summary>
        public void SendAsyncReplyInit(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            InitType msg = new InitType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<InitType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Init", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Sends nothing. It takes the pointer from Runtime.WaitForAsyncReply for this block and
        /// port and wraps it as ReplyInitType, with no check here that the reply came from an Init.
        /// </summary>
        public ReplyInitType WaitAsyncReplyInit(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyInitType(res);
        }

        /// <summary>
        /// Parameterless like Init; only the command string "PrintIdentity" and the reply wrapper
        /// differ from SendSyncInit.
        /// </summary>
        public ReplyPrintIdentityType SendSyncPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            PrintIdentityType msg = new PrintIdentityType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<PrintIdentityType>(ref pDataRi, AllocDataSize);
            // The command string must match the one the receiving block expects, since it is the
            // only thing here that tells PrintIdentity apart from the other empty messages.
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "PrintIdentity", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyPrintIdentityType(res);
        }
        /// <summary>
        /// Asynchronous PrintIdentity through the base send. No reply is returned, and both buffers
        /// are freed once the call is back.
        /// </summary>
        public void SendAsyncPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            PrintIdentityType msg = new PrintIdentityType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<PrintIdentityType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "PrintIdentity", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// PrintIdentity sent with Runtime.SendAsyncReplyMsgData, addressed by both BlockId and
        /// PortId.
        /// </summary>
        public void SendAsyncReplyPrintIdentity(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            PrintIdentityType msg = new PrintIdentityType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<PrintIdentityType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "PrintIdentity", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Wraps whatever Runtime.WaitForAsyncReply returns for this block and port as
        /// ReplyPrintIdentityType.
        /// </summary>
        public ReplyPrintIdentityType WaitAsyncReplyPrintIdentity(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyPrintIdentityType(res);
        }

        /// <summary>
        /// Open carries no fields, so the message is allocated straight after construction; the
        /// result pointer is wrapped as ReplyOpenType after both buffers are freed.
        /// </summary>
        public ReplyOpenType SendSyncOpen(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            OpenType msg = new OpenType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<OpenType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "Open", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyOpenType(res);
        }
        /// <summary>
        /// Asynchronous Open through base.SendAsyncMsgData, following the same allocate, prepare,
        /// send and free order.
        /// </summary>
        public void SendAsyncOpen(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            OpenType msg = new OpenType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<OpenType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "Open", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Open as an async reply through the runtime; nothing comes back from this call.
        /// </summary>
        public void SendAsyncReplyOpen(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            OpenType msg = new OpenType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<OpenType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Open", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Only the wrapper type ties this wait to Open; the runtime call is identical to every
        /// other WaitAsyncReply method.
        /// </summary>
        public ReplyOpenType WaitAsyncReplyOpen(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyOpenType(res);
        }

        /// <summary>
        /// Close also carries no fields; the request buffers are freed before ReplyCloseType is
        /// built from the result pointer.
        /// </summary>
        public ReplyCloseType SendSyncClose(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CloseType msg = new CloseType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CloseType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "Close", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyCloseType(res);
        }
        /// <summary>
        /// Asynchronous Close. Unlike the reply form below, the target is given to the base method
        /// only by PortId.
        /// </summary>
        public void SendAsyncClose(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CloseType msg = new CloseType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CloseType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "Close", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Close sent through Runtime.SendAsyncReplyMsgData with both ids.
        /// </summary>
        public void SendAsyncReplyClose(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CloseType msg = new CloseType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CloseType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Close", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Blocks in Runtime.WaitForAsyncReply and wraps the result as ReplyCloseType.
        /// </summary>
        public ReplyCloseType WaitAsyncReplyClose(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCloseType(res);
        }

        /// <summary>
        /// Reset is the last of the parameterless commands; its flow is the same as SendSyncInit
        /// with "Reset" as the command string.
        /// </summary>
        public ReplyResetType SendSyncReset(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ResetType msg = new ResetType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ResetType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "Reset", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyResetType(res);
        }
        /// <summary>
        /// Asynchronous Reset through the base send. Both buffers are freed once it returns.
        /// </summary>
        public void SendAsyncReset(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ResetType msg = new ResetType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ResetType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "Reset", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Reset as an async reply through the runtime, addressed by BlockId and PortId.
        /// </summary>
        public void SendAsyncReplyReset(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ResetType msg = new ResetType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ResetType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "Reset", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Wraps the awaited reply pointer as ReplyResetType.
        /// </summary>
        public ReplyResetType WaitAsyncReplyReset(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyResetType(res);
        }

        /// <summary>
        /// Copies the four Int32 arguments into the message unchanged and returns the wrapped
        /// reply. No range or order check is made here, so StartPhase 90, StopPhase 0 and NoSteps 0
        /// go out exactly as given.
        /// </summary>
        public ReplyCalibratePhaseType SendSyncCalibratePhase(string BlockId, string PortId, Int32 StartPhase, Int32 StopPhase, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePhaseType msg = new CalibratePhaseType();
            // Fields are assigned before AllocateMessage, so the message already carries them when
            // its buffer is allocated.
            msg.StartPhase = StartPhase;
            msg.StopPhase = StopPhase;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            // From here the flow matches the parameterless commands: allocate, prepare with the
            // returned size, send, then free both buffers.
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePhaseType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "CalibratePhase", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyCalibratePhaseType(res);
        }
        /// <summary>
        /// Asynchronous CalibratePhase with the same four fields. The fields must be set before
        /// allocation here too.
        /// </summary>
        public void SendAsyncCalibratePhase(string BlockId, string PortId, Int32 StartPhase, Int32 StopPhase, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePhaseType msg = new CalibratePhaseType();
            msg.StartPhase = StartPhase;
            msg.StopPhase = StopPhase;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePhaseType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "CalibratePhase", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Same CalibratePhase message sent as an async reply; the caller must repeat all four
        /// values, since nothing is kept from an earlier send.
        /// </summary>
        public void SendAsyncReplyCalibratePhase(string BlockId, string PortId, Int32 StartPhase, Int32 StopPhase, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePhaseType msg = new CalibratePhaseType();
            msg.StartPhase = StartPhase;
            msg.StopPhase = StopPhase;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePhaseType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CalibratePhase", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Waits on the runtime for this block and port and wraps the pointer as
        /// ReplyCalibratePhaseType; the wait takes no calibration arguments.
        /// </summary>
        public ReplyCalibratePhaseType WaitAsyncReplyCalibratePhase(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCalibratePhaseType(res);
        }

        /// <summary>
        /// Same shape as CalibratePhase, except StartDelay and StopDelay are Double while
        /// NoIterations and NoSteps stay Int32.
        /// </summary>
        public ReplyCalibrateDelayType SendSyncCalibrateDelay(string BlockId, string PortId, Double StartDelay, Double StopDelay, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibrateDelayType msg = new CalibrateDelayType();
            // Values are stored as given, so StartDelay 1.5 and StopDelay 0.5 reach the message in
            // that order without being swapped.
            msg.StartDelay = StartDelay;
            msg.StopDelay = StopDelay;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibrateDelayType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "CalibrateDelay", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyCalibrateDelayType(res);
        }
        /// <summary>
        /// Asynchronous CalibrateDelay: the four fields are filled, then allocate, prepare, base
        /// send and free.
        /// </summary>
        public void SendAsyncCalibrateDelay(string BlockId, string PortId, Double StartDelay, Double StopDelay, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibrateDelayType msg = new CalibrateDelayType();
            msg.StartDelay = StartDelay;
            msg.StopDelay = StopDelay;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibrateDelayType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "CalibrateDelay", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// CalibrateDelay as an async reply through Runtime.SendAsyncReplyMsgData, carrying the
        /// same four values.
        /// </summary>
        public void SendAsyncReplyCalibrateDelay(string BlockId, string PortId, Double StartDelay, Double StopDelay, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibrateDelayType msg = new CalibrateDelayType();
            msg.StartDelay = StartDelay;
            msg.StopDelay = StopDelay;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibrateDelayType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CalibrateDelay", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Wraps the awaited pointer as ReplyCalibrateDelayType.
        /// </summary>
        public ReplyCalibrateDelayType WaitAsyncReplyCalibrateDelay(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCalibrateDelayType(res);
        }

        /// <summary>
        /// Like CalibratePhase, all four arguments are Int32 and are copied without checks;
        /// StartPower 10, StopPower 20, NoIterations 3, NoSteps 5 are sent as exactly those
        /// numbers.
        /// </summary>
        public ReplyCalibratePowerType SendSyncCalibratePower(string BlockId, string PortId, Int32 StartPower, Int32 StopPower, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePowerType msg = new CalibratePowerType();
            msg.StartPower = StartPower;
            msg.StopPower = StopPower;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePowerType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "CalibratePower", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyCalibratePowerType(res);
        }
        /// <summary>
        /// Asynchronous CalibratePower; field assignment again precedes AllocateMessage.
        /// </summary>
        public void SendAsyncCalibratePower(string BlockId, string PortId, Int32 StartPower, Int32 StopPower, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePowerType msg = new CalibratePowerType();
            msg.StartPower = StartPower;
            msg.StopPower = StopPower;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePowerType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "CalibratePower", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// CalibratePower as an async reply, addressed by both ids.
        /// </summary>
        public void SendAsyncReplyCalibratePower(string BlockId, string PortId, Int32 StartPower, Int32 StopPower, Int32 NoIterations, Int32 NoSteps)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            CalibratePowerType msg = new CalibratePowerType();
            msg.StartPower = StartPower;
            msg.StopPower = StopPower;
            msg.NoIterations = NoIterations;
            msg.NoSteps = NoSteps;
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<CalibratePowerType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "CalibratePower", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Wraps the awaited pointer as ReplyCalibratePowerType.
        /// </summary>
        public ReplyCalibratePowerType WaitAsyncReplyCalibratePower(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyCalibratePowerType(res);
        }

        /// <summary>
        /// ReportRejectionRatio sends no fields, so any data comes back only through
        /// ReplyReportRejectionRatioType built from the result pointer.
        /// </summary>
        public ReplyReportRejectionRatioType SendSyncReportRejectionRatio(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ReportRejectionRatioType msg = new ReportRejectionRatioType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ReportRejectionRatioType>(ref pDataRi, AllocDataSize);
            var res = Runtime.SendSyncMsgData(BlockId, PortId, "ReportRejectionRatio", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
            return new ReplyReportRejectionRatioType(res);
        }
        /// <summary>
        /// Asynchronous ReportRejectionRatio through the base send, with the same buffer lifetime
        /// as every other send here.
        /// </summary>
        public void SendAsyncReportRejectionRatio(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ReportRejectionRatioType msg = new ReportRejectionRatioType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ReportRejectionRatioType>(ref pDataRi, AllocDataSize);
            base.SendAsyncMsgData(PortId, "ReportRejectionRatio", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// ReportRejectionRatio as an async reply through the runtime.
        /// </summary>
        public void SendAsyncReplyReportRejectionRatio(string BlockId, string PortId)
        {
            IntPtr pDataRi = IntPtr.Zero;
            IntPtr pDataDi = IntPtr.Zero;
            ReportRejectionRatioType msg = new ReportRejectionRatioType();
            Int32 AllocDataSize = msg.AllocateMessage(ref pDataDi);
            Int32 DataRiSize = base.PrepareData<ReportRejectionRatioType>(ref pDataRi, AllocDataSize);
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, "ReportRejectionRatio", pDataRi, pDataDi, DataRiSize);
            Marshal.FreeHGlobal(pDataRi);
            Marshal.FreeHGlobal(pDataDi);
        }
        /// <summary>
        /// Wraps the awaited pointer as ReplyReportRejectionRatioType; like every wait here, it
        /// frees nothing and allocates no buffers.
        /// </summary>
        public ReplyReportRejectionRatioType WaitAsyncReplyReportRejectionRatio(string BlockId, string PortId)
        {
            IntPtr res = Runtime.WaitForAsyncReply(BlockId, PortId);
            return new ReplyReportRejectionRatioType(res);
        }
    }
}
