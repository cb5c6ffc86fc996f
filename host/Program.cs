// Example host: does the host's part for the four Doherty bench blocks and no more. It creates
// them through their Interface classes, wires their ports and runs a plan of
// "<Block> <Command> [args...]" lines (a file argument, else standard input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using RS_Common;
using RS_QuickStep;

namespace Host
{
    /// <summary>
    /// Host side of the bench: it creates the four blocks, wires their ports, then sends each plan
    /// line to a block as a synchronous message and prints the reply's fields.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Every message Send delivers goes to this port of the target block, and the ports of
        /// SigGen and SigAn connected below end at it.
        /// </summary>
        private const string InPort = "BlockInPort";

        public static void Main(string[] args)
        {
            // The using disposes whichever reader was chosen, standard input included.
            using (TextReader plan = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
                Run(plan);
        }

        public static void Run(TextReader plan)
        {
            var meas = new RS_B_DohertyMeas.B_DohertyMeasInterface();
            var psu = new RS_B_DohertyPSU.B_DohertyPSUInterface();
            var sigAn = new NordaTia.B_DohertySigAnInterface();
            var sigGen = new RS_B_DohertySigGen.B_DohertySigGenInterface();
            // Callback numbers 1 to 4 registered here are the last argument of the matching
            // CreateBlock calls, so each pair must keep the same number.
            Runtime.RegisterCallbackInterface(1, meas.ReceiveMessageUserCallback);
            Runtime.RegisterCallbackInterface(2, psu.ReceiveMessageUserCallback);
            Runtime.RegisterCallbackInterface(3, sigAn.ReceiveMessageUserCallback);
            Runtime.RegisterCallbackInterface(4, sigGen.ReceiveMessageUserCallback);
            meas.CreateBlock("Meas", "B_DohertyMeas", (int)eLogLevel.Info, 1);
            psu.CreateBlock("PSU", "B_DohertyPSU", (int)eLogLevel.Info, 2);
            sigAn.CreateBlock("SigAn", "B_DohertySigAn", (int)eLogLevel.Info, 3);
            sigGen.CreateBlock("SigGen", "B_DohertySigGen", (int)eLogLevel.Info, 4);
            // For each block id, this holds the namespace and assembly where its message types are
            // looked up by name, plus its CheckBlock and Catch methods.
            var blocks = new Dictionary<string, (string Namespace, Assembly Assembly, Func<string, object> Check, Func<string, object> Catch)>
            {
                ["Meas"] = ("RS_B_DohertyMeas", meas.GetType().Assembly, meas.CheckBlock, meas.Catch),
                ["PSU"] = ("RS_B_DohertyPSU", psu.GetType().Assembly, psu.CheckBlock, psu.Catch),
                ["SigAn"] = ("NordaTia", sigAn.GetType().Assembly, sigAn.CheckBlock, sigAn.Catch),
                ["SigGen"] = ("RS_B_DohertySigGen", sigGen.GetType().Assembly, sigGen.CheckBlock, sigGen.Catch),
            };
            // Each block's CheckBlock reply is printed before any port is connected.
            foreach (var block in blocks)
                Console.WriteLine(block.Key + " CheckBlock: " + Fields(block.Value.Check(block.Key)));
            // Meas reaches SigGen and SigAn through its own out ports, and SigGen and PSU also
            // feed SigAn's input port.
            Runtime.ConnectPorts("Meas", "ToSigGenOutPort", "SigGen", InPort);
            Runtime.ConnectPorts("Meas", "ToSigAnOutPort", "SigAn", InPort);
            Runtime.ConnectPorts("SigGen", "BlockOutPort", "SigAn", InPort);
            Runtime.ConnectPorts("PSU", "BlockOutPort", "SigAn", InPort);

            string line;
            while ((line = plan.ReadLine()) != null)
            {
                // Splits on whitespace but keeps a double-quoted run as one word without its
                // quotes, so X Y "a b" gives X, Y and a b.
                string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
                // Blank lines and lines whose first word starts with # are skipped without being
                // echoed.
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line.Trim());
                if (!blocks.TryGetValue(words[0], out var target))
                {
                    Console.WriteLine("error: unknown block " + words[0]);
                    continue;
                }
                // A command exists only if both types are in the block's assembly: Meas X looks up
                // RS_B_DohertyMeas.XType and RS_B_DohertyMeas.ReplyXType.
                Type request = words.Length > 1 ? target.Assembly.GetType(target.Namespace + "." + words[1] + "Type") : null;
                Type reply = words.Length > 1 ? target.Assembly.GetType(target.Namespace + ".Reply" + words[1] + "Type") : null;
                if (request == null || reply == null)
                {
                    Console.WriteLine("error: " + words[0] + " has no command " + (words.Length > 1 ? words[1] : ""));
                    continue;
                }
                // Only FormatException is caught here, from a wrong argument count in Build or a
                // word Convert.ChangeType cannot parse; any other exception ends the run.
                try
                {
                    Console.WriteLine(words[0] + " " + words[1] + " -> " + Fields(Send(words[0], words[1], Build(request, words.Skip(2).ToArray()), reply)));
                }
                catch (FormatException e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            // Once the plan is exhausted, each block's Catch reply is printed.
            foreach (var block in blocks)
                Console.WriteLine(block.Key + " Catch: " + Fields(block.Value.Catch(block.Key)));
        }

        /// <summary>
        /// Fields are ordered by metadata token, as BlockMessage orders its encoded fields, so plan
        /// arguments line up with the encoding.
        /// </summary>
        private static FieldInfo[] FieldsOf(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
        }

        /// <summary>The command's request with its fields, in order, from the plan's words.</summary>
        private static BlockMessage Build(Type request, string[] args)
        {
            FieldInfo[] fields = FieldsOf(request);
            // The plan must give exactly one word per field; the error message lists the expected
            // types and names.
            if (args.Length != fields.Length)
                throw new FormatException(request.Name + " takes " + fields.Length + " argument(s): " + string.Join(" ", fields.Select(f => f.FieldType.Name + " " + f.Name)));
            BlockMessage message = (BlockMessage)Activator.CreateInstance(request);
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(message, Convert.ChangeType(args[i], fields[i].FieldType, CultureInfo.InvariantCulture));
            return message;
        }

        private static object Send(string blockId, string command, BlockMessage message, Type reply)
        {
            IntPtr data = IntPtr.Zero;
            IntPtr header = IntPtr.Zero;
            // The message is encoded into unmanaged memory and the runtime prepares a header for
            // that length; both buffers are freed once the synchronous send returns.
            int length = message.AllocateMessage(ref data);
            int size = Runtime.PrepareData(ref header, length);
            IntPtr answer = Runtime.SendSyncMsgData(blockId, InPort, command, header, data, size);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(header);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(data);
            // The reply is read through the reply type's IntPtr constructor before the runtime
            // frees the answer, since the buffer is gone afterwards.
            object result = Activator.CreateInstance(reply, answer);
            Runtime.FreeMessageRuntime(answer);
            return result;
        }

        private static string Fields(object value)
        {
            FieldInfo[] fields = FieldsOf(value.GetType());
            // A reply with no public fields prints as done; field values are formatted with the
            // invariant culture.
            return fields.Length == 0 ? "done" : string.Join(", ", fields.Select(f => f.Name + "=" + Convert.ToString(f.GetValue(value), CultureInfo.InvariantCulture)));
        }
    }
}
