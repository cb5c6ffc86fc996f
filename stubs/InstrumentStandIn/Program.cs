// Stand-in for the bench's instruments: serves the generator, the analyzer and the supply of a
// Bench (see Bench.cs) on three loopback TCP ports, SCPI lines terminated by a newline.
//   InstrumentStandIn <generator port> <analyzer port> <supply port> [--phase-skew deg] [--delay-skew s] [--level-skew dB]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Bench bench = new Bench();
            for (int i = 3; i + 1 < args.Length; i += 2)
            {
                double value = double.Parse(args[i + 1], CultureInfo.InvariantCulture);
                if (args[i] == "--phase-skew") bench.PhaseSkewB = value;
                else if (args[i] == "--delay-skew") bench.DelaySkewB = value;
                else if (args[i] == "--level-skew") bench.LevelSkewB = value;
                else throw new ArgumentException("Unknown option " + args[i]);
            }
            Instrument[] instruments = { bench.Generator, bench.Analyzer, bench.Supply };
            for (int i = 0; i < instruments.Length; i++)
                Console.WriteLine(instruments[i].Name + " on 127.0.0.1:" + Serve(instruments[i], int.Parse(args[i])));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Serves the instrument on a loopback port (0 for a free one) and returns the port.</summary>
        public static int Serve(Instrument instrument, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    new Thread(() =>
                    {
                        try
                        {
                            Talk(instrument, client);
                        }
                        catch (Exception e) when (e is IOException || e is FormatException || e is OverflowException || e is EndOfStreamException)
                        {
                            // The client went away, or sent a block header that is not one.
                        }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Splits what arrives into commands at ';' and newline (not inside quotes or a definite-length
        /// block #&lt;n&gt;&lt;length&gt;&lt;bytes&gt;) and answers each line's queries in one line, joined by ';'.
        /// </summary>
        private static void Talk(Instrument instrument, TcpClient client)
        {
            using (client)
            using (NetworkStream network = client.GetStream())
            using (Stream stream = new BufferedStream(network))
            {
                StringBuilder command = new StringBuilder();
                List<string> answers = new List<string>();
                byte[] block = null;
                char quote = '\0';
                int next;
                while ((next = stream.ReadByte()) >= 0)
                {
                    char c = (char)next;
                    if (quote != '\0' || c == '\'' || c == '"')
                        quote = quote == '\0' ? c : (c == quote ? '\0' : quote);
                    else if (c == '#' && block == null)
                    {
                        int digits = stream.ReadByte() - '0';
                        byte[] length = new byte[Math.Max(digits, 0)];
                        stream.ReadExactly(length);
                        block = new byte[int.Parse(Encoding.ASCII.GetString(length))];
                        stream.ReadExactly(block);
                        continue;
                    }
                    else if (c == ';' || c == '\n')
                    {
                        string answer = instrument.Execute(command.ToString().Trim(), block);
                        if (answer != null)
                            answers.Add(answer);
                        command.Clear();
                        block = null;
                        if (c == '\n' && answers.Count > 0)
                        {
                            byte[] line = Encoding.Latin1.GetBytes(string.Join(";", answers) + "\n");
                            network.Write(line);
                            answers.Clear();
                        }
                        continue;
                    }
                    command.Append(c);
                }
            }
        }
    }
}
