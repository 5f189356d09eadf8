using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CTNet;

namespace ChkBoxCtrl
{
    public partial class Form1 : Form
    {
        // ---------------- Class Variables ----------------
        public static bool editorLaunch = false;
        /// <summary>
        /// Launch details used only on the editor path: Form1_Shown reads its zip, XML and
        /// port-file results and its file names, CTClient is built from it, and SetXMLCheckBoxList
        /// compares its name with xmlIdLabel. It stays null unless assigned before the form is
        /// shown, and every read of it in this class sits behind an editorLaunch check or inside
        /// the editor branch of Form1_Shown.
        /// </summary>
        public static VSCFileInfo vscFileInfo = null;
        /// <summary>
        /// Starting folder for the open dialogs in FindDocZipFile and GetFileName; both Read menu
        /// handlers replace it with the folder of the file just chosen, so the next dialog reopens
        /// there.
        /// </summary>
        public static string curDir = @"C:\temp\work";

        /// <summary>
        /// Naming style of the boxes in boxList: oldFormat for names such as box3_12 (page and
        /// index), newFormat for names such as box12. SetXMLCheckBoxList sets it from the first
        /// checkbox it finds, and it goes back to notSet whenever boxList is emptied;
        /// methButton_Click uses it to choose the state box pattern.
        /// </summary>
        public boxFormat boxListFormat = boxFormat.notSet;
        /// <summary>
        /// Naming style of the sets in setList. It decides which regex splits a set into boxes:
        /// box\d+ would match only the box3 prefix of box3_12, so old sets must be split with
        /// box\d+_\d+. It also decides how copySetsButton_Click quotes names, and it returns to
        /// notSet whenever setList becomes empty.
        /// </summary>
        public boxFormat setListFormat = boxFormat.notSet;

        /// <summary>
        /// Connection to the peer process. It stays null without an editor launch or a port file,
        /// and becomes null again after a connectFail event, so most uses test it for null and for
        /// IsConnected() first.
        /// </summary>
        public CTClient ctClient = null;
        /// <summary>
        /// Set to true when the connected event arrives.
        /// </summary>
        public bool isConnected = false;
        /// <summary>
        /// Index in setList of the set being edited while box selection from the peer is on, or -1
        /// for none. It is the target of ProcessCHBoxSetUpdate and the value sent in newCBCSelIndex
        /// and delAllBoxSets messages.
        /// </summary>
        public int boxSetsIndex = -1;

        /// <summary>
        /// Maps each box name from the XML to the page number of the page element read before it.
        /// On an editor launch, copySetsButton_Click uses it to order sets by the page of each
        /// set's first box.
        /// </summary>
        public Dictionary<string, int> boxPageDict = new Dictionary<string, int>();

        /// <summary>
        /// setList indices painted red because the set shares a box with setManipList or with an
        /// earlier set. One entry is added for each duplicate box, so an index can appear more than
        /// once; setManipDelSelButton_Click removes one entry per deleted box, and the insert
        /// buttons shift the entries when rows move.
        /// </summary>
        private List<int> dupIndxList = new List<int>();
        /// <summary>
        /// Box names in setManipList that also appear in another set. setManipList_DrawItem paints
        /// them red and ProcessDuplicateBoxes leaves them out of the boxes it returns.
        /// </summary>
        private List<string> dupManipList = new List<string>();
        /// <summary>
        /// setList indices of sets holding a single box. They are painted red, and while any remain
        /// copySetsButton_Click refuses to generate code; every insert or delete in setList has to
        /// shift these indices to keep them pointing at the right rows.
        /// </summary>
        private List<int> oneBoxIndxList = new List<int>();

        /// <summary>
        /// Folder of the script file that methButton_Click reads. methodFileName is appended to it
        /// directly, so the folder must end with a path separator.
        /// </summary>
        private string methodPath = @"\\fileserver.example\FormsProgramming\Shared Code\";
        private string methodFileName = "ChkBoxCtrlMethod.js";
        /// <summary>
        /// Used only in help text.
        /// </summary>
        private string methodName = "checkBoxCtrl";

        /// <summary>
        /// Clipboard text handed to ProcessInputCode; Form1_Shown and copyFromClipboardButton_Click
        /// fill it just before calling that method.
        /// </summary>
        private string chkBoxCtrlStr = "";

        /// <summary>
        /// oldFormat names carry page and index (box3_12), newFormat names carry a single number
        /// (box12), and notSet means no boxes have been seen yet.
        /// </summary>
        public enum boxFormat { oldFormat, newFormat, notSet };

        /// <summary>
        /// disabled unless the form is launched from an editor. ProcessInputCode picks
        /// editChkBoxSets when the launch clipboard held sets and addChkBoxCtrl otherwise, and
        /// ProcessCHBoxSets can switch between them later. The mode decides which copy buttons must
        /// be clicked before the application exits.
        /// </summary>
        public enum LaunchMode { disabled, editChkBoxSets, addChkBoxCtrl };
        /// <summary>
        /// Starts as disabled; ProcessInputCode assigns it only when the Mode menu is enabled,
        /// which happens only on an editor launch.
        /// </summary>
        public LaunchMode launchMode = LaunchMode.disabled;

        /// <summary>
        /// In addChkBoxCtrl mode the application exits on the second of the two copy buttons; these
        /// flags remember which one was clicked first. ProcessMode resets both, and
        /// copyFromClipboardButton_Click resets copySetsClicked.
        /// </summary>
        private bool copySetsClicked = false;
        private bool copyMethClicked = false;

        /// <summary>
        /// Joined with version to make the window title.
        /// </summary>
        private string wndwTitle = "CHECKBOX CONTROL";
        private string version = "3.0";

        /// <summary>
        /// Label text restored when help mode is turned off.
        /// </summary>
        private string helpText = "Click On A Button/List To View Help";
        /// <summary>
        /// While true, the button and list handlers fill helpList with help text instead of doing
        /// their work.
        /// </summary>
        private bool showHelp = false;
        /// <summary>
        /// Enabled state of xmlFilterSetListButton saved when help mode opens, so that closing help
        /// can restore it.
        /// </summary>
        private bool xmlFiltBtnEnabled;


        // ---------------- Constructor ----------------
        public Form1(string[] args)
        {
            // Creates every control, so it must run before any control is touched below.
            InitializeComponent();

            // editorLaunch is read here, so it must hold its final value before the form is
            // constructed; an editor launch gets a longer title, with the file name, in
            // Form1_Shown.
            if (!editorLaunch)
            {
                Text = string.Format("{0} {1}", wndwTitle, version);
            }

            // Puts the caret in the state box, the one text field the user has to fill before the
            // method copy works.
            stateBox.Select();
        } // END: Constructor


