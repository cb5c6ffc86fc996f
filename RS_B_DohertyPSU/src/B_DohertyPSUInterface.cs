using System;
using System.Runtime.InteropServices;
using RS_Common;
using BlockWrapperCS;
namespace RS_B_DohertyPSU
{
    ///<remarks>Class attribute - ComVisible affects Type Library - governs visibility of .NET members to COM</remarks> 
    [ComVisible(true)]
    public class B_DohertyPSUInterface
    {
        ///<summary>instance of the block class to pass calls to/from</summary>
        ///<remarks>NB, the block class is encapsulated so that it can be extended</remarks>
        private B_DohertyPSU Block;

        //==================
        // Public Interface
        //=================
        ///<summary>
        ///invoked by C++ to receive a message across an interface.  Passes it to block to process
        ///provides no error handling as COM cant handle exceptions nicely
        ///Copy back the reply via the reference parameter
        ///</summary>
        public void ReceiveMessageUserCallback(string BlockId, string PortId, string Command, string BlockFuncInstanceName, IntPtr Data, IntPtr Replier, string Identity, out IntPtr ReplierReference)
        {
            // Data and Replier go to the block by reference, so the block may replace the replier
            // pointer; the possibly updated value is then copied to the out parameter for the C++
            // caller.
            Block.ReceiveMessageUserCallback(BlockId, PortId, Command, BlockFuncInstanceName, ref Data, ref Replier, Identity);
            ReplierReference = Replier;
        }
        /// <summary>
        /// Creates an instance of a block in the simulator
        /// </summary>
        /// <param name="BlockId">Unique Name for the block (case sensitive, dont use BLOCKLIST)</param>
        /// <param name="BlockName">Block Name</param>
        /// <param name="LogLevel">enum to determine level of messaging expected for block</param>
        /// <param name="callbackInterface">pointer to callback interface in C++</param>
        public void CreateBlock(string BlockId, string BlockName, int LogLevel, int callbackInterface)
        {
            // Each call replaces any earlier block, so this must run before the other methods,
            // which dereference Block and would fail while it is still null.
            Block = new B_DohertyPSU(BlockId, BlockName, (eLogLevel)LogLevel, callbackInterface);
        }
        /// <summary>
        /// Invoked by C++ simulator engine to check the methods the block supports
        /// along with their priority and the input and return parameters
        /// </summary>
        public object CheckBlock(string BlockId)
        {
            return Block.CheckBlock(BlockId);
        }
        /// <summary>
        /// invoked by C++ to catch any .net exceptions generated
        /// </summary>
        public object Catch(string BlockId)
        {
            return Block.Catch(BlockId);
        }
    }
}
