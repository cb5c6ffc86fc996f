// Part of the runtime stand-in: the VISA members, a replacement for the instrument I/O library
// doing the real work for socket resources "TCPIP::<host>::<port>::SOCKET": SCPI lines over
// TCP, newline-terminated, one byte per character. A "/<n>" suffix after the resource (split off
// by the block definitions) is the connection's I/O timeout in milliseconds.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace RS_QuickStep
{
    public static partial class Runtime
    {
        public const int VI_SUCCESS = 0;
        public const int VI_ERROR_INV_OBJECT = unchecked((int)0xBFFF000E);
        public const int VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011);
        public const int VI_ERROR_INV_RSRC_NAME = unchecked((int)0xBFFF0012);
        public const int VI_ERROR_TMO = unchecked((int)0xBFFF0015);
        public const int VI_ERROR_IO = unchecked((int)0xBFFF003E);
        public const uint VI_ATTR_TMO_VALUE = 0x3FFF001A;
        private const int DefaultTimeoutMs = 2000;
        private const int MaxSavedErrors = 100;

        private class VisaConnection
        {
            public string Resource;
            public Socket Socket;
            public StringBuilder Pending = new StringBuilder();
            public long Status;
            public List<string> SavedErrors = new List<string>();
            public Dictionary<uint, uint> Attributes = new Dictionary<uint, uint>();
            public readonly object Gate = new object();
        }

        private static readonly ConcurrentDictionary<int, VisaConnection> Connections = new ConcurrentDictionary<int, VisaConnection>();
        private static int lastConnectionId;

        public static int VisaOpenConn(string Resource, string BlockId, out int Id)
        {
            return VisaOpenConn(Resource, BlockId, out Id, DefaultTimeoutMs);
        }

        public static int VisaOpenConn(string Resource, string BlockId, out int Id, uint TimeoutMs)
        {
            Id = 0;
            // Only socket resources parse here. A VISA library also opens other resource kinds,
            // such as TCPIP::host::INSTR or GPIB addresses, which this stub answers with
            // VI_ERROR_INV_RSRC_NAME.
            Match address = Regex.Match(Resource ?? "", @"^TCPIP\d*::([^:]+)::(\d+)::SOCKET$", RegexOptions.IgnoreCase);
            if (!address.Success)
                return VI_ERROR_INV_RSRC_NAME;
            Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                socket.Connect(address.Groups[1].Value, int.Parse(address.Groups[2].Value));
            }
            catch (SocketException)
            {
                socket.Dispose();
                return VI_ERROR_RSRC_NFOUND;
            }
            VisaConnection connection = new VisaConnection { Resource = Resource, Socket = socket };
            connection.Attributes[VI_ATTR_TMO_VALUE] = TimeoutMs;
            Id = System.Threading.Interlocked.Increment(ref lastConnectionId);
            Connections[Id] = connection;
            return VI_SUCCESS;
        }

        public static int VisaCloseConn(int VisaConnId)
        {
            if (!Connections.TryRemove(VisaConnId, out VisaConnection connection))
                return VI_ERROR_INV_OBJECT;
            connection.Socket.Dispose();
            return VI_SUCCESS;
        }

        public static long VisaGetStatus(int VisaConnId)
        {
            return Connections.TryGetValue(VisaConnId, out VisaConnection connection) ? connection.Status : VI_ERROR_INV_OBJECT;
        }

        public static void VisaResetStatus(int VisaConnId)
        {
            if (Connections.TryGetValue(VisaConnId, out VisaConnection connection))
                connection.Status = VI_SUCCESS;
        }

        public static int VisaWriteConn(int VisaConnId, string WriteStr)
        {
            return Use(VisaConnId, connection => Write(connection, WriteStr));
        }

        public static int VisaReadConn(int VisaConnId, out string ReadStr, int ReadLength)
        {
            string line = "";
            int status = Use(VisaConnId, connection => ReadLine(connection, Timeout(connection), out line));
            // A line longer than ReadLength is cut, its remainder is dropped, and the status is
            // VI_SUCCESS. A VISA read stopped by its count returns VI_SUCCESS_MAX_CNT and leaves
            // the rest for the next read.
            ReadStr = line.Length > ReadLength ? line.Substring(0, ReadLength) : line;
            return status;
        }

        public static int VisaQueryConn(int VisaConnId, string WriteStr, out string ReadStr, int ReadLength)
        {
            int status = VisaWriteConn(VisaConnId, WriteStr);
            ReadStr = "";
            return status == VI_SUCCESS ? VisaReadConn(VisaConnId, out ReadStr, ReadLength) : status;
        }

        /// <summary>Reads the first line within the timeout, then every line that follows without a pause.</summary>
        public static int VisaReadUntilBufferEmpty(int VisaConnId, out string ReadStr)
        {
            StringBuilder text = new StringBuilder();
            int status = Use(VisaConnId, connection =>
            {
                int result = ReadLine(connection, Timeout(connection), out string line);
                while (result == VI_SUCCESS)
                {
                    text.Append(text.Length > 0 ? "\n" : "").Append(line);
                    if (ReadLine(connection, 50, out line) != VI_SUCCESS)
                        break;
                }
                return result;
            });
            ReadStr = text.ToString();
            return status;
        }

        /// <summary>Writes the command, then waits for "*OPC?" within the timeout, or without limit.</summary>
        public static int VisaWriteAndWaitTillDone(int VisaConnId, string WriteStr, int TimeoutmSec, bool WaitForever)
        {
            return Use(VisaConnId, connection =>
            {
                int status = Write(connection, WriteStr);
                if (status == VI_SUCCESS)
                    status = Write(connection, "*OPC?");
                return status == VI_SUCCESS ? ReadLine(connection, WaitForever ? -1 : TimeoutmSec, out _) : status;
            });
        }

        public static bool VisaCheckOption(int VisaConnId, string Option)
        {
            return VisaQueryConn(VisaConnId, "*OPT?", out string options, 4096) == VI_SUCCESS
                && options.Split(',').Any(o => string.Equals(o.Trim(), Option, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Reads "SYST:ERR?" until code 0 and keeps the errors; returns how many it kept, or a VISA status.</summary>
        public static int VisaSaveErrorQueue(int VisaConnId)
        {
            return Use(VisaConnId, connection =>
            {
                connection.SavedErrors.Clear();
                while (connection.SavedErrors.Count < MaxSavedErrors)
                {
                    string error = "";
                    int status = Write(connection, "SYST:ERR?");
                    if (status == VI_SUCCESS)
                        status = ReadLine(connection, Timeout(connection), out error);
                    if (status != VI_SUCCESS)
                        return status;
                    if (int.TryParse(error.Split(',')[0], out int code) && code == 0)
                        break;
                    connection.SavedErrors.Add(error);
                }
                return connection.SavedErrors.Count;
            });
        }

        /// <summary>The errors the last VisaSaveErrorQueue kept, one a line, cut to bufsz characters.</summary>
        public static void VisaGetSavedErrors(int VisaConnId, out string buf, int bufsz)
        {
            buf = Connections.TryGetValue(VisaConnId, out VisaConnection connection) ? string.Join("\n", connection.SavedErrors) : "";
            if (buf.Length > bufsz)
                buf = buf.Substring(0, bufsz);
        }

        public static void VisaGetResource(int VisaConnId, out string address)
        {
            address = Connections.TryGetValue(VisaConnId, out VisaConnection connection) ? connection.Resource : "";
        }

        public static int VisaConnSetAttr(int VisaConnId, uint attrName, uint attrValue)
        {
            return Use(VisaConnId, connection =>
            {
                // Any attribute is stored and accepted, but the I/O in this stub reads back only
                // VI_ATTR_TMO_VALUE. VISA acts on the attributes it supports and refuses others
                // with an error status.
                connection.Attributes[attrName] = attrValue;
                return VI_SUCCESS;
            });
        }

        public static int VisaConnGetAttr(int VisaConnId, uint attrName, out uint attrValue)
        {
            uint value = 0;
            // Only attributes set earlier, or the timeout set at open, are known here, and any
            // other name gives VI_ERROR_INV_OBJECT. VISA reports the default value of a supported
            // attribute and VI_ERROR_NSUP_ATTR for one it does not support.
            int status = Use(VisaConnId, connection => connection.Attributes.TryGetValue(attrName, out value) ? VI_SUCCESS : VI_ERROR_INV_OBJECT);
            attrValue = value;
            return status;
        }

        private static int Use(int VisaConnId, Func<VisaConnection, int> operation)
        {
            if (!Connections.TryGetValue(VisaConnId, out VisaConnection connection))
                return VI_ERROR_INV_OBJECT;
            lock (connection.Gate)
            {
                int status = operation(connection);
                connection.Status = status < 0 ? status : VI_SUCCESS;
                return status;
            }
        }

        private static int Timeout(VisaConnection connection)
        {
            return (int)connection.Attributes[VI_ATTR_TMO_VALUE];
        }

        private static int Write(VisaConnection connection, string text)
        {
            try
            {
                connection.Socket.Send(Encoding.Latin1.GetBytes(text + "\n"));
                return VI_SUCCESS;
            }
            catch (SocketException)
            {
                return VI_ERROR_IO;
            }
            catch (ObjectDisposedException)
            {
                return VI_ERROR_INV_OBJECT;
            }
        }

        /// <summary>One line without its terminator; a timeout of -1 waits without limit.</summary>
        private static int ReadLine(VisaConnection connection, int timeoutMs, out string line)
        {
            line = "";
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            byte[] chunk = new byte[4096];
            try
            {
                while (true)
                {
                    string pending = connection.Pending.ToString();
                    int end = pending.IndexOf('\n');
                    if (end >= 0)
                    {
                        line = pending.Substring(0, end).TrimEnd('\r');
                        connection.Pending.Remove(0, end + 1);
                        return VI_SUCCESS;
                    }
                    int waitMs = timeoutMs < 0 ? -1 : (int)Math.Max(0, (deadline - DateTime.UtcNow).TotalMilliseconds);
                    if (!connection.Socket.Poll(TimeSpan.FromMilliseconds(waitMs), SelectMode.SelectRead))
                        return VI_ERROR_TMO;
                    int count = connection.Socket.Receive(chunk);
                    // A peer that closed the connection yields VI_ERROR_IO here, whereas VISA
                    // reports a lost socket connection as VI_ERROR_CONN_LOST.
                    if (count == 0)
                        return VI_ERROR_IO;
                    connection.Pending.Append(Encoding.Latin1.GetString(chunk, 0, count));
                }
            }
            catch (SocketException)
            {
                return VI_ERROR_IO;
            }
            catch (ObjectDisposedException)
            {
                return VI_ERROR_INV_OBJECT;
            }
        }
    }
}
