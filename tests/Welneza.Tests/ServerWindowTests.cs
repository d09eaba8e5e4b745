/*
 * Tests the server window's task list directly: rows keyed by URL through Add, Update and Remove,
 * the image chosen from a row's kind and state, and which context-menu items the Opening handler
 * enables for the selected row.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Welneza.Tests
{
    public class ServerWindowTests : UITest
    {
        private readonly ServerWindow server;
        private readonly ListView list;

        public ServerWindowTests()
        {
            server = Start().ServerWindow;
            list = Field<ListView>(server, "listViewThread");
            Main.dockPanel.ActiveAutoHideContent = server;
            Pump();
        }

        [Fact]
        public void AddUpdateAndRemoveKeepOneRowPerUrl()
        {
            // The second Add for the same URL is ignored. The first row keeps its texts, and kind
            // 2 with state 0 gives image 4.
            server.Add(2, "u", "s", "d");
            server.Add(1, "u", "other", "other");
            ListViewItem row = list.Items["u"];
            Assert.Equal(1, list.Items.Count);
            Assert.Equal(new[] { "u", "s", "d" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(4, row.ImageIndex);

            // Update with state 1 changes the status and sets image 5. An unknown URL adds no row.
            server.Update("u", "running", 1);
            Assert.Equal("running", row.SubItems[1].Text);
            Assert.Equal(5, row.ImageIndex);
            server.Update("unknown", "x", 1);
            Assert.Equal(1, list.Items.Count);

            server.Remove("u");
            Assert.Equal(0, list.Items.Count);
        }

        [Fact]
        public void GetImageIndexMapsKindAndState()
        {
            // Each triple is kind, state and expected image. For example, kind 2 state 1 gives 5,
            // while unmapped pairs such as kind 1 state 3 or kind 5 give 0.
            int[,] expected = { { 1, 0, 1 }, { 1, 1, 2 }, { 1, 2, 3 }, { 1, 3, 0 }, { 2, 0, 4 }, { 2, 1, 5 }, { 2, 2, 0 },
                                { 3, 0, 6 }, { 3, 1, 0 }, { 4, 0, 6 }, { 4, 1, 0 }, { 5, 0, 0 } };
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                Assert.Equal(expected[i, 2], server.GetImageIndex(expected[i, 0], expected[i, 1]));
            }
        }

        [Fact]
        public void MenuOpeningEnablesOnlyTheActionsOfTheSelectedKind()
        {
            string[] items = { "menuItemStop", "menuItemRestart", "menuItemStopAll", "menuItemDelete" };
            server.Add(1, "parse", "", "");
            server.Add(2, "download", "", "");
            server.Add(3, "poll", "", "");
            // Each Enabled string has one digit per item in the order Stop, Restart, StopAll,
            // Delete. Download enables all four, parse only StopAll and Delete, poll Stop and
            // StopAll, and no selection none.
            foreach (var test in new[] { new { Row = "download", Enabled = "1111" }, new { Row = "parse", Enabled = "0011" },
                                         new { Row = "poll", Enabled = "1010" }, new { Row = "", Enabled = "0000" } })
            {
                foreach (ListViewItem row in list.Items)
                {
                    row.Selected = row.Text == test.Row;
                }
                Handle(server, "contextMenuFile_Opening", new CancelEventArgs());
                Assert.Equal(test.Enabled, string.Concat(items.Select(i => Field<ToolStripMenuItem>(server, i).Enabled ? "1" : "0")));
            }
        }
    }
}
