// STAND-IN: not the Calc Helper program. The real Calc Helper is a host program that can't be had
// here; this small console program takes its place so that CTNet.CTClient runs for real. It
// listens on 127.0.0.1, writes its port to the port file that VSCFileInfo names, answers the
// client's requests, prints every message it receives, and sends each line typed on its standard
// input as one message: <Command> [<Data>].
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CTNet;
using Newtonsoft.Json;

namespace CalcHelper
{
    static class Program
    {
        // Under Mono on Linux this names a file of that literal name in the working folder.
        private const string portFile = @"C:\temp\CalcHelper\.calctools";

        private static string docFile = null;
        private static Socket client = null;
        private static readonly object sendLock = new object();


        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                docFile = Path.GetFullPath(args[0]);
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            File.WriteAllText(portFile, port.ToString());
            Console.WriteLine("Calc Helper stand-in listening on 127.0.0.1:{0}, document: {1}", port, docFile ?? "(none)");

            Thread acceptThread = new Thread(() => AcceptClients(listener)) { IsBackground = true };
            acceptThread.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) { continue; }

                int space = line.IndexOf(' ');
                CTMessage msg = new CTMessage();
                msg.Command = (space < 0) ? line : line.Substring(0, space);
                msg.Data = (space < 0) ? "" : line.Substring(space + 1);
                Send(msg);
            }

            listener.Stop();
            File.Delete(portFile);
        } // END: Main()

        private static void AcceptClients(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    Socket skt = listener.AcceptSocket();
                    client = skt;
                    Console.WriteLine("Client connected");

                    CTMessage msg;
                    while ((msg = Receive(skt)) != null)
                    {
                        Console.WriteLine("{0} {1} {2}", msg.Command, msg.FileName, msg.Data);
                        Reply(msg);
                    }

                    Console.WriteLine("Client disconnected");
                    skt.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        } // END: AcceptClients()

        private static void Reply(CTMessage msg)
        {
            CTMessage reply = new CTMessage();

            if (msg.Command == "Connect")
            {
                reply.Command = "ConnectAck";
            }
            else if (msg.Command == "CBCBoxSel" && msg.FileName == "ChkBoxSetsReq")
            {
                reply.Command = "BoxSelCBC";
                reply.Data = "boxSets|" + ReadBoxSets();
            }
            else if (msg.Command == "CBCBoxSel")
            {
                if (docFile == null)
                {
                    reply.Command = "CBCBoxSelNack";
                }
                else if (Path.GetFullPath(msg.FileName).ToLower() != docFile.ToLower())
                {
                    reply.Command = "CBCBoxSelFileNack";
                    reply.FileName = docFile;
                }
                else
                {
                    reply.Command = "CBCBoxSelAck";
                }
            }
            else
            {
                return;
            }

            Send(reply);
        } // END: Reply()

        /// <summary>
        /// The sets of the document's getCheckBoxList(), quotes and spaces dropped, joined by '!':
        /// [box1_1,box1_2]![box2_1,box2_2]. Empty without a document or sets.
        /// </summary>
        private static string ReadBoxSets()
        {
            if (docFile == null || !File.Exists(docFile)) { return ""; }

            Match match = Regex.Match(File.ReadAllText(docFile),
                                      @"function\s+getCheckBoxList\s*\(\s*\)\s*\{\s*return\s*\[(.*?)\]\s*;", RegexOptions.Singleline);
            if (!match.Success) { return ""; }

            string sets = Regex.Replace(match.Groups[1].Value, @"[""'\s]", "");
            return Regex.Replace(sets, @"\],\[", "]![");
        } // END: ReadBoxSets()

        private static CTMessage Receive(Socket skt)
        {
            byte[] lenData = ReadExactly(skt, 4);
            if (lenData == null) { return null; }

            byte[] data = ReadExactly(skt, BitConverter.ToInt32(lenData, 0));
            if (data == null) { return null; }

            return JsonConvert.DeserializeObject<CTMessage>(Encoding.ASCII.GetString(data));
        } // END: Receive()

        private static byte[] ReadExactly(Socket skt, int count)
        {
            byte[] buffer = new byte[count];
            int got = 0;

            while (got < count)
            {
                int n = skt.Receive(buffer, got, count - got, SocketFlags.None);
                if (n == 0) { return null; }
                got += n;
            }

            return buffer;
        } // END: ReadExactly()

        private static void Send(CTMessage msg)
        {
            Socket skt = client;
            if (skt == null || !skt.Connected)
            {
                Console.WriteLine("No client connected: {0} not sent", msg.Command);
                return;
            }

            msg.Id = "VSC";
            byte[] data = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(msg, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii }));
            byte[] frame = BitConverter.GetBytes(data.Length).Concat(data).ToArray();

            lock (sendLock)
            {
                skt.Send(frame);
            }
            Console.WriteLine("Sent {0} {1} {2}", msg.Command, msg.FileName, msg.Data);
        } // END: Send()
    }
}
