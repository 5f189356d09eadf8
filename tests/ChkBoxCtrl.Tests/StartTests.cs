/*
 * Tests how the program starts: with no arguments, with one document script, and with bad
 * arguments. They also cover how the document beside a script is found, including asking the user
 * for it. Parallel runs are turned off for the assembly because tests share the working directory,
 * the static Form1 fields, the clipboard and the fixed port file path.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CTNet;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChkBoxCtrl.Tests
{
    public class StartTests
    {
        [Fact]
        public void J1_StandaloneStartOpensDisabledMode()
        {
            Ui.Run(ui =>
            {
                ui.Launch();

                Assert.Equal("CHECKBOX CONTROL 3.0", ui.Form.Text);
                Assert.Equal("Mode: Disabled", ui.Text("modeLabel"));
                Assert.False(ui.Item("modeToolStripMenuItem").Enabled);
                Assert.Empty(ui.Dialogs);
            });
        }

        [Fact]
        public void J2_EditorLaunchListsXmlBoxesInPageOrderAndTakesClipboardSets()
        {
            Ui.Run(ui =>
            {
                // Page 2 is given first, and within page 1 the file order box1_2, box1_1 is kept,
                // as the expected box list shows.
                ui.LaunchDoc(Ui.Sets("box2_1 box2_2", "box1_1 box1_2"), "2:box2_1,box2_2", "1:box1_2,box1_1");

                Assert.Equal("CHECKBOX CONTROL 3.0 - " + ui.Script, ui.Form.Text);
                Assert.Equal("Mode: Edit Check Box Sets", ui.Text("modeLabel"));
                Assert.Equal(Color.Red, ui.Find<Label>("msgLabel").BackColor);
                Assert.Equal("PARA1000", ui.Text("xmlIdLabel"));
                Assert.Equal(new[] { "box1_2", "box1_1", "box2_1", "box2_2" }, ui.Rows("boxList"));
                // Sets keep their clipboard order, and the manipulation list shows the members of
                // the first set.
                Assert.Equal(new[] { "[box2_1,box2_2]", "[box1_1,box1_2]" }, ui.Rows("setList"));
                Assert.Equal(new[] { "box2_1", "box2_2" }, ui.Rows("setManipList"));
                // No Peer has written the port file, so the start reports it missing; each entry
                // reads "caption|text".
                Assert.StartsWith("Calc Tool Server Port File Could Not Be Found:|", ui.Dialogs.Single());
            });
        }

        [Fact]
        public void J2_ArgumentsThatAreNotOneDocumentScriptStopWithTheirMessage()
        {
            Ui.Run(ui =>
            {
                // Each launch goes through ProcessArgs, which shows a message and returns false,
                // so Launch returns null and no Form1 is made.
                Assert.Null(ui.Launch("para1000.js", "para1001.js"));
                Assert.Contains("Expecting 1 but received 2", ui.LastDialog);

                Assert.Null(ui.Launch(""));
                Assert.Contains("either null or empty", ui.LastDialog);

                Assert.Null(ui.Launch("doc/"));
                Assert.Contains("null or empty file name", ui.LastDialog);

                Assert.Null(ui.Launch("doc/para100.js"));
                Assert.Contains("not belonging to a\n  document", ui.LastDialog);

                Assert.Equal(4, ui.Dialogs.Count);
                Assert.Empty(Application.OpenForms.OfType<Form1>());
            });
        }

        [Fact]
        public void J2_DocumentIsLookedForAsXmlThenZipInTheScriptFolderThenCurDir()
        {
            Ui.Run(ui =>
            {
                string doc = Path.Combine(ui.Folder, "doc");
                Directory.CreateDirectory(doc);
                VSCFileInfo info = new VSCFileInfo();

                info.VerifyFileInfo(Path.Combine(doc, "para1000.js"));
                // With no document near the script, the result is noZipFile and fileNameTmp holds
                // the upper-cased name ending in .zip.
                Assert.Equal(verifyFile.noZipFile, info.verifyResult);
                Assert.Equal("PARA1000.zip", info.fileNameTmp);
                Assert.False(info.portFileFound);

                // Files are written in this order, and each new one must win over all those
                // written before it. So the search prefers the script folder's XML, then curDir's
                // XML, then the script folder's zip, then curDir's zip.
                string[] found = new[] { Path.Combine(Form1.curDir, "PARA1000.zip"), Path.Combine(doc, "PARA1000.zip"),
                                         Path.Combine(Form1.curDir, "PARA1000.xml"), Path.Combine(doc, "PARA1000.xml") };
                foreach (string file in found)
                {
                    File.WriteAllText(file, "");
                    info = new VSCFileInfo();
                    info.VerifyFileInfo(Path.Combine(doc, "para1000.js"));

                    Assert.Equal(verifyFile.fileOk, info.verifyResult);
                    Assert.Equal(file, info.fileTmp);
                    Assert.Equal(file.EndsWith(".xml"), info.foundXmlFile);
                }

                // Reuses the last info object; only the port file's presence is checked here.
                File.WriteAllText(Ui.PortFile, "1");
                info.VerifyFileInfo(Path.Combine(doc, "para1000.js"));
                Assert.True(info.portFileFound);
            });
        }

        [Fact]
        public void J2_ZipLocatedByTheUserIsReadAndCancelAbortsTheLaunch()
        {
            Ui.Run(ui =>
            {
                string xml = ui.Xml("elsewhere/doc.xml", "1:box1_1,box1_2");
                string zip = Path.Combine(ui.Folder, "elsewhere", "PARA1002.zip");
                using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
                {
                    archive.AddFile(xml, "");
                    archive.Save(zip);
                }
                // Only the zip is left, in a folder away from the script, so the program has to
                // ask the user for it.
                File.Delete(xml);
                Directory.CreateDirectory(Path.Combine(ui.Folder, "doc"));
                string script = Path.Combine(ui.Folder, "doc", "para1002.js");
                // The clipboard holds text that is not a getCheckBoxList function.
                Clipboard.SetText("no sets");

                ui.FileAnswers.Enqueue(zip);
                ui.Launch(script);

                // The queued path answers the dialog whose title names the missing zip.
                Assert.Equal("Check Box Control needs your help in locating: PARA1002.zip", ui.FileDialogTitles.Single());
                Assert.Equal(new[] { "box1_1", "box1_2" }, ui.Rows("boxList"));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "doc.xml")));
            });

            Ui.Run(ui =>
            {
                Directory.CreateDirectory(Path.Combine(ui.Folder, "doc"));
                Clipboard.SetText("no sets");

                // FileAnswers is empty here, so the file dialog is cancelled.
                ui.Launch(Path.Combine(ui.Folder, "doc", "para1002.js"));

                Assert.True(ui.WaitFor(() => ui.Exited));
                // The launch ends at the abort message: no port file message follows it.
                Assert.Contains("Launch will be aborted.", ui.Dialogs.Single());
            });
        }
    }
}
