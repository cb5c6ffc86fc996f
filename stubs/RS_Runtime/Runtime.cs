// Stand-in for the runtime that loads the blocks (the real one belongs to the runtime's maker and
// cannot be had): block registration, ports and wires, message passing, cached device
// parameters, the per-block force flag and the log console. The VISA members are in Visa.cs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RS_Common;

namespace RS_QuickStep
{
    /// <summary>The host's side of a block interface object: its ReceiveMessageUserCallback.</summary>
    public delegate void InterfaceCallback(string BlockId, string PortId, string Command, string BlockFuncInstanceName, IntPtr Data, IntPtr Replier, string Identity, out IntPtr ReplierReference);

    public static partial class Runtime
    {
        private class Block
        {
            public string Id;
            /// <summary>Held weakly, as a native runtime holds only the function pointer: the block keeps its delegate alive.</summary>
            public WeakReference<CallbackPointer> Callback;
            public int CallbackInterface;
            public Dictionary<string, bool> PortIsOut = new Dictionary<string, bool>();
            public string DefinitionError = "";
            public string LastException = "";
            public bool Force;
            public readonly object Gate = new object();
        }

        private class Parameter
        {
            public double Double;
            public bool Bool;
            public string Text = "";
            public bool Dirty = true;
        }

        private const int AsyncReplyTimeoutMs = 30000;
        private static readonly ConcurrentDictionary<string, Block> Blocks = new ConcurrentDictionary<string, Block>();
        private static readonly ConcurrentDictionary<int, InterfaceCallback> Interfaces = new ConcurrentDictionary<int, InterfaceCallback>();
        private static readonly ConcurrentDictionary<(string, string), (string, string)> Wires = new ConcurrentDictionary<(string, string), (string, string)>();
        private static readonly ConcurrentDictionary<long, IntPtr> Replies = new ConcurrentDictionary<long, IntPtr>();
        private static readonly ConcurrentDictionary<(string, string), ConcurrentQueue<Task<IntPtr>>> AsyncReplies = new ConcurrentDictionary<(string, string), ConcurrentQueue<Task<IntPtr>>>();
        private static readonly ConcurrentDictionary<(int, string), Parameter> Parameters = new ConcurrentDictionary<(int, string), Parameter>();
        /// <summary>Replier handles start above the 32-bit range, as pointers of a 64-bit process may.</summary>
        private static long lastReplier = uint.MaxValue;

        // ---- blocks, ports and wires ----

        public static void CreateUserBlockCs(string BlockId, string BlockName, string BlockType, int LogLevel, string BlockDefinition, IntPtr Callback, uint CoreAffinity)
        {
            Register(BlockId, BlockDefinition).Callback = new WeakReference<CallbackPointer>(Marshal.GetDelegateForFunctionPointer<CallbackPointer>(Callback));
        }

        public static void CreateUserBlockCs(string BlockId, string BlockName, string BlockType, int LogLevel, string BlockDefinition, int callbackInterface, uint CoreAffinity)
        {
            Register(BlockId, BlockDefinition).CallbackInterface = callbackInterface;
        }

        /// <summary>Host side: the callback that blocks created with this callbackInterface number receive.</summary>
        public static void RegisterCallbackInterface(int callbackInterface, InterfaceCallback Callback)
        {
            Interfaces[callbackInterface] = Callback;
        }

        /// <summary>Host side: wires an out port of one block to an in port of another.</summary>
        public static void ConnectPorts(string FromBlockId, string OutPortId, string ToBlockId, string InPortId)
        {
            Wires[(FromBlockId, OutPortId)] = (ToBlockId, InPortId);
        }

        private static Block Register(string BlockId, string BlockDefinition)
        {
            Block block = new Block { Id = BlockId };
            try
            {
                foreach (XElement port in XDocument.Parse(BlockDefinition).Descendants("Port"))
                    block.PortIsOut[(string)port.Attribute("Name")] = string.Equals((string)port.Attribute("Direction"), "Out", StringComparison.OrdinalIgnoreCase);
            }
            catch (System.Xml.XmlException e)
            {
                block.DefinitionError = "Block definition unreadable: " + e.Message;
            }
            Blocks[BlockId] = block;
            return block;
        }

        internal static string CheckBlock(string BlockId)
        {
            if (!Blocks.TryGetValue(BlockId, out Block block))
                return "Block " + BlockId + " is not registered.";
            if (block.DefinitionError.Length > 0)
                return block.DefinitionError;
            return block.PortIsOut.Count == 0 ? "Block definition names no port." : "";
        }

