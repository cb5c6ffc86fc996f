/*
 * Forwards every call to one B_DohertySigGen instance held in Block, passing arguments through
 * unchanged. CreateBlock must run first, because Block is null until then and the other methods
 * would throw NullReferenceException.
 */
using System;

namespace RS_B_DohertySigGen
{
    public class B_DohertySigGenInterface
    {
        private B_DohertySigGen Block;

        public void ReceiveMessageUserCallback(
             string BlockId
            ,string PortId
            ,string Command
            ,string BlockFuncInstanceName
            ,IntPtr Data
            ,IntPtr Replier
            ,string Identity
            ,out IntPtr ReplierReference)
        {
            // Data and Replier go by ref so the block may replace Replier. Its final value is then
            // handed back through ReplierReference.
            Block.ReceiveMessageUserCallback(
                    BlockId
                    , PortId
                    , Command
                    , BlockFuncInstanceName
                    , ref Data
                    , ref Replier
                    , Identity);

            ReplierReference = Replier;
        }

        public void CreateBlock(string BlockId, string BlockName, int LogLevel, int callbackInterface)
        {
            // Any earlier instance is replaced. The integer log level is cast straight to
            // RS_Common.eLogLevel.
            Block = new B_DohertySigGen(
                BlockId
              , BlockName
              , (RS_Common.eLogLevel)LogLevel
              , callbackInterface);
        }

        public object CheckBlock(string BlockId)
        {
            return Block.CheckBlock(BlockId);
        }

        public object Catch(string BlockId)
        {
            return Block.Catch(BlockId);
        }
    }
}
