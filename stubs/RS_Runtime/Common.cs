// Stand-in for the runtime's RS_Common library (the real one belongs to the runtime's maker and
// cannot be had): the block base class, the log levels, the callback signature and the reply
// types of the host's CheckBlock and Catch calls.
using System;
using RS_QuickStep;

namespace RS_Common
{
    public enum eLogLevel { Info, Warning, Error, FAILURE }

    /// <summary>The managed message handler a block hands to the runtime as a function pointer.</summary>
    public delegate void CallbackPointer(string BlockId, string InPortId, string Command, string BlockFuncInstanceName, ref IntPtr Data, ref IntPtr Replier, string Identity);

    public class ReplyCheckBlockType
    {
        public bool Result;
        public string Exception;
    }

    public class ReplyCatchType
    {
        /// <summary>The last exception a handler of the block threw, or an empty string.</summary>
        public string Exception;
    }

    public class BlockDefinitionBase
    {
        public string BlockId;
        public string BlockName;
        public string PortId;
        public string BlockFunctionName;
        public int DeviceControlStdConnId;

        public int PrepareData<T>(ref IntPtr Data, int Length)
        {
            return Runtime.PrepareData(ref Data, Length);
        }

        /// <summary>The instance senders send from this block's own port PortId.</summary>
        public IntPtr SendSyncMsgData(string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            return Runtime.SendSyncMsgData(BlockId, PortId, Command, Data, ArrayData, DataSize);
        }

        public void SendAsyncMsgData(string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            Runtime.SendAsyncMsgData(BlockId, PortId, Command, Data, ArrayData, DataSize);
        }

        public void SendAsyncReplyMsgData(string PortId, string Command, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            Runtime.SendAsyncReplyMsgData(BlockId, PortId, Command, Data, ArrayData, DataSize);
        }

        public IntPtr WaitForAsyncReply(string PortId)
        {
            return Runtime.WaitForAsyncReply(BlockId, PortId);
        }

        public void SendReplyMsgData(ref IntPtr Replier, string Identity, IntPtr Data, IntPtr ArrayData, int DataSize)
        {
            Runtime.SendReplyMsgData(ref Replier, Identity, Data, ArrayData, DataSize);
        }

        public void SendLogConsole(eLogLevel Level, string Message)
        {
            Runtime.SendLogConsole(BlockId, Level, Message);
        }

        public object CheckBlock(string BlockId)
        {
            string problem = Runtime.CheckBlock(BlockId);
            return new ReplyCheckBlockType { Result = problem.Length == 0, Exception = problem };
        }

        public object Catch(string BlockId)
        {
            return new ReplyCatchType { Exception = Runtime.LastException(BlockId) };
        }
    }
}

// Namespaces of the runtime that the block files import without using a member of them.
namespace RS_QuickStep.CallbackTypes { internal static class Namespace { } }
namespace RS_QuickStep.CallbackTypes.NamedParameters { internal static class Namespace { } }
namespace RS_QuickStep.CallbackTypes.Events { internal static class Namespace { } }
namespace RS_QuickStep.CallbackTypes.Logging { internal static class Namespace { } }
namespace RS_QuickStep.CallbackTypes.Logging.NamedParameters { internal static class Namespace { } }
namespace RS_QuickStep.CallbackTypes.BlockInformation { internal static class Namespace { } }
namespace RS_QuickStep.ParameterStructure { internal static class Namespace { } }
namespace RS_QuickStep.ParameterStructure.NamedParameters { internal static class Namespace { } }
namespace RS_QuickStep.ParameterStructure.Logging.NamedParameters { internal static class Namespace { } }
namespace BlockWrapperCS { internal static class Namespace { } }
