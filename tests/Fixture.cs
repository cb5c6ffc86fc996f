using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using InstrumentStandIn;
using RS_Common;
using RS_QuickStep;

namespace DohertyBench.Tests
{
    /// <summary>
    /// What the tests share: the log console's lines, the instrument stand-in on free loopback
    /// ports, and blocks created the host's way (through an Interface class and a callback number).
    /// </summary>
    internal static class Fixture
    {
        public const string In = "BlockInPort";
        private static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        private static int lastNumber = 100;

        static Fixture()
        {
            Console.SetOut(new Capture());
        }

        private class Capture : TextWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
            public override void WriteLine(string value) => lines.Enqueue(value);
        }

        public static string Id(string kind) => kind + Interlocked.Increment(ref lastNumber);

        /// <summary>The log lines of a block, or every captured line for null.</summary>
        public static string[] Log(string blockId) => lines.Where(l => blockId == null || l.StartsWith("[" + blockId + "]")).ToArray();

        public static bool Logged(string blockId, string text) => Log(blockId).Any(l => l.Contains(text));

        public static void WaitForLog(string blockId, string text)
        {
            for (int i = 0; i < 100 && !Logged(blockId, text); i++)
                Thread.Sleep(50);
            Assert.True(Logged(blockId, text), "no log line of " + blockId + " holds: " + text);
        }

        /// <summary>Registers the interface's callback under a new number and creates its block.</summary>
        public static string Create(string kind, InterfaceCallback receive, Action<string, string, int, int> createBlock)
        {
            string id = Id(kind);
            int number = Interlocked.Increment(ref lastNumber);
            Runtime.RegisterCallbackInterface(number, receive);
            createBlock(id, kind, (int)eLogLevel.Info, number);
            return id;
        }

        /// <summary>Sends a command to a block's in port the way the host does, and decodes the reply.</summary>
        public static TReply Send<TReply>(string blockId, string command, BlockMessage request, Func<IntPtr, TReply> decode)
        {
            IntPtr data = IntPtr.Zero;
            IntPtr header = IntPtr.Zero;
            int size = Runtime.PrepareData(ref header, request.AllocateMessage(ref data));
            IntPtr reply = Runtime.SendSyncMsgData(blockId, In, command, header, data, size);
            Marshal.FreeHGlobal(header);
            Marshal.FreeHGlobal(data);
            TReply result = decode(reply);
            Runtime.FreeMessageRuntime(reply);
            return result;
        }

        /// <summary>A bench whose instruments listen on free ports; the resources carry the suffix.</summary>
        public static (Bench Bench, string Generator, string Analyzer, string Supply) StartBench(string suffix = "/500")
        {
            Bench bench = new Bench();
            string Resource(Instrument instrument) => "TCPIP::127.0.0.1::" + Program.Serve(instrument, 0) + "::SOCKET" + suffix;
            return (bench, Resource(bench.Generator), Resource(bench.Analyzer), Resource(bench.Supply));
        }

        /// <summary>A socket resource on a loopback port nothing listens on.</summary>
        public static string ClosedResource()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "TCPIP::127.0.0.1::" + port + "::SOCKET";
        }

        /// <summary>Sets up an instrument of the stand-in directly, one ';'-separated command at a time.</summary>
        public static void Apply(Instrument instrument, string commands)
        {
            foreach (string command in commands.Split(';'))
                instrument.Execute(command, null);
        }

        public static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }
    }
}
