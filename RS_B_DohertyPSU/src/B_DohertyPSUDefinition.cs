/*
 * Base class for the power-supply block: it registers the block with the runtime, turns each
 * incoming command into a call to a virtual handler, and sends the handler's reply back. The
 * constructor loads the block's function description from an embedded resource and registers it
 * with either its own callback delegate or a given callback interface. ReceiveMessageUserCallback
 * matches the command name, builds the request from the native data, calls the handler, and
 * replies when a replier is given. The remaining members build requests and replies, marshal
 * replies and outgoing GetSkipFlagStatus requests, and wrap the runtime's VISA calls; the Std
 * variants work on one stored connection id, which is 0 while closed.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.InteropServices;
using RS_QuickStep;
using RS_Common;

namespace RS_B_DohertyPSU
{
      /// <summary>
      /// Port names; the public instance field below fills them with the same strings.
      /// </summary>
      public struct B_DohertyPSUPortsType
      {
         public string BlockInPort;
         public string BlockOutPort;
      }

      /// <summary>
      /// One field per served command; the instance below fills each with its own name.
      /// </summary>
      public struct B_DohertyPSUProvidedFunctionsType
      {
         public string Init;
         public string PrintIdentity;
         public string Open;
         public string Close;
         public string Reset;
         public string InitDoherty;
         public string InitSweep;
         public string SCPIWriteTillDone;
         public string SCPIWrite;
         public string SCPIRead;
         public string SCPIQuery;
         public string MeasStableCurrent;
         public string OutputOnOff;
         public string CheckSystemError;
      }

      /// <summary>
      /// GetSkipFlagStatus is the only command this block sends, through the SendSync, SendAsync
      /// and WaitAsyncReply methods further down.
      /// </summary>
      public struct B_DohertyPSURequiredFunctionsType
      {
         public string GetSkipFlagStatus;
      }

     public class B_DohertyPSUDefinition : BlockDefinitionBase
     {


       // ==========
       // functions
       // ==========

      public virtual ReplyInitType Init(InitType Data) { return new ReplyInitType(); }

      /// <summary>
      /// Like Init above, each virtual handler returns an empty reply; a derived block overrides
      /// the ones it serves, and the dispatcher calls whichever version is in effect.
      /// </summary>
      public virtual ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data) { return new ReplyPrintIdentityType(); }

      public virtual ReplyOpenType Open(OpenType Data) { return new ReplyOpenType(); }

      public virtual ReplyCloseType Close(CloseType Data) { return new ReplyCloseType(); }

      public virtual ReplyResetType Reset(ResetType Data) { return new ReplyResetType(); }

      public virtual ReplyInitDohertyType InitDoherty(InitDohertyType Data) { return new ReplyInitDohertyType(); }

      public virtual ReplyInitSweepType InitSweep(InitSweepType Data) { return new ReplyInitSweepType(); }

      public virtual ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data) { return new ReplySCPIWriteTillDoneType(); }

      public virtual ReplySCPIWriteType SCPIWrite(SCPIWriteType Data) { return new ReplySCPIWriteType(); }

      public virtual ReplySCPIReadType SCPIRead(SCPIReadType Data) { return new ReplySCPIReadType(); }

      public virtual ReplySCPIQueryType SCPIQuery(SCPIQueryType Data) { return new ReplySCPIQueryType(); }

      public virtual ReplyMeasStableCurrentType MeasStableCurrent(MeasStableCurrentType Data) { return new ReplyMeasStableCurrentType(); }

      public virtual ReplyOutputOnOffType OutputOnOff(OutputOnOffType Data) { return new ReplyOutputOnOffType(); }

      /// <summary>
      /// Adding a command here also means adding a matching branch in ReceiveMessageUserCallback
      /// and a SendReply method, or the runtime's message reaches no handler.
      /// </summary>
      public virtual ReplyCheckSystemErrorType CheckSystemError(CheckSystemErrorType Data) { return new ReplyCheckSystemErrorType(); }


       // ==========
       // package identification
       // ==========
       public B_DohertyPSUPortsType B_DohertyPSUPorts = new B_DohertyPSUPortsType
       {
         BlockInPort = "BlockInPort",
         BlockOutPort = "BlockOutPort"
       };
       /// <summary>
       /// Protected, so derived classes can use the names; each equals the literal the dispatcher
       /// compares against.
       /// </summary>
       protected B_DohertyPSUProvidedFunctionsType B_DohertyPSUProvidedFunctions = new B_DohertyPSUProvidedFunctionsType
       {
         Init = "Init", PrintIdentity = "PrintIdentity",   Open = "Open", Close = "Close", Reset = "Reset", InitDoherty = "InitDoherty", InitSweep = "InitSweep", SCPIWriteTillDone = "SCPIWriteTillDone", SCPIWrite = "SCPIWrite", SCPIRead = "SCPIRead", SCPIQuery = "SCPIQuery", MeasStableCurrent = "MeasStableCurrent", OutputOnOff = "OutputOnOff", CheckSystemError = "CheckSystemError"
       };

       protected B_DohertyPSURequiredFunctionsType B_DohertyPSURequiredFunctions = new B_DohertyPSURequiredFunctionsType
       {
         GetSkipFlagStatus ="GetSkipFlagStatus"
       };

       ///<summary>the delegate whose function pointer the runtime calls; held here so that it lives as long as the block</summary>
       private CallbackPointer blockFunctionPointer;

       // ==========
       // constructor
       // ==========
       public B_DohertyPSUDefinition(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface, uint CoreAffinity = 0x08)
       {
          string blockFunDesc;
          Assembly RS_B_DohertyPSUAssembly = Assembly.GetExecutingAssembly() ;

          // Manifest resource holding the block's description text for CreateUserBlockCs; a
          // missing resource gives a null stream, and the StreamReader constructor throws.
          string resName = "B_DohertyPSU.B_DohertyPSU.bdf.res";
          using (Stream stream = RS_B_DohertyPSUAssembly.GetManifestResourceStream(resName))
          using (StreamReader reader = new StreamReader(stream))
          {
            // ReadToEnd takes the whole description before the reader and stream are disposed.
            blockFunDesc = reader.ReadToEnd();
          }

          // A callbackInterface of 0 makes the block supply its own callback; any other value goes
          // to the runtime in place of a function pointer.
          if (callbackInterface == 0)
          {
             // The delegate is handed to the runtime as a raw function pointer, so it must stay
             // reachable for as long as the runtime may call back; the field above keeps it.
             blockFunctionPointer = ReceiveMessageUserCallback;
             IntPtr ptr = Marshal.GetFunctionPointerForDelegate(blockFunctionPointer);
             // CoreAffinity defaults to 0x08 and goes to the runtime unchanged in both branches.
             Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertyPSU", (int)LogLvl, blockFunDesc, ptr, CoreAffinity);
          }
          else
          {
             Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertyPSU", (int)LogLvl, blockFunDesc, callbackInterface, CoreAffinity);
          }

          // The identity fields are set after registration; the standard connection id starts at
          // 0, the value every VisaStd guard treats as not open.
          this.BlockId = BlockId;
          this.BlockName = BlockName;
          // PortId starts empty; the dispatcher sets it for each message.
          PortId = string.Empty;
          DeviceControlStdConnId = 0;
       }

        /// <summary>
        /// Called by the runtime for each incoming message; PortId and BlockFunctionName are set
        /// before any handler runs, so the handler sees the port and instance name of the current
        /// message.
        /// </summary>
        public void  ReceiveMessageUserCallback(string BlockId, string InPortId, string Command, string BlockFuncInstanceName, ref IntPtr Data, ref IntPtr Replier, string Identity)
        {
            PortId = InPortId;
            BlockFunctionName = BlockFuncInstanceName;
            // Each branch follows the same steps: wrap the native data in the request type, call
            // the virtual handler, and reply only when Replier is non-zero; with a zero replier
            // the reply object is built and dropped.
            if(Command == "Init")
            {
                 InitType param = new InitType(Data);
                 ReplyInitType replyMsg = Init(param);

                if (Replier != IntPtr.Zero)
                   SendReplyInit(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "PrintIdentity")
            {
                 PrintIdentityType param = new PrintIdentityType(Data);
                 ReplyPrintIdentityType replyMsg = PrintIdentity(param);

                if (Replier != IntPtr.Zero)
                   SendReplyPrintIdentity(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "Open")
            {
                 OpenType param = new OpenType(Data);
                 ReplyOpenType replyMsg = Open(param);

                if (Replier != IntPtr.Zero)
                   SendReplyOpen(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "Close")
            {
                 CloseType param = new CloseType(Data);
                 ReplyCloseType replyMsg = Close(param);

                if (Replier != IntPtr.Zero)
                   SendReplyClose(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "Reset")
            {
                 ResetType param = new ResetType(Data);
                 ReplyResetType replyMsg = Reset(param);

                if (Replier != IntPtr.Zero)
                   SendReplyReset(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "InitDoherty")
            {
                 InitDohertyType param = new InitDohertyType(Data);
                 ReplyInitDohertyType replyMsg = InitDoherty(param);

                if (Replier != IntPtr.Zero)
                   SendReplyInitDoherty(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "InitSweep")
            {
                 InitSweepType param = new InitSweepType(Data);
                 ReplyInitSweepType replyMsg = InitSweep(param);

                if (Replier != IntPtr.Zero)
                   SendReplyInitSweep(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "SCPIWriteTillDone")
            {
                 // Timeout, wait flag and command text all arrive in the request and go to the
                 // handler unchanged.
                 SCPIWriteTillDoneType param = new SCPIWriteTillDoneType(Data);
                 ReplySCPIWriteTillDoneType replyMsg = SCPIWriteTillDone(param);

                if (Replier != IntPtr.Zero)
                   SendReplySCPIWriteTillDone(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "SCPIWrite")
            {
                 SCPIWriteType param = new SCPIWriteType(Data);
                 ReplySCPIWriteType replyMsg = SCPIWrite(param);

                if (Replier != IntPtr.Zero)
                   SendReplySCPIWrite(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "SCPIRead")
            {
                 SCPIReadType param = new SCPIReadType(Data);
                 ReplySCPIReadType replyMsg = SCPIRead(param);

                if (Replier != IntPtr.Zero)
                   SendReplySCPIRead(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "SCPIQuery")
            {
                 SCPIQueryType param = new SCPIQueryType(Data);
                 ReplySCPIQueryType replyMsg = SCPIQuery(param);

                if (Replier != IntPtr.Zero)
                   SendReplySCPIQuery(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "MeasStableCurrent")
            {
                 // The request carries a current window and an iteration limit, and the reply
                 // carries the measured current.
                 MeasStableCurrentType param = new MeasStableCurrentType(Data);
                 ReplyMeasStableCurrentType replyMsg = MeasStableCurrent(param);

                if (Replier != IntPtr.Zero)
                   SendReplyMeasStableCurrent(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "OutputOnOff")
            {
                 // The request carries an int channel and a status string.
                 OutputOnOffType param = new OutputOnOffType(Data);
                 ReplyOutputOnOffType replyMsg = OutputOnOff(param);

                if (Replier != IntPtr.Zero)
                   SendReplyOutputOnOff(ref Replier, Identity, replyMsg);
            }
            else
            if(Command == "CheckSystemError")
            {
                 CheckSystemErrorType param = new CheckSystemErrorType(Data);
                 ReplyCheckSystemErrorType replyMsg = CheckSystemError(param);

                if (Replier != IntPtr.Zero)
                   SendReplyCheckSystemError(ref Replier, Identity, replyMsg);
            }
            else
            {
                // No handler runs for an unknown command and no reply is sent, even with a
                // replier; assigning InPortId and BlockFuncInstanceName changes only the local
                // parameters, since strings are passed by value here.
                PortId = "";
                InPortId = "";
                BlockFunctionName = "";
                BlockFuncInstanceName = "";
            }

        }
        /// <summary>
        /// Marks every parameter of the given connection dirty in the runtime, so that cached
        /// values are sent again.
        /// </summary>
        public void SetDirtyAllParameters(int DeviceControlId)
        {
            Runtime.SetDirtyAllParameters(DeviceControlId);
        }  
        /// <summary>
        /// Same for the standard connection; while it is closed, id 0 is passed.
        /// </summary>
        public void SetDirtyAllParameters()
        {
            Runtime.SetDirtyAllParameters(DeviceControlStdConnId);
        }  

        /// <summary>
        /// Request builders: each copies its arguments into a new message, and the overloads below
        /// use them to call the handlers in-process.
        /// </summary>
        public InitType CreateInitType(bool ForceScpi, string VisaResource)
        {
           InitType RetVar = new InitType();

             RetVar.ForceScpi = ForceScpi;
             RetVar.VisaResource = VisaResource;
           return RetVar;
        }

        /// <summary>
        /// Commands without inputs get builders too, so every served command has a Create method,
        /// an overload and a GetParam helper.
        /// </summary>
        public PrintIdentityType CreatePrintIdentityType()
        {
           PrintIdentityType RetVar = new PrintIdentityType();

           return RetVar;
        }

        public OpenType CreateOpenType()
        {
           OpenType RetVar = new OpenType();

           return RetVar;
        }

        public CloseType CreateCloseType()
        {
           CloseType RetVar = new CloseType();

           return RetVar;
        }

        public ResetType CreateResetType()
        {
           ResetType RetVar = new ResetType();

           return RetVar;
        }

        /// <summary>
        /// Voltage and Current are this block's inputs for InitDoherty.
        /// </summary>
        public InitDohertyType CreateInitDohertyType(double Voltage, double Current)
        {
           InitDohertyType RetVar = new InitDohertyType();

             RetVar.Voltage = Voltage;
             RetVar.Current = Current;
           return RetVar;
        }

        public InitSweepType CreateInitSweepType()
        {
           InitSweepType RetVar = new InitSweepType();

           return RetVar;
        }

        public SCPIWriteTillDoneType CreateSCPIWriteTillDoneType(int TimeoutSec, bool WaitForever, string ScpiCmd)
        {
           SCPIWriteTillDoneType RetVar = new SCPIWriteTillDoneType();

             RetVar.TimeoutSec = TimeoutSec;
             RetVar.WaitForever = WaitForever;
             RetVar.ScpiCmd = ScpiCmd;
           return RetVar;
        }

        public SCPIWriteType CreateSCPIWriteType(string ScpiCmd)
        {
           SCPIWriteType RetVar = new SCPIWriteType();

             RetVar.ScpiCmd = ScpiCmd;
           return RetVar;
        }

        public SCPIReadType CreateSCPIReadType()
        {
           SCPIReadType RetVar = new SCPIReadType();

           return RetVar;
        }

        public SCPIQueryType CreateSCPIQueryType(string ScpiCmd)
        {
           SCPIQueryType RetVar = new SCPIQueryType();

             RetVar.ScpiCmd = ScpiCmd;
           return RetVar;
        }

        /// <summary>
        /// CurrentWindow and MaxIterations reach the handler unchanged; how they are used is left
        /// to the override.
        /// </summary>
        public MeasStableCurrentType CreateMeasStableCurrentType(double CurrentWindow, int MaxIterations)
        {
           MeasStableCurrentType RetVar = new MeasStableCurrentType();

             RetVar.CurrentWindow = CurrentWindow;
             RetVar.MaxIterations = MaxIterations;
           return RetVar;
        }

        public OutputOnOffType CreateOutputOnOffType(int Channel, string Status)
        {
           OutputOnOffType RetVar = new OutputOnOffType();

             RetVar.Channel = Channel;
             RetVar.Status = Status;
           return RetVar;
        }

        public CheckSystemErrorType CreateCheckSystemErrorType()
        {
           CheckSystemErrorType RetVar = new CheckSystemErrorType();

           return RetVar;
        }

        /// <summary>
        /// Each overload builds the request and calls the virtual handler directly, so an override
        /// runs the same way as for a runtime message, but no reply is sent anywhere.
        /// </summary>
        public ReplyInitType Init(bool ForceScpi, string VisaResource)
        {
           InitType Data = CreateInitType(ForceScpi, VisaResource);
           return Init(Data);
        }

        public ReplyPrintIdentityType PrintIdentity()
        {
           PrintIdentityType Data = CreatePrintIdentityType();
           return PrintIdentity(Data);
        }

        public ReplyOpenType Open()
        {
           OpenType Data = CreateOpenType();
           return Open(Data);
        }

        public ReplyCloseType Close()
        {
           CloseType Data = CreateCloseType();
           return Close(Data);
        }

        public ReplyResetType Reset()
        {
           ResetType Data = CreateResetType();
           return Reset(Data);
        }

        public ReplyInitDohertyType InitDoherty(double Voltage, double Current)
        {
           InitDohertyType Data = CreateInitDohertyType(Voltage, Current);
           return InitDoherty(Data);
        }

        public ReplyInitSweepType InitSweep()
        {
           InitSweepType Data = CreateInitSweepType();
           return InitSweep(Data);
        }

        public ReplySCPIWriteTillDoneType SCPIWriteTillDone(int TimeoutSec, bool WaitForever, string ScpiCmd)
        {
           SCPIWriteTillDoneType Data = CreateSCPIWriteTillDoneType(TimeoutSec, WaitForever, ScpiCmd);
           return SCPIWriteTillDone(Data);
        }

        public ReplySCPIWriteType SCPIWrite(string ScpiCmd)
        {
           SCPIWriteType Data = CreateSCPIWriteType(ScpiCmd);
           return SCPIWrite(Data);
        }

        public ReplySCPIReadType SCPIRead()
        {
           SCPIReadType Data = CreateSCPIReadType();
           return SCPIRead(Data);
        }

        public ReplySCPIQueryType SCPIQuery(string ScpiCmd)
        {
           SCPIQueryType Data = CreateSCPIQueryType(ScpiCmd);
           return SCPIQuery(Data);
        }

        public ReplyMeasStableCurrentType MeasStableCurrent(double CurrentWindow, int MaxIterations)
        {
           MeasStableCurrentType Data = CreateMeasStableCurrentType(CurrentWindow, MaxIterations);
           return MeasStableCurrent(Data);
        }

        public ReplyOutputOnOffType OutputOnOff(int Channel, string Status)
        {
           OutputOnOffType Data = CreateOutputOnOffType(Channel, Status);
           return OutputOnOff(Data);
        }

        /// <summary>
        /// There is no such overload for GetSkipFlagStatus, which this block sends rather than
        /// serves.
        /// </summary>
        public ReplyCheckSystemErrorType CheckSystemError()
        {
           CheckSystemErrorType Data = CreateCheckSystemErrorType();
           return CheckSystemError(Data);
        }

        /// <summary>
        /// Each GetParam helper makes the same constructor call the dispatcher makes for that
        /// command.
        /// </summary>
        protected InitType GetParamInit(IntPtr Data)
        {
            InitType  Rvar = new InitType(Data);

            return Rvar;
        }

        protected PrintIdentityType GetParamPrintIdentity(IntPtr Data)
        {
            PrintIdentityType  Rvar = new PrintIdentityType(Data);

            return Rvar;
        }

        protected OpenType GetParamOpen(IntPtr Data)
        {
            OpenType  Rvar = new OpenType(Data);

            return Rvar;
        }

        protected CloseType GetParamClose(IntPtr Data)
        {
            CloseType  Rvar = new CloseType(Data);

            return Rvar;
        }

        protected ResetType GetParamReset(IntPtr Data)
        {
            ResetType  Rvar = new ResetType(Data);

            return Rvar;
        }

        protected InitDohertyType GetParamInitDoherty(IntPtr Data)
        {
            InitDohertyType  Rvar = new InitDohertyType(Data);

            return Rvar;
        }

        protected InitSweepType GetParamInitSweep(IntPtr Data)
        {
            InitSweepType  Rvar = new InitSweepType(Data);

            return Rvar;
        }

        protected SCPIWriteTillDoneType GetParamSCPIWriteTillDone(IntPtr Data)
        {
            SCPIWriteTillDoneType  Rvar = new SCPIWriteTillDoneType(Data);

            return Rvar;
        }

        protected SCPIWriteType GetParamSCPIWrite(IntPtr Data)
        {
            SCPIWriteType  Rvar = new SCPIWriteType(Data);

            return Rvar;
        }

        protected SCPIReadType GetParamSCPIRead(IntPtr Data)
        {
            SCPIReadType  Rvar = new SCPIReadType(Data);

            return Rvar;
        }

        protected SCPIQueryType GetParamSCPIQuery(IntPtr Data)
        {
            SCPIQueryType  Rvar = new SCPIQueryType(Data);

            return Rvar;
        }

        protected MeasStableCurrentType GetParamMeasStableCurrent(IntPtr Data)
        {
            MeasStableCurrentType  Rvar = new MeasStableCurrentType(Data);

            return Rvar;
        }

        protected OutputOnOffType GetParamOutputOnOff(IntPtr Data)
        {
            OutputOnOffType  Rvar = new OutputOnOffType(Data);

            return Rvar;
        }

        protected CheckSystemErrorType GetParamCheckSystemError(IntPtr Data)
        {
            CheckSystemErrorType  Rvar = new CheckSystemErrorType(Data);

            return Rvar;
        }


        /// <summary>
        /// Reply builders: handlers return these, and the dispatcher passes them to the matching
        /// SendReply method.
        /// </summary>
        public ReplyInitType CreateReplyInitType(string ReplyMessage)
        {
            ReplyInitType RetVar = new ReplyInitType();

              RetVar.ReplyMessage = ReplyMessage;

            return RetVar; 
        }

        public ReplyPrintIdentityType CreateReplyPrintIdentityType()
        {
            ReplyPrintIdentityType RetVar = new ReplyPrintIdentityType();

            return RetVar; 
        }

        public ReplyOpenType CreateReplyOpenType()
        {
            ReplyOpenType RetVar = new ReplyOpenType();

            return RetVar; 
        }

        public ReplyCloseType CreateReplyCloseType()
        {
            ReplyCloseType RetVar = new ReplyCloseType();

            return RetVar; 
        }

        public ReplyResetType CreateReplyResetType()
        {
            ReplyResetType RetVar = new ReplyResetType();

            return RetVar; 
        }

        public ReplyInitDohertyType CreateReplyInitDohertyType()
        {
            ReplyInitDohertyType RetVar = new ReplyInitDohertyType();

            return RetVar; 
        }

        public ReplyInitSweepType CreateReplyInitSweepType()
        {
            ReplyInitSweepType RetVar = new ReplyInitSweepType();

            return RetVar; 
        }

        /// <summary>
        /// The reply carries the wait-till-done status.
        /// </summary>
        public ReplySCPIWriteTillDoneType CreateReplySCPIWriteTillDoneType(int Reply)
        {
            ReplySCPIWriteTillDoneType RetVar = new ReplySCPIWriteTillDoneType();

              RetVar.Reply = Reply;

            return RetVar; 
        }

        public ReplySCPIWriteType CreateReplySCPIWriteType()
        {
            ReplySCPIWriteType RetVar = new ReplySCPIWriteType();

            return RetVar; 
        }

        public ReplySCPIReadType CreateReplySCPIReadType(string ReplyMessage)
        {
            ReplySCPIReadType RetVar = new ReplySCPIReadType();

              RetVar.ReplyMessage = ReplyMessage;

            return RetVar; 
        }

        public ReplySCPIQueryType CreateReplySCPIQueryType(string ReplyMessage)
        {
            ReplySCPIQueryType RetVar = new ReplySCPIQueryType();

              RetVar.ReplyMessage = ReplyMessage;

            return RetVar; 
        }

        /// <summary>
        /// Carries the measured current back to the caller.
        /// </summary>
        public ReplyMeasStableCurrentType CreateReplyMeasStableCurrentType(double MeasuredCurrent)
        {
            ReplyMeasStableCurrentType RetVar = new ReplyMeasStableCurrentType();

              RetVar.MeasuredCurrent = MeasuredCurrent;

            return RetVar; 
        }

        public ReplyOutputOnOffType CreateReplyOutputOnOffType()
        {
            ReplyOutputOnOffType RetVar = new ReplyOutputOnOffType();

            return RetVar; 
        }

        public ReplyCheckSystemErrorType CreateReplyCheckSystemErrorType()
        {
            ReplyCheckSystemErrorType RetVar = new ReplyCheckSystemErrorType();

            return RetVar; 
        }

        //Functions for sending replies - Provided Functions

        private void SendReplyInit(ref IntPtr Replier, string Identity, ReplyInitType replyMsg)
        {
            // Allocates native memory for the reply body, frames it with PrepareData, sends both
            // to the replier and frees both buffers right after the send returns; every SendReply
            // method below repeats these steps with its own types.
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            // PrepareData is typed on the request class, not the reply, and is given the reply's
            // size.
            int dataSize = PrepareData<InitType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyPrintIdentity(ref IntPtr Replier, string Identity, ReplyPrintIdentityType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<PrintIdentityType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyOpen(ref IntPtr Replier, string Identity, ReplyOpenType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<OpenType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyClose(ref IntPtr Replier, string Identity, ReplyCloseType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<CloseType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyReset(ref IntPtr Replier, string Identity, ReplyResetType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<ResetType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyInitDoherty(ref IntPtr Replier, string Identity, ReplyInitDohertyType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<InitDohertyType>(ref dataPtr, size);
            // As above, only the type arguments differ.
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyInitSweep(ref IntPtr Replier, string Identity, ReplyInitSweepType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<InitSweepType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplySCPIWriteTillDone(ref IntPtr Replier, string Identity, ReplySCPIWriteTillDoneType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<SCPIWriteTillDoneType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplySCPIWrite(ref IntPtr Replier, string Identity, ReplySCPIWriteType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<SCPIWriteType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplySCPIRead(ref IntPtr Replier, string Identity, ReplySCPIReadType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<SCPIReadType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplySCPIQuery(ref IntPtr Replier, string Identity, ReplySCPIQueryType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<SCPIQueryType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyMeasStableCurrent(ref IntPtr Replier, string Identity, ReplyMeasStableCurrentType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<MeasStableCurrentType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyOutputOnOff(ref IntPtr Replier, string Identity, ReplyOutputOnOffType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            int dataSize = PrepareData<OutputOnOffType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        private void SendReplyCheckSystemError(ref IntPtr Replier, string Identity, ReplyCheckSystemErrorType replyMsg)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            int size = replyMsg.AllocateMessage(ref newDataPtr); 
            // CheckSystemError's reply is framed with its request type, like every other reply
            // here.
            int dataSize = PrepareData<CheckSystemErrorType>(ref dataPtr, size);
            SendReplyMsgData(ref Replier, Identity, dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        // Functions for sending Required Functions
        public ReplyGetSkipFlagStatusType SendSyncGetSkipFlagStatus(string PortId)
        {
            // Builds an empty request, sends it on PortId under the name GetSkipFlagStatus and
            // waits for the reply pointer; the request buffers are freed right after the send.
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            GetSkipFlagStatusType msg = new GetSkipFlagStatusType();
            int size = msg.AllocateMessage(ref newDataPtr);
            int dataSize = PrepareData<GetSkipFlagStatusType>(ref dataPtr, size);
            // The name travels as text, so it has to equal the command name the serving block
            // dispatches on.
            IntPtr ptr = SendSyncMsgData(PortId, "GetSkipFlagStatus", dataPtr, newDataPtr, dataSize);

            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);

            // Must be built before FreeMessageRuntime releases the memory the constructor reads.
            ReplyGetSkipFlagStatusType reply = new ReplyGetSkipFlagStatusType(ptr);
            Runtime.FreeMessageRuntime(ptr);

            return reply;
        }

        /// <summary>
        /// Returns when the runtime call does; no reply is read here.
        /// </summary>
        public void SendAsyncGetSkipFlagStatus(string PortId)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            GetSkipFlagStatusType msg = new GetSkipFlagStatusType();
            int size = msg.AllocateMessage(ref newDataPtr);
            int dataSize = PrepareData<GetSkipFlagStatusType>(ref dataPtr, size);
            SendAsyncMsgData(PortId, "GetSkipFlagStatus", dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        /// <summary>
        /// Same steps as SendAsyncGetSkipFlagStatus, with SendAsyncReplyMsgData in place of
        /// SendAsyncMsgData.
        /// </summary>
        public void SendAsyncReplyGetSkipFlagStatus(string PortId)
        {
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr newDataPtr = IntPtr.Zero;
            GetSkipFlagStatusType msg = new GetSkipFlagStatusType();
            int size = msg.AllocateMessage(ref newDataPtr);
            int dataSize = PrepareData<GetSkipFlagStatusType>(ref dataPtr, size);
            SendAsyncReplyMsgData(PortId, "GetSkipFlagStatus", dataPtr, newDataPtr, dataSize);
            Marshal.FreeHGlobal(dataPtr);
            Marshal.FreeHGlobal(newDataPtr);
        }

        public ReplyGetSkipFlagStatusType WaitAsyncReplyGetSkipFlagStatus(string PortId)
        {
            // Waits through WaitForAsyncReply for a message on PortId, copies it into a managed
            // reply and then frees the runtime's message.
            IntPtr ptr = WaitForAsyncReply(PortId);
            ReplyGetSkipFlagStatusType reply = new  ReplyGetSkipFlagStatusType(ptr);
            Runtime.FreeMessageRuntime(ptr);

            return reply;
        } 

        /// <summary>
        /// Builds the reply to a block check from a result flag and exception text.
        /// </summary>
        public ReplyCheckBlockType CreateReplyCheckBlockType(bool result, string exception)
        {
            ReplyCheckBlockType rcb = new ReplyCheckBlockType();

            rcb.Result = result;
            rcb.Exception = exception;

            return rcb;
        } 
        /// <summary>
        /// A catch reply has no fields.
        /// </summary>
        public ReplyCatchType CreateReplyCatchType()
        {
            ReplyCatchType rcb = new ReplyCatchType();

            return rcb;
        } 
        // VISA Functions
        public int VisaOpen(string ResourceString, ref int Id)
        {
            // A resource of the form name/number is split at '/', and the number goes to the
            // runtime as a uint, so "X/5000" opens "X" with 5000; a non-numeric number makes
            // Convert.ToUInt32 throw, and text after a second '/' is dropped.
            int result = 0;
            // A null resource string throws at Contains before anything is opened.
            if (ResourceString.Contains("/"))
            {
              string[] resource = ResourceString.Split('/');
              result = Runtime.VisaOpenConn(resource[0], BlockId, out Id, System.Convert.ToUInt32(resource[1]));
            }
            else result = Runtime.VisaOpenConn(ResourceString, BlockId, out Id);
            // Every parameter of the new connection is marked dirty after opening so the runtime
            // re-sends them over it.
            SetDirtyAllParameters(Id);
            // The runtime status is returned as is; Id is set by the runtime call.
            return result;
        }  

        /// <summary>
        /// Same parsing as VisaOpen, but the id goes into DeviceControlStdConnId, which all VisaStd
        /// methods use; the parameters are marked dirty even when the runtime returns a non-zero
        /// status.
        /// </summary>
        public int VisaStdOpen(string ResourceString)
        {
            int result = 0;
            if (ResourceString.Contains("/"))
            {
                string[] resource = ResourceString.Split('/');
                result = Runtime.VisaOpenConn(resource[0], BlockId, out DeviceControlStdConnId, System.Convert.ToUInt32(resource[1]));
            }
            else result = Runtime.VisaOpenConn(ResourceString, BlockId, out DeviceControlStdConnId);
            SetDirtyAllParameters();
            return result;
        } 

        /// <summary>
        /// Connection-id wrappers: each passes its arguments straight to the runtime and returns
        /// its result, with no check that the id is open.
        /// </summary>
        public int VisaClose(int VisaConnId)
        {
            return Runtime.VisaCloseConn(VisaConnId);
        }

        /// <summary>
        /// The status is 64-bit, unlike the int results of the other calls.
        /// </summary>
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

        /// <summary>
        /// readLength defaults to 1024 and is passed to the runtime as the read length.
        /// </summary>
        public int VisaRead(int VisaConnId, ref string readStr, int readLength = 1024)
        {
            return Runtime.VisaReadConn(VisaConnId, out readStr, readLength);
        }

        public int VisaQuery(int VisaConnId, string WriteStr, ref string readStr, int readLength = 1024)
        {
            return Runtime.VisaQueryConn(VisaConnId, WriteStr, out readStr, readLength);
        }

        /// <summary>
        /// Returns the runtime's result; readStr receives what it read.
        /// </summary>
        public int VisaReadUntilBufferEmpty(int VisaConnId, ref string readStr)
        {
            return Runtime.VisaReadUntilBufferEmpty(VisaConnId, out readStr);
        }

        public int VisaWriteAndWaitTillDone(int VisaConnId, string WriteStr, int TimeoutmSec, bool WaitForever)
        {
            return Runtime.VisaWriteAndWaitTillDone(VisaConnId, WriteStr, TimeoutmSec, WaitForever);
        }

        public bool VisaCheckOption(int VisaConnId, string Option)
        {
            return Runtime.VisaCheckOption(VisaConnId, Option);  
        }

        /// <summary>
        /// Saves the connection's error queue in the runtime; VisaGetSavedErrors then reads what
        /// was saved, so the two are called in that order.
        /// </summary>
        public int VisaSaveErrorQueue(int VisaConnId)
        {
            return Runtime.VisaSaveErrorQueue(VisaConnId);
        }

        public void VisaGetSavedErrors(int VisaConnId, ref string buf, int bufsz)
        {
            Runtime.VisaGetSavedErrors(VisaConnId, out buf, bufsz);
        }

        /// <summary>
        /// address is filled in by the runtime from the connection id.
        /// </summary>
        public void VisaGetResource(int VisaConnId, ref string address)
        {
            Runtime.VisaGetResource(VisaConnId, out address);
        }

        public int VisaSetAttr(int VisaConnId, uint attrName, uint attrValue)
        {
            return Runtime.VisaConnSetAttr(VisaConnId, attrName, attrValue);
        }

        public int VisaGetAttr(int VisaConnId, uint attrName, ref uint attrValue)
        {
            return Runtime.VisaConnGetAttr(VisaConnId, attrName, out attrValue);
        }

        /// <summary>
        /// Returns 0 while the standard connection is not open.
        /// </summary>
        public int VisaStdGetConnId()
        {
            return DeviceControlStdConnId;
        }

        public int VisaStdClose()
        {
            if (DeviceControlStdConnId != 0)
            {
                // The stored id is reset after closing, so later VisaStd calls stop at the guard.
                int result = Runtime.VisaCloseConn(DeviceControlStdConnId);
                DeviceControlStdConnId = 0;
                return result;
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdClose: Visa standard connection not opened. Call VisaStdOpen first.");
                // Returns -1 for a closed connection, as most Std methods below do.
                return -1;
            }
        }

        public Int64 VisaStdGetStatus()
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaGetStatus(DeviceControlStdConnId);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetStatus: Visa standard connection not opened. Call VisaStdOpen first.");
                // With no connection, a fixed status value is returned instead of -1, so callers
                // testing for -1 see a different number here.
                return -1073807346;
            }
        }

        /// <summary>
        /// Std wrappers: each checks DeviceControlStdConnId and either calls the runtime on it or
        /// logs a warning naming the method and returns a failure value; none of them calls the
        /// runtime while the id is 0.
        /// </summary>
        public int VisaStdWrite(string command)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaWriteConn(DeviceControlStdConnId, command);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// On a closed connection, readStr keeps whatever the caller passed in.
        /// </summary>
        public int VisaStdRead(ref string readStr, int readLength = 1024)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaReadConn(DeviceControlStdConnId, out readStr, readLength);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdRead: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Writes the command and reads the answer in one runtime call; readStr is left unchanged
        /// when closed.
        /// </summary>
        public int VisaStdQuery(string command, ref string readStr, int readLength = 1024)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaQueryConn(DeviceControlStdConnId, command, out readStr, readLength);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdQuery: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Returns -1 when closed, leaving readStr unchanged.
        /// </summary>
        public int VisaStdReadUntilBufferEmpty(ref string readStr)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaReadUntilBufferEmpty(DeviceControlStdConnId, out readStr);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdReadUntilBufferEmpty: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// The millisecond timeout and the WaitForever flag go to the runtime unchanged.
        /// </summary>
        public int VisaStdWriteAndWaitTillDone(string WriteStr, int TimeoutmSec, bool WaitForever)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaWriteAndWaitTillDone(DeviceControlStdConnId, WriteStr, TimeoutmSec, WaitForever);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaWriteAndWaitTillDone: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Returns false both when the option is absent and when the connection is closed; only the
        /// warning log tells the two apart.
        /// </summary>
        public bool VisaStdCheckOption(string Option)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaCheckOption(DeviceControlStdConnId, Option);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdCheckOption: Visa standard connection not opened. Call VisaStdOpen first.");
                return false;
            }
        }

        /// <summary>
        /// A closed connection gives -1, so a caller testing for a positive result skips fetching
        /// errors.
        /// </summary>
        public int VisaStdSaveErrorQueue()
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaSaveErrorQueue(DeviceControlStdConnId);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaSaveErrorQueue: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// bufsz goes to the runtime as the buffer size; when closed, buf is left as the caller
        /// passed it.
        /// </summary>
        public void VisaStdGetSavedErrors(ref string buf, int bufsz)
        {
            if (DeviceControlStdConnId != 0)
            {
                Runtime.VisaGetSavedErrors(DeviceControlStdConnId, out buf, bufsz);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetSavedErrors: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <summary>
        /// When closed, address is left unchanged and only the warning is logged.
        /// </summary>
        public void VisaStdGetResource(ref string address)
        {
            if (DeviceControlStdConnId != 0)
            {
                Runtime.VisaGetResource(DeviceControlStdConnId, out address);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetResource: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <summary>
        /// The attribute name and value are passed through as raw uints.
        /// </summary>
        public int VisaStdSetAttr(uint attrName, uint attrValue)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaConnSetAttr(DeviceControlStdConnId, attrName, attrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdSetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// attrValue is set by the runtime only on an open connection; otherwise it keeps the
        /// caller's value and -1 is returned.
        /// </summary>
        public int VisaStdGetAttr(uint attrName, ref uint attrValue)
        {
            if (DeviceControlStdConnId != 0)
            {
                return Runtime.VisaConnGetAttr(DeviceControlStdConnId, attrName, out attrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }
    }
}
