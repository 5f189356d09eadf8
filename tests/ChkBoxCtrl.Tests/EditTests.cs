/*
 * Drives the check box set editor through its buttons and lists and checks what each edit leaves
 * behind: the rows, the selections, the red marks, the button colours and the text of the last
 * dialog. Each test starts from Launch with no document, or from LaunchDoc with the document's
 * sets text followed by page:box lists. It then reads the results back through Rows, IsRed, Text
 * and Find. Steps within a test build on one another, so the order of the clicks is part of what
 * is checked, not just the final state.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ChkBoxCtrl.Tests
{
    public class EditTests
    {
        [Fact]
        public void J5_CopySetsFromClipboardFillsSetsAndWarnsOfOneBoxSets()
        {
            Ui.Run(ui =>
            {
                ui.Launch();
                // The second set names box2_1 twice. The assertions below show it collapsing to
                // the one-box set [box2_1], which raises the single box set warning and marks row
                // 1 red while row 0 stays unmarked.
                Clipboard.SetText(Ui.Sets("box1_1 box1_2", "box2_1 box2_1"));
                ui.Click("copyFromClipboardButton");

                Assert.Equal(new[] { "[box1_1,box1_2]", "[box2_1]" }, ui.Rows("setList"));
                // The copy selects set 0, so setManipList shows that set's boxes.
                Assert.Equal(0, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Equal(new[] { "box1_1", "box1_2" }, ui.Rows("setManipList"));
                Assert.StartsWith("Copy Check Box Sets From Clipboard - Warning!|", ui.LastDialog);
                Assert.Contains("1 single box set(s)", ui.LastDialog);
                Assert.False(ui.IsRed("setList", 0));
                Assert.True(ui.IsRed("setList", 1));

                // Text that is not in the sets format leaves setList unchanged, still with its two
                // rows.
                Clipboard.SetText("return [box3_1];");
                ui.Click("copyFromClipboardButton");
                Assert.Equal(2, ui.Rows("setList").Length);
            });
        }

        [Fact]
        public void J5_SetsOfTheOtherFormatEmptyTheXmlListAndResetTheCopySetsMark()
        {
            Ui.Run(ui =>
            {
                // A document launch is needed here so that a good sets copy turns copySetsButton
                // GreenYellow and the reset to LightGray can be seen.
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                Clipboard.SetText(Ui.Sets("box1_1 box1_2"));
                ui.Click("copyFromClipboardButton");
                ui.Click("copySetsButton");
                Assert.Equal(Color.GreenYellow, ui.Find<Button>("copySetsButton").BackColor);

                // box1 and box2 lack the _N part that the page's boxes have. The copy still fills
                // setList, but it reports Box Format Error, empties boxList and drops the copy
                // mark.
                Clipboard.SetText(Ui.Sets("box1 box2"));
                ui.Click("copyFromClipboardButton");

                Assert.Equal(Color.LightGray, ui.Find<Button>("copySetsButton").BackColor);
                Assert.Equal(new[] { "[box1,box2]" }, ui.Rows("setList"));
                Assert.Contains("Box Format Error", ui.LastDialog);
                Assert.Empty(ui.Rows("boxList"));
            });
        }

        [Fact]
        public void J6_SelectModeButtonTogglesTheXmlListSelectionMode()
        {
            Ui.Run(ui =>
            {
                ui.LaunchDoc("no sets", "1:box1_1,box1_2");
                ListBox boxList = ui.Find<ListBox>("boxList");
                // This row is selected before the toggle so the assertion can show that switching
                // the mode clears the selection.
                boxList.SetSelected(0, true);

                // Each click swaps between MultiSimple and MultiExtended. The button text follows:
                // Select Multiple goes with MultiSimple and Select Single with MultiExtended.
                ui.Click("boxListModeButton");
                Assert.Equal(SelectionMode.MultiSimple, boxList.SelectionMode);
                Assert.Equal("Select Multiple", ui.Text("boxListModeButton"));
                Assert.Empty(boxList.SelectedIndices);

                ui.Click("boxListModeButton");
                Assert.Equal(SelectionMode.MultiExtended, boxList.SelectionMode);
                Assert.Equal("Select Single", ui.Text("boxListModeButton"));
            });
        }

        [Fact]
        public void J7_XmlAddMergesInSortedOrderAndSkipsBoxesAlreadyThere()
        {
            Ui.Run(ui =>
            {
                // Pages are given out of order, and page 1 lists box1_2 before box1_1. Row 2 adds
                // box2_1. The second add of rows 0 and 2 brings box1_2 and box2_1 again, so box2_1
                // is skipped with a Duplicate Box dialog, box1_2 is merged ahead of it, and the
                // earlier selection of box2_1 is kept.
                ui.LaunchDoc("no sets", "2:box2_1,box2_2", "1:box1_2,box1_1");
                ui.ClickList("boxList", 2);
                ui.Click("setManipXmlAddButton");
                ui.ClickList("setManipList", 0);

                ui.ClickList("boxList", 0, 2);
                ui.Click("setManipXmlAddButton");

                Assert.Equal(new[] { "box1_2", "box2_1" }, ui.Rows("setManipList"));
                Assert.Equal(new object[] { "box2_1" }, ui.Find<ListBox>("setManipList").SelectedItems.Cast<object>());
                Assert.Contains("Duplicate Box: box2_1", ui.LastDialog);
            });

            // New boxN names keep their order.
            Ui.Run(ui =>
            {
                // Names without the _N part are not sorted; they keep the order in which boxList
                // gives them, so box3 stays ahead of box1.
                ui.LaunchDoc("no sets", "1:box3,box1");
                ui.ClickList("boxList", 0, 1);
                ui.Click("setManipXmlAddButton");

                Assert.Equal(new[] { "box3", "box1" }, ui.Rows("setManipList"));
            });
        }

        [Fact]
        public void J8_SetManipulationDeletesClearTheRedMarksOfRemovedBoxes()
        {
            Ui.Run(ui =>
            {
                // Both sets are in the document, so adding row 2 (box2_1) to the shown set and
                // updating puts box2_1 in two sets. Set 1 and row 2 of setManipList both turn red.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box2_1 box2_2"), "1:box1_1,box1_2", "2:box2_1,box2_2");
                ui.ClickList("boxList", 2);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipUpdateButton");
                Assert.True(ui.IsRed("setList", 1));
                Assert.True(ui.IsRed("setManipList", 2));

                // Deleting the duplicate box also clears the red mark on set 1, not only the mark
                // in setManipList.
                ui.ClickList("setManipList", 2);
                ui.Click("setManipDelSelButton");
                Assert.Equal(new[] { "box1_1", "box1_2" }, ui.Rows("setManipList"));
                Assert.False(ui.IsRed("setList", 1));

                ui.ClickList("boxList", 2);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipUpdateButton");
                Assert.True(ui.IsRed("setList", 1));
                // Emptying setManipList with setManipDelListButton clears the mark on set 1 in the
                // same way.
                ui.Click("setManipDelListButton");
                Assert.Empty(ui.Rows("setManipList"));
                Assert.False(ui.IsRed("setList", 1));
            });
        }

        [Fact]
        public void J9_UpdateSetReplacesTheSelectionLeavingOutBoxesOfOtherSets()
        {
            Ui.Run(ui =>
            {
                // Page 1 holds box1_3, which no set contains. Rows 2 and 3 are box1_3 and box2_1.
                // The update keeps box1_3 in set 0 and leaves out box2_1 with a dialog. Set 1
                // turns red, and setManipList still holds all four boxes.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box2_1 box2_2"), "1:box1_1,box1_2,box1_3", "2:box2_1,box2_2");
                ui.ClickList("boxList", 2, 3);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipUpdateButton");

                Assert.Equal(new[] { "[box1_1,box1_2,box1_3]", "[box2_1,box2_2]" }, ui.Rows("setList"));
                Assert.Contains("box2_1 is already present in 'Check Box Sets'", ui.LastDialog);
                Assert.True(ui.IsRed("setList", 1));
                Assert.Equal(4, ui.Rows("setManipList").Length);

                // One box left after the duplicates: error, nothing changes.
                ui.ClickList("setList", 1);
                // Set 1 is chosen and emptied, then rows 0 and 4 add box1_1, which is already in
                // set 0, and box2_2. Only box2_2 would remain, so the update is refused and set 1
                // stays as it was.
                ui.Click("setManipDelListButton");
                ui.ClickList("boxList", 0, 4);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipUpdateButton");
                Assert.Contains("Box sets must have more than one box.", ui.LastDialog);
                Assert.Equal("[box2_1,box2_2]", ui.Rows("setList")[1]);

                // An empty list gets the first set.
                ui.Click("deleteSetListButton");
                // After deleteSetListButton empties setList, an update adds the set as row 0 and
                // selects it.
                ui.ClickList("boxList", 0, 1);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipUpdateButton");
                Assert.Equal(new[] { "[box1_1,box1_2]" }, ui.Rows("setList"));
                Assert.Equal(0, ui.Find<ListBox>("setList").SelectedIndex);
            });
        }

        [Fact]
        public void J10_NewSetAboveAndBelowInsertAndMoveTheRedMarksWithTheirSets()
        {
            Ui.Run(ui =>
            {
                // Set [box3_1] has a single box, so it stays red while new sets are inserted
                // around it. boxList rows 4 and 5 are box2_1 and box2_2.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box3_1"), "1:box1_1,box1_2,box1_3,box1_4", "2:box2_1,box2_2", "3:box3_1");
                // setManipList is cleared first so that set 0's boxes do not go into the new set.
                ui.Click("setManipDelListButton");
                ui.ClickList("boxList", 4, 5);
                ui.Click("setManipXmlAddButton");
                // Add Below inserts after the selected set 0, selects the new row 1, empties
                // setManipList and carries the red mark of [box3_1] down to row 2.
                ui.Click("setManipAddBelowButton");

                Assert.Equal(new[] { "[box1_1,box1_2]", "[box2_1,box2_2]", "[box3_1]" }, ui.Rows("setList"));
                Assert.Equal(1, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Empty(ui.Rows("setManipList"));
                Assert.True(ui.IsRed("setList", 2));

                ui.ClickList("setList", 0);
                ui.Click("setManipDelListButton");
                // Rows 2, 3 and 4 are box1_3, box1_4 and box2_1. The set added above row 0 holds
                // only box1_3 and box1_4, while setManipList keeps all three boxes. Rows 2 and 3
                // then end up red.
                ui.ClickList("boxList", 2, 3, 4);
                ui.Click("setManipXmlAddButton");
                ui.Click("setManipAddAboveButton");

                Assert.Equal(new[] { "[box1_3,box1_4]", "[box1_1,box1_2]", "[box2_1,box2_2]", "[box3_1]" }, ui.Rows("setList"));
                Assert.Equal(0, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Equal(3, ui.Rows("setManipList").Length);
                Assert.False(ui.IsRed("setList", 1));
                Assert.True(ui.IsRed("setList", 2));
                Assert.True(ui.IsRed("setList", 3));
            });
        }

        [Fact]
        public void J11_SetDeletesKeepTheSelectionInPlaceOrOnTheNewLast()
        {
            Ui.Run(ui =>
            {
                // Three two-box sets. Deleting the last set leaves the selection on the new last
                // row 1. Deleting row 0 keeps the selection at 0. deleteSetListButton then clears
                // both lists.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box2_1 box2_2", "box3_1 box3_2"), "1:box1_1");
                ui.ClickList("setList", 2);
                ui.Click("deleteSetListSelButton");
                Assert.Equal(1, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Equal(new[] { "box2_1", "box2_2" }, ui.Rows("setManipList"));

                ui.ClickList("setList", 0);
                ui.Click("deleteSetListSelButton");
                Assert.Equal(new[] { "[box2_1,box2_2]" }, ui.Rows("setList"));
                Assert.Equal(0, ui.Find<ListBox>("setList").SelectedIndex);

                ui.Click("deleteSetListButton");
                Assert.Empty(ui.Rows("setList"));
                Assert.Empty(ui.Rows("setManipList"));
            });
        }

        [Fact]
        public void J12_XmlFilterRemovesBoxesNotInTheXmlAndDropsEmptySets()
        {
            Ui.Run(ui =>
            {
                // Page 2 holds only box2_1. The filter therefore drops the emptied set
                // [box3_1,box3_2] and cuts [box2_1,box2_2] down to a red single-box set. The
                // selected set 2 moves up to index 1.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box3_1 box3_2", "box2_1 box2_2"), "1:box1_1,box1_2", "2:box2_1");
                ui.ClickList("setList", 2);
                ui.ClickList("setManipList", 0, 1);
                ui.Click("xmlFilterSetListButton");

                Assert.Equal(new[] { "[box1_1,box1_2]", "[box2_1]" }, ui.Rows("setList"));
                Assert.Equal(1, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Equal(new[] { "box2_1" }, ui.Rows("setManipList"));
                Assert.Contains("XML filtering has resulted in 1 single box set(s)", ui.LastDialog);
                Assert.True(ui.IsRed("setList", 1));
            });

            // The selected set dropped: the set now at its place is selected and shown.
            Ui.Run(ui =>
            {
                // Here the selected set 1 is the one that gets dropped, and the selection lands on
                // row 0, whose boxes setManipList then shows.
                ui.LaunchDoc(Ui.Sets("box1_1 box1_2", "box3_1 box3_2", "box2_1 box2_2"), "1:box1_1,box1_2", "2:box2_1,box2_2");
                ui.ClickList("setList", 1);
                ui.Click("xmlFilterSetListButton");

                Assert.Equal(new[] { "[box1_1,box1_2]", "[box2_1,box2_2]" }, ui.Rows("setList"));
                Assert.Equal(0, ui.Find<ListBox>("setList").SelectedIndex);
                Assert.Equal(new[] { "box1_1", "box1_2" }, ui.Rows("setManipList"));
            });
        }
    }
}
