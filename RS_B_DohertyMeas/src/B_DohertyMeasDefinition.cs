/*
 * Binds a user block to the RS_QuickStep runtime. The constructor registers it either with a
 * runtime-supplied callback id or with a native pointer to ReceiveMessageUserCallback. That
 * callback decodes each incoming command, runs the matching virtual handler, and sends the
 * handler's reply back when the caller passed a non-zero replier. The handlers here only return
 * default values, so a derived class that overrides them supplies the behaviour. For outgoing
 * calls, each required function has a synchronous sender, a fire-and-forget sender and a
 * deferred-reply sender with its waiter; each one marshals a message into unmanaged memory, hands
 * it to the runtime through a port and frees it afterwards. VISA helpers wrap runtime connection
 * calls, either on an explicit connection id or on the one standard id held in
 * DeviceControlStdConnId, which VisaStdOpen sets and VisaStdClose clears to 0.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using RS_Common;


namespace RS_B_DohertyMeas
{
    /// <summary>
    /// B_DohertyMeas block.
    /// </summary>
    public class B_DohertyMeasDefinition : BlockDefinitionBase
    {
        #region User Constructors and Destructors

        /// <summary>
        /// Base handler for the Init command. Like the eight handlers after it, it does nothing and
        /// returns the default value of its reply type. Both ReceiveMessageUserCallback and the
        /// parameterless Init() overload get that default unless a derived class overrides it.
        /// </summary>
        public virtual ReplyInitType Init(InitType Data)
        { return default(ReplyInitType); }
        /// <summary>
        /// Reached either from the callback's PrintIdentity branch or from the parameterless
        /// PrintIdentity() overload. Here it returns default(ReplyPrintIdentityType).
        /// </summary>
        public virtual ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
        { return default(ReplyPrintIdentityType); }
        /// <summary>
        /// Open handler. When called through Open(), it receives a request built by CreateOpenType
        /// with every field left at its default.
        /// </summary>
        public virtual ReplyOpenType Open(OpenType Data)
        { return default(ReplyOpenType); }
        /// <summary>
        /// Close handler. Through the callback, its reply is sent only when the caller supplied a
        /// replier.
        /// </summary>
        public virtual ReplyCloseType Close(CloseType Data)
        { return default(ReplyCloseType); }
        /// <summary>
        /// Reset handler. It gets the same dispatch and reply treatment as the other eight
        /// handlers.
        /// </summary>
        public virtual ReplyResetType Reset(ResetType Data)
        { return default(ReplyResetType); }
        /// <summary>
        /// The request carries StartPhase, StopPhase, NoIterations and NoSteps as ints. They are
        /// filled either by decoding runtime data or by CreateCalibratePhaseType.
        /// </summary>
        public virtual ReplyCalibratePhaseType CalibratePhase(CalibratePhaseType Data)
        { return default(ReplyCalibratePhaseType); }
        /// <summary>
        /// The delay request has the same four fields as the phase request, but its start and stop
        /// bounds are doubles rather than ints.
        /// </summary>
        public virtual ReplyCalibrateDelayType CalibrateDelay(CalibrateDelayType Data)
        { return default(ReplyCalibrateDelayType); }
        /// <summary>
        /// The power request uses int start and stop bounds plus the iteration and step counts.
        /// </summary>
        public virtual ReplyCalibratePowerType CalibratePower(CalibratePowerType Data)
        { return default(ReplyCalibratePowerType); }
        /// <summary>
        /// ReportRejectionRatio handler. Its request, when built locally by
        /// CreateReportRejectionRatioType, has no fields set.
        /// </summary>
        public virtual ReplyReportRejectionRatioType ReportRejectionRatio(ReportRejectionRatioType Data)
        { return default(ReplyReportRejectionRatioType); }

        #endregion User Constructors and Destructors


        #region Ports
        /// <summary>
        /// Names of the block's three ports, each set to a string equal to its own property name.
        /// The outgoing Send methods take a PortId string, and the callback records each incoming
        /// command's in-port in PortId.
        /// </summary>
        public B_DohertyMeasPortsType B_DohertyMeasPorts = new B_DohertyMeasPortsType{BlockInPort = "BlockInPort", ToSigGenOutPort = "ToSigGenOutPort", ToSigAnOutPort = "ToSigAnOutPort"};
        #endregion

        #region Provided Functions
        /// <summary>
        /// Names of the nine commands this block answers. The dispatch in
        /// ReceiveMessageUserCallback compares against literal strings, not this field, so renaming
        /// a command means changing both places by hand.
        /// </summary>
        protected B_DohertyMeasProvidedFunctionsType B_DohertyMeasProvidedFunctions = new B_DohertyMeasProvidedFunctionsType{Init = "Init", PrintIdentity = "PrintIdentity", Open = "Open", Close = "Close", Reset = "Reset", CalibratePhase = "CalibratePhase", CalibrateDelay = "CalibrateDelay", CalibratePower = "CalibratePower", ReportRejectionRatio = "ReportRejectionRatio"};
        #endregion Provided Functions

        #region Required Functions
        /// <summary>
        /// Names of the eight functions this block calls elsewhere. The Send methods below pass
        /// these same names as literal strings, one per message type.
        /// </summary>
        protected B_DohertyMeasRequiredFunctionsType B_DohertyMeasRequiredFunctions = new B_DohertyMeasRequiredFunctionsType{SetPhaseOffset = "SetPhaseOffset", SetPowerOffset = "SetPowerOffset", SetDelayOffset = "SetDelayOffset", SCPIWrite = "SCPIWrite", SCPIRead = "SCPIRead", SCPIQuery = "SCPIQuery", InitImm = "InitImm", QueryAcPower = "QueryAcPower"};
        #endregion Required Functions

        /// <summary>
        /// The delegate whose function pointer the runtime calls; held here so that it lives as
        /// long as the block.
        /// </summary>
        private CallbackPointer callbackDelegate;

        /// <summary>
        /// Constructor for B_DohertyMeas user block.
        /// </summary>
        public B_DohertyMeasDefinition(string BlockId, string BlockName, eLogLevel LogLvl, int callbackInterface, UInt32 CoreAffinity = 0x8)
        {
            // Receives the block description embedded in the assembly, which is then passed whole
            // to the runtime when the block is created.
            string userSdf;

            // The resource is looked up in the assembly that contains this code, so the
            // description must be compiled into that same assembly.
            Assembly myAssembly = Assembly.GetExecutingAssembly();

            // The name must match the embedded resource exactly. If it does not,
            // GetManifestResourceStream returns null, the StreamReader constructor throws
            // ArgumentNullException, and the block is never registered.
            string resourceName = "B_DohertyMeas.B_DohertyMeas.bdf.res";
            // The stream and the reader are both disposed as soon as the text has been read to the
            // end.
            using (Stream stream = myAssembly.GetManifestResourceStream(resourceName))
            using (StreamReader sr = new StreamReader(stream))
                userSdf = sr.ReadToEnd();


            // A callbackInterface of 0 selects a managed callback, so the runtime receives a
            // native function pointer to ReceiveMessageUserCallback. Any other value is handed to
            // the runtime unchanged in place of a pointer, and no delegate is created.
            if (callbackInterface == 0)
            {
                // The delegate is assigned to the field before its pointer is taken. A delegate
                // held only in a local could be collected while native code still held the
                // pointer, and the next callback would then fail.
                callbackDelegate = new CallbackPointer(ReceiveMessageUserCallback);
                // GetFunctionPointerForDelegate yields an unmanaged entry point that stays valid
                // only while callbackDelegate remains reachable.
                IntPtr callbackPtr = Marshal.GetFunctionPointerForDelegate(callbackDelegate);
                // Registers the block under BlockId and BlockName with the type name
                // B_DohertyMeas. It also passes the log level cast to int, the description text,
                // the callback pointer, and CoreAffinity, which defaults to 0x8 and is passed
                // through unchanged.
                RS_QuickStep.Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertyMeas", (int)LogLvl, userSdf, callbackPtr, CoreAffinity);
            }
            else
                RS_QuickStep.Runtime.CreateUserBlockCs(BlockId, BlockName, "B_DohertyMeas", (int)LogLvl, userSdf, callbackInterface, CoreAffinity);
            
            // These identity fields are assigned only after the runtime call returns. BlockId is
            // later passed to VisaOpenConn by both VISA open methods, so it must be set before
            // either is used.
            this.BlockId = BlockId;
            this.BlockName = BlockName;

            // PortId starts empty and is overwritten with the in-port of every incoming command.
            this.PortId = String.Empty;
            // An id of 0 means no standard connection is open, and every VisaStd* guard tests for
            // it. VisaStdOpen sets it, and VisaStdClose sets it back to 0.
            DeviceControlStdConnId = 0;
        }

        /// <summary>
        /// The runtime calls this for every incoming command. It first records InPortId in PortId,
        /// then compares Command exactly and case-sensitively against the nine command names. The
        /// matching branch stores BlockFuncInstanceName in BlockFunctionName, decodes Data into the
        /// request type, calls the virtual handler and, only when Replier is not IntPtr.Zero, sends
        /// the handler's reply using Replier and Identity. Both fields keep their values after the
        /// call returns.
        /// </summary>
        public void ReceiveMessageUserCallback(string BlockId, string InPortId, string Command, string BlockFuncInstanceName, ref IntPtr Data, ref IntPtr Replier, string Identity)
        {
            // Set before dispatch so that any handler can read which port the command arrived on.
            this.PortId = InPortId;
            if (Command == "Init")
            {
                // Set before decoding and before the handler runs, so Init can read the instance
                // name it was invoked under.
                this.BlockFunctionName = BlockFuncInstanceName;
                // The request is decoded from the runtime's Data pointer by the type's IntPtr
                // constructor. This is the same decoding that GetParamInit offers to derived
                // classes.
                InitType reqMsg = new InitType(Data);
                // Whatever Init returns, including the base handler's default, becomes the reply.
                ReplyInitType replyMsg = Init(reqMsg);

                // A zero Replier means the caller expects no reply, so the handler still runs but
                // nothing is sent back.
                if (Replier != IntPtr.Zero)
                {
                    // Marshals replyMsg into unmanaged memory, sends it through Replier and frees
                    // that memory before returning.
                    SendReplyInit(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "PrintIdentity")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // PrintIdentity follows the same steps as Init: decode Data, run the handler,
                // reply only on a non-zero Replier.
                PrintIdentityType reqMsg = new PrintIdentityType(Data);
                ReplyPrintIdentityType replyMsg = PrintIdentity(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyPrintIdentity(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "Open")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // The Open request is decoded here. Any field an Open override reads comes from
                // this decoded data.
                OpenType reqMsg = new OpenType(Data);
                ReplyOpenType replyMsg = Open(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyOpen(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "Close")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // The Close request is decoded from Data in the same way as every other command.
                CloseType reqMsg = new CloseType(Data);
                ReplyCloseType replyMsg = Close(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyClose(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "Reset")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // If Reset throws, no reply is sent, because the send step comes only after the
                // handler returns.
                ResetType reqMsg = new ResetType(Data);
                ReplyResetType replyMsg = Reset(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyReset(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "CalibratePhase")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // StartPhase, StopPhase, NoIterations and NoSteps come out of Data here.
                // CalibratePhase sees only what the sender packed, with no range check on this
                // side.
                CalibratePhaseType reqMsg = new CalibratePhaseType(Data);
                ReplyCalibratePhaseType replyMsg = CalibratePhase(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyCalibratePhase(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "CalibrateDelay")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // The two delay bounds are decoded as doubles, which differs from the int bounds
                // of the phase and power branches.
                CalibrateDelayType reqMsg = new CalibrateDelayType(Data);
                ReplyCalibrateDelayType replyMsg = CalibrateDelay(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyCalibrateDelay(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "CalibratePower")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // The power bounds and counts are decoded from Data before CalibratePower runs.
                CalibratePowerType reqMsg = new CalibratePowerType(Data);
                ReplyCalibratePowerType replyMsg = CalibratePower(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyCalibratePower(ref Replier, Identity, replyMsg);
                }
            }
            else if (Command == "ReportRejectionRatio")
            {
                this.BlockFunctionName = BlockFuncInstanceName;
                // ReportRejectionRatio is the last name tested; any other Command string falls
                // through to the final branch.
                ReportRejectionRatioType reqMsg = new ReportRejectionRatioType(Data);
                ReplyReportRejectionRatioType replyMsg = ReportRejectionRatio(reqMsg);

                if (Replier != IntPtr.Zero)
                {
                    SendReplyReportRejectionRatio(ref Replier, Identity, replyMsg);
                }
            }
            else
            {
                // For an unknown command, no handler runs and no reply is sent even if Replier is
                // non-zero. PortId and BlockFunctionName are emptied, so they no longer hold the
                // values of the last command that was handled.
                this.PortId = "";
                InPortId = "";
                this.BlockFunctionName = "";
                BlockFuncInstanceName = "";
            }
        }

        /// <summary>
        /// Marks every parameter dirty for the given connection id. VisaOpen calls this after each
        /// open, whatever status the open returned.
        /// </summary>
        public void SetDirtyAllParameters(Int32 DeviceControlId)
        {
            RS_QuickStep.Runtime.SetDirtyAllParameters(DeviceControlId);
        }


        /// <summary>
        /// Variant for the standard connection. It passes DeviceControlStdConnId as it stands, with
        /// no zero check, so before VisaStdOpen it passes 0.
        /// </summary>
        public void SetDirtyAllParameters()
        {
            RS_QuickStep.Runtime.SetDirtyAllParameters(DeviceControlStdConnId);
        }


        /// <summary>
        /// Function to create msg for "Init" method (default constructor).
        /// </summary>
        public InitType CreateInitType()
        {
            // Returns a request with every field at its default; the parameterless Init() uses it.
            InitType msg = new InitType();
            return msg;
        }

        /// <summary>
        /// Function to create msg for "PrintIdentity" method (default constructor).
        /// </summary>
        public PrintIdentityType CreatePrintIdentityType()
        {
            // PrintIdentity() uses this to call its handler locally with an empty request.
            PrintIdentityType msg = new PrintIdentityType();
            return msg;
        }

        /// <summary>
        /// Function to create msg for "Open" method (default constructor).
        /// </summary>
        public OpenType CreateOpenType()
        {
            // Open() uses this to build the request it passes straight to the Open handler.
            OpenType msg = new OpenType();
            return msg;
        }

        /// <summary>
        /// Function to create msg for "Close" method (default constructor).
        /// </summary>
        public CloseType CreateCloseType()
        {
            // Close() uses this empty request for a direct local call.
            CloseType msg = new CloseType();
            return msg;
        }

        /// <summary>
        /// Function to create msg for "Reset" method (default constructor).
        /// </summary>
        public ResetType CreateResetType()
        {
            // Reset() uses this empty request for a direct local call.
            ResetType msg = new ResetType();
            return msg;
        }

        /// <summary>
        /// Function to create msg for "CalibratePhase" method .
        /// </summary>
        public CalibratePhaseType CreateCalibratePhaseType(int StartPhase, int StopPhase, int NoIterations, int NoSteps)
        {
            // Copies the four arguments into the message unchanged. Nothing checks that StartPhase
            // is below StopPhase or that NoIterations and NoSteps are positive, so any such rule
            // is left to the handler.
            CalibratePhaseType msg = new CalibratePhaseType{StartPhase = StartPhase, StopPhase = StopPhase, NoIterations = NoIterations, NoSteps = NoSteps};
            return msg;
        }

        /// <summary>
        /// Function to create msg for "CalibrateDelay" method .
        /// </summary>
        public CalibrateDelayType CreateCalibrateDelayType(double StartDelay, double StopDelay, int NoIterations, int NoSteps)
        {
            // Delay bounds are doubles, unlike the int bounds of the phase and power requests. The
            // values are copied unchanged.
            CalibrateDelayType msg = new CalibrateDelayType{StartDelay = StartDelay, StopDelay = StopDelay, NoIterations = NoIterations, NoSteps = NoSteps};
            return msg;
        }

        /// <summary>
        /// Function to create msg for "CalibratePower" method .
        /// </summary>
        public CalibratePowerType CreateCalibratePowerType(int StartPower, int StopPower, int NoIterations, int NoSteps)
        {
            // Same four-field shape as the phase request, with int power bounds. For example,
            // (-10, 5, 2, 16) is stored as given, negative start included.
            CalibratePowerType msg = new CalibratePowerType{StartPower = StartPower, StopPower = StopPower, NoIterations = NoIterations, NoSteps = NoSteps};
            return msg;
        }

        /// <summary>
        /// Function to create msg for "ReportRejectionRatio" method (default constructor).
        /// </summary>
        public ReportRejectionRatioType CreateReportRejectionRatioType()
        {
            // ReportRejectionRatio() uses this empty request for a direct local call.
            ReportRejectionRatioType msg = new ReportRejectionRatioType();
            return msg;
        }


        #region provided methods

        /// <summary>
        /// Runs the Init handler directly in this process with a default request. Nothing goes
        /// through the runtime and nothing is sent; the reply object is simply returned to the
        /// caller.
        /// </summary>
        public ReplyInitType Init()
        {
            return Init(CreateInitType());
        }

        /// <summary>
        /// Local call of the PrintIdentity handler. PortId and BlockFunctionName keep whatever the
        /// last incoming command left in them.
        /// </summary>
        public ReplyPrintIdentityType PrintIdentity()
        {
            return PrintIdentity(CreatePrintIdentityType());
        }

        /// <summary>
        /// Local call of the Open handler with an empty request.
        /// </summary>
        public ReplyOpenType Open()
        {
            return Open(CreateOpenType());
        }

        /// <summary>
        /// Local call of the Close handler with an empty request.
        /// </summary>
        public ReplyCloseType Close()
        {
            return Close(CreateCloseType());
        }

        public ReplyResetType Reset()
        {
            // Local call of the Reset handler with an empty request.
            return Reset(CreateResetType());
        }

        public ReplyCalibratePhaseType CalibratePhase(int StartPhase, int StopPhase, int NoIterations, int NoSteps)
        {
            // Packs the arguments with CreateCalibratePhaseType and calls the handler in place.
            // For example, CalibratePhase(0, 90, 3, 10) hands the handler a request with
            // StartPhase 0, StopPhase 90, NoIterations 3 and NoSteps 10.
            return CalibratePhase(CreateCalibratePhaseType(StartPhase, StopPhase, NoIterations, NoSteps));
        }

        public ReplyCalibrateDelayType CalibrateDelay(double StartDelay, double StopDelay, int NoIterations, int NoSteps)
        {
            // Same local path for delays. For example, (0.5, 2.5, 1, 5) arrives at the handler
            // with those four values unchanged.
            return CalibrateDelay(CreateCalibrateDelayType(StartDelay, StopDelay, NoIterations, NoSteps));
        }

        public ReplyCalibratePowerType CalibratePower(int StartPower, int StopPower, int NoIterations, int NoSteps)
        {
            // Same local path for power, with int bounds copied into the request as given.
            return CalibratePower(CreateCalibratePowerType(StartPower, StopPower, NoIterations, NoSteps));
        }

        public ReplyReportRejectionRatioType ReportRejectionRatio()
        {
            // Local call of the ReportRejectionRatio handler with an empty request.
            return ReportRejectionRatio(CreateReportRejectionRatioType());
        }


        #endregion provided functions

        #region decode function parameters


        /// <summary>
        /// Function to decode data to InitType.
        /// </summary>
        protected InitType GetParamInit(IntPtr Data)
        {
            // Decodes by calling the IntPtr constructor, which is the same step the callback
            // performs inline. Data should hold an Init message delivered by the runtime.
            return new InitType(Data);
        }

        /// <summary>
        /// Function to decode data to PrintIdentityType.
        /// </summary>
        protected PrintIdentityType GetParamPrintIdentity(IntPtr Data)
        {
            // Decodes a PrintIdentity request from runtime data.
            return new PrintIdentityType(Data);
        }

        /// <summary>
        /// Function to decode data to OpenType.
        /// </summary>
        protected OpenType GetParamOpen(IntPtr Data)
        {
            // Decodes an Open request from runtime data.
            return new OpenType(Data);
        }

        /// <summary>
        /// Function to decode data to CloseType.
        /// </summary>
        protected CloseType GetParamClose(IntPtr Data)
        {
            // Decodes a Close request from runtime data.
            return new CloseType(Data);
        }

        /// <summary>
        /// Function to decode data to ResetType.
        /// </summary>
        protected ResetType GetParamReset(IntPtr Data)
        {
            // Decodes a Reset request from runtime data.
            return new ResetType(Data);
        }

        /// <summary>
        /// Function to decode data to CalibratePhaseType.
        /// </summary>
        protected CalibratePhaseType GetParamCalibratePhase(IntPtr Data)
        {
            // Decodes a CalibratePhase request, including its four int fields, from runtime data.
            return new CalibratePhaseType(Data);
        }

        /// <summary>
        /// Function to decode data to CalibrateDelayType.
        /// </summary>
        protected CalibrateDelayType GetParamCalibrateDelay(IntPtr Data)
        {
            // Decodes a CalibrateDelay request, with double bounds, from runtime data.
            return new CalibrateDelayType(Data);
        }

        /// <summary>
        /// Function to decode data to CalibratePowerType.
        /// </summary>
        protected CalibratePowerType GetParamCalibratePower(IntPtr Data)
        {
            // Decodes a CalibratePower request from runtime data.
            return new CalibratePowerType(Data);
        }

        /// <summary>
        /// Function to decode data to ReportRejectionRatioType.
        /// </summary>
        protected ReportRejectionRatioType GetParamReportRejectionRatio(IntPtr Data)
        {
            // Decodes a ReportRejectionRatio request from runtime data.
            return new ReportRejectionRatioType(Data);
        }


        #endregion decode function parameters

        #region  Reply functions Send    

        /// <summary>
        /// Constructor for reply of "Init" operation type in user block.
        /// </summary>
        public ReplyInitType CreateReplyInitType(string ReplyMessage)
        {
            // Among the reply builders here, only the Init reply carries a field, ReplyMessage;
            // the others create empty replies.
            ReplyInitType replMsg = new ReplyInitType{ReplyMessage = ReplyMessage};

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "PrintIdentity" operation type in user block.
        /// </summary>
        public ReplyPrintIdentityType CreateReplyPrintIdentityType()
        {
            // Empty PrintIdentity reply that an override can return.
            ReplyPrintIdentityType replMsg = new ReplyPrintIdentityType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "Open" operation type in user block.
        /// </summary>
        public ReplyOpenType CreateReplyOpenType()
        {
            // Empty Open reply.
            ReplyOpenType replMsg = new ReplyOpenType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "Close" operation type in user block.
        /// </summary>
        public ReplyCloseType CreateReplyCloseType()
        {
            // Empty Close reply.
            ReplyCloseType replMsg = new ReplyCloseType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "Reset" operation type in user block.
        /// </summary>
        public ReplyResetType CreateReplyResetType()
        {
            // Empty Reset reply.
            ReplyResetType replMsg = new ReplyResetType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "CalibratePhase" operation type in user block.
        /// </summary>
        public ReplyCalibratePhaseType CreateReplyCalibratePhaseType()
        {
            // Empty CalibratePhase reply; it has no result fields set here.
            ReplyCalibratePhaseType replMsg = new ReplyCalibratePhaseType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "CalibrateDelay" operation type in user block.
        /// </summary>
        public ReplyCalibrateDelayType CreateReplyCalibrateDelayType()
        {
            // Empty CalibrateDelay reply.
            ReplyCalibrateDelayType replMsg = new ReplyCalibrateDelayType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "CalibratePower" operation type in user block.
        /// </summary>
        public ReplyCalibratePowerType CreateReplyCalibratePowerType()
        {
            // Empty CalibratePower reply.
            ReplyCalibratePowerType replMsg = new ReplyCalibratePowerType();

            return replMsg;
        }

        /// <summary>
        /// Constructor for reply of "ReportRejectionRatio" operation type in user block.
        /// </summary>
        public ReplyReportRejectionRatioType CreateReplyReportRejectionRatioType()
        {
            // Empty ReportRejectionRatio reply.
            ReplyReportRejectionRatioType replMsg = new ReplyReportRejectionRatioType();

            return replMsg;
        }


        /// <summary>
        /// Turns a reply into the two unmanaged blocks the runtime sends back, then releases them
        /// after sending. The other SendReply methods repeat these steps for their own types.
        /// </summary>
        private void SendReplyInit(ref IntPtr Replier, string Identity, ReplyInitType replyMsg)
        {
            // Both pointers start at IntPtr.Zero, which Marshal.FreeHGlobal accepts and ignores,
            // so the final frees do no harm for a buffer that was never filled.
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            // AllocateMessage writes the address of the message's variable-length part into
            // variableDataPtr and returns its size.
            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            // PrepareData receives variableDataSize, fills addFieldsMem, and returns the size that
            // SendReplyMsgData is told the data has.
            int dataMemSize = PrepareData<InitType>(ref addFieldsMem, variableDataSize);

            // Replier is passed by ref, so the runtime call can change the caller's handle.
            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            // Freed right after the send returns, so nothing may read these buffers after
            // SendReplyMsgData has returned.
            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Same allocate, send and free sequence as SendReplyInit, applied to the PrintIdentity
        /// reply.
        /// </summary>
        private void SendReplyPrintIdentity(ref IntPtr Replier, string Identity, ReplyPrintIdentityType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            // The variable part of the reply is placed in unmanaged memory first, then its size
            // goes to PrepareData.
            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<PrintIdentityType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the Open reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyOpen(ref IntPtr Replier, string Identity, ReplyOpenType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<OpenType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the Close reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyClose(ref IntPtr Replier, string Identity, ReplyCloseType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<CloseType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the Reset reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyReset(ref IntPtr Replier, string Identity, ReplyResetType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<ResetType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the CalibratePhase reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyCalibratePhase(ref IntPtr Replier, string Identity, ReplyCalibratePhaseType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<CalibratePhaseType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the CalibrateDelay reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyCalibrateDelay(ref IntPtr Replier, string Identity, ReplyCalibrateDelayType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<CalibrateDelayType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the CalibratePower reply using the same two-buffer sequence.
        /// </summary>
        private void SendReplyCalibratePower(ref IntPtr Replier, string Identity, ReplyCalibratePowerType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<CalibratePowerType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the ReportRejectionRatio reply; this is the last of the nine reply senders.
        /// </summary>
        private void SendReplyReportRejectionRatio(ref IntPtr Replier, string Identity, ReplyReportRejectionRatioType replyMsg)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            int variableDataSize = replyMsg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<ReportRejectionRatioType>(ref addFieldsMem, variableDataSize);

            SendReplyMsgData(ref Replier, Identity, addFieldsMem, variableDataPtr, dataMemSize);

            // Both buffers are released here once the runtime send call has returned.
            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        #endregion


        #region Call functions Send

        /// <summary>
        /// Synchronous call. It packs Channel and PhaseOffset, sends SetPhaseOffset through PortId,
        /// gets the reply's data pointer back from SendSyncMsgData and decodes it. The outgoing
        /// buffers are freed here with FreeHGlobal, while the reply memory is released through the
        /// runtime with FreeMessageRuntime.
        /// </summary>
        public ReplySetPhaseOffsetType SendSyncSetPhaseOffset(string PortId, string Channel, double PhaseOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            // Channel and PhaseOffset are copied into the message as given, with no range or null
            // check here.
            SetPhaseOffsetType Msg = new SetPhaseOffsetType{Channel = Channel, PhaseOffset = PhaseOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPhaseOffsetType>(ref addFieldsMem, variableDataSize);

            // The returned pointer is the reply data; it must be decoded before it is released
            // below.
            IntPtr Data = SendSyncMsgData(PortId, "SetPhaseOffset", addFieldsMem, variableDataPtr, dataMemSize);

            // The request buffers are no longer needed once SendSyncMsgData has returned.
            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // Decoding must come before FreeMessageRuntime; in the reverse order, the constructor
            // would read memory that has already been released.
            ReplySetPhaseOffsetType replyMsg = new ReplySetPhaseOffsetType(Data);

            // Reply memory goes back through the runtime's own release call, not FreeHGlobal.
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends SetPhaseOffset through SendAsyncMsgData and returns without any reply object.
        /// </summary>
        public void SendAsyncSetPhaseOffset(string PortId, string Channel, double PhaseOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetPhaseOffsetType Msg = new SetPhaseOffsetType{Channel = Channel, PhaseOffset = PhaseOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPhaseOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SetPhaseOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends the call through SendAsyncReplyMsgData. The matching reply is later fetched with
        /// WaitAsyncReplySetPhaseOffset for the same PortId.
        /// </summary>
        public void SendAsyncReplySetPhaseOffset(string PortId, string Channel, double PhaseOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetPhaseOffsetType Msg = new SetPhaseOffsetType{Channel = Channel, PhaseOffset = PhaseOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPhaseOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SetPhaseOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Takes the reply pointer for PortId from WaitForAsyncReply, decodes it, then releases it.
        /// The decoded type is fixed by this method and is not checked against the reply, so call
        /// it only for a port whose pending call was SetPhaseOffset.
        /// </summary>
        public ReplySetPhaseOffsetType WaitAsyncReplySetPhaseOffset(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySetPhaseOffsetType replyMsg = new ReplySetPhaseOffsetType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Same synchronous sequence as SendSyncSetPhaseOffset, carrying a PowerOffset value for
        /// the channel.
        /// </summary>
        public ReplySetPowerOffsetType SendSyncSetPowerOffset(string PortId, string Channel, double PowerOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetPowerOffsetType Msg = new SetPowerOffsetType{Channel = Channel, PowerOffset = PowerOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPowerOffsetType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "SetPowerOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // Decoded before FreeMessageRuntime, for the same reason as in the phase call.
            ReplySetPowerOffsetType replyMsg = new ReplySetPowerOffsetType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends SetPowerOffset through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncSetPowerOffset(string PortId, string Channel, double PowerOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetPowerOffsetType Msg = new SetPowerOffsetType{Channel = Channel, PowerOffset = PowerOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPowerOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SetPowerOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends SetPowerOffset so that the reply can be collected later with
        /// WaitAsyncReplySetPowerOffset.
        /// </summary>
        public void SendAsyncReplySetPowerOffset(string PortId, string Channel, double PowerOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetPowerOffsetType Msg = new SetPowerOffsetType{Channel = Channel, PowerOffset = PowerOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetPowerOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SetPowerOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as a SetPowerOffset reply, then releases the
        /// runtime memory.
        /// </summary>
        public ReplySetPowerOffsetType WaitAsyncReplySetPowerOffset(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySetPowerOffsetType replyMsg = new ReplySetPowerOffsetType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Synchronous SetDelayOffset call that carries the channel and a double DelayOffset.
        /// </summary>
        public ReplySetDelayOffsetType SendSyncSetDelayOffset(string PortId, string Channel, double DelayOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetDelayOffsetType Msg = new SetDelayOffsetType{Channel = Channel, DelayOffset = DelayOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetDelayOffsetType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "SetDelayOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The reply is decoded while Data is still valid; it is released on the next step.
            ReplySetDelayOffsetType replyMsg = new ReplySetDelayOffsetType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends SetDelayOffset through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncSetDelayOffset(string PortId, string Channel, double DelayOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetDelayOffsetType Msg = new SetDelayOffsetType{Channel = Channel, DelayOffset = DelayOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetDelayOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SetDelayOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends SetDelayOffset so that the reply can be fetched later with
        /// WaitAsyncReplySetDelayOffset.
        /// </summary>
        public void SendAsyncReplySetDelayOffset(string PortId, string Channel, double DelayOffset)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SetDelayOffsetType Msg = new SetDelayOffsetType{Channel = Channel, DelayOffset = DelayOffset};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SetDelayOffsetType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SetDelayOffset", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as a SetDelayOffset reply.
        /// </summary>
        public ReplySetDelayOffsetType WaitAsyncReplySetDelayOffset(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySetDelayOffsetType replyMsg = new ReplySetDelayOffsetType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Sends one SCPI command string through PortId and returns the decoded reply. The string
        /// is packed as given, with nothing added or checked here.
        /// </summary>
        public ReplySCPIWriteType SendSyncSCPIWrite(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIWriteType Msg = new SCPIWriteType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIWriteType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "SCPIWrite", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The write reply is decoded before its runtime memory is released.
            ReplySCPIWriteType replyMsg = new ReplySCPIWriteType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends an SCPI command through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncSCPIWrite(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIWriteType Msg = new SCPIWriteType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIWriteType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SCPIWrite", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends an SCPI command so that the reply can be collected later with
        /// WaitAsyncReplySCPIWrite.
        /// </summary>
        public void SendAsyncReplySCPIWrite(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIWriteType Msg = new SCPIWriteType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIWriteType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SCPIWrite", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as an SCPIWrite reply.
        /// </summary>
        public ReplySCPIWriteType WaitAsyncReplySCPIWrite(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySCPIWriteType replyMsg = new ReplySCPIWriteType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// The SCPIRead request carries no fields. It is still allocated and sized through
        /// AllocateMessage and PrepareData, like every other call.
        /// </summary>
        public ReplySCPIReadType SendSyncSCPIRead(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIReadType Msg = new SCPIReadType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIReadType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "SCPIRead", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The read reply is decoded here before FreeMessageRuntime releases its memory.
            ReplySCPIReadType replyMsg = new ReplySCPIReadType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends an empty SCPIRead request through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncSCPIRead(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIReadType Msg = new SCPIReadType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIReadType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SCPIRead", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends an empty SCPIRead request so that the reply can be fetched later with
        /// WaitAsyncReplySCPIRead.
        /// </summary>
        public void SendAsyncReplySCPIRead(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIReadType Msg = new SCPIReadType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIReadType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SCPIRead", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as an SCPIRead reply.
        /// </summary>
        public ReplySCPIReadType WaitAsyncReplySCPIRead(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySCPIReadType replyMsg = new ReplySCPIReadType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Synchronous SCPIQuery, which sends one command string and returns the decoded reply.
        /// </summary>
        public ReplySCPIQueryType SendSyncSCPIQuery(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIQueryType Msg = new SCPIQueryType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIQueryType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "SCPIQuery", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The query reply is decoded before its memory goes back to the runtime.
            ReplySCPIQueryType replyMsg = new ReplySCPIQueryType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends an SCPI query through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncSCPIQuery(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIQueryType Msg = new SCPIQueryType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIQueryType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "SCPIQuery", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends an SCPI query so that the reply can be collected later with
        /// WaitAsyncReplySCPIQuery.
        /// </summary>
        public void SendAsyncReplySCPIQuery(string PortId, string ScpiCmd)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            SCPIQueryType Msg = new SCPIQueryType{ScpiCmd = ScpiCmd};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<SCPIQueryType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "SCPIQuery", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as an SCPIQuery reply.
        /// </summary>
        public ReplySCPIQueryType WaitAsyncReplySCPIQuery(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplySCPIQueryType replyMsg = new ReplySCPIQueryType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Synchronous InitImm call. Its request has no fields, but it follows the same allocate,
        /// send, decode and free steps.
        /// </summary>
        public ReplyInitImmType SendSyncInitImm(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            InitImmType Msg = new InitImmType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<InitImmType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "InitImm", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The InitImm reply is decoded before the runtime memory is released.
            ReplyInitImmType replyMsg = new ReplyInitImmType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends InitImm through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncInitImm(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            InitImmType Msg = new InitImmType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<InitImmType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "InitImm", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends InitImm so that the reply can be fetched later with WaitAsyncReplyInitImm.
        /// </summary>
        public void SendAsyncReplyInitImm(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            InitImmType Msg = new InitImmType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<InitImmType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "InitImm", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as an InitImm reply.
        /// </summary>
        public ReplyInitImmType WaitAsyncReplyInitImm(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplyInitImmType replyMsg = new ReplyInitImmType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }


        /// <summary>
        /// Synchronous QueryAcPower call with an empty request; the reply is decoded from the
        /// pointer the runtime returns.
        /// </summary>
        public ReplyQueryAcPowerType SendSyncQueryAcPower(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            QueryAcPowerType Msg = new QueryAcPowerType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<QueryAcPowerType>(ref addFieldsMem, variableDataSize);

            IntPtr Data = SendSyncMsgData(PortId, "QueryAcPower", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

            // The QueryAcPower reply is decoded here before FreeMessageRuntime runs.
            ReplyQueryAcPowerType replyMsg = new ReplyQueryAcPowerType(Data);

            RS_QuickStep.Runtime.FreeMessageRuntime(Data);


            return replyMsg;
        }

        /// <summary>
        /// Sends QueryAcPower through SendAsyncMsgData and returns no reply object.
        /// </summary>
        public void SendAsyncQueryAcPower(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            QueryAcPowerType Msg = new QueryAcPowerType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<QueryAcPowerType>(ref addFieldsMem, variableDataSize);

            SendAsyncMsgData(PortId, "QueryAcPower", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }

        /// <summary>
        /// Sends QueryAcPower so that the reply can be collected later with
        /// WaitAsyncReplyQueryAcPower.
        /// </summary>
        public void SendAsyncReplyQueryAcPower(string PortId)
        {
            IntPtr addFieldsMem = IntPtr.Zero;
            IntPtr variableDataPtr = IntPtr.Zero;

            QueryAcPowerType Msg = new QueryAcPowerType{};

            int variableDataSize = Msg.AllocateMessage(ref variableDataPtr);

            int dataMemSize = PrepareData<QueryAcPowerType>(ref addFieldsMem, variableDataSize);

            SendAsyncReplyMsgData(PortId, "QueryAcPower", addFieldsMem, variableDataPtr, dataMemSize);

            Marshal.FreeHGlobal(addFieldsMem);
            Marshal.FreeHGlobal(variableDataPtr);

        }


        /// <summary>
        /// Decodes the pending reply for PortId as a QueryAcPower reply and releases it.
        /// </summary>
        public ReplyQueryAcPowerType WaitAsyncReplyQueryAcPower(string PortId)
        {
            IntPtr Data = WaitForAsyncReply(PortId);
            ReplyQueryAcPowerType replyMsg = new ReplyQueryAcPowerType(Data);
            RS_QuickStep.Runtime.FreeMessageRuntime(Data);
            return replyMsg;
        }




        #endregion

        #region  Replies received from calls executed in runtime

        /// <summary>
        /// Constructor for ReplyChecker() method to indicate that this block can check reply messages from other blocks.
        /// </summary>
        public ReplyCheckBlockType CreateReplyCheckBlockType(bool result, string exception)
        {
            // Pairs a bool result with an exception text, both copied unchanged into the reply.
            ReplyCheckBlockType replMsg = new ReplyCheckBlockType{Result = result, Exception = exception};

            return replMsg;
        }

        /// <summary>
        /// Constructor for CatchReply() method to indicate that this block can catch reply messages from other blocks.
        /// </summary>
        public ReplyCatchType CreateReplyCatchType()
        {
            // Returns an empty catch reply with no fields set.
            ReplyCatchType replMsg = new ReplyCatchType();

            return replMsg;
        }

        #endregion

        #region Visa Connection Methods

        /// <summary>
        /// Function to implement the Visa connection mechanism between a DICE block and an external Visa resource (instrument)
        /// </summary>
        public int VisaOpen(string ResourceString, ref Int32 Id)
        {
            // This value is always replaced by the runtime's status in one of the two branches
            // below.
            int _retVal = 0;
            // A '/' splits the string into a resource and a number that is passed as an extra
            // argument, so "R/250" opens resource "R" with 250. "R/x" or "R/" makes
            // Convert.ToUInt32 throw FormatException, and "R/-1" throws OverflowException, in each
            // case before any connection is opened.
            if (ResourceString.Contains("/"))
            {
                // Only the first two parts are used. With "A/B/7", the number is read from "B",
                // which throws FormatException, and "7" is ignored.
                String[] resourceParts = ResourceString.Split('/');
                // Id is an out argument to the runtime, so the caller's variable is overwritten
                // regardless of its earlier value.
                _retVal = RS_QuickStep.Runtime.VisaOpenConn(resourceParts[0], BlockId, out Id, Convert.ToUInt32(resourceParts[1]));
            }
            else
            {
                // Without a '/', the runtime overload that takes no extra number is called.
                _retVal = RS_QuickStep.Runtime.VisaOpenConn(ResourceString, BlockId, out Id);
            }

            // Set all parameters dirty
            SetDirtyAllParameters(Id);

            // Returns the runtime's status; parameters have been marked dirty even if that status
            // reports a failure.
            return _retVal;
        }

        /// <summary>
        /// Function to implement Visa Std Connection mechanism between a DICE block and an external Visa resource (instrument)
        /// </summary>
        public int VisaStdOpen(string ResourceString)
        {
            // Same parsing as VisaOpen, with the same exceptions for a bad number after the '/'.
            int _retVal = 0;
            if (ResourceString.Contains("/"))
            {
                String[] resourceParts = ResourceString.Split('/');
                // The id goes straight into DeviceControlStdConnId. A second call replaces it, and
                // VisaStdClose then closes only the newer connection.
                _retVal = RS_QuickStep.Runtime.VisaOpenConn(resourceParts[0], BlockId, out DeviceControlStdConnId, Convert.ToUInt32(resourceParts[1]));
            }
            else
            {
                // Without a '/', the standard id is filled by the overload that takes no extra
                // number.
                _retVal = RS_QuickStep.Runtime.VisaOpenConn(ResourceString, BlockId, out DeviceControlStdConnId);
            }

            // Set all parameters dirty
            SetDirtyAllParameters();

            // The status is returned after SetDirtyAllParameters() has run with the newly stored
            // id.
            return _retVal;
        }

        /// <summary>
        /// Function to close a Visa connection
        /// </summary>
        public int VisaClose(Int32 VisaConnId)
        {
            // Unlike VisaStdClose, there is no zero check here; the id goes to the runtime exactly
            // as given.
            return RS_QuickStep.Runtime.VisaCloseConn(VisaConnId);
        }

        /// <summary>
        /// Function to obtain status of the Visa connection
        /// </summary>
        public long VisaGetStatus(Int32 VisaConnId)
        {
            // Returns the runtime's status for the given id, with no check here.
            return RS_QuickStep.Runtime.VisaGetStatus(VisaConnId);
        }

        /// <summary>
        /// Function to reset the Visa status
        /// </summary>
        public void VisaResetStatus(Int32 VisaConnId)
        {
            // Resets the status on the given connection; nothing is returned.
            RS_QuickStep.Runtime.VisaResetStatus(VisaConnId);
        }

        /// <summary>
        /// Function to write to the precreated Visa connection
        /// </summary>
        public int VisaWrite(Int32 VisaConnId, String WriteStr)
        {
            // Writes the string through the runtime unchanged and returns its result code.
            return RS_QuickStep.Runtime.VisaWriteConn(VisaConnId, WriteStr);
        }

        /// <summary>
        /// Function to read from the precreated Visa connection
        /// </summary>
        public int VisaRead(Int32 VisaConnId, ref string readStr, int readLength = 1024)
        {
            // readLength defaults to 1024 and is passed unchanged, and readStr is replaced by the
            // runtime's out value.
            return RS_QuickStep.Runtime.VisaReadConn(VisaConnId, out readStr, readLength);
        }


        /// <summary>
        /// Function to write and read from the precreated Visa connection
        /// </summary>
        public int VisaQuery(Int32 VisaConnId, String WriteStr, ref string readStr, int readLength = 1024)
        {
            // Sends WriteStr and reads the answer in one runtime call, using the same 1024 default
            // length as VisaRead.
            return RS_QuickStep.Runtime.VisaQueryConn(VisaConnId, WriteStr, out readStr, readLength);
        }

        /// <summary>
        /// Function to Read from the pre-created visa connection, continue to read until the buffer is empty 
        /// </summary>
        public int VisaReadUntilBufferEmpty(Int32 VisaConnId, ref string readStr)
        {
            // Takes no length argument; readStr receives whatever the runtime collected.
            return RS_QuickStep.Runtime.VisaReadUntilBufferEmpty(VisaConnId, out readStr);
        }


        /// <summary>
        /// Function to write on the precreated Visa connection and wait for the instrument to finish executing the operation
        /// </summary>
        public int VisaWriteAndWaitTillDone(Int32 VisaConnId, String WriteStr, int TimeoutmSec, bool WaitForever)
        {
            // TimeoutmSec and WaitForever are passed to the runtime unchanged.
            return RS_QuickStep.Runtime.VisaWriteAndWaitTillDone(VisaConnId, WriteStr, TimeoutmSec, WaitForever);
        }

        /// <summary>
        /// Function to check whether the given option applicable to the Visa Connection is installed on the target device or not
        /// </summary>
        public bool VisaCheckOption(Int32 VisaConnId, String Option)
        {
            // Returns the runtime's bool for the named option on the given connection.
            return RS_QuickStep.Runtime.VisaCheckOption(VisaConnId, Option);
        }

        /// <summary>
        /// Function to Save the instruments error buffer
        /// </summary>
        public int VisaSaveErrorQueue(Int32 VisaConnId)
        {
            // Returns the runtime's status for saving the error queue on this id.
            return RS_QuickStep.Runtime.VisaSaveErrorQueue(VisaConnId);
        }

        /// <summary>
        /// Function to read the saved instrument errors
        /// </summary>
        public void VisaGetSavedErrors(Int32 VisaConnId, ref string buf, int bufsz)
        {
            // bufsz is handed to the runtime along with the out buffer string.
            RS_QuickStep.Runtime.VisaGetSavedErrors(VisaConnId, out buf, bufsz);
        }

        /// <summary>
        /// Function to read of the address associated with the Visa connection
        /// </summary>
        public void VisaGetResource(Int32 VisaConnId, ref string address)
        {
            // address is replaced by the resource the runtime reports for this id.
            RS_QuickStep.Runtime.VisaGetResource(VisaConnId, out address);
        }

        /// <summary>
        /// Function to set attribute of the Visa Connection.
        /// </summary>
        public int VisaSetAttr(Int32 VisaConnId, UInt32 attrName, UInt32 attrValue)
        {
            // The attribute name and value are passed as raw UInt32 numbers without any mapping
            // here.
            return RS_QuickStep.Runtime.VisaConnSetAttr(VisaConnId, attrName, attrValue);
        }

        /// <summary>
        /// Function to get an attribute of the Visa Connection
        /// </summary>
        public int VisaGetAttr(Int32 VisaConnId, UInt32 attrName, ref UInt32 attrValue)
        {
            // attrValue is overwritten through the runtime's out parameter.
            return RS_QuickStep.Runtime.VisaConnGetAttr(VisaConnId, attrName, out attrValue);
        }

        /// <summary>
        /// Function to get internal Visa Std Connection Id
        /// </summary>
        public int VisaStdGetConnId()
        {
            // Returns 0 while no standard connection is open, because 0 is the closed marker.
            return DeviceControlStdConnId;
        }


        /// <summary>
        /// Function to close standard Visa connection.
        /// </summary>
        public int VisaStdClose()
        {
            // Since 0 marks "no connection open", calling this twice closes once; the second call
            // only logs a warning and returns -1.
            if (DeviceControlStdConnId != 0)
            {
                // The runtime's close status is captured before the id is cleared.
                int _retVal = RS_QuickStep.Runtime.VisaCloseConn(DeviceControlStdConnId);
                // The id is cleared even when the runtime reports a failed close, so later VisaStd
                // calls treat the connection as closed.
                DeviceControlStdConnId = 0;
                return _retVal;
            }
            else
            {
                // No runtime call is made when nothing is open; the warning is logged through
                // SendLogConsole.
                SendLogConsole(eLogLevel.Warning, "VisaStdClose: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to get status of standard Visa connection.
        /// </summary>
        public long VisaStdGetStatus()
        {
            // Runs only on an open standard connection; otherwise the method logs and returns a
            // fixed value.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaGetStatus(DeviceControlStdConnId);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetStatus: Visa standard connection not opened. Call VisaStdOpen first.");
                // Unlike the other VisaStd guards, which return -1, this one returns the fixed
                // value -0x4000FFF2 along with the warning.
                return -0x4000FFF2;
            }
        }


        /// <summary>
        /// Function to write to standard Visa connection.
        /// </summary>
        public int VisaStdWrite(string command)
        {
            // Writes the command on the standard connection only when its id is non-zero.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaWriteConn(DeviceControlStdConnId, command);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.");
                // -1 reports the missing connection; the command was not sent.
                return -1;
            }
        }

        /// <summary>
        /// Function to read from standard Visa connection.
        /// </summary>
        public int VisaStdRead(ref string readStr, int readLength = 1024)
        {
            // When no connection is open, readStr keeps the value the caller passed in, so check
            // the -1 result rather than the string.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaReadConn(DeviceControlStdConnId, out readStr, readLength);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdRead: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to write and read from standard Visa connection.
        /// </summary>
        public int VisaStdQuery(string command, ref string readStr, int readLength = 1024)
        {
            // Write and read happen in one runtime call; if no connection is open, readStr is left
            // untouched.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaQueryConn(DeviceControlStdConnId, command, out readStr, readLength);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdQuery: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to read until buffer is empty from standard Visa connection.
        /// </summary>
        public int VisaStdReadUntilBufferEmpty(ref string readStr)
        {
            // On a closed connection, readStr keeps its incoming value and -1 is returned.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaReadUntilBufferEmpty(DeviceControlStdConnId, out readStr);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdReadUntilBufferEmpty: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to write and wait till done from standard Visa connection.
        /// </summary>
        public int VisaStdWriteAndWaitTillDone(String WriteStr, int TimeoutmSec, bool WaitForever)
        {
            // The timeout and wait flag reach the runtime only when the standard id is non-zero.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaWriteAndWaitTillDone(DeviceControlStdConnId, WriteStr, TimeoutmSec, WaitForever);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaWriteAndWaitTillDone: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to check availability of option from standard Visa connection.
        /// </summary>
        public bool VisaStdCheckOption(String Option)
        {
            // Here false can mean either a missing option or no open connection; only the logged
            // warning tells the two apart.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaCheckOption(DeviceControlStdConnId, Option);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdCheckOption: Visa standard connection not opened. Call VisaStdOpen first.");
                return false;
            }
        }

        /// <summary>
        /// Function to save error queue of standard Visa connection.
        /// </summary>
        public int VisaStdSaveErrorQueue()
        {
            // The error queue is saved only on an open standard connection; otherwise the method
            // returns -1.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaSaveErrorQueue(DeviceControlStdConnId);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaSaveErrorQueue: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to read error queue of standard Visa connection.
        /// </summary>
        public void VisaStdGetSavedErrors(ref string buf, int bufsz)
        {
            // This method returns nothing, so a missing connection shows only as the warning and
            // an unchanged buf.
            if (DeviceControlStdConnId != 0)
            {
                RS_QuickStep.Runtime.VisaGetSavedErrors(DeviceControlStdConnId, out buf, bufsz);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetSavedErrors: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <summary>
        /// Function to read resource string of standard Visa connection.
        /// </summary>
        public void VisaStdGetResource(ref string address)
        {
            // With no open connection, address keeps the caller's value and only a warning is
            // logged.
            if (DeviceControlStdConnId != 0)
            {
                RS_QuickStep.Runtime.VisaGetResource(DeviceControlStdConnId, out address);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetResource: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <summary>
        /// Function to set attribute of standard Visa connection.
        /// </summary>
        public int VisaStdSetAttr(UInt32 attrName, UInt32 attrValue)
        {
            // The raw attribute pair is sent only when the standard id is non-zero.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaConnSetAttr(DeviceControlStdConnId, attrName, attrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdSetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// Function to get attribute of standard Visa connection.
        /// </summary>
        public int VisaStdGetAttr(UInt32 attrName, ref UInt32 attrValue)
        {
            // attrValue keeps its incoming value when no connection is open, and -1 is returned.
            if (DeviceControlStdConnId != 0)
            {
                return RS_QuickStep.Runtime.VisaConnGetAttr(DeviceControlStdConnId, attrName, out attrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.Warning, "VisaStdGetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }


        #endregion

    }
}
