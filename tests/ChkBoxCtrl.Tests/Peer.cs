/*
 * Acts as the server end of the program's socket link in tests. The constructor starts a loopback
 * listener and publishes its port in Ui.PortFile. A background thread then accepts one client and
 * reads length-prefixed JSON messages, adding each to Received and sending back whatever Reply
 * returns. Tests send their own messages with Send or SendRaw, read Log, and watch Closed to see
 * the link end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CTNet;
using Newtonsoft.Json;

namespace ChkBoxCtrl.Tests
{
    /// <summary>
    /// The Calc Helper end of the link for a test: listens on loopback, writes its port to the
    /// port file in the working folder, records what the client sends and answers through Reply.
    /// </summary>
    public sealed class Peer : IDisposable
    {
        public readonly List<CTMessage> Received = new List<CTMessage>();
        /// <summary>
        /// The default answers Connect with ConnectAck and leaves every other command unanswered; a
        /// test may replace it before the client writes.
        /// </summary>
        public Func<CTMessage, CTMessage> Reply = msg => msg.Command == "Connect" ? Message("ConnectAck") : null;
        public bool Closed;

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private Socket socket;

        public Peer()
        {
            // Port 0 lets the system pick a free port, which is known only after Start, so the
            // port file is written after it.
            listener.Start();
            File.WriteAllText(Ui.PortFile, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                // Only one client is accepted; Send, SendRaw and Reset need that client to have
                // connected.
                socket = listener.AcceptSocket();
                byte[] length = new byte[4];

                while (Read(length))
                {
                    // The 4-byte prefix is read in this machine's byte order, the same order Frame
                    // writes.
                    byte[] body = new byte[BitConverter.ToInt32(length, 0)];
                    if (!Read(body)) { break; }

                    CTMessage msg = JsonConvert.DeserializeObject<CTMessage>(Encoding.ASCII.GetString(body));
                    lock (Received) { Received.Add(msg); }

                    CTMessage reply = Reply(msg);
                    if (reply != null) { Send(reply); }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }

            // Reached when the client closes its end, the socket fails, or Dispose stops the
            // listener.
            Closed = true;
        }

        private bool Read(byte[] buffer)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = socket.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
                // Receive may return fewer bytes than asked, so this loops; 0 means the other end
                // closed.
                if (n == 0) { return false; }
                got += n;
            }
            return true;
        }

        public static CTMessage Message(string command, string data = "", string fileName = "")
        {
            return new CTMessage { Id = "VSC", Command = command, Data = data, FileName = fileName };
        }

        public static byte[] Frame(CTMessage msg)
        {
            byte[] body = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(msg));
            // For example, a 20-byte body becomes 14 00 00 00 followed by the body on a
            // little-endian machine.
            return BitConverter.GetBytes(body.Length).Concat(body).ToArray();
        }

        public void Send(CTMessage msg)
        {
            SendRaw(Frame(msg));
        }

        public void Send(string command, string data = "")
        {
            Send(Message(command, data));
        }

        public void SendRaw(byte[] bytes)
        {
            socket.Send(bytes);
        }

        /// <summary>"Command FileName Data" of each message received.</summary>
        public string[] Log
        {
            // Each entry is "Id Command FileName Data"; an empty FileName leaves two spaces in a
            // row.
            get { lock (Received) { return Received.Select(m => $"{m.Id} {m.Command} {m.FileName} {m.Data}").ToArray(); } }
        }

        /// <summary>Drops the link at once with a reset.</summary>
        public void Reset()
        {
            // Linger on with a zero timeout makes Close send a reset instead of an orderly
            // shutdown.
            socket.LingerState = new LingerOption(true, 0);
            socket.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            socket?.Close();
        }
    }
}
