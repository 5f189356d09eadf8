using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CTNet
{
    public class CtClientArgs : EventArgs
    {
        public ctEvent eventType { get; set; }
        public string  eventMsg { get; set; }
    }


        /// <summary>
        /// Client side of the helper link. Most state is static, so all instances share one socket,
        /// port and set of wait events.
        /// </summary>
        public class CTClient
    {
        public event EventHandler<CtClientArgs> CtClientEvent;

        private static bool bExiting = false;
        private static bool bConnected = false;
        /// <summary>
        /// Raised while a box selection request waits for the helper's reply; several replies clear
        /// it and release the waiting thread.
        /// </summary>
        public bool checkboxAckWait = false;
        public bool boxSelFromCH = false;

        private static int port = 0;
        private static Socket client = null;
        public static string vscFileNameNoExt = null;
        private static string portFile = null;
        private static IntPtr _hWnd = IntPtr.Zero;
        private static CTMessage gMsg = new CTMessage();

        public bool connException = false;
        public VSCFileInfo vscFileInfo = null;
        public string vscFile = null;


        /// <summary>
        /// Signalled from socket callbacks on pool threads and waited on by the calling thread;
        /// each wait must be Reset before the send or receive it guards.
        /// </summary>
        private static ManualResetEvent allDone = new ManualResetEvent(false);
        private static ManualResetEvent msgDone = new ManualResetEvent(false);
        private static ManualResetEvent sendMsgDone = new ManualResetEvent(false);
        private static ManualResetEvent receiveMsgDone = new ManualResetEvent(false);
        private static ManualResetEvent sendDone = new ManualResetEvent(false);
        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        private static ManualResetEvent connectAckDone = new ManualResetEvent(false);


        // Constructor
        public CTClient(VSCFileInfo vscodeFileInfo)
        {

            vscFileInfo = vscodeFileInfo;

            SetFileInfo(true);
        }

        // Private method
        private void SetFileInfo(bool doPortFile)
        {
            // Lower-cased full path so it matches the form the helper reports, as in the file
            // mismatch reply.
            vscFile = Path.GetFullPath(vscFileInfo.launchFileTmp).ToLower();
            vscFileNameNoExt = vscFileInfo.fileNameNoExtTmp;
            if (doPortFile)
            {
                portFile = vscFileInfo.portFileTmp;
            }
        }

        // OnCustomEvent Method
        protected virtual void OnCtClientEvent(CtClientArgs e)
        {
            CtClientEvent?.Invoke(this, e);
        }




        public bool IsConnected()
            {
              bool retVal = false;             

            if (client != null && client.Connected)
            {
                retVal = true;
            }
           
                
              return retVal;
            }

        /// <summary>
        /// Sets the receive event first so a thread blocked in a request wait returns before the
        /// socket goes away.
        /// </summary>
        public void StopClient()
        {

            bExiting = true;

            // Release the receive wait event, if need be
            receiveMsgDone.Set();


            // Terminate the communication gracefully if the client is still connected
            if (client != null && client.Connected)
            {
                // A message sent just before, such as the set state on closing, goes out first.
                sendMsgDone.WaitOne(2000);

                // Shutdown or Close can throw if the helper already dropped the link; those errors
                // are ignored.
                try
                {
                    // Close the socket
                    client.Shutdown(SocketShutdown.Both);
                    client.Close();
                }
                catch
                { }

            }
            else if (client != null)
            {
                // After a failed connect or a dropped link the socket is still released.
                client.Close();
            }
            // Ignore exceptions that may be generated because the client disconnected previously without warning.

        }

        /// <summary>
        /// Blocks the caller through connect, handshake send and acknowledgement, then raises one
        /// event: connected or connectFail.
        /// </summary>
        public void StartClient()
        {

            CtClientArgs e = new CtClientArgs();


            // Without a readable port number no socket is opened.
            if (!ReadPortNumber())
            {
                MessageBox.Show("  Could not read .calctool port number file.\n\n" +
                                "  This is required for commuication with\n  the Calc Helper tool.\n\n" +
                                "  Aborting Calc Tool Server Connection Attempt.",
                                "Calc Tool Server Connection Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.eventType = ctEvent.connectFail;
            }
            else
            {
                try
                {
                    IPAddress ipAddress = IPAddress.Loopback;
                    IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
                    client = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    // A start after an earlier one waits for this connect and takes its result alone.
                    connectDone.Reset();
                    connException = false;
                    // Connect to the remote endpoint.
                    client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);
                    // ConnectCallback sets this event on success and on failure, so the wait
                    // always ends; connException tells them apart.
                    connectDone.WaitOne();


                    if (connException)
                    {
                        e.eventType = ctEvent.connectFail;
                    }
                    else
                    {         

                        SendConnectMsg();

                        // Waits up to 10 s for the Connect message to be sent, then up to 30 s for
                        // a ConnectAck to set receiveMsgDone.
                        if (sendMsgDone.WaitOne(10000))
                        {
                            // Reset before receiving so a signal left over from an earlier
                            // exchange cannot be taken as the acknowledgement.
                            receiveMsgDone.Reset();
                            ReceiveAsync(client);
                            if (receiveMsgDone.WaitOne(30000))
                            {
                                e.eventType = ctEvent.connected;
                            }
                            else
                            {
                                MessageBox.Show("  Timed out connecting to Calc Tool Server\n" +
                                                "  while executing receiveMsgDone.WaitOne(30000).\n\n" +
                                                "  This is required for commuication with\n" +
                                                "  the Calc Helper tool.\n\n" +
                                                "  Aborting Calc Tool Server Connection Attempt.", 
                                                "Calc Tool Server Connection Error:", 
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.eventType = ctEvent.connectFail;
                            }
                        }
                        else
                        {
                            MessageBox.Show("  Timed out connecting to Calc Tool Server\n" +
                                            "  while executing sendMsgDone.WaitOne(10000).\n\n" +
                                            "  This is required for commuication with\n" +
                                            "  the Calc Helper tool.\n\n" +
                                            "  Aborting Calc Tool Server Connection Attempt.",
                                            "Calc Tool Server Connection Error:",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.eventType = ctEvent.connectFail;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Calc Tool Server Connection Error:",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.eventType = ctEvent.connectFail;
                }
            }
            OnCtClientEvent(e);

        }


        public void SendConnectMsg()
        {
            CTMessage msg = new CTMessage();

            msg.Command = "Connect";
            SendAsync(msg);

        }

        /// <summary>
        /// Sends the fixed FileName "ChkBoxSetsReq" rather than the document path and does not wait
        /// for a reply.
        /// </summary>
        public void BoxSetsRequest()
        {
            // Hide per box selections

            if (client != null && client.Connected)
            {
                CTMessage msg = new CTMessage();

                msg.Command = "CBCBoxSel";
                msg.FileName = "ChkBoxSetsReq";
                SendAsync(msg);
            }
        }

        /// <summary>
        /// Blocks up to 5 s for the send and another 5 s for the reply; any of CBCBoxSelAck, either
        /// Nack, Disconnect-CH or CHBoxSelOffCBC releases the wait.
        /// </summary>
        public void BoxSelRequest()
        {
            // Show per box selections

            bool timeOut = false;

            if (client != null && client.Connected)
            {
                CTMessage msg = new CTMessage();


                checkboxAckWait = true;
                msg.Command = "CBCBoxSel";
                msg.FileName = vscFile;
                // Reset before sending (SendAsync resets sendMsgDone); a reply arriving before a
                // later reset would be lost.
                receiveMsgDone.Reset();
                SendAsync(msg);


                if (sendMsgDone.WaitOne(5000))
                {
                    if (!receiveMsgDone.WaitOne(5000))
                    {
                        timeOut = true;
                    }
                }
                else
                {
                    timeOut = true;
                }


                if (timeOut)
                {
                    MessageBox.Show("  The message asking Calc Helper for check box selections\n" +
                                    "  has timed out.\n\n  Make sure Calc Helper is running and the Visual Studio\n" +
                                    "  Code icon is colored GREEN.",
                                    "Box Selection Request Timeout Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        public void SendBoxUnSel(string boxUnSelStr)
        {
            if (client != null && client.Connected)
            {
                CTMessage msg = new CTMessage();


                msg.Command = "CBCBoxUnSel";
                msg.Data = boxUnSelStr;
                SendAsync(msg);


            }
        }


        public void BoxSelRequestOff()
        {
            if (client != null && client.Connected)
            {
                CTMessage msg = new CTMessage();

                msg.Command = "CBCBoxSelOff";
                SendAsync(msg);
            }
        }

        public void SendSelectedIndexMsg(string msgData)
        {
            if (client != null && client.Connected)
            {
                CTMessage msg = new CTMessage();

                msg.Command = "CBCBoxSets";
                msg.FileName = vscFile;
                msg.Data = msgData;
                SendAsync(msg);
            }
        }


        /// <summary>
        /// Frame layout: a 4-byte length from BitConverter (machine byte order, little-endian on
        /// Windows) followed by ASCII JSON. A 120-byte body gives a 124-byte buffer.
        /// </summary>
        public void SendAsync(CTMessage msg)
        {
            if (client != null && client.Connected)
            {
                // Every outgoing message is tagged "CBC"; incoming ones are handled only when
                // their Id starts with "VSC".
                msg.Id = "CBC";
                // Non-ASCII characters, as in a document path, are written as \uXXXX escapes, so the
                // JSON is plain ASCII and the length prefix counts the bytes actually sent.
                var byMsg = JsonConvert.SerializeObject(msg, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
                var data = ASCIIEncoding.ASCII.GetBytes(byMsg);

                // Per byte count: Int32 = 4 bytes, Int64 = 8 bytes, Double = 8 bytes, String = 1 byte
                var lenData = BitConverter.GetBytes(data.Length);
                var sendBuffer = new byte[data.Length + lenData.Length];
                lenData.CopyTo(sendBuffer, 0);
                data.CopyTo(sendBuffer, lenData.Length);

                sendMsgDone.Reset();
                client.BeginSend(sendBuffer, 0, sendBuffer.Length, SocketFlags.None,
                                                new AsyncCallback(SendCallback), client);

            }
        }

        public void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                int byteSent = client.EndSend(ar);
                Console.WriteLine("Sent {0} bytes to server.", byteSent);

                sendMsgDone.Set();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Returns false for unreadable files and for content that is not a plain integer;
        /// surrounding text or extra lines fail TryParse.
        /// </summary>
        public bool ReadPortNumber()
        {
            bool retVal = false;


            try
            {
                // read the content of the portNumber file
                string data = System.IO.File.ReadAllText(portFile, Encoding.UTF8);

                retVal = Int32.TryParse(data, out port);
            }
            catch (Exception ex)
            {

                retVal = false;
                MessageBox.Show(ex.ToString(), "CTClient-ReadPortNumber():",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

            }


            return retVal;
        }

        public void ConnectCallback(IAsyncResult ar)
        {

            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                client.EndConnect(ar);
                connectDone.Set();
            }
            catch (Exception ex)
            {

                connException = true;
                MessageBox.Show($"{ex.ToString()}\n\n" +
                                    $"  This is required for commuication with\n" +
                                    $"  the Calc Helper tool.\n\n" +
                                    $"  Aborting Calc Tool Server Connection Attempt.", 
                                    "CTClient-ConnectCallback():", MessageBoxButtons.OK, MessageBoxIcon.Error);
                connectDone.Set();
            }
        }

        public void ReceiveAsync(Socket skt)
        {
            if (skt != null && skt.Connected)
            {
                InitStateObject state = new InitStateObject();

                state.workSocket = skt;


                try
                {
                    skt.BeginReceive(state.LenBuffer, 0, state.LenBuffer.Length, SocketFlags.None,
                                              new AsyncCallback(InitAsyncReadCallback), state);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Reads the 4-byte length prefix, the rest of it from the socket when it arrives in parts. A
        /// closed link or negative length throws, and the empty catch drops it, which ends receiving
        /// on this socket.
        /// </summary>
        public void InitAsyncReadCallback(IAsyncResult ar)
        {

            try
            {

                // Retrieve the state object and the handler socket
                // from the asynchronous state object.
                InitStateObject state = ar.AsyncState as InitStateObject;
                Socket skt = state.workSocket;

                // Read data from the remote device.
                int bytesRead = skt.EndReceive(ar);
                while (bytesRead > 0 && bytesRead < state.LenBuffer.Length)
                {
                    int more = skt.Receive(state.LenBuffer, bytesRead, state.LenBuffer.Length - bytesRead, SocketFlags.None);
                    bytesRead = (more > 0) ? bytesRead + more : 0;
                }

                // If there are 4 bytes answer the initial length query.
                if (bytesRead != state.LenBuffer.Length)
                {
                    throw new System.Exception();
                }

                // Save number of bytes to receive for the next message
                int toRec = BitConverter.ToInt32(state.LenBuffer, 0);
                if (toRec < 0)
                {
                    throw new System.Exception();
                }

                // Create a state object with a stream and a buffer
                // that match the length of the incoming message
                StateObject nextState = new StateObject(toRec);
                nextState.workSocket = skt;
                nextState.toReceive = toRec;


                // A zero length gives an empty buffer; the read then returns 0 and the message is
                // never processed.
                skt.BeginReceive(nextState.buffer, 0, nextState.buffer.Length, SocketFlags.None,
                                                new AsyncCallback(AsyncReadCallback), nextState);


            }

            catch
            { }

        }
        /// <summary>
        /// Accumulates body bytes until toReceive reaches zero, then deserialises and dispatches
        /// the message.
        /// </summary>
        public void AsyncReadCallback(IAsyncResult ar)
        {

            // Retrieve the state object and the handler socket
            // from the asynchronous state object.
            StateObject state = ar.AsyncState as StateObject;
            Socket skt = state.workSocket;


            // Read data from the remote device. A link reset by the helper or closed by StopClient
            // while the body is on its way throws here, and ends the read as zero bytes would.
            int bytesRead = 0;
            try
            {
                bytesRead = skt.EndReceive(ar);
            }
            catch
            { }

            // Check to see if there are bytes to read
            // If the server is terminated without warning,
            // this will return zero.
            if (bytesRead > 0)
            {
                // Write data to the stream.  There may be more.
                state.BufStream.Write(state.buffer, 0, bytesRead);
                // Example: 20000 bytes expected gives reads of 8192, 8192 and 3616 before
                // dispatch.
                state.toReceive = state.toReceive - bytesRead;
                if (state.toReceive > 0)
                {
                    // Not all of the data has been read so continue reading.
                    // Because the buffer may have trash in the unused part,
                    // clear out the buffer first.
                    Array.Clear(state.buffer, 0, state.buffer.Length);
                    // The read is capped at the remaining count so bytes of the next frame are not
                    // pulled into this message.
                    skt.BeginReceive(state.buffer, 0, Math.Min(state.toReceive, state.buffer.Length), SocketFlags.None,
                                                    new AsyncCallback(AsyncReadCallback), state);
                }
                else
                {
                    // All of the data has been read, finish processing.
                    // Move to the beginning of the stream
                    state.BufStream.Position = 0;

                    // Convert to a string
                    string dataStr = ASCIIEncoding.ASCII.GetString(state.BufStream.ToArray());


                    // Flush and close.  The stream is no longer need, but we want
                    // to do it here rather that risk it happening unnoticed elsewhere.
                    state.BufStream.Close();

                    // Convert to a message struct and process it
                    state.message = JsonConvert.DeserializeObject<CTMessage>(dataStr);

                    // Each handler that keeps the link alive calls ReceiveAsync again; without
                    // that call no further messages are read.
                    ProcessMessage(skt, state.message);

                }
            }
        }

        /// <summary>
        /// Dispatches by Command. Messages with an unknown Command or non-"VSC" Id start no new
        /// receive.
        /// </summary>
        public void ProcessMessage(Socket client, CTMessage message)
        {
            CtClientArgs e;
            // Process the message

            switch (message.Command)
            {
                case "ConnectAck":
                    if (message.Id.StartsWith("VSC"))
                    {

                        receiveMsgDone.Set();
                        bConnected = true;
                        ReceiveAsync(client);

                    }
                    break;

                // Unlike the other cases, no new receive is started, so reading stops after this
                // message.
                case "Disconnecting":
                    if (message.Id.StartsWith("VSC"))
                    {
                        // Notify the plugin
                        e = new CtClientArgs();
                        e.eventType = ctEvent.shutdown;
                        OnCtClientEvent(e);

                    }
                    break;

                case "CBCBoxSelOff":            // CH tells Check Box Control to turn off box selection
                    if (message.Id.StartsWith("VSC"))
                    {
                        // No need to receive anything per the box selection IDs

                        ReceiveAsync(client);
                    }
                    break;

                case "CBCBoxSelAck":           // CH acknowledges that CBC turned on box selection
                    if (message.Id.StartsWith("VSC"))
                    {
                        receiveMsgDone.Set();


                        boxSelFromCH = true;

                        if (checkboxAckWait)
                        {
                            checkboxAckWait = false;

                        }

                        // Notify the plugin
                        e = new CtClientArgs();
                        e.eventType = ctEvent.boxSelAck;
                        OnCtClientEvent(e);

                        ReceiveAsync(client);
                    }
                    break;

                case "BoxSelCBC":               // CH tells Check Box Control that the user made a box selection
                    if (message.Id.StartsWith("VSC"))
                    {

                        // Notify the plugin
                        e = new CtClientArgs();
                        e.eventType = ctEvent.boxSel;
                        e.eventMsg = message.Data;
                        OnCtClientEvent(e);

                        ReceiveAsync(client);

                    }
                    break;

                case "CBCBoxSelFileNack":       // CH rejects Check Box Control request become box selection source
                                                // because Check Box Control is connected to a different file 
                    if (message.Id.StartsWith("VSC"))
                    {

                        receiveMsgDone.Set();
                        MessageBox.Show($"  Calc Helper has rejected the request for\n" +
                                            $"  check box selections due to a difference in connected files:\n\n" +
                                            $"  Calc Helper is connected to file: {message.FileName}\n\n" +
                                            $"  Check Box Control is connected to file: {vscFile}\n\n" +
                                            $"  Aborting request.",
                                        "Check Box Control Box Selection Request Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ReceiveAsync(client);
                    }
                    break;

                case "CBCBoxSelNack":           // CH Rejects CBC request become box selection source
                                                // because CH isn't connected to Calc Help Server
                    if (message.Id.StartsWith("VSC"))
                    {
                        receiveMsgDone.Set();
                        MessageBox.Show($"  Calc Helper is not connected to the Visual Studio Code\n" +
                                            $"  Calc Tool Server.\n\n" +
                                            $"  Start Calc Helper from Visual Studio Code and try again.",
                                        "Calc Helper Box Selection Request Error:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ReceiveAsync(client);
                    }
                    break;

                case "Disconnect-CH":
                    if (message.Id.StartsWith("VSC"))
                    {
                        if (checkboxAckWait)
                        {
                            receiveMsgDone.Set();
                            checkboxAckWait = false;
                        }

                        boxSelFromCH = false;

                        e = new CtClientArgs();
                        e.eventType = ctEvent.disconnectCH;

                        OnCtClientEvent(e);

                        ReceiveAsync(client);
                    }
                    break;
                case "CHBoxSelOffCBC":      // CH tells CBC that user selected File > Close Document or
                                            // there aren't any check boxes in the calc document
                    if (message.Id.StartsWith("VSC"))
                    {

                        // The event type depends on whether a request is pending: a reply to that
                        // request means no check boxes or a locked document, otherwise selection
                        // was switched off.
                        e = new CtClientArgs();



                        if (checkboxAckWait)
                        {
                            receiveMsgDone.Set();
                            checkboxAckWait = false;

                            // checkboxAckWait:
                            //
                            // Set when CBC requests box selection and waits for CH response.
                            // If CH responds with CHBoxSelOffCBC it is because there are no check boxes
                            // in the calc document.  If CA responds CBCBoxSelAck, it is because there are checkboxes
                            // in the calc document and CBC is now the source of box selection events. 
                            // The response whichever it is must be received within 5 seconds of the request.

                            e.eventType = ctEvent.docLockOrNoCheckboxes;
                        }
                        else
                        {
                            e.eventType = ctEvent.boxSelOff;
                        }


                        boxSelFromCH = false;

                        // Notify the plugin
                        OnCtClientEvent(e);

                        ReceiveAsync(client);


                    }
                    break;

            }
        }
    }
}