        // ---------------- Support Methods ----------------
        private string FindDocZipFile(string zipFileName)
        {
            // Stays null on cancel or failure, which callers treat as file not found.
            string fileName = null;
            string msg = "";

            string tmpFileName = "";
            bool looping = true;

            // The dialog opens with the wanted name filled in. The filter "|name" has an empty
            // description and a pattern that matches only files with that exact name.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = string.Format("Check Box Control needs your help in locating: {0}", zipFileName);
            openFileDialog.InitialDirectory = curDir;
            openFileDialog.FileName = zipFileName;
            openFileDialog.DefaultExt = "zip";
            openFileDialog.Filter = string.Format("|{0}", zipFileName);

            try
            {
                // Repeats until the user picks a file whose name matches or cancels; any other
                // result, such as Abort, reopens the dialog because looping stays true.
                do
                {
                    DialogResult dialogResult = openFileDialog.ShowDialog(this);

                    if (dialogResult == DialogResult.OK)
                    {
                        tmpFileName = Path.GetFileName(openFileDialog.FileName);

                        // Compares only the file name, ignoring case, so picking C:\x\DOC1.ZIP
                        // satisfies a request for doc1.zip and returns the full path.
                        if (tmpFileName.ToUpper() == zipFileName.ToUpper())
                        {
                            fileName = openFileDialog.FileName;
                            looping = false;
                        }
                        else
                        {
                            // Puts the expected name back in the dialog and explains the problem
                            // before the loop opens the dialog again.
                            openFileDialog.FileName = zipFileName;
                            msg = string.Format("Check Box Control needs to know where this zip file is located:\n\n {0}", zipFileName);
                            MessageBox.Show(msg, "Incorrect File Name:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        // Cancel leaves fileName null.
                        looping = false;
                    }
                } while (looping);
            }
            catch (Exception e)
            {
                // Any exception ends the search with null and shows its details.
                fileName = null;
                MessageBox.Show(e.ToString(), "FindDocZipFile():", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Full path of the matching file, or null.
            return fileName;
        } // END: FindDocZipFile()

        /// <summary>
        /// Toggles help mode. While help is on, the click handlers show text in helpList instead of
        /// acting, and the panel becomes visible.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // Turning help off: restore the filter button, clear the help text and hide the panel.
            if (showHelp)
            {
                showHelp = false;

                // The button is enabled outright when a set is selected; otherwise it goes back to
                // its state from before help opened.
                if (setList.SelectedIndices.Count > 0)
                {
                    xmlFilterSetListButton.Enabled = true;
                }
                else
                {
                    xmlFilterSetListButton.Enabled = xmlFiltBtnEnabled;
                }

                helpList.Items.Clear();
                helpListLabel.Text = helpText;
                helpButton.BackColor = Color.LightGray;
                helpButton.ForeColor = Color.Blue;
                helpPanel.Visible = false;
                // The form auto-sizes to its visible controls (GrowAndShrink), so showing or
                // hiding the help panel changes its size and it is re-centered.
                this.CenterToScreen();
            }
            else
            {
                showHelp = true;
                // Saves the button's state, then forces it on so that its help can be read even
                // where it was disabled, such as in box selection mode.
                xmlFiltBtnEnabled = xmlFilterSetListButton.Enabled;
                xmlFilterSetListButton.Enabled = true;

                helpButton.BackColor = Color.Gray;
                helpButton.ForeColor = Color.Yellow;
                helpPanel.Visible = true;
                this.CenterToScreen();
            }
        } // END: helpButton_Click()

        /// <summary>
        /// Runs the editor launch sequence once the form is visible; a plain launch only shows and
        /// focuses the form.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // Shows and focuses the form before any message boxes appear.
            this.Visible = true;
            Select();

            // Do this only if launched from an edit window.
            if (editorLaunch)
            {
                // The document's zip file was not found - ask the user to locate it.
                if (vscFileInfo.verifyResult == verifyFile.noZipFile)
                {
                    // The launch found no zip file, so the user is asked to locate it;
                    // vscFileInfo.fileTmp then holds the chosen path, or null.
                    vscFileInfo.fileTmp = FindDocZipFile(vscFileInfo.fileNameTmp);

                    if (string.IsNullOrEmpty(vscFileInfo.fileTmp))
                    {
                        MessageBox.Show(string.Format("  The document's zip file can not be located:\n\n  {0}" +
                                "\n\n  Launch will be aborted.", vscFileInfo.fileNameTmp),
                                "Check Box Control: Launch Error", MessageBoxButtons.OK, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                        // Without the zip there is nothing to read, so the application shuts down
                        // and return stops the rest of the sequence.
                        Application.Exit();
                        return;
                    }
                }

                // Enabling the Mode menu must come before ProcessInputCode, which chooses
                // launchMode only when this menu is enabled.
                modeToolStripMenuItem.Enabled = true;

                // Adds the launched file's name to the title.
                Text = string.Format("{0} {1} - {2}", wndwTitle, version, vscFileInfo.launchFileTmp);

                // The user copies the existing getCheckBoxList() function before launching; empty
                // text leads to addChkBoxCtrl mode.
                chkBoxCtrlStr = Clipboard.ContainsText(TextDataFormat.Text) ? Clipboard.GetText(TextDataFormat.Text) : "";

                // setMode true lets the parse choose launchMode: editChkBoxSets if sets were
                // found, addChkBoxCtrl if not.
                ProcessInputCode(true);

                // Red banner marks an editor launch, where the application closes itself after the
                // copy buttons.
                msgLabel.BackColor = Color.Red;
                // startup true keeps the launchMode just chosen and only updates the labels and
                // the method button.
                ProcessMode(launchMode, true);

                // Set before SetXMLCheckBoxList, which compares it with the launch file name and
                // warns when they differ.
                xmlIdLabel.Text = vscFileInfo.fileNameNoExtTmp;

                // When foundXmlFile is true, fileTmp names the XML itself; otherwise it names the
                // zip.
                if (vscFileInfo.foundXmlFile)
                {
                    SetXMLCheckBoxList(vscFileInfo.fileTmp);
                }
                else
                {
                    // Pulls doc.xml into the temp folder; the copy is deleted once its boxes are
                    // read. The boxes load after the sets, so a naming-style mismatch is caught in
                    // SetXMLCheckBoxList, which empties setList.
                    string xmlFileName = UnzipXmlFile(vscFileInfo.fileTmp);

                    if (!string.IsNullOrEmpty(xmlFileName))
                    {
                        SetXMLCheckBoxList(xmlFileName);
                        File.Delete(xmlFileName);
                    }
                }

                // The peer connection is made only when the port file exists.
                if (vscFileInfo.portFileFound)
                {
                    // The handler is attached before StartClient so that events raised once the
                    // client runs reach this form.
                    ctClient = new CTClient(vscFileInfo);
                    ctClient.CtClientEvent += ctClient_CtClientEvent;
                    ctClient.StartClient();
                }
                else
                {
                    // Without the port file the tool still works on its own; it only cannot
                    // receive box selections from the peer.
                    string errMsg = string.Format("  The Calc Tool Server port file:\n\n  {0}\n\n  Could not be found." +
                        "\n\n  Checkbox Control will not be able to ask\n  CalcHelper for checkbox selections.", vscFileInfo.portFileTmp);
                    MessageBox.Show(errMsg, "Calc Tool Server Port File Could Not Be Found:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        } // END: Form1_Shown()

        /// <summary>
        /// Single dispatcher for client events. boxSel carries a typed payload for set changes, the
        /// other event types change the connection and selection state, and shutdown closes an
        /// editor-launched instance.
        /// </summary>
        private void ctClient_CtClientEvent(object sender, CtClientArgs e)
        {
            if (e != null) // Sanity check...
            {
                // Chooses the action from the event type; the set contents, where there are any,
                // come in e.eventMsg.
                switch (e.eventType)
                {
                    // eventMsg is split at its first '|': for "newCHSelIndex|3", msgTypeStr is
                    // "newCHSelIndex" and boxSelStr is "3", and any later '|' stays in the data.
                    case ctEvent.boxSel:
                        // Message format: <message type>|<data>
                        string msgTypeStr = e.eventMsg.Substring(0, e.eventMsg.IndexOf('|'));

                        // Payload after the first '|', passed unchanged to the set handlers below.
                        string boxSelStr = e.eventMsg.Substring(e.eventMsg.IndexOf('|') + 1);
                        // Receives the parsed index for the delete and select cases; when TryParse
                        // fails it is 0.
                        int selBoxIndex;

                        // The type text must name a boxSelMsgTypes member exactly, since
                        // Enum.Parse throws for anything else.
                        boxSelMsgTypes msgType = (boxSelMsgTypes)Enum.Parse(typeof(boxSelMsgTypes), msgTypeStr);

                        // Hopefully, raise this window to the top and bring it into focus.
                        if (Form.ActiveForm != this) { Activate(); }

                        // Un-minimize the window will bring it into focus.
                        if (this.WindowState == FormWindowState.Minimized) { this.WindowState = FormWindowState.Normal; }

                        #region Switch to hand messages from CHBox.
                        // Each message type maps to one set handler.
                        switch (msgType)
                        {
                            // The set being edited on the peer changed; its new contents replace
                            // setList[boxSetsIndex].
                            case boxSelMsgTypes.updateSel:

                                // Payload is one bracketed set, such as "[box1_2,box1_3]".
                                ProcessCHBoxSetUpdate(boxSelStr);
                                break;

                            // A full replacement list of sets.
                            case boxSelMsgTypes.boxSets:

                                // Payload is "!"-separated bracketed sets; the existing list is
                                // discarded first.
                                ProcessCHBoxSets(boxSelStr);
                                break;

                            // A set the user created on the peer, appended at the end and
                            // selected.
                            case boxSelMsgTypes.newCHSet:

                                ProcessNewCHBoxSet(boxSelStr);
                                break;

                            // The peer deleted a set; "CH" as the sender keeps the deletion from
                            // being sent back.
                            case boxSelMsgTypes.delBoxSet:
                                {
                                    int.TryParse(boxSelStr, out selBoxIndex);
                                    ProcessSetListSetDeletion("CH", selBoxIndex);
                                    break;
                                }

                            // The peer selected a set; selecting it here does not raise setList's
                            // Click handler, so the index is not echoed back.
                            case boxSelMsgTypes.newCHSelIndex:
                                {
                                    int.TryParse(boxSelStr, out selBoxIndex);
                                    ProcessNewCHSelIndex(selBoxIndex);
                                    break;
                                }
                        }
                        #endregion
                        // Ends the boxSel case.
                        break;

                    #region Cases: CH ctEvent
                    // The peer refused box selection. The client's flag is passed as it stands,
                    // which restores the normal controls when the flag is off.
                    case ctEvent.docLockOrNoCheckboxes:
                        // Parented to this form so the dialog stays in front of it.
                        MessageBox.Show(this, "  CalcHelper has denied your request for checkboxes\n  because the document either:" +
                                                "\n\n  A) Has no checkboxes\n  B) Is not connected to the Vscode File",
                                                "Either - No Checkboxes or Not Connected To Vscode File:",
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Need to set these as if a boxSelOff event was received from CH
                        ProcessCHBoxSelOnOff(ctClient.boxSelFromCH);
                        break;

                    // The peer disconnected; after raising the window, the controls follow the
                    // client's selection flag.
                    case ctEvent.disconnectCH:
                        // Hopefully, raise this window to the top and bring it into focus.
                        if (Form.ActiveForm != this) { Activate(); }

                        // Un-minimize the window will bring it into focus.
                        if (this.WindowState == FormWindowState.Minimized) { this.WindowState = FormWindowState.Normal; }

                        // Same refresh as for boxSelOff and boxSelAck: the flag's current value
                        // decides which controls are enabled.
                        ProcessCHBoxSelOnOff(ctClient.boxSelFromCH);
                        break;

                    // The peer turned box selection off.
                    case ctEvent.boxSelOff:
                        // Hopefully, raise this window to the top and bring it into focus.
                        if (Form.ActiveForm != this) { Activate(); }

                        // Un-minimize the window will bring it into focus.
                        if (this.WindowState == FormWindowState.Minimized) { this.WindowState = FormWindowState.Normal; }

                        // Restores the normal controls when the flag is now false.
                        ProcessCHBoxSelOnOff(ctClient.boxSelFromCH);
                        break;

                    // Reply to BoxSelRequest; when the flag is true, ProcessCHBoxSelOnOff locks
                    // the editing panels and asks for the sets.
                    case ctEvent.boxSelAck:

                        ProcessCHBoxSelOnOff(ctClient.boxSelFromCH);
                        break;

                    // Marks the connection and enables the selection toggle, which stays disabled
                    // until this event.
                    case ctEvent.connected:

                        isConnected = true;

                        vsCodeIconLbl.Image = ChkBoxCtrl.Properties.Resources.VscodeGreen;
                        vsCodeIconLbl.ToolTipText = "Connected To Calc Tool Server";

                        // The toggle becomes usable only once a connection exists.
                        boxSelFromCHBtn.Enabled = true;
                        boxSelFromCHBtn.ToolTipText = "Click To Receive Checkbox Selections From CalcHelper";
                        break;

                    // Detaches and drops the client, so the null checks elsewhere treat it as
                    // absent from now on.
                    case ctEvent.connectFail:
                        ctClient.CtClientEvent -= ctClient_CtClientEvent;
                        ctClient = null;
                        vsCodeIconLbl.ToolTipText = "Not Connected To Calc Tool Server";
                        break;
                    #endregion

                    // Only an editor-launched instance closes with the peer; a plain launch keeps
                    // running.
                    case ctEvent.shutdown:

                        if (editorLaunch)
                        {
                            Application.Exit();
                        }
                        break;

                } // END: switch (e.eventType)
            }
        } // END: ctClient_CtClientEvent()


        #region Button/List Events
        // ---------------- Button Events ----------------
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing runs Form1_FormClosing, which sends the set state and stops the client.
            Application.Exit();
        } // END: exitToolStripMenuItem_Click()

        /// <summary>
        /// Replaces setList with the sets parsed from clipboard code, without changing the mode.
        /// </summary>
        private void copyFromClipboardButton_Click(object sender, EventArgs e)
        {
            // This could have been clicked after a copySetsButton click on the editor launched instance, so we need to reset that BackColor here. 
            // If not, an Exit will occur the next time copyMethCallButton is clicked due to editorLaunch being true and the copySetsButton still
            // being in its clicked color.

            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' Button Operation", copyFromClipboardButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button operation inspects data copied to the clipboard for check box sets currently being", copyFromClipboardButton.Text));
                helpList.Items.Add(string.Format("controlled. Check box sets will be displayed in the '{0}' list with each set comprising a list element.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("No error messages are generated if this application can not detect check box sets. You simply will not see any box sets inserted into the");
                helpList.Items.Add(string.Format("'{0}' list.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("The '{0}' button gives the user the ability to perform edits on a document's check box control sets", copyFromClipboardButton.Text));
                helpList.Items.Add("which are located at the top of the document's script file in the function getCheckBoxList() as shown in the below example:");
                helpList.Items.Add("");
                helpList.Items.Add("    function getCheckBoxList() {");
                helpList.Items.Add("        return [[\"box15_28\", \"box15_29\"], [\"box15_30\", \"box15_31\"]];");
                helpList.Items.Add("    }");
                helpList.Items.Add("");
                helpList.Items.Add("To edit these sets using the Checkbox Control tool you would first copy the entire function to the clipboard including the ending '}'.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("You would next click the '{0}' button which will insert the above two box sets into the '{1}'", copyFromClipboardButton.Text, setListLabel.Text));
                helpList.Items.Add("list, ready for editing.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("NOTE: One edit you may find useful is to run the '{0}' operation on the '{1}' list to remove check boxes that are no", xmlFilterSetListButton.Text, setListLabel.Text));
                helpList.Items.Add(string.Format("longer on a document - providing that there are boxes in the '{0}' list.", boxListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("If this application was started from an editor:");
                helpList.Items.Add("");
                helpList.Items.Add("    If the current mode is 'Add Check Box Control':");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        The '{0}' button operation will reset a previous '{1}' button click as", copyFromClipboardButton.Text, copySetsButton.Text));
                helpList.Items.Add("        evidenced by the button color changing from the green 'clicked previously' color to the default unclicked color.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        The reasoning is that prior '{0}' editing is not yet complete.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    The current operating mode is not changed.");
            }
            else if (Clipboard.ContainsText(TextDataFormat.Text))
            {
                // New sets mean the earlier set copy is out of date, so the flag and the green
                // colour are reset; otherwise the next method copy would close the application.
                if (copySetsClicked)
                {
                    copySetsClicked = false;
                    copySetsButton.BackColor = Color.LightGray;
                }

                // ProcessInputCode reads the text from this field.
                chkBoxCtrlStr = Clipboard.GetText(TextDataFormat.Text);

                // false leaves launchMode unchanged; text without a recognisable return statement
                // leaves setList as it was.
                ProcessInputCode(false);
                
                // Returns focus to the state box in the modes where the method copy is still
                // available.
                if (launchMode == LaunchMode.disabled || launchMode == LaunchMode.addChkBoxCtrl) { stateBox.Select(); }
            }
        } // END: copyFromClipboardButton_Click()

        /// <summary>
        /// Reads boxes from a zip chosen by the user, using the doc.xml inside it.
        /// </summary>
        private void zipFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // null when the dialog is cancelled.
            string fileName = GetFileName(curDir, "ZIP");

            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    // The next dialog opens in the same folder.
                    curDir = Path.GetDirectoryName(fileName);
                    // Shows the zip's base name, upper-cased, above the box list.
                    xmlIdLabel.Text = Path.GetFileNameWithoutExtension(fileName).ToUpper();

                    // SetXMLCheckBoxList appends to boxList and takes the format from the first
                    // box only, so both are reset before reading.
                    boxList.Items.Clear();
                    boxListFormat = boxFormat.notSet;

                    // Replaced by the temp path of the extracted doc.xml, or null when the archive
                    // has none.
                    fileName = UnzipXmlFile(fileName);

                    if (!string.IsNullOrEmpty(fileName))
                    {
                        SetXMLCheckBoxList(fileName);
                        // The temp copy is no longer needed once its boxes are loaded.
                        File.Delete(fileName);
                    }
                }
                catch (Exception w)
                {
                    // Any failure is only reported.
                    MessageBox.Show(w.ToString());
                }
            }
        } // END: zipFileToolStripMenuItem_Click()

        /// <summary>
        /// Same as the zip path, but reads the chosen XML file in place and leaves it there.
        /// </summary>
        private void xMLFilereadCheckboxesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Filter limited to .xml files.
            string fileName = GetFileName(curDir, "XML");

            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    // The next dialog starts in this folder.
                    curDir = Path.GetDirectoryName(fileName);
                    xmlIdLabel.Text = Path.GetFileNameWithoutExtension(fileName).ToUpper();

                    // Cleared first because SetXMLCheckBoxList appends and sets the format from
                    // the first box it finds.
                    boxList.Items.Clear();
                    boxListFormat = boxFormat.notSet;
                    // Reads page and checkbox elements straight from the chosen file.
                    SetXMLCheckBoxList(fileName);
                }
                catch (Exception w)
                {
                    // Any failure is only reported.
                    MessageBox.Show(w.ToString());
                }
            }
        } // END: xMLFilereadCheckboxesToolStripMenuItem_Click()

        /// <summary>
        /// Switches boxList between MultiExtended and MultiSimple selection, clearing the selection
        /// first.
        /// </summary>
        private void boxListModeButton_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - 'Select Single' / 'Select Multiple' Button Operation", boxListLabel.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The 'Select Single/Multiple' button allows you to select boxes in the list for insertion into the '{0}' list.", setManipListLabel.Text));
                helpList.Items.Add("The button text will toggle between 'Select Single' mode and 'Select Multiple' mode each time it is clicked on.");
                helpList.Items.Add("");
                helpList.Items.Add("If the button text is 'Select Single' then box selection is currently in Multiple mode, if the button text is 'Select Multiple' then box");
                helpList.Items.Add("selection is currently in Single mode.");
                helpList.Items.Add("");
                helpList.Items.Add("Each click of the 'Select Single/Multiple' button will first clear any box selections before changing the selection mode.");
                helpList.Items.Add("");
                helpList.Items.Add("Single Box Selection Mode: Each mouse click on a box will either select or un-select that box. You can not select/un-select multiple");
                helpList.Items.Add("    boxes with one click.");
                helpList.Items.Add("");
                helpList.Items.Add("Multiple Box Selection Mode - Using the Shift Key: This will select a contiguous range of boxes in the list. First click on a box, then");
                helpList.Items.Add("    while holding the Shift key down, click on another box either above or below the first box you selected. You will notice now that");
                helpList.Items.Add("    you have a contiguous range of boxes selected. If you click on any box now, you will see that just that box will be selected.");
                helpList.Items.Add("");
                helpList.Items.Add("Multiple Box Selection Mode - While Depressing The Left Mouse Button: This will also select a contiguous range of boxes in the list.");
                helpList.Items.Add("    First position the cursor over any box in the list, then depress the left mouse button to select that box. Keeping the left mouse button");
                helpList.Items.Add("    depressed, move the cursor up or down and you will see the boxes being selected as a contiguous group. If you click on any box");
                helpList.Items.Add("    now, you will see that just that box will be selected.");
                helpList.Items.Add("");
                helpList.Items.Add("Multiple Box Selection Mode - Using the Ctrl Key: While holding the Ctrl key down, click on several boxes and you will see that already");
                helpList.Items.Add("    selected boxes will be un-selected and any un-selected boxes will be selected. Again, to just select one box you only need to click");
                helpList.Items.Add("    on that desired box and any other selected boxes will be un-selected.");
            }
            else
            {
                // ClearSelected and a selection mode change can scroll the list; the top row is
                // saved and put back afterwards.
                int tmpIndex = boxList.TopIndex;

                boxList.ClearSelected();

                // The button text names the mode the next click switches to: MultiSimple shows
                // "Select Multiple", MultiExtended shows "Select Single".
                switch (boxList.SelectionMode)
                {
                    case SelectionMode.MultiExtended:

                        boxList.SelectionMode = SelectionMode.MultiSimple;
                        boxListModeButton.Text = "Select Multiple";
                        break;

                    case SelectionMode.MultiSimple:

                        boxList.SelectionMode = SelectionMode.MultiExtended;
                        boxListModeButton.Text = "Select Single";
                        break;
                }

                // Restores the scroll position saved above.
                boxList.TopIndex = tmpIndex;
            }
        } // END: boxListModeButton_Click()

        /// <summary>
        /// Merges the selected XML boxes into setManipList, skipping boxes already there and
        /// keeping the current selection.
        /// </summary>
        private void setManipXmlAddButton_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipXmlAddButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button allows you to add selected boxes from the '{1}' list to the '{2}' list.", setManipXmlAddButton.Text, boxListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("The boxes will be added in sorted order.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("You will get a Warning message if a box is already in the '{0}' list.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("Duplicate boxes will not be allowed.");
            }
            else
            {
                List<string> manipSelItems = new List<string>();
                List<string> selItems = new List<string>();

                // Does nothing when no XML box is selected.
                if (boxList.SelectedIndices.Count > 0)
                {
                    // Remembers which boxes are selected so that they can be reselected after the
                    // list is rebuilt.
                    foreach (string item in setManipList.SelectedItems)
                    {
                        manipSelItems.Add(item);
                    }

                    // Working copy of every box currently in the list.
                    selItems = setManipList.Items.OfType<string>().ToList();

                    // Each selected box that is already present brings a warning (message 2) and
                    // is skipped, so no box appears twice.
                    foreach (string item in boxList.SelectedItems)
                    {
                        if (selItems.Contains(item))
                        {
                            ProcessErrors("W", setManipListLabel.Text + ": " + setManipXmlAddButton.Text, 2, item, setManipListLabel.Text);
                        }
                        else
                        {
                            selItems.Add(item);
                        }
                    }

                    // Old boxP_I names are sorted by page, then index; BoxCompare can't read
                    // new boxN names, so those keep their order.
                    if (boxListFormat == boxFormat.oldFormat)
                    {
                        // BoxCompare orders by page, then index: box1_9 comes before box1_10 and
                        // both before box2_1, where plain string order would put box1_10 first.
                        selItems.Sort(new BoxCompare());
                    }

                    // Rebuilt from the merged list; previously selected boxes are selected again
                    // by name.
                    setManipList.Items.Clear();

                    for (int i = 0; i < selItems.Count; i++)
                    {
                        setManipList.Items.Add(selItems[i]);

                        if (manipSelItems.Contains(selItems[i]))
                        {
                            setManipList.SetSelected(i, true);
                        }
                    }
                }
            }
        } // END: setManipXmlAddButton_Click()

        /// <summary>
        /// Empties setManipList and drops every duplicate mark.
        /// </summary>
        private void setManipDelListButton_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipDelListButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button deletes all boxes from the '{1}' list.", setManipDelListButton.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("NOTE: If any boxes in the '{0}' list were duplicate boxes in other '{1}' sets [indicated by the color RED] those", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add(string.Format("'{0}' sets will be reset to their default color since we are clearing the '{1}' list.", setListLabel.Text, setManipListLabel.Text));
            }
            else if (setManipList.Items.Count > 0)
            {
                // With no boxes left, nothing can be a duplicate.
                setManipList.Items.Clear();

                dupIndxList.Clear();
                dupManipList.Clear();
                // Repaints setList so rows that were red for duplicates return to normal.
                setList.Refresh();
            }
        } // END: setManipDelListButton_Click()

        /// <summary>
        /// Removes the selected boxes from setManipList and clears the red marks they caused.
        /// </summary>
        private void setManipDelSelButton_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipDelSelButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button deletes all selected boxes from the '{1}' list.", setManipDelSelButton.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("NOTE: If any selected boxes in the '{0}' list were duplicate boxes in other '{1}' sets [indicated by the color RED]", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add(string.Format("those '{0}' sets will be reset to their default color since we are deleting the '{1}' list boxes that were found to", setListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("be duplicate boxes during a prior '{0}', '{1}', or '{2}' operation.", setManipUpdateButton.Text, setManipAddAboveButton.Text, setManipAddBelowButton.Text));
            }
            else if (setManipList.SelectedItems.Count > 0)
            {
                // Boxes that stay, in their original order.
                List<string> newList = new List<string>();
                List<string> selItemsList = new List<string>();

                // Set when a setList row loses a duplicate mark, so the list is repainted only
                // when needed.
                bool delDupSet = false;
                int dupSetIndicator = -1;

                // Copied first because SelectedItems is invalidated once the list changes.
                foreach (string item in setManipList.SelectedItems)
                {
                    selItemsList.Add(item);
                }

                // Each selected box is dropped; an unselected one is kept.
                foreach (string item in setManipList.Items)
                {
                    if (selItemsList.Contains(item))
                    {
                        // A deleted box that was marked duplicate takes its marks with it.
                        if (dupManipList.Contains(item))
                        {
                            dupSetIndicator = -1;
                            dupManipList.Remove(item);

                            // Walks dupIndxList from the end and removes one entry per set whose
                            // text contains the box. A set's entries sit together, so a set marked
                            // for two duplicate boxes keeps one entry and stays red until both
                            // boxes are deleted.
                            for (int j = dupIndxList.Count - 1; j > -1; j--)
                            {
                                if (setList.Items[dupIndxList[j]].ToString().Contains(item))
                                {
                                    if (dupSetIndicator != dupIndxList[j])
                                    {
                                        dupSetIndicator = dupIndxList[j];
                                        dupIndxList.RemoveAt(j);
                                        delDupSet = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        newList.Add(item);
                    }
                }

                // The list is rebuilt from the boxes kept, which also clears the selection.
                setManipList.Items.Clear();

                foreach (string item in newList)
                {
                    setManipList.Items.Add(item);
                }

                // Repaints setList only when a red mark was removed.
                if (delDupSet)
                {
                    setList.Refresh();
                }
            }
        } // END: setManipDelSelButton_Click()

        /// <summary>
        /// Replaces the selected set with the setManipList boxes, minus boxes that other sets
        /// already hold; on an empty setList it adds them as the first set.
        /// </summary>
        private void setManipUpdateButton_Click(object sender, EventArgs e)
        {
            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipUpdateButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS EMPTY - The '{1}' button operation will simply insert the '{2}' list boxes as a", setListLabel.Text, setManipUpdateButton.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("new box set into the '{0}' list subject to the below error checking:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to insert a new set from a '{0}' list that contains only ONE box.", setManipListLabel.Text));
                helpList.Items.Add("    Box sets MUST have more than one box.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS NOT EMPTY - The '{1}' button operation will replace all the boxes in the currently selected", setListLabel.Text, setManipUpdateButton.Text));
                helpList.Items.Add(string.Format("box set in the '{0}' list with the boxes in the '{1}' list subject to the below error checking:", setListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    Each box set in the '{0}' list, EXCEPT for the box set being updated, is inspected for duplicate boxes as compared to the", setListLabel.Text));
                helpList.Items.Add(string.Format("    '{0}' list. An error message is generated if a duplicate box is found and both the duplicate '{1}' box and", setManipListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("    the '{0}' set are colored RED. Duplicate '{1}' boxes are NOT included in the update.", setListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to update a set from a '{0}' list that contains only ONE", setManipListLabel.Text));
                helpList.Items.Add(string.Format("    box - RED duplicate '{0}' boxes are NOT included in the count. Box sets MUST have more than one box.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    NOTE: It will be possible to update a box set even if there are duplicate box errors AS LONG AS there are two or more boxes in");
                helpList.Items.Add(string.Format("    the '{0}' list that are not duplicated in the '{1}' list.", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("The following is true regardless of the '{0}' list being empty or not empty prior to the update attempt:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied and the update operation will be ABORTED if there was a one box update error.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied after an update of a box set REGARDLESS of any duplicate box errors.", setManipListLabel.Text));
            }
            else if (setManipList.Items.Count > 0)
            {
                int updateIndex;
                string boxSet;
                List<string> checkedSet = new List<string>();

                // Index of the set to replace; 0 when setList is empty, where the boxes become the
                // first set.
                updateIndex = (setList.Items.Count > 0) ? setList.SelectedIndex : 0;

                // Need to perform duplicate box check before attempting to update the setList
                checkedSet = ProcessDuplicateBoxes(setManipListLabel.Text + ": " + setManipUpdateButton.Text, setListLabel.Text, updateIndex);

                // An empty result means every box was a duplicate; the error messages have already
                // been shown.
                if (checkedSet.Count > 0)
                {
                    // At least two boxes must remain after removing duplicates; otherwise message
                    // 4 is shown and nothing changes.
                    if (checkedSet.Count > 1)
                    {
                        // The replaced row now has several boxes, so it is no longer a one-box
                        // set.
                        if (oneBoxIndxList.Contains(updateIndex))
                        {
                            oneBoxIndxList.Remove(updateIndex);
                        }

                        // Stored as "[a,b]", the same form that the parsers and the filters split
                        // on.
                        boxSet = '[' + String.Join(",", checkedSet) + ']';

                        if (setList.Items.Count > 0)
                        {
                            // Replaces the row in place, so the other rows and their indices are
                            // unchanged.
                            setList.Items[updateIndex] = boxSet;
                        }
                        else
                        {
                            // First set in the list; its first box fixes setListFormat, since
                            // box\d+_\d+ matches only old names.
                            setList.Items.Add(boxSet);

                            if (Regex.IsMatch(checkedSet[0], @"box\d+_\d+"))
                            {
                                setListFormat = boxFormat.oldFormat;
                            }
                            else
                            {
                                setListFormat = boxFormat.newFormat;
                            }
                        }

                        // Widens the horizontal scroll range if the new text is longer.
                        SetListHorExtent();
                        // Keeps the updated set highlighted.
                        setList.SetSelected(updateIndex, true);
                    }
                    else  // A box set must have more than one box.
                    {
                        // Message 4: a set needs more than one box. setManipList is left as it was
                        // for correction.
                        ProcessErrors("E", setManipListLabel.Text + ": " + setManipUpdateButton.Text, 4, null, null);
                    }
                }
            }
        } // END: setManipUpdateButton_Click()

        /// <summary>
        /// Inserts the setManipList boxes as a new set above the selected one; duplicates found in
        /// any existing set are left out.
        /// </summary>
        private void setManipAddAboveButton_Click(object sender, EventArgs e)
        {
            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipAddAboveButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS EMPTY - The '{1}' button operation will simply insert the '{2}' list boxes as", setListLabel.Text, setManipAddAboveButton.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("a new box set into the '{0}' list subject to the below error checking:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to insert a new set from a '{0}' list that contains only ONE box.", setManipListLabel.Text));
                helpList.Items.Add("    Box sets MUST have more than one box.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS NOT EMPTY - The '{1}' button operation will insert the '{2}' list boxes as a", setListLabel.Text, setManipAddAboveButton.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("new box set into the '{0}' list immediately ABOVE the currently selected box set subject to the below error checking:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    Each box set in the '{0}' list, INCLUDING the currently selected box set, is inspected for duplicate boxes as compared to", setListLabel.Text));
                helpList.Items.Add(string.Format("    the '{0}' list. An error message is generated if a duplicate box is found and both the duplicate '{0}' box", setManipListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("    and the '{0}' set are colored RED. Duplicate '{1}' boxes are NOT included in the new box set insertion.", setListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to insert a new set from a '{0}' list that contains only ONE box - RED", setManipListLabel.Text));
                helpList.Items.Add(string.Format("    duplicate '{0}' boxes are NOT included in the count. Box sets MUST have more than one box.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    NOTE: It will be possible to insert a new box set even if there are duplicate box errors AS LONG AS there are two or more boxes in");
                helpList.Items.Add(string.Format("    the '{0}' list that are not duplicated in the '{1}' list.", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("The following is true regardless of the '{0}' list being empty or not empty prior to the insertion attempt:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will be emptied after an insertion of a new box set IF there were NO duplicate box errors.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied after an insertion of a new box set IF there WERE duplicate box errors.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied and the insertion operation will be ABORTED if there was a one box insertion error.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    IF a box set was inserted into the '{0}' list, it will automatically be selected.", setListLabel.Text));
            }
            else if (setManipList.Items.Count > 0)
            {
                int updateIndex;
                string newBoxSet;
                List<string> checkedSet = new List<string>();

                // Insert position: the selected row, or 0 for an empty list.
                updateIndex = (setList.Items.Count > 0) ? setList.SelectedIndex : 0;

                // Need to perform duplicate box check before attempting to update the setList
                checkedSet = ProcessDuplicateBoxes(setManipListLabel.Text + ": " + setManipAddAboveButton.Text, setListLabel.Text, -1);

                // Nothing is inserted when every box was a duplicate.
                if (checkedSet.Count > 0)
                {
                    // Fewer than two remaining boxes is an error (message 4).
                    if (checkedSet.Count > 1)
                    {
                        // setManipList is emptied only when no box was dropped as a duplicate;
                        // otherwise it stays so the red boxes can be seen.
                        if (checkedSet.Count >= setManipList.Items.Count)
                        {
                            setManipList.Items.Clear();
                        }

                        // Same "[a,b]" form as the other sets.
                        newBoxSet = '[' + String.Join(",", checkedSet) + ']';

                        // The old selection is removed so that only the new row ends up selected.
                        if (setList.Items.Count > 0)
                        {
                            setList.SetSelected(updateIndex, false);
                            // Inserting at the selected index pushes that set and every later one
                            // down a row.
                            setList.Items.Insert(updateIndex, newBoxSet);
                        }
                        else
                        {
                            // First set in the list; its first box fixes setListFormat.
                            setList.Items.Add(newBoxSet);

                            if (Regex.IsMatch(checkedSet[0], @"box\d+_\d+"))
                            {
                                setListFormat = boxFormat.oldFormat;
                            }
                            else
                            {
                                setListFormat = boxFormat.newFormat;
                            }
                        }

                        // Widens the horizontal scroll range if needed.
                        SetListHorExtent();

                        // The new set is selected.
                        setList.SetSelected(updateIndex, true);

                        // dupIndxList was built before the insert, so entries at or past the new
                        // row move down: with [2,5] and an insert at 2 it becomes [3,6].
                        for (int i = 0; i < dupIndxList.Count; i++)
                        {
                            if (dupIndxList[i] >= updateIndex)
                            {
                                dupIndxList[i] += 1;
                            }
                        }

                        // One-box indices move the same way to keep pointing at their sets.
                        for (int i = 0; i < oneBoxIndxList.Count; i++)
                        {
                            if (oneBoxIndxList[i] >= updateIndex)
                            {
                                oneBoxIndxList[i] += 1;
                            }
                        }
                    }
                    else  // A box set must have more than one box.
                    {
                        // Message 4; nothing is inserted.
                        ProcessErrors("E", setManipListLabel.Text + ": " + setManipAddAboveButton.Text, 4, null, null);
                    }
                }
            }
        } // END: setManipAddAboveButton_Click()

        /// <summary>
        /// Like the above insert, but the new set goes directly under the selected one.
        /// </summary>
        private void setManipAddBelowButton_Click(object sender, EventArgs e)
        {
            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setManipListLabel.Text, setManipAddBelowButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS EMPTY - The '{1}' button operation will simply insert the '{2}' list boxes as", setListLabel.Text, setManipAddBelowButton.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("a new box set into the '{0}' list subject to the below error checking:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to insert a new set from a '{0}' list that contains only ONE box.", setManipListLabel.Text));
                helpList.Items.Add("    Box sets MUST have more than one box.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("WHEN THE '{0}' LIST IS NOT EMPTY - The '{1}' button operation will insert the '{2}' list boxes as a", setListLabel.Text, setManipAddBelowButton.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("new box set into the '{0}' list immediately BELOW the currently selected box set subject to the below error checking:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    Each box set in the '{0}' list, INCLUDING the currently selected box set, is inspected for duplicate boxes as compared to", setListLabel.Text));
                helpList.Items.Add(string.Format("    the '{0}' list. An error message is generated if a duplicate box is found and both the duplicate '{0}' box", setManipListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add(string.Format("    and the '{0}' set are colored RED. Duplicate '{1}' boxes are NOT included in the new box set insertion.", setListLabel.Text, setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The user will get an error message if attempting to insert a new set from a '{0}' list that contains only ONE box - RED", setManipListLabel.Text));
                helpList.Items.Add(string.Format("    duplicate '{0}' boxes are NOT included in the count. Box sets MUST have more than one box.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    NOTE: It will be possible to insert a new box set even if there are duplicate box errors AS LONG AS there are two or more boxes in");
                helpList.Items.Add(string.Format("    the '{0}' list that are not duplicated in the '{1}' list.", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("The following is true regardless of the '{0}' list being empty or not empty prior to the insertion attempt:", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will be emptied after an insertion of a new box set IF there were NO duplicate box errors.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied after an insertion of a new box set IF there WERE duplicate box errors.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list will NOT be emptied and the insertion operation will be ABORTED if there was a one box insertion error.", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    IF a box set was inserted into the '{0}' list, it will automatically be selected.", setListLabel.Text));
            }
            else if (setManipList.Items.Count > 0)
            {
                int updateIndex;
                string newBoxSet;
                List<string> checkedSet = new List<string>();

                // Selected row, or 0 for an empty list.
                updateIndex = (setList.Items.Count > 0) ? setList.SelectedIndex : 0;

                // Need to perform duplicate box check before attempting to update the setList
                checkedSet = ProcessDuplicateBoxes(setManipListLabel.Text + ": " + setManipAddBelowButton.Text, setListLabel.Text, -1);

                // Nothing is inserted when every box was a duplicate.
                if (checkedSet.Count > 0)
                {
                    // Fewer than two remaining boxes is an error (message 4).
                    if (checkedSet.Count > 1)
                    {
                        // Emptied only when every box survived the duplicate check.
                        if (checkedSet.Count >= setManipList.Items.Count)
                        {
                            setManipList.Items.Clear();
                        }

                        // Same "[a,b]" form as the other sets.
                        newBoxSet = '[' + String.Join(",", checkedSet) + ']';

                        if (setList.Items.Count > 0)
                        {
                            // The old selection is removed before inserting.
                            setList.SetSelected(updateIndex, false);
                            // The new row goes one below the selection: with row 2 selected it
                            // lands at 3, so marks at 3 and beyond shift while the selected set at
                            // 2 keeps its marks.
                            updateIndex += 1;
                            setList.Items.Insert(updateIndex, newBoxSet);
                        }
                        else
                        {
                            // First set in the list; its first box fixes setListFormat.
                            setList.Items.Add(newBoxSet);

                            if (Regex.IsMatch(checkedSet[0], @"box\d+_\d+"))
                            {
                                setListFormat = boxFormat.oldFormat;
                            }
                            else
                            {
                                setListFormat = boxFormat.newFormat;
                            }
                        }

                        // Widens the horizontal scroll range if needed.
                        SetListHorExtent();

                        // updateIndex now names the inserted row, so that row is selected.
                        setList.SetSelected(updateIndex, true);

                        // Entries at or past the inserted row move down by one.
                        for (int i = 0; i < dupIndxList.Count; i++)
                        {
                            if (dupIndxList[i] >= updateIndex)
                            {
                                dupIndxList[i] += 1;
                            }
                        }

                        // One-box indices shift the same way.
                        for (int i = 0; i < oneBoxIndxList.Count; i++)
                        {
                            if (oneBoxIndxList[i] >= updateIndex)
                            {
                                oneBoxIndxList[i] += 1;
                            }
                        }
                    }
                    else  // A box set must have more than one box.
                    {
                        // Message 4; nothing is inserted.
                        ProcessErrors("E", setManipListLabel.Text + ": " + setManipAddBelowButton.Text, 4, null, null);
                    }
                }
            }
        } // END: setManipAddBelowButton_Click()

        /// <summary>
        /// Empties setList and setManipList and every index list tied to them; in box selection
        /// mode the peer is told to drop all its sets too.
        /// </summary>
        private void deleteSetListButton_Click(object sender, EventArgs e)
        {
            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setListLabel.Text, deleteSetListButton.Text);

                helpList.Items.Clear();

                // The help text differs when box selection from the peer is on.
                if (ctClient != null && ctClient.boxSelFromCH)
                {
                    helpList.Items.Add(string.Format("The '{0}' button operation deletes all box sets from the '{1}' list and removes all Checkbox Control from Calc Helper.", deleteSetListButton.Text, setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("Your checkbox set edits and set additions are mirrored on Calc Helper as a visual aid so you can 'see' what you are doing regarding");
                    helpList.Items.Add("Checkbox Control.");
                    helpList.Items.Add("");
                    helpList.Items.Add("You will still need to make sure all of your changes are saved in your Visual Studio Code file when you are done with Checkbox Control.");
                }
                else
                {
                    helpList.Items.Add(string.Format("The '{0}' button operation deletes all box sets from the '{1}' list and also deletes all boxes from the ", deleteSetListButton.Text, setListLabel.Text));
                    helpList.Items.Add(string.Format("'{0}' list.", setManipListLabel.Text));
                }
            }
            else if (setList.Items.Count > 0)
            {
                // In box selection mode the peer is sent delAllBoxSets with index -1, and no set
                // remains selected for editing.
                if (ctClient != null && ctClient.IsConnected())
                {
                    if (ctClient.boxSelFromCH)
                    {
                        boxSelMsgTypes msgType = boxSelMsgTypes.delAllBoxSets;

                        boxSetsIndex = -1;
                        xmlFilterSetListButton.Enabled = false;
                        ctClient.SendSelectedIndexMsg(string.Format("{0}|{1}", msgType, boxSetsIndex));
                    }
                }

                // Local lists are cleared whether or not a message was sent.
                setList.Items.Clear();
                setList.HorizontalExtent = 0;
                setManipList.Items.Clear();

                dupIndxList.Clear();
                dupManipList.Clear();
                // With no rows left, every stored index would be stale.
                oneBoxIndxList.Clear();

                // The next set added decides the format again.
                setListFormat = boxFormat.notSet;
            }
        } // END: deleteSetListButton_Click()

        /// <summary>
        /// Deletes the selected set through ProcessSetListSetDeletion.
        /// </summary>
        private void deleteSetListSelButton_Click(object sender, EventArgs e)
        {
            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setListLabel.Text, deleteSetListSelButton.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button operation deletes the currently selected box set from the '{1}' list.", deleteSetListSelButton.Text, setListLabel.Text));
                helpList.Items.Add("");

                if (ctClient != null && ctClient.boxSelFromCH)
                {
                    helpList.Items.Add("Calc Helper unselects the associated checkboxes and displays them as uncontrolled checkboxes. There is no automatic selection of a new");
                    helpList.Items.Add(string.Format("checkbox set and the '{0}' button is disabled. From here you could choose to select a new set to edit or you could click or lasso", xmlFilterSetListButton.Text));
                    helpList.Items.Add("uncontrolled checkboxes for a new box set which would be selected and controlled automatically both on Calc Helper and in Checkbox");
                    helpList.Items.Add("Control.");
                }
                else
                {
                    helpList.Items.Add(string.Format("A new box set is automatically selected and displayed in the '{0}' list.", setManipListLabel.Text));
                }
            }
            else if (setList.SelectedIndices.Count > 0)
            {
                // "DelSetBtn" is any sender id other than "CH", so in box selection mode the peer
                // is told about the deletion.
                ProcessSetListSetDeletion("DelSetBtn", setList.SelectedIndex);
            }
        } // END: deleteSetListSelButton_Click()

        /// <summary>
        /// Two jobs. In box selection mode (button text "New Set") it ends editing of the selected
        /// set; otherwise it removes from every set the boxes missing from boxList and drops sets
        /// left empty.
        /// </summary>
        private void xmlFilterSetListButton_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("{0} - '{1}' Button Operation", setListLabel.Text, xmlFilterSetListButton.Text);

                helpList.Items.Clear();

                if (ctClient != null && ctClient.boxSelFromCH)
                {
                    helpList.Items.Add(string.Format("The '{0}' button is enabled when a checkbox set in the '{1}' list is selected or when a new checkbox set has been added to", xmlFilterSetListButton.Text ,setListLabel.Text));
                    helpList.Items.Add(string.Format("the list. This allows the user to indicate they are finished editing the selected box set and wish to add a new checkbox set to the ", xmlFilterSetListButton.Text, setListLabel.Text));
                    helpList.Items.Add(string.Format("'{0}' list.", setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("The '{0}' button is disabled once it is clicked and the currently selected checkbox set will be unselected. The new checkbox set will then", xmlFilterSetListButton.Text));
                    helpList.Items.Add(string.Format("be added at the 'bottom' of the '{0}' list. ALL new sets are added at the bottom.", setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("The checkbox sets in the '{0}' list will be sorted based on page number when the '{1}' button is", setListLabel.Text, copySetsButton.Text));
                    helpList.Items.Add("clicked.");
                }
                else
                {
                    helpList.Items.Add(string.Format("The '{0}' button operation checks each box set in the '{1}' list against the boxes in the '{2}' list and", xmlFilterSetListButton.Text, setListLabel.Text, boxListLabel.Text));
                    helpList.Items.Add(string.Format("removes any boxes from the box set that are not found in the '{0}' list.", boxListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("It may be possible that the box removal process may result in a box set that contains only one box, in which case the user will see a");
                    helpList.Items.Add("Warning! message as to such and each one box set will be colored RED as a visual identification aid.");
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("The box removal process may also result in one or more box sets being deleted from the '{0}' list. Set deletions MAY result in", setListLabel.Text));
                    helpList.Items.Add(string.Format("the deletion of the currently selected set in which case a NEW box set will be selected and displayed in the '{0}' list.", setManipListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("The removal of boxes from the currently selected box set will also be performed on the '{0}' list as this list displays the", setManipListLabel.Text));
                    helpList.Items.Add("contents of the currently selected set. This is true AS LONG AS the currently selected set is not changed due to sets being removed");
                    helpList.Items.Add("as a result of the filtering operation.");
                }
            }
            else if (ctClient != null && ctClient.IsConnected() && ctClient.boxSelFromCH)
            {
                // Unselects the set and sends newCBCSelIndex with -1, so the peer's next new set
                // is appended rather than merged.
                if (setList.SelectedIndices.Count > 0)
                {
                    boxSelMsgTypes msgType = boxSelMsgTypes.newCBCSelIndex;
                    setList.ClearSelected();

                    boxSetsIndex = -1;
                    xmlFilterSetListButton.Enabled = false;

                    ctClient.SendSelectedIndexMsg(string.Format("{0}|{1}", msgType, boxSetsIndex));
                }
            }
            else
            {
                // Filtering needs both sets and XML boxes.
                if (setList.Items.Count > 0 && boxList.Items.Count > 0)
                {
                    // selItems holds the boxes kept from the current set; dupItems collects every
                    // box removed from any set, and later holds the overlaps with setManipList.
                    List<string> setItems = new List<string>();
                    List<string> selItems = new List<string>();
                    List<string> boxItems = new List<string>();
                    List<string> dupItems = new List<string>();
                    List<string> manipList = new List<string>();
                    List<string> setBoxList = new List<string>();

                    // Selected row before filtering; newSelIndex follows it as earlier rows are
                    // dropped.
                    int selIndex = setList.SelectedIndex;
                    int newSelIndex = selIndex;
                    int tmpOneBoxIndex = 0;
                    bool selIndexRemoved = false;

                    // Rebuilt from scratch because rows are renumbered as empty sets disappear.
                    oneBoxIndxList.Clear();

                    // Each set is split with the pattern of its format, then kept or emptied box
                    // by box.
                    for (int i = 0; i < setList.Items.Count; i++)
                    {
                        #region Filter boxes from this set based on XML boxList.
                        MatchCollection matches;

                        // Get boxes
                        if (setListFormat == boxFormat.newFormat)
                        {
                            // New names are a single number, box12.
                            matches = Regex.Matches(setList.Items[i].ToString(), @"box\d+");   // NEW box format
                        }
                        else
                        {
                            // Old names carry page and index; box\d+ alone would stop at the page
                            // part.
                            matches = Regex.Matches(setList.Items[i].ToString(), @"box\d+_\d+");   // OLD box format
                        }

                        // Filter...
                        foreach (Match match in matches)
                        {
                            // A box survives only if boxList holds exactly the same name.
                            if (boxList.Items.Contains(match.Value))
                            {
                                selItems.Add(match.Value);
                            }
                            else
                            {
                                dupItems.Add(match.Value);
                            }
                        }

                        // Save this set of boxes if they pass the filter.
                        if (selItems.Count > 0)
                        {
                            // Keep track of offending one box sets.
                            if (selItems.Count < 2)
                            {
                                // tmpOneBoxIndex counts only surviving sets, so the recorded index
                                // is the row the set will have in the rebuilt list.
                                oneBoxIndxList.Add(tmpOneBoxIndex);
                            }
                            // Advances for every surviving set, one-box or not.
                            tmpOneBoxIndex++;

                            // Surviving sets are collected in order, then written back to setList
                            // below.
                            setBoxList.Add('[' + String.Join(",", selItems) + ']');
                            selItems.Clear();
                        }
                        else
                        {
                            //  Set was deleted - adjust currently selected setList index.
                            if (i <= selIndex)
                            {
                                // For each dropped row at or above the selection the selection
                                // moves up one, but never below 0. With rows 0 to 4, row 3
                                // selected, and rows 1 and 3 emptied, newSelIndex goes 3 to 2 to
                                // 1, which is old row 2 in the new list.
                                if (newSelIndex > 0)
                                {
                                    newSelIndex -= 1;
                                }

                                if (i == selIndex)
                                {
                                    // The selected set itself vanished, so setManipList is
                                    // reloaded from the new selection at the end.
                                    selIndexRemoved = true;
                                }
                            }
                        }
                        #endregion
                    }

                    if (oneBoxIndxList.Count > 0)
                    {
                        // Message 1 reports how many one-box sets the filter left.
                        ProcessErrors("W", setListLabel.Text + ": " + xmlFilterSetListButton.Text, 1, oneBoxIndxList.Count.ToString(), setListLabel.Text);
                    }

                    // Old duplicate marks are dropped; the overlaps are worked out again below for
                    // the surviving selection.
                    dupIndxList.Clear();
                    dupManipList.Clear();

                    // setManipList mirrors the selected set only if that set survived.
                    if (!selIndexRemoved)
                    {
                        if (setManipList.Items.Count > 0)
                        {
                            #region Filter boxes from setManipList based on XML boxList.

                            // First prepare the two lists for comparison.
                            manipList = setManipList.Items.OfType<string>().ToList();

                            // The selected boxes are remembered so they can be selected again
                            // after filtering.
                            foreach (string item in setManipList.SelectedItems)
                            {
                                selItems.Add(item);
                            }

                            // Filter them.
                            manipList = manipList.Except(dupItems).ToList();
                            // Selected boxes that were filtered out are forgotten as well.
                            selItems = selItems.Except(dupItems).ToList();

                            // Find the duplicates
                            for (int i = 0; i < setBoxList.Count; i++)
                            {
                                // Other surviving sets are compared with setManipList; the
                                // selected set itself is skipped.
                                if (i != newSelIndex)
                                {
                                    // "[a,b]" becomes the list a, b.
                                    boxItems = setBoxList[i].Replace("[", "").Replace("]", "").Split(',').ToList();
                                    // Boxes of setManipList that this other set also holds.
                                    dupItems = manipList.Intersect(boxItems).ToList();

                                    if (dupItems.Count > 0)
                                    {
                                        foreach (string item in dupItems)
                                        {
                                            if (!dupManipList.Contains(item))
                                            {
                                                dupManipList.Add(item);
                                            }

                                            // One entry per overlapping box, the same counting
                                            // used elsewhere.
                                            dupIndxList.Add(i);
                                        }
                                    }
                                }
                            }

                            // Send filtered data back to setManipList.
                            setManipList.Items.Clear();

                            // Rewrites setManipList with only the boxes that survived.
                            foreach (string item in manipList)
                            {
                                setManipList.Items.Add(item);
                            }

                            foreach (string item in selItems)
                            {
                                // Selects each remembered box at its position in the filtered
                                // list.
                                setManipList.SetSelected(manipList.IndexOf(item), true);
                            }
                            #endregion
                        }
                    }

                    // Send filtered data back to setList.
                    setList.Items.Clear();
                    // Reset so that SetListHorExtent can shrink the scroll range as well as grow
                    // it.
                    setList.HorizontalExtent = 0;

                    if (setBoxList.Count > 0)
                    {
                        foreach (string item in setBoxList)
                        {
                            setList.Items.Add(item);
                        }

                        SetListHorExtent();

                        // Selects the row that newSelIndex tracked.
                        setList.SetSelected(newSelIndex, true);
                    }
                    else
                    {
                        // No sets remain.
                        setListFormat = boxFormat.notSet;
                    }

                    if (selIndexRemoved)
                    {
                        // The selected set was removed, so setManipList is refilled from the new
                        // selection.
                        ProcessSetListSelection();
                    }
                }
            }
        } // END: xmlFilterSetListButton_Click()

        /// <summary>
        /// Copies the method script and a generated call to the clipboard; the call names the state
        /// box typed by the user.
        /// </summary>
        private void methButton_Click(object sender, EventArgs e)
        {
            string chkBoxCtrlMeth = "";
            Match boxMatch = null;

            // The script's folder and file name appear in the help text.
            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' Button Operation", copyMethCallButton.Text);
                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button operation copies both the check box control method code and the code that calls the", copyMethCallButton.Text));
                helpList.Items.Add("method to the clipboard. The code that calls the method directly follows it in the document's script file enabling you to paste these code");
                helpList.Items.Add("segments into your document's Javascript via a single Ctrl+V operation. There is no option to paste these segments individually.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("The method code is stored in a Javascript file, '{0}', located at: '{1}'.", methodFileName, methodPath));
                helpList.Items.Add(string.Format("The state box in the '{0}' entry field is used in the generation of the {1}( ) invocation code.", stateBoxLabel.Text, methodName));
                helpList.Items.Add("");
                helpList.Items.Add("If the application was launched from a code editor it may or may not subsequently close (auto Exit) as explained below:");
                helpList.Items.Add("");
                helpList.Items.Add("    Auto Exiting now depends on what mode the application is operating under after it was launched from an editor.");
                helpList.Items.Add("");
                helpList.Items.Add("    The two editor launch modes are 'Add Check Box Control' and 'Edit Check Box Sets'.");
                helpList.Items.Add("");
                helpList.Items.Add("    The mode will be set to 'Edit Check Box Sets' if the application launched with identifiable check box sets discovered in the clipboard.");
                helpList.Items.Add("    The assumption being that the document already has check box control code and the user wants to edit the pre-existing check box sets");
                helpList.Items.Add("    residing in the function getCheckBoxList().");
                helpList.Items.Add("");
                helpList.Items.Add("    The mode will default to 'Add Check Box Control' if the clipboard was empty or identifiable check box sets were not detected.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' button is only enabled for 'Add Check Box Control' mode.", copyMethCallButton.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    Auto Exit behaviour for 'Add Check Box Control' mode:");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        Auto Exit will occur IF the '{0}' button has already been clicked as indicated by it's green button", copySetsButton.Text));
                helpList.Items.Add("        coloring.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        Auto Exit will NOT occur IF the '{0}' button has not already been clicked as indicated by it's normal", copySetsButton.Text));
                helpList.Items.Add(string.Format("        button coloring. In this case the '{0}' button will be colored green to indicate it was clicked and the", copyMethCallButton.Text));
                helpList.Items.Add(string.Format("        application will stay running, giving the user the ability to click the '{0}' button after which", copySetsButton.Text));
                helpList.Items.Add("        the application will auto Exit.");
                helpList.Items.Add("");
                helpList.Items.Add("    We now use the mode feature because the function getCheckBoxList() is located in one area of the document script file separate from");
                helpList.Items.Add("    where the check box control method and the code that calls it are located.");
                helpList.Items.Add("");
                helpList.Items.Add("    The 'Mode' menu button is disabled if this application is not launched from an editor.");
                helpList.Items.Add("    The user is free to change the mode prior to auto Exiting.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("A successful '{0}' button operation passes the following error checks:", copyMethCallButton.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' entry field must contain a box, 'box1_10', for example.", stateBoxLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("An appropriate error message will be displayed if the above error check failed and the '{0}' button", copySetsButton.Text));
                helpList.Items.Add("operation will be aborted. The application will NOT Exit if started from a code editor to allow for corrections.");
            }
            else
            {
                // Read AND set the clipboard contents to the correct set - do this here so that we don't clear the clipboard and cause the application to 
                // close uncontrollably if the file can't be read.
                try
                {
                    // The clipboard is cleared before the file is read; if the read fails, an
                    // editor-launched instance exits instead of going on.
                    Clipboard.Clear();
                    // methodPath and methodFileName are joined by plain concatenation.
                    chkBoxCtrlMeth = File.ReadAllText(methodPath + methodFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error reading method file.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (editorLaunch) { Application.Exit(); }
                    // Without the script there is nothing to append the call to.
                    return;
                }

                // errStyle: 10 when the XML box format is known, plus 1 when the box set format is known.
                int errStyle = ((boxListFormat == boxFormat.notSet) ? 0 : 10) + ((setListFormat == boxFormat.notSet) ? 0 : 1);

                // 10 when the XML format is known, plus 1 when the set format is known. The XML
                // format wins when both are known (11); with neither (0), both patterns are tried.
                // Example: " box1_10 " fails the new pattern and matches the old one, giving
                // box1_10.
                switch (errStyle)
                {
                    case 0:
                        // Neither format known: try the new pattern, then the old one.
                        boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+)\s*$"); // Try new format
                        if (!boxMatch.Success)
                        {
                            boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+_\d+)\s*$");   // Try old format
                        }

                        break;

                    // Only the set format is known, so the state box must follow it.
                    case 1: // Only the box set format is known
                        if (setListFormat == boxFormat.newFormat)
                            boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+)\s*$");   // Try new format
                        else
                            boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+_\d+)\s*$");   // Try old format
                        break;

                    // The XML format is known and takes precedence.
                    case 10:
                    case 11: // The XML box format is known
                        if (boxListFormat == boxFormat.newFormat)   
                            boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+)\s*$");   // Try new format
                        else
                            boxMatch = Regex.Match(stateBox.Text, @"^\s*(box\d+_\d+)\s*$");   // Try old format
                        break;
                }

                // The state box holds exactly one box name, with optional surrounding spaces.
                if (boxMatch.Success)
                {
                    // Uses boxMatch.Groups[1], the box name without the whitespace the pattern
                    // allows around it.
                    chkBoxCtrlMeth += string.Format("\n\n\t\t\t// Before we do anything we make sure the state box still exists on the form,\n\t\t\t// else we do nothing with check box control.\n\t\t\tif ({0} !== 'undefined') ", boxMatch.Groups[1].Value);
                    // For box1_10 the appended code is: if (box1_10 !== 'undefined') {
                    // checkBoxCtrl(formInstanceId, "box1_10", getCheckBoxList()); }, on tabbed
                    // lines.
                    chkBoxCtrlMeth += "{\n\t\t\t\tcheckBoxCtrl(formInstanceId, ";
                    chkBoxCtrlMeth += string.Format("\"{0}\", getCheckBoxList());\n", boxMatch.Groups[1].Value);
                    chkBoxCtrlMeth += "\t\t\t}\n";

                    if (!string.IsNullOrEmpty(chkBoxCtrlMeth))
                    {
                        // Replaces the clipboard with the script followed by the call.
                        Clipboard.SetText(chkBoxCtrlMeth, TextDataFormat.Text);
                    }

                    // On an editor launch the application closes once both copy buttons have been
                    // used; otherwise this button turns green and waits for the set copy.
                    if (editorLaunch)
                    {
                        if (copySetsClicked)
                        {
                            Application.Exit();
                        }
                        else
                        {
                            copyMethClicked = true;
                            copyMethCallButton.BackColor = Color.GreenYellow;
                        }
                    }
                }
                else
                {
                    // Message 8: the state box is empty or not a box name in the expected format.
                    ProcessErrors("E", copyMethCallButton.Text, 8, stateBox.Text, null);
                }
            }
        } // END: methButton_Click()

        /// <summary>
        /// Generates getCheckBoxList() from setList after checking for one-box sets and boxes
        /// shared between sets, copies it to the clipboard, and may close an editor-launched
        /// instance.
        /// </summary>
        private void copySetsButton_Click(object sender, EventArgs e)
        {
            string chkBoxStr = "";

            List<string> setItems = new List<string>();
            List<string> selItems = new List<string>();
            List<string> dupItems = new List<string>();
            bool dupFound = false;

            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' Button Operation", copySetsButton.Text);
                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' button operation generates the function getCheckBoxList() which contains the check box lists", copySetsButton.Text));
                helpList.Items.Add("generated by this application. The getCheckBoxList() function is located near the top of the document's Javascript file.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("Below is an example of the getCheckBoxList() function generated from '{0}' '[box1_20,box1_21]' and '[box2_1,box2_3]':", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    function getCheckBoxList() {");
                helpList.Items.Add("        return [[\"box1_20\", \"box1_21\"], [\"box2_1\", \"box2_3\"]];");
                helpList.Items.Add("    }");
                helpList.Items.Add("");
                helpList.Items.Add("The generated code is then copied to the clipboard from where it can be pasted OVER the pre-existing function getCheckBoxList() via");
                helpList.Items.Add("Ctrl+V.");
                helpList.Items.Add("");
                helpList.Items.Add("NOTE: This function is always present in a document's script file even if there are no boxes on the document.");
                helpList.Items.Add("");
                helpList.Items.Add("If the application was launched from a code editor it may or may not subsequently close (auto Exit) as explained below:");
                helpList.Items.Add("");
                helpList.Items.Add("    Auto Exiting now depends on what mode the application is operating under after it was launched from an editor.");
                helpList.Items.Add("");
                helpList.Items.Add("    The two editor launch modes are 'Add Check Box Control' and 'Edit Check Box Sets'.");
                helpList.Items.Add("");
                helpList.Items.Add("    The mode will be set to 'Edit Check Box Sets' if the application launched with identifiable check box sets discovered in the clipboard.");
                helpList.Items.Add("    The assumption being that the document already has check box control code and the user wants to edit the pre-existing check box sets");
                helpList.Items.Add("    residing in the function getCheckBoxList().");
                helpList.Items.Add("");
                helpList.Items.Add("    The mode will default to 'Add Check Box Control' if the clipboard was empty or identifiable check box sets were not detected.");
                helpList.Items.Add("");
                helpList.Items.Add("    The application will auto Exit if it is currently in 'Edit Check Box Sets' mode since there is nothing else to do as the");
                helpList.Items.Add(string.Format("    '{0}' button is disabled in this mode.", copyMethCallButton.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    If the application is currently in 'Add Check Box Control' mode:");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        Auto Exit will occur IF the '{0}' button has already been clicked as indicated by it's green button", copyMethCallButton.Text));
                helpList.Items.Add("        coloring.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("        Auto Exit will NOT occur IF the '{0}' button has not already been clicked as indicated by it's normal", copyMethCallButton.Text));
                helpList.Items.Add(string.Format("        button coloring. In this case the '{0}' button will be colored green to indicate it was clicked and the", copySetsButton.Text));
                helpList.Items.Add(string.Format("        application will stay running, giving the user the ability to click the '{0}' button after which", copyMethCallButton.Text));
                helpList.Items.Add("        the application will auto Exit.");
                helpList.Items.Add("");
                helpList.Items.Add("    We now use the mode feature because the function getCheckBoxList() is located in one area of the document script file separate from");
                helpList.Items.Add("    where the check box control method itself is located. The code that calls the check box control method immediately follows the check");
                helpList.Items.Add(string.Format("    box control method so we now generate these both together - refer to the button Help for the '{0}'", copyMethCallButton.Text));
                helpList.Items.Add("    button.");
                helpList.Items.Add("");
                helpList.Items.Add("    The 'Mode' menu button is disabled if this application is not launched from an editor.");
                helpList.Items.Add("    The user is free to change the mode prior to auto Exiting.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("A successful '{0}' button operation passes the following error checks:", copySetsButton.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    The '{0}' list must contain box sets.", setListLabel.Text));
                helpList.Items.Add(string.Format("    The '{0}' list must not contain 1 box sets.", setListLabel.Text));
                helpList.Items.Add(string.Format("    The '{0}' list must not contain box sets that intersect other box sets.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("An appropriate error message will be displayed if any of the above error checks fail and the '{0}' button", copySetsButton.Text));
                helpList.Items.Add("operation will be aborted. The application will NOT Exit if started from a code editor to allow for corrections.");
            }
            else
            {
                // Clear the clipboard first.
                try
                {
                    // A failure to clear is shown but does not stop the copy.
                    Clipboard.Clear();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error clearing clipboard:", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // An empty setList gives message 6.
                if (setList.Items.Count > 0)
                {
                    // No one box sets - now check the sets for duplicate boxes.
                    if (oneBoxIndxList.Count < 1)
                    {
                        // Old marks are dropped; this check recomputes them.
                        dupIndxList.Clear();
                        dupManipList.Clear();

                        // Compare each set with every set after it.
                        for (int i = 0; i < setList.Items.Count - 1; i++)
                        {
                            // Get the boxes of this set
                            setItems = setList.Items[i].ToString().Replace("[", "").Replace("]", "").Split(',').ToList();

                            // Each pair of sets is checked once: set i against every later set j.
                            for (int j = i + 1; j < setList.Items.Count; j++)
                            {
                                // Get the boxes of the next set
                                selItems = setList.Items[j].ToString().Replace("[", "").Replace("]", "").Split(',').ToList();
                                // Boxes that the two sets share.
                                dupItems = setItems.Intersect(selItems).ToList();

                                // If we find any number of dupes stop checking boxes here.
                                if (dupItems.Count > 0)
                                {
                                    // Add the dupes in the first set in order to have a complete
                                    // list of the dupes we're finding and displaying.
                                    // We don't need to check the 2nd list, we know the dupes are
                                    // in there because they just got intersected out.
                                    foreach (string item in dupItems)
                                    {
                                        // Each shared box is reported once, even if it is found in
                                        // several pairs.
                                        if (!dupManipList.Contains(item))  // No duplicate entries in dupManipList is necessary to prevent duplicate errMsgs
                                        {
                                            dupManipList.Add(item);
                                            // Message 3 names each shared box.
                                            ProcessErrors("E", copySetsButton.Text, 3, string.Format("{0} is already present in '{1}'", item, setListLabel.Text), null);
                                        }
                                    }

                                    // The later set is painted red; the earlier one becomes
                                    // selected.
                                    dupIndxList.Add(j);
                                    dupFound = true;

                                    // Selects set i and loads it into setManipList even though the
                                    // user did nothing, then repaints the red rows.
                                    setList.SetSelected(i, true);
                                    ProcessSetListSelection();  // Just in case the user did nothing to cause a selection event.

                                    setList.Refresh();

                                    // Set the flag and duplicate index set, we don't need to generate 
                                    // a copySets output and we let the proper ProcessErrors() inform of why.
                                    break;
                                }

                            }
                            // Stops at the first pair that shares boxes; later overlaps come up on
                            // later clicks.
                            if (dupFound) { break; }
                        }

                        // No dupes found? so let's generate get check box sets for the doc...
                        if (!dupFound)
                        {
                            // Page sorting applies only on an editor launch and only if every
                            // set's first box has a known page.
                            bool fullSort = true;
                            string sortedSets = "";

                            // boxPageDict is trusted only on the editor path.
                            if (editorLaunch)
                            {
                                // Set text mapped to the page of its first box.
                                Dictionary<string, int> boxDictionary = new Dictionary<string, int>();
                                List<string> boxSet = new List<string>();
                                int boxPage;

                                // Key each set by the page of its first box.
                                foreach (string setItem in setList.Items)
                                {
                                    // Only the first box's page decides the set's place.
                                    boxSet = setItem.Replace("[", "").Replace("]", "").Split(',').ToList();

                                    // A first box missing from the XML cancels the page sort.
                                    if (boxPageDict.TryGetValue(boxSet[0], out boxPage))
                                    {
                                        if (!boxDictionary.ContainsKey(setItem))  // Should always be true since we're using the setList as a key.
                                        {
                                            boxDictionary.Add(setItem, boxPage);
                                        }
                                    }
                                    else
                                    {
                                        // One unknown page is enough to keep the list order
                                        // instead.
                                        fullSort = false;
                                        break;
                                    }
                                }

                                if (fullSort)
                                {
                                    // OrderBy is stable, so sets on the same page keep their list
                                    // order.
                                    foreach (KeyValuePair<string, int> item in boxDictionary.OrderBy(key => key.Value))
                                    {
                                        // ",b" becomes ", b", which puts a space after each comma
                                        // between boxes: "[box1_20,box1_21]" becomes "[box1_20,
                                        // box1_21]".
                                        sortedSets += ", " + item.Key.Replace(",b", ", b");
                                    }

                                    // Removes the ", " in front of the first set.
                                    sortedSets = sortedSets.Remove(0, 2);
                                }
                            }
                            else
                            {
                                // A plain launch has no page data, so list order is used.
                                fullSort = false;
                            }

                            // Falls back to list order, joined with ", " and spaced the same way.
                            if (!fullSort)
                            {
                                // The pages of these boxes couldn't be found - send them back in front-to-back order so that the editor code generator 
                                // will handle spliting these sets onto appropriate pages which is what the user more than likely wants.

                                sortedSets = String.Join(", ", setList.Items.OfType<string>()).Replace(",b", ", b");
                            }

                            // Each name is quoted with the format's pattern: "[box1_20, box1_21],
                            // [box2_1, box2_3]" becomes "[\"box1_20\", \"box1_21\"], [\"box2_1\",
                            // \"box2_3\"]".
                            if (setListFormat == boxFormat.newFormat)
                            {
                                sortedSets = Regex.Replace(sortedSets, @"box\d+", match => { return string.Format("\"{0}\"", match.Value); });  // New format
                            }
                            else
                            {
                                sortedSets = Regex.Replace(sortedSets, @"box\d+_\d+", match => { return string.Format("\"{0}\"", match.Value); });  // Old format
                            }

                            // Wrapped in tab-indented function text ending in a newline, ready to
                            // paste over the old function.
                            chkBoxStr = "\t\tfunction getCheckBoxList() {\n\t\t\treturn [" + sortedSets + "];\n\t\t}\n";

                            if (!string.IsNullOrEmpty(chkBoxStr))
                            {
                                // Replaces the clipboard with the generated function.
                                Clipboard.SetText(chkBoxStr, TextDataFormat.Text);
                            }

                            // Edit mode closes right away; add mode closes only if the method was
                            // already copied, otherwise this button turns green.
                            if (editorLaunch)
                            {
                                if (launchMode == LaunchMode.editChkBoxSets)
                                {
                                    Application.Exit();
                                }
                                else if (launchMode == LaunchMode.addChkBoxCtrl)
                                {
                                    if (copyMethClicked)
                                    {
                                        Application.Exit();
                                    }
                                    else
                                    {
                                        copySetsClicked = true;
                                        copySetsButton.BackColor = Color.GreenYellow;
                                    }
                                }
                                else
                                {
                                    // Message 9 covers any other launchMode, such as disabled.
                                    ProcessErrors("E", copySetsButton.Text, 9, null, null);
                                }
                            }
                        }
                    }
                    else  // Make the user fix the problem before we let them generate code.
                    {
                        // Message 7; with a count of "1" it reads "contains 1 set that has only 1
                        // box".
                        ProcessErrors("E", copySetsButton.Text, 7, setListLabel.Text, oneBoxIndxList.Count.ToString());
                    }
                }
                else
                {
                    // Message 6: there is nothing to generate.
                    ProcessErrors("E", copySetsButton.Text, 6, null, null);
                }
            }
        } // END: copySetsButton_Click()

        /// <summary>
        /// Loads the clicked set into setManipList or, in box selection mode, sends its index to
        /// the peer.
        /// </summary>
        private void setList_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' List Operation", setListLabel.Text);

                helpList.Items.Clear();

                if (ctClient != null && ctClient.boxSelFromCH)
                {
                    helpList.Items.Add(string.Format("The '{0}' list displays the box sets used for CheckBox Control. The box sets come from the following sources:", setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("  From The Clipboard:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    The sets can be retrieved from the clipboard when Checkbox Control is launched from the Visual Studio Code editor. You would first");
                    helpList.Items.Add("    copy the entire Checkbox Control box set list to the clipboard before launching this application, though you may choose to let Calc");
                    helpList.Items.Add(string.Format("    Helper provide the entire '{0}' list contents as discussed below.", setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("  From Calc Helper When You Asked For Checkbox Selections:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    After Calc Helper acknowledges your request for checkbox selections it will retrieve all checkbox sets from your code editor file.");
                    helpList.Items.Add("    The sets will be filtered to remove duplicate and orphan boxes.");
                    helpList.Items.Add("");
                    helpList.Items.Add("  From Checkbox Selections On Calc Helper:");
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("    All you need to do is click or lasso uncontrolled checkboxes on Calc Helper to add checkbox sets to the '{0}' list when a", setListLabel.Text));
                    helpList.Items.Add(string.Format("    checkbox set is not being edited. You can easily remove checkboxes from the '{0}' list by clicking/lassoing controlled", setListLabel.Text));
                    helpList.Items.Add("    checkboxes on Calc Helper when a checkbox set is currently being edited. A Checkbox Controlled checkbox is easy to spot on Calc");
                    helpList.Items.Add(string.Format("    Helper since it is color filled silver. You can tell when a checkbox set is being edited by looking at the '{0}' list or by looking", setListLabel.Text));
                    helpList.Items.Add("    at Calc Helper where you would see the selected checkboxes in the selected set. ");
                    helpList.Items.Add("");
                    helpList.Items.Add("Box selection:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    1) Only ONE box set can be selected at a time.");
                    helpList.Items.Add("    2) The currently selected box set will be selected and displayed on Calc Helper. Calc Helper will display the appropriate document page");
                    helpList.Items.Add("        if the selected set is not on the currently displayed checkbox page.");
                    helpList.Items.Add(string.Format("    3) The current selection will be unselected when you click the '{0}' button.", xmlFilterSetListButton.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("Box set coloring schemes:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    A selected box set will ALWAYS use WHITE for the text [foreground color], else the text will be black for unselected sets.");
                    helpList.Items.Add("");
                    helpList.Items.Add("    Selected or unselected box sets will have a RED background if the following condition is true:");
                    helpList.Items.Add("");
                    helpList.Items.Add("        You click or lasso a single uncontrolled checkbox from Calc Helper.");
                    helpList.Items.Add("");
                    helpList.Items.Add("    A selected box set will have a BLUE background if the above RED background condition does not apply.");
                }
                else
                {
                    helpList.Items.Add(string.Format("The '{0}' list displays the box sets used for CheckBox Control. The box sets can come from the clipboard in one of 2 ways:", setListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("    1) Retrieved from the clipboard via the '{0}' button operation. Click this button while viewing Help for", copyFromClipboardButton.Text));
                    helpList.Items.Add("       details.");
                    helpList.Items.Add("");
                    helpList.Items.Add("    2) Retrieved from the clipboard when Checkbox Control is launched from the Visual Studio Code editor. You would first copy the entire");
                    helpList.Items.Add("       Checkbox Control box set list to the clipboard before launching this application.");
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("The '{0}' list can also receive checkbox sets by way of the '{1}' list and it's associated buttons. Select that list and", setListLabel.Text, setManipListLabel.Text));
                    helpList.Items.Add("it's buttons while viewing Help for details.");
                    helpList.Items.Add("");
                    helpList.Items.Add("Box selection:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    1) Only ONE box set can be selected at a time.");
                    helpList.Items.Add("    2) There will always be a selected box set if the list is not empty.");
                    helpList.Items.Add(string.Format("    3) The boxes in the selected box set will be displayed in the '{0}' list for set editing purposes.", setManipListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add("Box set coloring schemes:");
                    helpList.Items.Add("");
                    helpList.Items.Add("    A selected box set will ALWAYS use WHITE for the text [foreground color], else the text will be black for unselected sets.");
                    helpList.Items.Add("");
                    helpList.Items.Add("    Selected or unselected box sets will have a RED background if one of the following conditions is true:");
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("        The box set is a one box set after an '{0}' operation. Click the '{1}' button while viewing Help for details.", xmlFilterSetListButton.Text, xmlFilterSetListButton.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("        The box set may contain a duplicate box as compared to the boxes displayed in the '{0}' list.", setManipListLabel.Text));
                    helpList.Items.Add("");
                    helpList.Items.Add(string.Format("            This would happen after performing an '{0}' / '{1}' / '{2}' button operation.", setManipUpdateButton.Text, setManipAddAboveButton.Text, setManipAddBelowButton.Text));
                    helpList.Items.Add("            Refer to the Button Help for these buttons for details.");
                    helpList.Items.Add("");
                    helpList.Items.Add("    A selected box set will have a BLUE background if the above RED background conditions do not apply.");
                }
            }

            // Runs even when help is showing, so the click also changes the selection.
            if (setList.Items.Count > 0)
            {
                // In box selection mode editing happens on the peer, so only the index is sent.
                if (ctClient != null && ctClient.IsConnected() && ctClient.boxSelFromCH)
                {
                    // setList allows one selection, so this is the normal case; clicking empty
                    // space leaves none.
                    if (setList.SelectedIndices.Count == 1)
                    {
                        boxSelMsgTypes msgType = boxSelMsgTypes.newCBCSelIndex;

                        // The peer's updateSel messages will now replace this row.
                        boxSetsIndex = setList.SelectedIndex;
                        xmlFilterSetListButton.Enabled = true;
                        ctClient.SendSelectedIndexMsg(string.Format("{0}|{1}", msgType, boxSetsIndex));

                    }
                }
                else
                {
                    // Marks from an earlier update or insert referred to the old selection, so
                    // they are cleared before the new set is shown.
                    dupIndxList.Clear();
                    dupManipList.Clear();

                    setList.Refresh();
                    // Refills setManipList from the newly selected set.
                    ProcessSetListSelection();
                }
            }
        } // END: setList_Click()

        /// <summary>
        /// Owner-draws each set: red for a duplicate or one-box set, highlight colour when
        /// selected, white text on selected rows.
        /// </summary>
        private void setList_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Bounds are checked because a draw can be requested for an index that no longer
                // exists.
                if (e.Index > -1 && e.Index < setList.Items.Count)
                {
                    bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                    // Duplicate marks and one-box sets share the red colour.
                    bool duplicate = dupIndxList.Contains(e.Index) || oneBoxIndxList.Contains(e.Index);

                    string itemTxt = setList.Items[e.Index].ToString();

                    // Defaults give black text on white, used for an ordinary unselected row.
                    SolidBrush brush = new SolidBrush(Color.White);
                    SolidBrush foreBrush = new SolidBrush(Color.Black);

                    // Selected adds 8 and red adds 1: a selected red row gives 0b1001, a selected
                    // plain row 0b1000, an unselected red row 0b0001.
                    int whichCase = (selected ? (0b1 << 3) : (0b0 << 3)) + (duplicate ? (0b1 << 0) : (0b0 << 0));

                    // 0b0000 has no case and keeps the defaults.
                    switch (whichCase)
                    {
                        case 0b0001:
                            brush.Color = Color.Red;
                            break;
                        case 0b1000:
                            brush.Color = SystemColors.Highlight;
                            foreBrush.Color = Color.White;
                            break;
                        case 0b1001:
                            brush.Color = Color.Red;
                            foreBrush.Color = Color.White;
                            break;
                    }

                    e.Graphics.FillRectangle(brush, e.Bounds);
                    e.Graphics.DrawString(itemTxt, e.Font, foreBrush, e.Bounds, StringFormat.GenericDefault);

                    // Brushes are created on each draw and disposed here.
                    brush.Dispose();
                    foreBrush.Dispose();
                }
            }
            catch (Exception err)
            {
                // Errors are shown rather than thrown out of the paint path.
                MessageBox.Show(err.ToString(), "setList_DrawItem:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: setList_DrawItem()

        /// <summary>
        /// Same colouring as setList, but red is decided by the box name being in dupManipList.
        /// </summary>
        private void setManipList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index > -1)
            {
                bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                string item = setManipList.Items[e.Index].ToString();
                // Compared by name, so a duplicate box stays red wherever it sits after a rebuild.
                bool dupItem = dupManipList.Contains(item);

                SolidBrush brush = new SolidBrush(Color.White);
                SolidBrush foreBrush = new SolidBrush(Color.Black);

                // 8 for selected plus 1 for duplicate; 0 keeps white with black text.
                int whichCase = (selected ? (0b1 << 3) : (0b0 << 3)) + (dupItem ? (0b1 << 0) : (0b0 << 0));

                switch (whichCase)
                {
                    case 0b0001:
                        brush.Color = Color.Red;
                        break;
                    case 0b1000:
                        brush.Color = SystemColors.Highlight;
                        foreBrush.Color = Color.White;
                        break;
                    case 0b1001:
                        brush.Color = Color.Red;
                        foreBrush.Color = Color.White;
                        break;
                }

                e.Graphics.FillRectangle(brush, e.Bounds);
                e.Graphics.DrawString(item, e.Font, foreBrush, e.Bounds, StringFormat.GenericDefault);

                // Brushes are created on each draw and disposed here.
                brush.Dispose();
                foreBrush.Dispose();
            }
        } // END: setManipList_DrawItem()

        /// <summary>
        /// Only shows help; the selection itself is handled by the ListBox.
        /// </summary>
        private void setManipList_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' List Operation", setManipListLabel.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' list displays the boxes for a CheckBox Control set. This list allows you to update a selected '{1}' set or to", setManipListLabel.Text, setListLabel.Text));
                helpList.Items.Add(string.Format("add a new set to the '{0}' list.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("Boxes are inserted into the '{0}' list under the following conditions:", setManipListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    1) When a '{0}' set is selected - all boxes in the set will be displayed in the list.", setListLabel.Text));
                helpList.Items.Add(string.Format("    2) When the '{0}' list '{1}' button is clicked - all selected boxes in the '{2}' list will be added to the list.", setManipListLabel.Text, setManipXmlAddButton.Text, boxListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("Box selection - Multiple boxes can be selected at a time:");
                helpList.Items.Add("");
                helpList.Items.Add("    Using the Shift Key:");
                helpList.Items.Add("");
                helpList.Items.Add("        This will select a contiguous range of boxes in the list. First click on a box, then while holding the Shift key down, click on another");
                helpList.Items.Add("        box either above or below the first box you selected. You will notice now that you have a contiguous range of boxes selected.");
                helpList.Items.Add("        If you click on any box now, you will see that just that box will be selected.");
                helpList.Items.Add("");
                helpList.Items.Add("    While Depressing The Left Mouse Button:");
                helpList.Items.Add("");
                helpList.Items.Add("        This will also select a contiguous range of boxes in the list. First position the cursor over any box in the list, then depress the left");
                helpList.Items.Add("        mouse button to select that box. Keeping the left mouse button depressed, move the cursor up or down and you will see the boxes");
                helpList.Items.Add("        being selected as a contiguous group. If you click on any box now, you will see that just that box will be selected.");
                helpList.Items.Add("");
                helpList.Items.Add("    Using the Ctrl Key:");
                helpList.Items.Add("");
                helpList.Items.Add("        While holding the Ctrl key down, click on several boxes and you will see that already selected boxes will be un-selected and any");
                helpList.Items.Add("        un-selected boxes will be selected. Again, to just select one box you only need to click on that desired box and any other selected");
                helpList.Items.Add("        boxes will be un-selected.");
                helpList.Items.Add("");
                helpList.Items.Add("Box set coloring schemes:");
                helpList.Items.Add("");
                helpList.Items.Add("    A selected box will ALWAYS use WHITE for the text [foreground color], else the text will be black for unselected boxes.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    A selected box will have a BLUE background IF that box is not duplicated [see below] in the '{0}' list.", setListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("    A box will have a RED background if the box is duplicated in the '{0}' list. This would happen after performing an", setListLabel.Text));
                helpList.Items.Add(string.Format("    '{0}' / '{1}' / '{2}' button operation. Refer to the Button Help for these buttons for details.", setManipUpdateButton.Text, setManipAddAboveButton.Text, setManipAddBelowButton.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    The RED background will apply whether the box is selected or unselectd.");
            }
        } // END: setManipList_Click()

        /// <summary>
        /// Only shows help; selection is handled by the ListBox.
        /// </summary>
        private void boxList_Click(object sender, EventArgs e)
        {

            if (showHelp)
            {
                helpListLabel.Text = string.Format("'{0}' List Operation", boxListLabel.Text);

                helpList.Items.Clear();
                helpList.Items.Add(string.Format("The '{0}' list displays ALL check boxes found in a document's XML file.", boxListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("The document name [minus the .XML] will be displayed in the label area just above the boxes. A document that has NO check boxes will");
                helpList.Items.Add("result in an empty list with just the name displayed.");
                helpList.Items.Add("");
                helpList.Items.Add(string.Format("Boxes are inserted into the '{0}' list under the following conditions:", boxListLabel.Text));
                helpList.Items.Add("");
                helpList.Items.Add("    1) When the CheckBox Control application is started from the SciTE editor:");
                helpList.Items.Add("");
                helpList.Items.Add("        The application first looks for the document's .XML file in the folder where the Ruby script file being edited is located, which will");
                helpList.Items.Add("        usually be C:\\temp\\Work but not a guarantee. If ABCD1002.RBW is being editied, it will look for ABCD1002.XML.");
                helpList.Items.Add("");
                helpList.Items.Add("        If the above search failed, the application will search the C:\\temp\\Work folder looking for the document's .XML file.");
                helpList.Items.Add("");
                helpList.Items.Add("        If the .XML was still not found the search will be repeated for the .ZIP file, searching the same folders as above in the same order.");
                helpList.Items.Add("        If ABCD1002.RBW is being editied, it will look for ABCD1002.ZIP.");
                helpList.Items.Add("");
                helpList.Items.Add("        If the .ZIP file was found the application will unzip the file and attempt to extract the doc.XML file and extract all check boxes within.");
                helpList.Items.Add("");
                helpList.Items.Add("    2) Using the 'Read Zip File / XML File' menu options:");
                helpList.Items.Add("");
                helpList.Items.Add("        The 'Zip File' option will automatically extract the .XML file for you.");
                helpList.Items.Add(string.Format("        Either option will search the .XML file for check boxes and insert them into the '{0}' list with the document name minus", boxListLabel.Text));
                helpList.Items.Add("        the file extension displayed in the label area.");
                helpList.Items.Add("");
                helpList.Items.Add("Box Selection:");
                helpList.Items.Add("");
                helpList.Items.Add("        Please click the 'Select Single / Select Multiple' button [beneath the box list] while viewing Help for box selection information.");
            }
        } // END: boxList_Click()

        /// <summary>
        /// Passing false resets both copy flags, unless the mode is unchanged.
        /// </summary>
        private void addCheckBoxControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessMode(LaunchMode.addChkBoxCtrl, false);
        }

        /// <summary>
        /// Disables the method copy and resets the copy flags.
        /// </summary>
        private void editCheckBoxSetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessMode( LaunchMode.editChkBoxSets, false);
        }
        #endregion


        // ---------------- Support Methods ----------------
        public List<string> ProcessDuplicateBoxes(string manipTxt, string setTxt, int selIndex)
        {
            // Compares setManipList with every set except selIndex, reports and marks each shared
            // box, and returns the setManipList boxes that are not shared.
            List<string> tmpManip = new List<string>();
            List<string> selItems = new List<string>();
            List<string> boxItems = new List<string>();
            bool dupFound = false;

            // Marks from earlier checks are dropped so that only this check's findings are
            // painted.
            dupManipList.Clear();
            dupIndxList.Clear();

            // Save a 'copy' and report duplicates
            tmpManip = setManipList.Items.OfType<string>().ToList();

            // With selIndex -1, as the insert buttons pass, every set is checked.
            for (int i = 0; i < setList.Items.Count; i++)
            {
                // The update button passes the set it replaces, so that set's own boxes are not
                // counted as duplicates.
                if (i != selIndex)
                {
                    // "[a,b]" becomes the list a, b.
                    boxItems = setList.Items[i].ToString().Replace("[", "").Replace("]", "").Split(',').ToList();
                    // setManipList boxes that this set also holds.
                    selItems = tmpManip.Intersect(boxItems).ToList();

                    if (selItems.Count > 0)
                    {
                        dupFound = true;

                        foreach (string item in selItems)
                        {
                            if (!dupManipList.Contains(item))
                            {
                                dupManipList.Add(item);
                            }

                            // One index entry per shared box, so the count matches what
                            // setManipDelSelButton_Click removes.
                            dupIndxList.Add(i);

                            // Message 3 for every shared box in every set, so a box held by two
                            // other sets is reported twice.
                            ProcessErrors("E", manipTxt, 3, string.Format("{0} is already present in '{1}'", item, setTxt), null);
                        }
                    }
                }
            }

            if (dupFound)
            {
                // Repaints setList only when red rows were added.
                setList.Refresh();
            }

            // Always repainted, since earlier red boxes may have cleared.
            setManipList.Refresh();
            // setManipList minus shared boxes: for a, b, c with b shared, the result is a, c.
            return tmpManip.Except(dupManipList).ToList();
        } // END: ProcessDuplicateBoxes()

        /// <summary>
        /// Shows message errNum from the table below as a warning ("W") or an error (anything
        /// else), filling in var1 and var2.
        /// </summary>
        public void ProcessErrors(string errType, string titleStr, int errNum, string var1, string var2)
        {
            string errPrefix = (errType == "W") ? "Warning" : "Error";
            MessageBoxIcon msgBoxIcon = (errType == "W") ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
            // For title "Update Set" and type "E" the caption reads "Update Set - Error!"; a null
            // title leaves just "Error!".
            string errTitle = ((titleStr == null) ? "" : titleStr + " - ") + errPrefix + "!";

            int s = 0;
            string theS = "";
            string the_ve = "";

            // For message 7: a count above 1 gives "sets that have", a count of 1 gives "set that
            // has"; text that is not a number leaves both blank.
            if (int.TryParse(var2, out s))
            {
                theS = (s > 1) ? "s" : "";
                the_ve = (s > 1) ? "ve" : "s";
            }

            // Indexed by errNum: 0 var1 alone, 1 one-box sets left by the XML filter, 2 box
            // already in the list, 3 duplicate box, 4 too few boxes, 5 one-box sets on retrieval,
            // 6 empty list, 7 one-box sets block generation, 8 bad state box, 9 unknown mode.
            string[] errorArray =
            {
                string.Format("  {0}\n", var1),

                string.Format("  {0} - XML filtering has resulted in {1} single box set(s):" +
                    "\t\n\nThese will need to either be deleted from the '{2}' list or will need more " +
                    "boxes added before 'Check Box Sets' code can be generated.", errPrefix.ToUpper(), var1, var2),

                string.Format("  {0} - Duplicate Box: {1}\t\n\n  This box is already in the '{2}' list.\n\n  Box " +
                    "will not be added.", errPrefix.ToUpper(), var1, var2),

                string.Format("  {0} - Duplicate Box:\t\n\n  {1}", errPrefix.ToUpper(), var1),

                string.Format("  {0} - Box sets must have more than one box.\n\n  Operation aborted.", errPrefix.ToUpper()),

                string.Format("  {0} - {1} single box set(s) detected while retrieving\n  Check Box Sets:" +
                    "\t\n\nThese will need to either be deleted from the '{2}' list or will need more " +
                    "boxes added before 'Check Box Sets' code can be generated.", errPrefix.ToUpper(), var1, var2),

                string.Format("  {0} - Check Box Sets list is empty:\t\n\n  'Check Box Sets' code can not be generated.", errPrefix.ToUpper()),

                string.Format("  {0} - One Box Set:\t\n\n  The '{1}' list contains {2} set{3} that ha{4} only 1 box.\n  " +
                    "Box sets must have more than one box.\n\n  Operation aborted.", errPrefix.ToUpper(), var1, var2, theS, the_ve),

                string.Format("  {0} - State Box Incorrect: '{1}'\t\n\n  State Box is either missing or is not formatted correctly.", errPrefix.ToUpper(), var1),

                string.Format("  {0} - launchMode is neither 'editChkBoxSets' nor 'addChkBoxCtrl':\t\n\n  Mode can not be processed correctly.", errPrefix.ToUpper())
            };

            // An errNum outside 0 to 9 throws IndexOutOfRangeException.
            MessageBox.Show(this, errorArray[errNum], errTitle, MessageBoxButtons.OK, msgBoxIcon);
        } // END: ProcessErrors()
        
        /// <summary>
        /// Asks for a .zip when type is "ZIP" and for a .xml otherwise; returns the chosen path, or
        /// null on cancel.
        /// </summary>
        public string GetFileName(string dir, string type)
        {
            string fileName = null;

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = dir;
            openFileDialog.Filter = (type == "ZIP") ? "ZIP file|*.zip" : "XML file|*.xml";

            // No owner window is passed.
            DialogResult results = openFileDialog.ShowDialog();

            if (results == DialogResult.OK)
            {
                fileName = openFileDialog.FileName;
            }

            return fileName;
        } // END: GetFileName()

        /// <summary>
        /// Extracts the archive's doc.xml into the temp folder and returns its path, or null when
        /// there is no such entry or an error occurs.
        /// </summary>
        public string UnzipXmlFile(string zipFileName)
        {
            string fileName = null;
            string tempFolder;

            // Password encrypted zip files require a password to decrypt the zip, I just use the folder permissions to control
            // access to this zip file being there in the first place.
            string pw = "ZIP_PASSWORD_PLACEHOLDER";

            try
            {
                // Path.GetTempPath ends with a separator, so "doc.xml" can be appended directly.
                tempFolder = Path.GetTempPath();
                if (!string.IsNullOrEmpty(tempFolder))
                {
                    // The using block closes the archive even when extraction throws.
                    using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFileName))
                    {
                        foreach (Ionic.Zip.ZipEntry e in zip)
                        {
                            // Matches the name case-insensitively; FileName includes any folder
                            // inside the archive, so only a doc.xml at the root matches.
                            if (e.FileName.ToLower() == "doc.xml")
                            {
                                // The password is set only for an encrypted entry.
                                if (e.UsesEncryption) e.Password = pw;
                                // Overwrites a copy left from an earlier read.
                                e.Extract(tempFolder, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                                fileName = tempFolder + "doc.xml";
                            }
                        }
                    }
                }
            }
            catch (System.Security.SecurityException se)
            {
                // Shown if access to the temp path is denied.
                MessageBox.Show(se.ToString(), "Could not get the path to the Temp folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                // Other failures, such as a damaged archive, leave fileName null.
                MessageBox.Show(e.ToString());
            }

            // Callers delete this file after reading it.
            return fileName;
        } // END: UnzipXmlFile()

        /// <summary>
        /// Reads the checkbox names and their pages from an XML document, adds them to boxList in
        /// page order, and then checks them against the sets already in setList.
        /// </summary>
        public void SetXMLCheckBoxList(string fileName)
        {
            // Only the first checkbox found decides boxListFormat.
            bool boxFormatIsSet = false;  // We only want to check the box format for the first box found.
            // Page of the latest page element; boxes before any page element get 0.
            int boxPage = 0;
            string boxName = null;

            try
            {
                // boxList itself is not cleared here; the callers clear it first.
                boxPageDict.Clear();

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string line;
                    Match match;

                    // Works line by line, so a page element or a checkbox element must fit on one
                    // line.
                    while ((line = sr.ReadLine()) != null)
                    {
                        // All whitespace is removed first, so <page ref="pg3"> is matched as
                        // <pageref="pg3">.
                        line = Regex.Replace(line, @"\s+", "");

                        // A page element updates the current page and nothing else on its line is
                        // read.
                        match = Regex.Match(line, @"<pageref=""pg(\d+)"">");
                        if (match.Success)
                        {
                            // The page stays in force for every checkbox until the next page
                            // element.
                            int.TryParse(match.Groups[1].Value, out boxPage);
                            continue;
                        }

                        // The old pattern is tried first; the name must be followed by
                        // checkbox="true" later on the same line.
                        match = Regex.Match(line, @"<textref=""(box\d+_\d+)"".*checkbox=""true""");
                        if (match.Success)
                        {
                            if (!boxFormatIsSet)
                            {
                                boxListFormat = boxFormat.oldFormat;
                                boxFormatIsSet = true;
                            }

                            // Remembered until the check at the end of the loop.
                            boxName = match.Groups[1].Value;
                        }
                        else
                        {
                            // New names end in digits followed by the closing quote.
                            match = Regex.Match(line, @"<textref=""(box\d+)"".*checkbox=""true""");

                            if (match.Success)
                            {
                                if (!boxFormatIsSet)
                                {
                                    boxListFormat = boxFormat.newFormat;
                                    boxFormatIsSet = true;
                                }

                                boxName = match.Groups[1].Value;
                            }
                        }

                        // The first page seen for a name wins; later duplicates are ignored.
                        if (boxName != null)
                        {
                            if (!boxPageDict.ContainsKey(boxName))
                            {
                                boxPageDict.Add(boxName, boxPage);
                            }

                            // Reset so that the next line does not add the same box again.
                            boxName = null;
                        }
                    }
                }

                if (boxPageDict.Count > 0)
                {
                    // A stable sort by page: page 1 boxes in file order, then page 2, and so on.
                    foreach (KeyValuePair<string, int> item in boxPageDict.OrderBy(key => key.Value))
                    {
                        boxList.Items.Add(item.Key);
                    }

                    // The new XML box format differs from the sets already in the setList, so clear the setList.
                    if (setListFormat != boxFormat.notSet && boxListFormat != setListFormat)
                    {
                        // Built only when the styles clash: sets already in setList use one format
                        // and the XML the other.
                        string tmpStr;

                        string setFormat = (setListFormat == boxFormat.newFormat) ? "new box format" : "old box format";
                        string xmlFormat = (boxListFormat == boxFormat.newFormat) ? "new box format" : "old box format";

                        tmpStr = string.Format("  Box Format Error:\n\n  '{0}' list boxes are using {1}.\n\n  '{2}' list boxes are using {3}.\n\n  '{2}' list will be emptied.",
                                          boxListLabel.Text, xmlFormat, setListLabel.Text, setFormat);

                        MessageBox.Show(tmpStr, "Methods.cs-SetXMLCheckBoxList():", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Runs the Delete List handler, so the mismatched sets and all their marks
                        // are removed.
                        deleteSetListButton.PerformClick();
                    }

                    // On an editor launch, warns when the XML label does not match the launched
                    // file's name.
                    if (editorLaunch && xmlIdLabel.Text != vscFileInfo.fileNameNoExtTmp)
                    {
                        string tmpStr = string.Format("  The '{0}' list file name\n\n  {1}\n\n  differs from code editor launch file name\n\n  {2}",
                                        boxListLabel.Text, xmlIdLabel.Text, vscFileInfo.fileNameNoExtTmp);

                        MessageBox.Show(tmpStr, "Methods.cs-SetXMLCheckBoxList():", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (IOException ex)
            {
                // Read failures are shown, and any boxes added before the failure stay in the
                // list.
                MessageBox.Show(ex.ToString(), "File could not be read.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        } // END: SetXMLCheckBoxList()

        /// <summary>
        /// Fills setManipList with the boxes of the selected set and selects the first one.
        /// </summary>
        public void ProcessSetListSelection()
        {
            // Emptied first, so an empty setList leaves setManipList empty.
            setManipList.Items.Clear();

            try
            {
                if (setList.Items.Count > 0)
                {
                    // Reads SelectedItem, so a set must be selected when this runs.
                    if (setList.SelectedItem.ToString() != null)
                    {
                        MatchCollection matches;

                        // Get boxes
                        if (setListFormat == boxFormat.newFormat)
                        {
                            // Splits with the set format's pattern; a set string that is not
                            // bracketed is split just the same.
                            matches = Regex.Matches(setList.SelectedItem.ToString(), @"box\d+");   // NEW box format
                        }
                        else
                        {
                            matches = Regex.Matches(setList.SelectedItem.ToString(), @"box\d+_\d+");   // OLD box format
                        }

                        // Nothing is selected when no box is found.
                        if (matches.Count > 0)
                        {
                            foreach (Match match in matches)
                            {
                                setManipList.Items.Add(match.Value);
                            }

                            // The first box is selected by default.
                            setManipList.SetSelected(0, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "ProcessSetListSelection:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessSetListSelection()

        /// <summary>
        /// Parses getCheckBoxList() code from chkBoxCtrlStr into setList; with setMode true on an
        /// editor launch it also picks launchMode from the result.
        /// </summary>
        public void ProcessInputCode(bool setMode)
        {
            List<string> fullBoxList = new List<string>();
            List<string> setListBoxes = new List<string>();
            string tmpStr;
            Match boxMatch;

            // Becomes false when neither format's return statement is found.
            bool boxSubMatch = true;

            // launchMode comes in disabled and needs to be determined after we determine if the input is going to be usable.

            try
            {
                // Strip all white space from the incoming string - no merit keeping it...
                tmpStr = Regex.Replace(chkBoxCtrlStr, @"[\n\r\t ]", "");

                // Look for old (box_page names) or new (box names) format check box sets in the 'return' statement.
                // The box set list '([...])' is captured into Match.Groups[1] for either style.
                // The style we want to search for is 'return[...]';

                boxMatch = Regex.Match(tmpStr, @"return\[(\[""box\d+_\d+""(,""box\d+_\d+"")*\](,\[""box\d+_\d+""(,""box\d+_\d+"")*\])*)\];");

                // The old format matched: "return[[\"box1_2\",\"box1_3\"]];" after whitespace is
                // removed.
                if (boxMatch.Success)
                {
                    setListFormat = boxFormat.oldFormat;
                }
                else
                {
                    // New names are a single number; the old pattern failed, so box1_2 cannot have
                    // matched here.
                    boxMatch = Regex.Match(tmpStr, @"return\[(\[""box\d+""(,""box\d+"")*\](,\[""box\d+""(,""box\d+"")*\])*)\];");

                    if (boxMatch.Success)
                    {
                        setListFormat = boxFormat.newFormat;
                    }
                    else
                    {
                        // No sets found; fullBoxList stays empty and setList is left as it was.
                        boxSubMatch = false;
                    }
                }

                if (boxSubMatch)
                {
                    // Turns ["box15_28","box15_29"],["box15_30","box15_31"] into
                    // "[box15_28,box15_29]![box15_30,box15_31]" and splits at '!', giving one
                    // entry per set.
                    fullBoxList = boxMatch.Groups[1].Value.Replace("\"", "").Replace(",[", "![").Split('!').ToList();
                    // Sets found at launch mean the user is editing existing sets.
                    if ((modeToolStripMenuItem.Enabled == true) && setMode) { launchMode = LaunchMode.editChkBoxSets; }

                }
                else
                {
                    // No sets at launch means check box control is being added.
                    if ((modeToolStripMenuItem.Enabled == true) && setMode) { launchMode = LaunchMode.addChkBoxCtrl; }
                }

                if (fullBoxList.Count > 0)
                {
                    // New sets replace all old sets and marks.
                    dupIndxList.Clear();
                    dupManipList.Clear();
                    oneBoxIndxList.Clear();
                    setList.Items.Clear();
                    setList.HorizontalExtent = 0;

                    for (int i = 0; i < fullBoxList.Count; i++)
                    {
                        // Distinct drops a repeated box within a set: [box1_2,box1_2] becomes the
                        // single box box1_2 and counts as a one-box set.
                        setListBoxes = fullBoxList[i].Replace("[", "").Replace("]", "").Split(',').Distinct().ToList();

                        if (setListBoxes.Count == 1)
                        {
                            // The row index equals i because every parsed set is added.
                            oneBoxIndxList.Add(i);
                        }

                        // Stored without quotes, as "[a,b]".
                        setList.Items.Add('[' + String.Join(",", setListBoxes) + ']');
                    }

                    // Widens the horizontal scroll range to the longest set.
                    SetListHorExtent();

                    if (oneBoxIndxList.Count > 0)
                    {
                        // Message 5 reports one-box sets; the title names the clipboard button, or
                        // "Copied From Editor" on a launch.
                        ProcessErrors("W", (editorLaunch ? "Copied From Editor" : copyFromClipboardButton.Text), 5, oneBoxIndxList.Count.ToString(), setListLabel.Text);
                    }

                    // Selects the first set and shows its boxes for editing.
                    setList.SetSelected(0, true);
                    ProcessSetListSelection();

                    // When the XML boxes use the other format, the XML list is the one emptied, so
                    // the newly pasted sets win.
                    if (boxListFormat != boxFormat.notSet && boxListFormat != setListFormat)
                    {
                        string setFormat = (setListFormat == boxFormat.newFormat) ? "new box format" : "old box format";
                        string xmlFormat = (boxListFormat == boxFormat.newFormat) ? "new box format" : "old box format";

                        tmpStr = string.Format("  Box Format Error:\n\n  '{0}' list boxes are using {1}\n  '{2}' list boxes are using {3}\n\n  '{2}' list will be emptied.",
                                                setListLabel.Text, setFormat, boxListLabel.Text, xmlFormat);

                        MessageBox.Show(tmpStr, "Methods.cs-ProcessInputCode():", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        boxList.Items.Clear();
                        boxListFormat = boxFormat.notSet;
                    }
                }
            }
            catch (Exception w)
            {
                MessageBox.Show(w.ToString(), "ProcessInputCode:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessInputCode()

        /// <summary>
        /// Replaces setList with the sets sent by the peer and switches the mode to match whether
        /// any arrived.
        /// </summary>
        public void ProcessCHBoxSets(string boxSetsStr)
        {
            List<string> setItems = new List<string>();
            List<string> setListBoxes = new List<string>();

            // Old marks and rows are dropped before the new list is loaded.
            dupIndxList.Clear();
            dupManipList.Clear();
            oneBoxIndxList.Clear();

            setList.Items.Clear();
            setList.HorizontalExtent = 0;

            // This also serves as the index of the new or changed set the user is being shown.
            boxSetsIndex = -1;

            try
            {
                // Sets arrive unquoted and '!'-separated: "[box1_2,box1_3]![box2_1,box2_4]". The
                // match is not anchored, so the first recognisable set decides the format.
                Match match = Regex.Match(boxSetsStr, @"(\[box\d+_\d+(,box\d+_\d+)*\](!\[box\d+_\d+(,box\d+_\d+)*\])*)");

                if (match.Success)
                {
                    setListFormat = boxFormat.oldFormat;
                }
                else
                {
                    match = Regex.Match(boxSetsStr, @"(\[box\d+(,box\d+)*\](!\[box\d+(,box\d+)*\])*)");

                    if (match.Success)
                    {
                        setListFormat = boxFormat.newFormat;
                    }
                    else
                    {
                        // Neither format found, which includes an empty message.
                        setListFormat = boxFormat.notSet;
                    }
                }

                // Empty pieces are dropped, so "" yields no sets.
                setItems = boxSetsStr.Split(new string[] { "!" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (setItems.Count > 0)
                {
                    for (int i = 0; i < setItems.Count; i++)
                    {
                        // A set with exactly one box, old or new style, such as "[box3]".
                        match = Regex.Match(setItems[i], @"^\[box\d+(_\d+)?\]$");
                        if (match.Success)
                        {
                            oneBoxIndxList.Add(i);
                        }

                        // Stored exactly as received.
                        setList.Items.Add(setItems[i]);
                    }

                    SetListHorExtent();

                    if (oneBoxIndxList.Count > 0)
                    {
                        // Message 5 counts the one-box sets received.
                        ProcessErrors("W", "Box Sets From Calc Helper", 5, oneBoxIndxList.Count.ToString(), setListLabel.Text);
                    }

                    // On an editor launch, receiving sets switches to edit mode; ProcessMode also
                    // resets the copy flags.
                    if (modeToolStripMenuItem.Enabled == true)
                    {
                        if (launchMode != LaunchMode.editChkBoxSets)
                        {
                            ProcessMode(LaunchMode.editChkBoxSets, false);
                        }
                    }
                }
                else
                {
                    if (modeToolStripMenuItem.Enabled == true)
                    {
                        // No sets received switches to add mode.
                        if (launchMode != LaunchMode.addChkBoxCtrl)
                        {
                            ProcessMode(LaunchMode.addChkBoxCtrl, false);
                        }
                    }
                }
            }
            catch (Exception w)
            {
                MessageBox.Show(w.ToString(), "ProcessCHBoxSets:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessCHBoxSets()

        /// <summary>
        /// Selects the set the peer chose. Assigning SelectedIndex does not raise setList's Click
        /// handler, so the index is not sent back.
        /// </summary>
        public void ProcessNewCHSelIndex(int selIndex)
        {
            try
            {
                // The peer's later updateSel messages will target this row.
                boxSetsIndex = selIndex;
                setList.SelectedIndex = selIndex;
                // Lets the user end editing of this set with "New Set".
                xmlFilterSetListButton.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "ProcessNewCHSelIndex:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessNewCHSelIndex()

        /// <summary>
        /// Removes row currIndex, shifts oneBoxIndxList to match, and either tells the peer or
        /// selects a neighbouring set.
        /// </summary>
        public void ProcessSetListSetDeletion(string senderId, int currIndex)
        {
            // Last index before the removal.
            int lastIndex = setList.Items.Count - 1;

            try
            {
                // The deleted row loses its one-box mark.
                if (oneBoxIndxList.Contains(currIndex))
                {
                    oneBoxIndxList.Remove(currIndex);
                }

                // Marks below the deleted row move up one: [1,4] with row 2 deleted becomes [1,3].
                for (int i = 0; i < oneBoxIndxList.Count; i++)
                {
                    if (currIndex < oneBoxIndxList[i])
                    {
                        oneBoxIndxList[i] -= 1;
                    }
                }

                // Rows after currIndex shift up by one.
                setList.Items.RemoveAt(currIndex);

                if (setList.Items.Count == 0)
                {
                    // An empty list resets the scroll range and the format.
                    setList.HorizontalExtent = 0;
                    setListFormat = boxFormat.notSet;
                }
                else
                {
                    // Recomputed, since the longest row may be gone.
                    SetListHorExtent();
                }

                // CalcHelper is told about the deletion unless it came from CalcHelper.
                if (ctClient != null && ctClient.IsConnected() && ctClient.boxSelFromCH)
                {
                    // Deleting the set being edited leaves none selected and disables "New Set".
                    if (boxSetsIndex == currIndex)
                    {
                        xmlFilterSetListButton.Enabled = false;
                        boxSetsIndex = -1;
                    }

                    // Sender "CH" means the peer already knows, so no message is sent back.
                    if (senderId != "CH")
                    {
                        boxSelMsgTypes msgType = boxSelMsgTypes.delBoxSet;
                        ctClient.SendSelectedIndexMsg(string.Format("{0}|{1}", msgType, currIndex));
                    }
                }
                else
                {
                    // dupIndxList is not shifted here; all duplicate marks are dropped instead.
                    dupIndxList.Clear();
                    dupManipList.Clear();

                    // Selects the row that moved into currIndex, or the new last row: with 5 rows
                    // (lastIndex 4), deleting 2 selects 2 and deleting 4 selects 3. A list that
                    // had one row ends with no selection.
                    if (lastIndex > 0)
                    {
                        setList.SetSelected((currIndex < lastIndex) ? currIndex : lastIndex - 1, true);
                    }

                    // Refills setManipList from the new selection, or empties it.
                    ProcessSetListSelection();
                }
            }
            catch (Exception w)
            {
                MessageBox.Show(w.ToString(), "ProcessSetListSetDeletion:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessSetListSetDeletion()

        /// <summary>
        /// Replaces the row at boxSetsIndex with the set the peer sent and updates that row's
        /// one-box mark.
        /// </summary>
        public void ProcessCHBoxSetUpdate(string boxSet)
        {
            try
            {
                // "[box1,box2]" becomes box1, box2; empty pieces are dropped, so "[]" gives no
                // boxes and nothing changes.
                List<string> setItems = boxSet.Replace("[", "").Replace("]", "").Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (setItems.Count > 0)
                {
                    // Two or more boxes clear the one-box mark; a single box sets it.
                    if (setItems.Count > 1)
                    {
                        if (oneBoxIndxList.Contains(boxSetsIndex))
                        {
                            oneBoxIndxList.Remove(boxSetsIndex);
                        }
                    }
                    else
                    {
                        if (!oneBoxIndxList.Contains(boxSetsIndex))
                        {
                            oneBoxIndxList.Add(boxSetsIndex);
                        }
                    }

                    // Stored in the form received.
                    setList.Items[boxSetsIndex] = boxSet;

                    // Recomputed for the new text.
                    SetListHorExtent();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "ProcessCHBoxSetUpdate:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessCHBoxSetUpdate()

        /// <summary>
        /// Appends a set sent by the peer, marks it if it holds one box, and makes it the set being
        /// edited.
        /// </summary>
        public void ProcessNewCHBoxSet(string newSet)
        {
            try
            {
                Match match;
                // "[box1,box2]" becomes box1, box2; an empty set is ignored.
                List<string> setItems = newSet.Replace("[", "").Replace("]", "").Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();

                if (setItems.Count > 0)
                {
                    // On an empty list the first box decides the format; a name matching neither
                    // pattern leaves it notSet.
                    if (setListFormat == boxFormat.notSet)
                    {
                        match = Regex.Match(setItems[0], @"^box\d+_\d+$");
                        if (match.Success)
                        {
                            setListFormat = boxFormat.oldFormat;
                        }
                        else
                        {
                            match = Regex.Match(setItems[0], @"^box\d+$");
                            if (match.Success)
                            {
                                setListFormat = boxFormat.newFormat;
                            }
                        }
                    }

                    // ALL new sets comes from this method.
                    boxSetsIndex = setList.Items.Count;

                    // The new row's index is the old count, so the one-box mark is set or cleared
                    // for that index before the row exists.
                    if (setItems.Count > 1)
                    {
                        if (oneBoxIndxList.Contains(boxSetsIndex))
                        {
                            oneBoxIndxList.Remove(boxSetsIndex);
                        }
                    }
                    else
                    {
                        if (!oneBoxIndxList.Contains(boxSetsIndex))
                        {
                            oneBoxIndxList.Add(boxSetsIndex);
                        }
                    }

                    // Added at the bottom, in the form received.
                    setList.Items.Add(newSet);

                    SetListHorExtent();

                    // Selecting the row in code does not raise setList's Click handler, so nothing
                    // is sent back to the peer.
                    setList.SelectedIndex = boxSetsIndex;
                    // Enables "New Set" so the user can finish this set.
                    xmlFilterSetListButton.Enabled = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "ProcessNewCHBoxSet:", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // END: ProcessNewCHBoxSet()

        /// <summary>
        /// Sets setList's horizontal scroll range to fit its widest row.
        /// </summary>
        public void SetListHorExtent()
        {
            // A Graphics object from the list is used to measure text in its font; it is disposed
            // at the end.
            Graphics g = setList.CreateGraphics();

            // Reset first so the range can shrink when long rows are gone.
            setList.HorizontalExtent = 0;
            int itemWidth;

            foreach (string sString in setList.Items)
            {
                // Width rounded to the nearest pixel plus 25 of margin: text 180.4 wide gives 205.
                itemWidth = (int)(g.MeasureString(sString, setList.Font).Width + .5) + 25;
                if (itemWidth > setList.HorizontalExtent)
                {
                    setList.HorizontalExtent = itemWidth;
                }
            }
            g.Dispose();
        } // END: SetListHorExtent()

        /// <summary>
        /// Shows a mode on the labels and the method button. Outside startup it also stores the
        /// mode and resets both copy flags.
        /// </summary>
        public void ProcessMode(LaunchMode newLaunchMode, bool startup)
        {

            // At startup launchMode was already chosen by ProcessInputCode, so only the display
            // changes.
            if (!startup)
            {
                // Re-choosing the current mode keeps the copy flags.
                if (launchMode == newLaunchMode) { return; }
                // A new mode starts the copy button sequence again, so both flags and both green
                // colours are cleared.
                copySetsClicked = false;
                copyMethClicked = false;
                copyMethCallButton.BackColor = Color.LightGray;
                copySetsButton.BackColor = Color.LightGray;
                launchMode = newLaunchMode;
            }

            // Edit mode only needs the set copy, so the method copy is disabled.
            if (newLaunchMode == LaunchMode.editChkBoxSets)
            {
                modeLabel.Text = "Mode: Edit Check Box Sets";
                msgLabel.Text = "STARTED FROM A CODE EDITOR - APPLICATION WILL EXIT AFTER YOU CLICK ON THE 'Copy Check Box Sets To Clipboard' BUTTON BELOW";
                copyMethCallButton.Enabled = false;
            }
            else
            {
                // Any other mode shows the add-mode text and enables both copy buttons.
                modeLabel.Text = "Mode: Add Check Box Control";
                msgLabel.Text = "STARTED FROM A CODE EDITOR - APPLICATION WILL EXIT AFTER YOU CLICK ON BOTH COPY TO CLIPBOARD BUTTONS BELOW";
                copyMethCallButton.Enabled = true;
            }
        } // END: ProcessMode()

        /// <summary>
        /// Switches the UI between local editing and box selection from the peer; on entry it also
        /// asks the peer for its sets.
        /// </summary>
        public void ProcessCHBoxSelOnOff(bool chBoxSelOn)
        {
            if (chBoxSelOn)
            {
                // Entering box selection mode shows the "on" icon.
                boxSelFromCHBtn.BackgroundImage = ChkBoxCtrl.Properties.Resources.BoxSelFromCHOn;
                boxSelFromCHBtn.ToolTipText = "CalcHelper Is Now In 'Checkbox Control Tool' Box Selection Mode";

                // Clicks Delete List in code, emptying setManipList and the duplicate marks, since
                // local set editing is not used in this mode.
                setManipDelListButton.PerformClick();
                // XML reads, local editing and clipboard loads are all locked while the peer
                // drives the sets.
                readToolStripMenuItem.Enabled = false;

                panel4.Enabled = false;
                panel5.Enabled = false;

                copyFromClipboardButton.Enabled = false;

                // The filter button becomes "New Set", disabled until a set is selected or added.
                xmlFilterSetListButton.Text = "New Set";
                xmlFilterSetListButton.Enabled = false;
                // The peer answers with a boxSets message that fills setList.
                ctClient.BoxSetsRequest();
            }
            else
            {

                // Leaving box selection mode restores the "off" icon.
                boxSelFromCHBtn.BackgroundImage = ChkBoxCtrl.Properties.Resources.BoxSelFromCHOff;
                boxSelFromCHBtn.ToolTipText = "Click To Receive Checkbox Selections From CalcHelper";


                // Re-enables everything that box selection mode locked.
                readToolStripMenuItem.Enabled = true;
                panel4.Enabled = true;
                panel5.Enabled = true;
                // The button goes back to filtering against the XML boxes.
                xmlFilterSetListButton.Text = "XML Filter";
                xmlFilterSetListButton.Enabled = true;

                copyFromClipboardButton.Enabled = true;

                // Selects and shows the first set so that local editing can resume.
                if (setList.Items.Count > 0)
                {
                    setList.SetSelected(0, true);
                    ProcessSetListSelection();
                }
            }
        } // END: ProcessCHBoxSelOnOff()

        /// <summary>
        /// Sends the peer every box of every set as one comma list: "[box1,box2]" and "[box3,box4]"
        /// give "setCBCState|box1,box2,box3,box4", and an empty setList gives "setCBCState|".
        /// </summary>
        public void SendSetStateMsg()
        {
            string boxStatusStr = "";
            boxSelMsgTypes msgType = boxSelMsgTypes.setCBCState;

            // Prepare the box list for Calc Helper.
            if (setList.Items.Count > 0)
            {
                // Brackets are dropped and every box gets a trailing comma.
                foreach (var item in setList.Items)
                {
                    boxStatusStr += item.ToString().Replace("[", "").Replace("]", "") + ",";
                }

                // Remove the trailing comma.
                boxStatusStr = boxStatusStr.TrimEnd(new char[] { ',' });
            }

            // Tell Calc Helper to build a set of selected AND filtered checkboxes
            ctClient.SendSelectedIndexMsg(string.Format("{0}|{1}", msgType, boxStatusStr));
        } // END: SendSetStateMsg()

        /// <summary>
        /// On close, sends the set state if box selection is on, then stops the client.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ctClient != null)
            {
                // The peer gets the final sets before the connection ends.
                if (ctClient.boxSelFromCH)
                {
                    SendSetStateMsg();
                }

                // Stops the client whether or not a set state was sent.
                ctClient.StopClient();
            }
        } // END: Form1_FormClosing()

        /// <summary>
        /// Toggles box selection from the peer; clicks are ignored while help is showing.
        /// </summary>
        private void boxSelFromCHBtn_Click(object sender, EventArgs e)
        {
            if (!showHelp)
            {
                // A missing or disconnected client ignores the click.
                if (ctClient != null && ctClient.IsConnected())
                {
                    if (!ctClient.boxSelFromCH)
                    {
                        // Only sends the request; the UI switches when the boxSelAck event
                        // arrives.
                        ctClient.BoxSelRequest();
                    }
                    else
                    {
                        // The final sets are sent while still in selection mode, then the UI is
                        // restored and the peer told to stop.
                        SendSetStateMsg();
                        ProcessCHBoxSelOnOff(false);
                        ctClient.BoxSelRequestOff();
                        // The flag is cleared here without waiting for a reply.
                        ctClient.boxSelFromCH = false;
                        boxSelFromCHBtn.BackgroundImage = ChkBoxCtrl.Properties.Resources.BoxSelFromCHOff;
                        boxSelFromCHBtn.ToolTipText = "Click To Receive Checkbox Selections From CalcHelper";
                    }
                }
            }
        } // END: boxSelFromCHBtn_Click()


        #region Class Definitions
        /// <summary>
        /// Orders old-format names by page, then index.
        /// </summary>
        public class BoxCompare : IComparer<string>
        {
            /// <summary>
            /// Returns -1, 0 or 1 from the page and index numbers rather than comparing text.
            /// </summary>
            public int Compare(string p1, string p2)
            {
                int p1Page = 0;
                int p1Index = 0;

                int p2Page = 0;
                int p2Index = 0;

                // For "box2_10": the text after "box" is "2_10", its '_' is at 1, so the page is
                // "2"; the index is the text after '_', 10. Against "box2_9" the pages tie and 10
                // > 9, so the result is 1.
                int.TryParse(p1.Substring(3, p1.Substring(3).IndexOf('_')), out p1Page);
                int.TryParse(p1.Substring(p1.IndexOf('_') + 1), out p1Index);

                int.TryParse(p2.Substring(3, p2.Substring(3).IndexOf('_')), out p2Page);
                int.TryParse(p2.Substring(p2.IndexOf('_') + 1), out p2Index);

                // Equal pages fall back to the index; otherwise the lower page comes first.
                if (p1Page == p2Page)
                {
                    if (p1Index == p2Index)
                    {
                        return 0;
                    }
                    else if (p1Index < p2Index)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (p1Page < p2Page)
                {
                    return -1;
                }

                return 1;
            }
        } // END: BoxCompare class
        #endregion
    } // END: Form1 class
} // END: namespace ChkBoxCtrl
