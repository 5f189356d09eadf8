/*
 * Checks the editor's socket link with Peer on the other end. Peer's Reply callback answers each
 * incoming message, Send and SendRaw push messages or raw bytes to the editor, and Log records
 * what arrived in the form "Id Command FileName Data". The tests cover connecting at launch, a bad
 * port file, a refused port, box selection edited from either side, closing and shutdown, and
 * messages split across reads or packed together. Answers are awaited with WaitFor because they
 * arrive asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CTNet;
using Xunit;

namespace ChkBoxCtrl.Tests
{
    public class LinkTests
    {
        /// <summary>Calc Helper's answers: acknowledges the link and box selection, sends two sets.</summary>
        private static CTMessage Helper(CTMessage msg)
        {
            if (msg.Command == "Connect") { return Peer.Message("ConnectAck"); }
            // Commands other than Connect and CBCBoxSel get null. A CBCBoxSel whose FileName is
            // ChkBoxSetsReq asks for the sets and receives two sets joined by '!'. Any other
            // CBCBoxSel is a selection request and is acknowledged.
            if (msg.Command != "CBCBoxSel") { return null; }
            return msg.FileName == "ChkBoxSetsReq" ? Peer.Message("BoxSelCBC", "boxSets|[box1_1,box1_2]![box2_1,box2_2]")
                                                   : Peer.Message("CBCBoxSelAck");
        }

        [Fact]
        public void J18_EditorLaunchConnectsToCalcHelper()
        {
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer())
                {
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2");

                    Assert.True(ui.Item("boxSelFromCHBtn").Enabled);
                    Assert.Equal("Connected To Calc Tool Server", ui.Item("vsCodeIconLbl").ToolTipText);
                    // Connecting at launch logs exactly one message: Connect with Id CBC and an
                    // empty FileName and Data.
                    Assert.Equal("CBC Connect  ", peer.Log.Single());
                    Assert.Empty(ui.Dialogs);
                }
            });
        }

        [Fact]
        public void J18_UnreadablePortFileOrRefusedConnectionLeavesItUnconnected()
        {
            Ui.Run(ui =>
            {
                // The port file holds text that is not a number. The launch reports this, leaves
                // ctClient null and keeps the program running.
                File.WriteAllText(Ui.PortFile, "port");
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");

                Assert.Contains("Could not read .calctool port number file", ui.LastDialog);
                Assert.Null(ui.Form.ctClient);
                Assert.False(ui.Item("boxSelFromCHBtn").Enabled);
                Assert.False(ui.Exited);
            });

            Ui.Run(ui =>
            {
                // Binding port 0 and then stopping the listener yields a port that was free a
                // moment ago and now refuses connections.
                TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                File.WriteAllText(Ui.PortFile, ((IPEndPoint)closed.LocalEndpoint).Port.ToString());
                closed.Stop();
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");

                Assert.StartsWith("CTClient-ConnectCallback():|", ui.LastDialog);
                Assert.Null(ui.Form.ctClient);
                Assert.Equal("Not Connected To Calc Tool Server", ui.Item("vsCodeIconLbl").ToolTipText);

                // A second start once Calc Helper is up connects.
                CTClient client = new CTClient(Form1.vscFileInfo);
                List<ctEvent> events = new List<ctEvent>();
                client.CtClientEvent += (sender, e) => events.Add(e.eventType);
                client.StartClient();
                using (Peer peer = new Peer())
                {
                    client.StartClient();
                    Assert.Equal(new[] { ctEvent.connectFail, ctEvent.connected }, events.ToArray());
                }
            });
        }

        [Fact]
        public void J19_BoxSelectionsFromCalcHelperEditTheSets()
        {
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer { Reply = Helper })
                {
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2", "2:box2_1,box2_2");
                    // Logged sets messages carry the script's full path in lower case as FileName.
                    // This prefix plus the data forms each expected Log entry.
                    string sets = "CBC CBCBoxSets " + Path.GetFullPath(ui.Script).ToLower() + " ";
                    ListBox setList = ui.Find<ListBox>("setList");

                    // Turning selection on logs the selection request with the script path, then
                    // the sets request. Helper's two sets fill setList, and the form enters edit
                    // mode with panel4 and the Read menu disabled.
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => setList.Items.Count == 2));
                    Assert.Equal("CBC CBCBoxSel " + Path.GetFullPath(ui.Script).ToLower() + " ", peer.Log[1]);
                    Assert.Equal("CBC CBCBoxSel ChkBoxSetsReq ", peer.Log[2]);
                    Assert.Equal("New Set", ui.Text("xmlFilterSetListButton"));
                    Assert.False(ui.Find<Panel>("panel4").Enabled);
                    Assert.False(ui.Item("readToolStripMenuItem").Enabled);
                    Assert.Equal("Mode: Edit Check Box Sets", ui.Text("modeLabel"));

                    // Messages from the other side use command|data form. newCHSet adds a set and
                    // selects it, updateSel replaces the selected set, delBoxSet removes the set
                    // at an index, and newCHSelIndex selects an index.
                    peer.Send("BoxSelCBC", "newCHSet|[box3_1,box3_2]");
                    Assert.True(ui.WaitFor(() => setList.Items.Count == 3 && setList.SelectedIndex == 2));
                    peer.Send("BoxSelCBC", "updateSel|[box3_1,box3_2,box3_3]");
                    Assert.True(ui.WaitFor(() => ui.Rows("setList")[2] == "[box3_1,box3_2,box3_3]"));
                    peer.Send("BoxSelCBC", "delBoxSet|0");
                    Assert.True(ui.WaitFor(() => setList.Items.Count == 2));
                    peer.Send("BoxSelCBC", "newCHSelIndex|0");
                    Assert.True(ui.WaitFor(() => setList.SelectedIndex == 0));

                    // Edits made on this side are sent back. Selecting a set sends newCBCSelIndex,
                    // the New Set button sends newCBCSelIndex|-1, and a delete sends delBoxSet
                    // with the index.
                    ui.ClickList("setList", 1);
                    Assert.True(ui.WaitFor(() => peer.Log.Contains(sets + "newCBCSelIndex|1")));
                    ui.Click("xmlFilterSetListButton");
                    Assert.True(ui.WaitFor(() => peer.Log.Contains(sets + "newCBCSelIndex|-1")));
                    ui.ClickList("setList", 0);
                    ui.Click("deleteSetListSelButton");
                    Assert.True(ui.WaitFor(() => peer.Log.Contains(sets + "delBoxSet|0")));

                    // With help on, the first deleteSetListButton click only shows its help text.
                    // The second click, after help is off, sends delAllBoxSets|-1.
                    ui.Click("helpButton");
                    ui.Click("deleteSetListButton");
                    Assert.Contains("removes all Checkbox Control from Calc Helper", ui.Rows("helpList")[0]);
                    ui.Click("helpButton");
                    ui.Click("deleteSetListButton");
                    Assert.True(ui.WaitFor(() => peer.Log.Contains(sets + "delAllBoxSets|-1")));

                    // Turning selection off sends setCBCState with the boxes of the remaining set,
                    // then CBCBoxSelOff as the last message. It also restores the XML Filter text
                    // and re-enables panel4.
                    peer.Send("BoxSelCBC", "newCHSet|[box1_1,box1_2]");
                    Assert.True(ui.WaitFor(() => setList.Items.Count == 1));
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => peer.Log.Last() == "CBC CBCBoxSelOff  "));
                    Assert.Contains(sets + "setCBCState|box1_1,box1_2", peer.Log);
                    Assert.Equal("XML Filter", ui.Text("xmlFilterSetListButton"));
                    Assert.True(ui.Find<Panel>("panel4").Enabled);
                }
            });
        }

        [Fact]
        public void J19_CalcHelperEndsBoxSelectionOrRefusesTheRequest()
        {
            Ui.Run(ui =>
            {
                // The lambda captures reply, so each later assignment changes what the next
                // selection request receives. Every answer names /other/para1000.js.
                string reply = "CBCBoxSelAck";
                using (Peer peer = new Peer())
                {
                    peer.Reply = msg => msg.Command == "Connect" ? Peer.Message("ConnectAck")
                                      : msg.Command == "CBCBoxSel" && msg.FileName != "ChkBoxSetsReq" ? Peer.Message(reply, "", "/other/para1000.js")
                                      : null;
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2");

                    // Either CHBoxSelOffCBC or Disconnect-CH ends box selection without a dialog
                    // and clears boxSelFromCH.
                    foreach (string off in new[] { "CHBoxSelOffCBC", "Disconnect-CH" })
                    {
                        ui.Click("boxSelFromCHBtn");
                        Assert.True(ui.WaitFor(() => ui.Text("xmlFilterSetListButton") == "New Set"));
                        peer.Send(off);
                        Assert.True(ui.WaitFor(() => ui.Text("xmlFilterSetListButton") == "XML Filter"));
                        Assert.False(ui.Form.ctClient.boxSelFromCH);
                    }
                    Assert.Empty(ui.Dialogs);

                    // A file refusal shows the file that the other side has open, and a plain Nack
                    // shows a request error dialog.
                    reply = "CBCBoxSelFileNack";
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => ui.LastDialog.Contains("Calc Helper is connected to file: /other/para1000.js")));

                    reply = "CBCBoxSelNack";
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => ui.LastDialog.StartsWith("Calc Helper Box Selection Request Error:|")));

                    // Switched off as the answer to a pending request: no check boxes.
                    reply = "CHBoxSelOffCBC";
                    // CHBoxSelOffCBC sent as the answer to a pending request gives the no
                    // checkboxes dialog and leaves selection off. The three refusals make three
                    // dialogs.
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => ui.LastDialog.StartsWith("Either - No Checkboxes or Not Connected To Vscode File:|")));
                    Assert.Equal("XML Filter", ui.Text("xmlFilterSetListButton"));
                    Assert.Equal(3, ui.Dialogs.Count);
                }
            });
        }

        [Fact]
        public void J20_ClosingSendsTheSetStateAndHelperShutdownEndsTheProgram()
        {
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer { Reply = Helper })
                {
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2", "2:box2_1,box2_2");
                    ui.Click("boxSelFromCHBtn");
                    Assert.True(ui.WaitFor(() => ui.Rows("setList").Length == 2));

                    // Exiting during selection sends setCBCState with all boxes of both sets,
                    // comma-joined, as the last message before the link closes.
                    ui.Click("exitToolStripMenuItem");

                    Assert.True(ui.WaitFor(() => peer.Closed));
                    Assert.EndsWith(" setCBCState|box1_1,box1_2,box2_1,box2_2", peer.Log.Last());
                }
            });

            Ui.Run(ui =>
            {
                using (Peer peer = new Peer())
                {
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                    // A Disconnecting message from the other side ends the program.
                    peer.Send("Disconnecting");
                    Assert.True(ui.WaitFor(() => ui.Exited));
                }
            });

            // Calc Helper drops the link while a message is still arriving: the program stays up. It runs
            // as its own process, since the test host outlives an exception on a pool thread.
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer())
                {
                    // The program runs under mono as its own process with ui.Folder as its working
                    // folder, and it receives the script path relative to that folder.
                    ui.Xml("Région/PARA1000.xml", "1:box1_1,box1_2");
                    File.WriteAllText(Path.Combine(ui.Folder, "Région", "para1000.js"), "");
                    Process program = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChkBoxCtrl.exe")}\" Région/para1000.js")
                                                    { UseShellExecute = false, WorkingDirectory = ui.Folder });
                    try
                    {
                        // This allows up to 30 seconds for the process to start and log its one
                        // Connect.
                        Assert.True(ui.WaitFor(() => peer.Log.Length == 1, 30000));
                        // Only the first 10 bytes of a frame are sent before Reset drops the link
                        // mid-message. WaitForExit returning false means the program is still
                        // running three seconds later.
                        peer.SendRaw(Peer.Frame(Peer.Message("BoxSelCBC", "newCHSet|[box1_1,box1_2]")).Take(10).ToArray());
                        Thread.Sleep(300);
                        peer.Reset();
                        Assert.False(program.WaitForExit(3000));
                    }
                    finally
                    {
                        // The process is killed only if it is still running, so it never outlives
                        // the test.
                        if (!program.HasExited) { program.Kill(); }
                    }
                }
            });
        }

        [Fact]
        public void J21_SendBoxUnSelSendsTheBoxes()
        {
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer())
                {
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                    // SendBoxUnSel puts the boxes in Data and leaves FileName empty.
                    ui.Form.ctClient.SendBoxUnSel("box1_1,box1_2");
                    Assert.True(ui.WaitFor(() => peer.Log.Contains("CBC CBCBoxUnSel  box1_1,box1_2")));
                }
            });
        }

        [Fact]
        public void Framing_MessagesSplitOverReadsOrSharingOneReadAreEachHandled()
        {
            Ui.Run(ui =>
            {
                using (Peer peer = new Peer())
                {
                    // This Reply splits the ConnectAck frame after byte 9 with a pause in between.
                    // The editor must join the two reads into one message, and the launch still
                    // ends connected.
                    peer.Reply = msg =>
                    {
                        byte[] frame = Peer.Frame(Peer.Message("ConnectAck"));
                        peer.SendRaw(frame.Take(9).ToArray());
                        Thread.Sleep(200);
                        peer.SendRaw(frame.Skip(9).ToArray());
                        return null;
                    };
                    ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                    Assert.True(ui.Item("boxSelFromCHBtn").Enabled);

                    // Two frames arrive in a single write, and each must become a set.
                    peer.SendRaw(Peer.Frame(Peer.Message("BoxSelCBC", "newCHSet|[box1_1,box1_2]"))
                                 .Concat(Peer.Frame(Peer.Message("BoxSelCBC", "newCHSet|[box2_1,box2_2]"))).ToArray());
                    Assert.True(ui.WaitFor(() => ui.Find<ListBox>("setList").Items.Count == 2));

                    // Over 8192 bytes: read in chunks.
                    string set = "[" + string.Join(",", Enumerable.Range(1, 1000).Select(i => $"box3_{i}")) + "]";
                    // The set text alone is 8894 characters: 7893 for the names box3_1 to
                    // box3_1000, 999 commas and 2 brackets. The row must match it exactly.
                    peer.Send("BoxSelCBC", "newCHSet|" + set);
                    Assert.True(ui.WaitFor(() => ui.Find<ListBox>("setList").Items.Count == 3));
                    Assert.Equal(set, ui.Rows("setList")[2]);
                }
            });
        }
    }
}
