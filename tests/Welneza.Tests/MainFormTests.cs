/*
 * Checks that starting the main form docks the four tool windows in the states their ShowHint
 * values name, and that the first View menu item shows the closed application explorer again at
 * its left dock.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Welneza.Tests
{
    public class MainFormTests : UITest
    {
        [Fact]
        public void StartDocksEachToolWindowByItsHintAndViewMenuShowsAClosedOneAgain()
        {
            Start();
            DockContent[] windows = { Main.ApplyExplorer, Main.ServerWindow, Main.OutputWindow, Main.BrowserWindow };
            foreach (DockContent window in windows)
            {
                Assert.Equal(window.ShowHint, window.DockState);
            }

            ToolStripItemCollection items = Field<ToolStripMenuItem>(Main, "viewMenuItem").DropDownItems;
            // Closing hides the window rather than disposing it, so the same instance is shown
            // again.
            Main.ApplyExplorer.Pane.CloseActiveContent();
            Assert.True(Main.ApplyExplorer.IsHidden);
            Assert.Equal("应用管理器", items[0].Text);
            items[0].PerformClick();
            Assert.False(Main.ApplyExplorer.IsHidden);
            Assert.Equal(DockState.DockLeft, Main.ApplyExplorer.DockState);
        }
    }
}
