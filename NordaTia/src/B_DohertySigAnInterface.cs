/*
 * Passes every call through to the one B_DohertySigAn held in Block, so CreateBlock must run
 * before the other methods; calling it again replaces the block.
 */
using System;

namespace NordaTia
{
    public class B_DohertySigAnInterface
    {
        B_DohertySigAn Block;
        public void ReceiveMessageUserCallback(string BlockId, string PortId, string Command, 
              string BlockFuncInstanceName, IntPtr Data, IntPtr Replier, 
              string Identity, out IntPtr ReplierReference)
        {
            Block.ReceiveMessageUserCallback(BlockId, PortId, Command, BlockFuncInstanceName, 
                                       ref Data, ref Replier, Identity);
            // Replier went in by ref, so this hands back whatever the block left in it.
            ReplierReference = Replier;
        }

        public void CreateBlock(string BlockId, string BlockName, int LogLevel,
            int callbackInterface)
        {
            // The int cast to the enum accepts any value, whether named or not.
            Block = new B_DohertySigAn(BlockId, BlockName, (RS_Common.eLogLevel)LogLevel, callbackInterface);
        }
        public Object CheckBlock(string BlockId)
        {
            return Block.CheckBlock(BlockId);
        }
        public Object Catch(string BlockId)
        {
            return Block.Catch(BlockId);
        }



    }
}
