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
                Assert.Equal("Mode: Disabled", ui.Find<System.Windows.Forms.Label>("modeLabel").Text);
                Assert.False(ui.Item("modeToolStripMenuItem").Enabled);
                Assert.Empty(ui.Dialogs);
            });
        }
    }
}
