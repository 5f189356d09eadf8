/*
 * Checks what the editor places on the clipboard and when it ends. It covers the guarded
 * checkBoxCtrl call appended to the method file's text, the getCheckBoxList function built from
 * setList, and the checks that refuse either copy. It also covers the mode menu that decides when
 * an editor launch ends, help mode, which shows help instead of acting, and the Exit menu.
 * Ui.MethodFile is written or deleted before a launch or a click to steer the method copy.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ChkBoxCtrl.Tests
{
    public class OutputTests
    {
        [Fact]
        public void J13_CopyMethodAppendsTheGuardedCallForTheStateBox()
        {
            Ui.Run(ui =>
            {
                // The method file's text comes first, followed by the call guarded on the trimmed
                // state box name box1_1.
                File.WriteAllText(Ui.MethodFile, "function checkBoxCtrl() { }");
                ui.Launch();
                ui.Find<TextBox>("stateBox").Text = " box1_1 ";
                ui.Click("copyMethCallButton");

                Assert.Equal("function checkBoxCtrl() { }\n\n\t\t\t// Before we do anything we make sure the state box still exists on the form,\n" +
                             "\t\t\t// else we do nothing with check box control.\n\t\t\tif (box1_1 !== 'undefined') {\n" +
                             "\t\t\t\tcheckBoxCtrl(formInstanceId, \"box1_1\", getCheckBoxList());\n\t\t\t}\n", Clipboard.GetText());

                // state1 is refused with a State Box Incorrect dialog that names it.
                ui.Find<TextBox>("stateBox").Text = "state1";
                ui.Click("copyMethCallButton");
                Assert.Contains("State Box Incorrect: 'state1'", ui.LastDialog);
            });

            Ui.Run(ui =>
            {
                File.WriteAllText(Ui.MethodFile, "x");
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                // box1 is refused as well on a document launch whose page 1 lists box1_1.
                ui.Find<TextBox>("stateBox").Text = "box1";
                ui.Click("copyMethCallButton");
                Assert.Contains("State Box Incorrect: 'box1'", ui.LastDialog);

                // A missing method file raises the error dialog and ends the program.
                File.Delete(Ui.MethodFile);
                ui.Find<TextBox>("stateBox").Text = "box1_1";
                ui.Click("copyMethCallButton");
                Assert.StartsWith("Error reading method file.|", ui.LastDialog);
                Assert.True(ui.Exited);
            });
        }

        [Fact]
        public void J14_CopySetsChecksTheSetsThenCopiesGetCheckBoxList()
        {
            Ui.Run(ui =>
            {
                ui.Launch();
                // An empty setList blocks the sets copy.
                ui.Click("copySetsButton");
                Assert.Contains("Check Box Sets list is empty", ui.LastDialog);

                // Two one-box sets give the plural wording; after row 1 is deleted, one remains
                // and the dialog switches to set and has.
                Clipboard.SetText(Ui.Sets("box1_1 box1_2", "box2_1", "box3_1"));
                ui.Click("copyFromClipboardButton");
                ui.Click("copySetsButton");
                Assert.Contains("contains 2 sets that have only 1 box", ui.LastDialog);

                ui.ClickList("setList", 1);
                ui.Click("deleteSetListSelButton");
                ui.Click("copySetsButton");
                Assert.Contains("contains 1 set that has only 1 box", ui.LastDialog);

                // box2_1 is in both sets, so the copy is refused, set 1 turns red, and the
                // clipboard then reads as empty.
                Clipboard.SetText(Ui.Sets("box2_1 box2_2", "box1_2 box2_1"));
                ui.Click("copyFromClipboardButton");
                ui.Click("copySetsButton");
                Assert.Contains("Duplicate Box:\t\n\n  box2_1 is already present", ui.LastDialog);
                Assert.True(ui.IsRed("setList", 1));
                Assert.Equal("", Clipboard.GetText());

                // Standalone, the sets keep their order.
                Clipboard.SetText(Ui.Sets("box2_1 box2_2", "box1_1 box1_2"));
                ui.Click("copyFromClipboardButton");
                ui.Click("copySetsButton");
                // Without a document the sets are written in list order, with each box quoted and
                // all sets inside one returned array.
                Assert.Equal("\t\tfunction getCheckBoxList() {\n\t\t\treturn [[\"box2_1\", \"box2_2\"], [\"box1_1\", \"box1_2\"]];\n\t\t}\n", Clipboard.GetText());
            });

            // On an editor launch the sets are ordered by the page of their first box.
            Ui.Run(ui =>
            {
                // The document's sets come out reversed, because box1_1 is on page 1 and box2_1 is
                // on page 2.
                ui.LaunchDoc(Ui.Sets("box2_1 box2_2", "box1_1 box1_2"), "1:box1_1,box1_2", "2:box2_1,box2_2");
                ui.Click("copySetsButton");
                Assert.Equal("\t\tfunction getCheckBoxList() {\n\t\t\treturn [[\"box1_1\", \"box1_2\"], [\"box2_1\", \"box2_2\"]];\n\t\t}\n", Clipboard.GetText());
            });
        }

        [Fact]
        public void J15_ModeMenuSetsTheExitRuleOfAnEditorLaunch()
        {
            Ui.Run(ui =>
            {
                File.WriteAllText(Ui.MethodFile, "x");
                // In Add Check Box Control mode, a good sets copy turns its button GreenYellow.
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                Assert.Equal("Mode: Add Check Box Control", ui.Text("modeLabel"));
                Assert.True(ui.Find<Button>("copyMethCallButton").Enabled);
                Clipboard.SetText(Ui.Sets("box1_1 box1_2"));
                ui.Click("copyFromClipboardButton");
                ui.Click("copySetsButton");
                Assert.Equal(Color.GreenYellow, ui.Find<Button>("copySetsButton").BackColor);

                // Switching to Edit mode disables the method copy and resets the sets button to
                // LightGray.
                ui.Click("editCheckBoxSetsToolStripMenuItem");
                Assert.Equal("Mode: Edit Check Box Sets", ui.Text("modeLabel"));
                Assert.Contains("'Copy Check Box Sets To Clipboard' BUTTON", ui.Text("msgLabel"));
                Assert.False(ui.Find<Button>("copyMethCallButton").Enabled);
                Assert.Equal(Color.LightGray, ui.Find<Button>("copySetsButton").BackColor);

                ui.Click("addCheckBoxControlToolStripMenuItem");
                Assert.Equal("Mode: Add Check Box Control", ui.Text("modeLabel"));
                ui.Find<TextBox>("stateBox").Text = "box1_1";
                // Exited stays false after the method copy and turns true on the sets copy that
                // follows.
                ui.Click("copyMethCallButton");
                Assert.Equal(Color.GreenYellow, ui.Find<Button>("copyMethCallButton").BackColor);
                Assert.False(ui.Exited);

                ui.Click("copySetsButton");
                Assert.True(ui.Exited);
            });

            Ui.Run(ui =>
            {
                // A launch on a document that already has sets ends at its first sets copy.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2"), "1:box1_1,box1_2");
                ui.Click("copySetsButton");
                Assert.True(ui.Exited);
            });
        }

        [Fact]
        public void J16_HelpShowsEachButtonsTextInsteadOfActing()
        {
            Ui.Run(ui =>
            {
                ui.Launch();
                // In help mode each click fills helpList and helpListLabel, and no dialog is
                // raised.
                ui.Click("helpButton");
                Assert.True(ui.Find<Panel>("helpPanel").Visible);

                ui.Click("copySetsButton");
                Assert.Equal("'Copy Check Box Sets To Clipboard' Button Operation", ui.Text("helpListLabel"));
                Assert.NotEmpty(ui.Rows("helpList"));
                ui.ClickList("setList");
                Assert.Equal("'Check Box Sets' List Operation", ui.Text("helpListLabel"));
                Assert.Empty(ui.Dialogs);

                // Leaving help mode hides the panel and resets the label, and the same click then
                // acts and reports the empty list.
                ui.Click("helpButton");
                Assert.False(ui.Find<Panel>("helpPanel").Visible);
                Assert.Equal("Click On A Button/List To View Help", ui.Text("helpListLabel"));
                ui.Click("copySetsButton");
                Assert.Contains("Check Box Sets list is empty", ui.LastDialog);
            });
        }

        [Fact]
        public void J17_ExitMenuEndsTheProgram()
        {
            Ui.Run(ui =>
            {
                ui.Launch();
                // With nothing loaded, the Exit menu ends the program at once.
                ui.Click("exitToolStripMenuItem");
                Assert.True(ui.Exited);
            });
        }
    }
}