        internal static string LastException(string BlockId)
        {
            return Blocks.TryGetValue(BlockId, out Block block) ? block.LastException : "";
        }

        // ---- messages ----

        /// <summary>Writes the header that tells the runtime how many bytes of message data follow.</summary>
        public static int PrepareData(ref IntPtr Data, int Length)
        {
            Data = Marshal.AllocHGlobal(sizeof(int));
            Marshal.WriteInt32(Data, Length);
            return sizeof(int);
        }

        public static IntPtr SendSyncMsgData(string BlockId, string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            byte[] message = CopyMessage(Data, ArrayData);
            return Deliver(BlockId, PortId, Command, message, true);
        }

        public static void SendAsyncMsgData(string BlockId, string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            byte[] message = CopyMessage(Data, ArrayData);
            Task.Run(() => Deliver(BlockId, PortId, Command, message, false));
        }

        public static void SendAsyncReplyMsgData(string BlockId, string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            byte[] message = CopyMessage(Data, ArrayData);
            AsyncReplies.GetOrAdd((BlockId, PortId), _ => new ConcurrentQueue<Task<IntPtr>>())
                .Enqueue(Task.Run(() => Deliver(BlockId, PortId, Command, message, true)));
        }

        /// <summary>The reply of the oldest async-reply send on (BlockId, PortId); IntPtr.Zero when there is none in time.</summary>
        public static IntPtr WaitForAsyncReply(string BlockId, string PortId)
        {
            if (!AsyncReplies.TryGetValue((BlockId, PortId), out ConcurrentQueue<Task<IntPtr>> queue) || !queue.TryDequeue(out Task<IntPtr> pending))
                return IntPtr.Zero;
            return pending.Wait(AsyncReplyTimeoutMs) ? pending.Result : IntPtr.Zero;
        }

        public static void SendReplyMsgData(ref IntPtr Replier, string Identity, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            IntPtr reply = ToRuntimeBuffer(CopyMessage(Data, ArrayData));
            if (!Replies.TryUpdate(Replier.ToInt64(), reply, IntPtr.Zero))
                FreeMessageRuntime(reply);
        }

        public static void FreeMessageRuntime(IntPtr Data)
        {
            if (Data != IntPtr.Zero)
                Marshal.FreeHGlobal(Data);
        }

        /// <summary>The message bytes of a buffer the runtime handed out.</summary>
        internal static byte[] ReadMessage(IntPtr Data)
        {
            byte[] bytes = new byte[Marshal.ReadInt32(Data)];
            Marshal.Copy(Data + sizeof(int), bytes, 0, bytes.Length);
            return bytes;
        }

        private static byte[] CopyMessage(IntPtr Data, IntPtr ArrayData)
        {
            byte[] bytes = new byte[Data == IntPtr.Zero ? 0 : Marshal.ReadInt32(Data)];
            if (bytes.Length > 0)
                Marshal.Copy(ArrayData, bytes, 0, bytes.Length);
            return bytes;
        }

        private static IntPtr ToRuntimeBuffer(byte[] message)
        {
            IntPtr buffer = Marshal.AllocHGlobal(sizeof(int) + message.Length);
            Marshal.WriteInt32(buffer, message.Length);
            Marshal.Copy(message, 0, buffer + sizeof(int), message.Length);
            return buffer;
        }

