/*
 * Checks reading a document from the File menu, both from a zip that holds its XML and from a
 * plain XML file. Each test picks the file by queueing its path as the answer to the open dialog.
 */
using System.IO;
using Xunit;

namespace ChkBoxCtrl.Tests
{
    public class ReadTests
    {
        [Fact]
        public void J3_ReadZipFileListsTheBoxesOfItsDocXml()
        {
            Ui.Run(ui =>
            {
                // Page 3 is written before page 1, so the sorted list must put page 1's box first.
                string xml = ui.Xml("src/doc.xml", "3:box3_1", "1:box1_1");
                string zip = Path.Combine(ui.Folder, "para1001.zip");
                using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
                {
                    // An empty folder name puts doc.xml at the root of the archive.
                    archive.AddFile(xml, "");
                    archive.Save(zip);
                }
                ui.Launch();

                ui.FileAnswers.Enqueue(zip);
                ui.Click("zipFileToolStripMenuItem");

                Assert.True(ui.WaitFor(() => ui.Rows("boxList").Length == 2));
                Assert.Equal(new[] { "box1_1", "box3_1" }, ui.Rows("boxList"));
                // The id label is the zip's name without its extension, in upper case.
                Assert.Equal("PARA1001", ui.Text("xmlIdLabel"));
                // The XML taken out of the zip must not be left behind in the temp folder.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "doc.xml")));
            });
        }

        [Fact]
        public void J4_ReadXmlFileListsCheckBoxesByPageAndEmptiesSetsOfTheOtherFormat()
        {
            Ui.Run(ui =>
            {
                string xml = Path.Combine(ui.Folder, "para1003.xml");
                File.WriteAllText(xml,
                    "<doc>\n<text ref=\"box9\" checkbox=\"true\"/>\n" +
                    "<page ref=\"pg2\">\n<text ref=\"box5\" checkbox=\"true\"/>\n<text ref=\"box1_1\" checkbox=\"true\"/>\n" +
                    "<text ref=\"box7\" checkbox=\"false\"/>\n</page>\n" +
                    "<page ref=\"pg1\">\n<text ref=\"box4\" checkbox=\"true\"/>\n<text ref=\"box5\" checkbox=\"true\"/>\n</page>\n</doc>\n");
                ui.Launch();
                // These sets use the same box style as box1_1, unlike box9, the file's first box.
                System.Windows.Forms.Clipboard.SetText(Ui.Sets("box1_1 box1_2"));
                ui.Click("copyFromClipboardButton");

                ui.FileAnswers.Enqueue(xml);
                ui.Click("xMLFilereadCheckboxesToolStripMenuItem");

                // A box before the first page tag is on page 0; a name seen again keeps its first
                // page; the first box decides the format.
                Assert.True(ui.WaitFor(() => ui.Rows("boxList").Length == 4));
                // box7 is left out because its checkbox attribute is false.
                Assert.Equal(new[] { "box9", "box4", "box5", "box1_1" }, ui.Rows("boxList"));
                Assert.Equal("PARA1003", ui.Text("xmlIdLabel"));
                Assert.Contains("list boxes are using new box format", ui.LastDialog);
                Assert.Empty(ui.Rows("setList"));
            });
        }
    }
}
