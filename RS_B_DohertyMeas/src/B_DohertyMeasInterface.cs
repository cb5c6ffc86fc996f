/*
 * Wraps one B_DohertyMeas behind plain-typed entry points. CreateBlock must run first, because
 * every other method dereferences Block and throws NullReferenceException while it is still null.
 */
using System;

namespace RS_B_DohertyMeas
{
    public class B_DohertyMeasInterface
    {
        private B_DohertyMeas Block;
        public void ReceiveMessageUserCallback(string BlockId, string PortId, string Command, string BlockFuncInstanceName, IntPtr Data, IntPtr Replier, string Identity, out IntPtr ReplierReference)
        {
            Block.ReceiveMessageUserCallback(BlockId, PortId, Command, BlockFuncInstanceName, ref Data, ref Replier, Identity);
            // The block receives Replier by ref, so the value handed back is the one the block
            // left there.
            ReplierReference = Replier;
        }

        public void CreateBlock(String BlockId, String BlockName, Int32 LogLevel, Int32 callbackInterface)
        {
            Block = new B_DohertyMeas(BlockId, BlockName, (RS_Common.eLogLevel)LogLevel, callbackInterface);
        }

        public object CheckBlock(String BlockId)
        {
            return Block.CheckBlock(BlockId);
        }

        public object Catch(String BlockId)
        {
            return Block.Catch(BlockId);
        }
    }
}