        /// <summary>
        /// An out port sends along its wire; an in port delivers to that block itself. The handler
        /// runs with the block's lock held, so a block handles one message at a time.
        /// </summary>
        private static IntPtr Deliver(string BlockId, string PortId, string Command, byte[] message, bool wantReply)
        {
            if (!Blocks.TryGetValue(BlockId, out Block block) || !block.PortIsOut.TryGetValue(PortId, out bool isOut))
            {
                SendLogConsole(BlockId, eLogLevel.Error, Command + ": no port " + PortId + " on block " + BlockId);
                return IntPtr.Zero;
            }
            string sender = BlockId;
            if (isOut)
            {
                if (!Wires.TryGetValue((BlockId, PortId), out (string Block, string Port) wire) || !Blocks.TryGetValue(wire.Block, out block))
                {
                    SendLogConsole(BlockId, eLogLevel.Error, Command + ": port " + PortId + " is not wired");
                    return IntPtr.Zero;
                }
                PortId = wire.Port;
            }
            long replier = wantReply ? Interlocked.Increment(ref lastReplier) : 0;
            if (wantReply)
                Replies[replier] = IntPtr.Zero;
            IntPtr data = ToRuntimeBuffer(message);
            lock (block.Gate)
            {
                try
                {
                    IntPtr replierHandle = new IntPtr(replier);
                    if (block.Callback != null)
                    {
                        if (!block.Callback.TryGetTarget(out CallbackPointer receive))
                            throw new InvalidOperationException("the block's callback delegate was collected");
                        receive(block.Id, PortId, Command, Command, ref data, ref replierHandle, sender);
                    }
                    else if (Interfaces.TryGetValue(block.CallbackInterface, out InterfaceCallback callback))
                        callback(block.Id, PortId, Command, Command, data, replierHandle, sender, out replierHandle);
                    else
                        SendLogConsole(block.Id, eLogLevel.Error, "no callback registered under " + block.CallbackInterface);
                }
                catch (Exception e)
                {
                    block.LastException = e.ToString();
                    SendLogConsole(block.Id, eLogLevel.Error, Command + " failed: " + e.GetType().Name + ": " + e.Message);
                }
            }
            FreeMessageRuntime(data);
            Replies.TryRemove(replier, out IntPtr reply);
            return reply;
        }

        // ---- cached device parameters and the force flag ----

        private static Parameter Param(int DeviceControlId, string Name)
        {
            return Parameters.GetOrAdd((DeviceControlId, Name), _ => new Parameter());
        }

        public static double GetDeviceParamDouble(int DeviceControlId, string Name)
        {
            return Param(DeviceControlId, Name).Double;
        }

        public static double GetDeviceParamDouble(int DeviceControlId, string Name, out bool IsDirty)
        {
            Parameter parameter = Param(DeviceControlId, Name);
            IsDirty = parameter.Dirty;
            return parameter.Double;
        }

        public static bool GetDeviceParamBool(int DeviceControlId, string Name)
        {
            return Param(DeviceControlId, Name).Bool;
        }

        public static bool GetDeviceParamBool(int DeviceControlId, string Name, out bool IsDirty)
        {
            Parameter parameter = Param(DeviceControlId, Name);
            IsDirty = parameter.Dirty;
            return parameter.Bool;
        }

        public static void GetDeviceParamCharPtr(int DeviceControlId, string Name, out string Value)
        {
            Value = Param(DeviceControlId, Name).Text;
        }

        public static void GetDeviceParamCharPtr(int DeviceControlId, string Name, out bool IsDirty, out string Value)
        {
            Parameter parameter = Param(DeviceControlId, Name);
            IsDirty = parameter.Dirty;
            Value = parameter.Text;
        }

        public static bool GetDeviceParamDirtyFlag(int DeviceControlId, string Name)
        {
            return Param(DeviceControlId, Name).Dirty;
        }

        public static void SetDeviceParamDouble(int DeviceControlId, string Name, double Value)
        {
            Param(DeviceControlId, Name).Double = Value;
        }

        public static void SetDeviceParamBool(int DeviceControlId, string Name, bool Value)
        {
            Param(DeviceControlId, Name).Bool = Value;
        }

        public static void SetDeviceParamCharPtr(int DeviceControlId, string Name, string Value)
        {
            Param(DeviceControlId, Name).Text = Value;
        }

        public static void SetDeviceParamDirtyFlag(int DeviceControlId, string Name, bool Dirty)
        {
            Param(DeviceControlId, Name).Dirty = Dirty;
        }

        public static void SetDirtyAllParameters(int DeviceControlId)
        {
            foreach (KeyValuePair<(int, string), Parameter> entry in Parameters.Where(p => p.Key.Item1 == DeviceControlId))
                entry.Value.Dirty = true;
        }

        public static bool GetForceCommand(string BlockId)
        {
            return Blocks.TryGetValue(BlockId, out Block block) && block.Force;
        }

        public static void SetForceCommand(string BlockId, bool Force)
        {
            if (Blocks.TryGetValue(BlockId, out Block block))
                block.Force = Force;
        }

        // ---- log console ----

        public static void SendLogConsole(string BlockId, eLogLevel Level, string Message)
        {
            Console.WriteLine("[" + BlockId + "] " + Level + ": " + Message);
        }
    }
}
