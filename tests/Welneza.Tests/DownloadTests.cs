/*
 * Starts real downloads through XMLSWebRequest and checks the server window's private list rows,
 * keyed by URL. A file URL gives a download that finishes, a missing file one that fails, and
 * SlowServer one that keeps running until stopped. Menu handlers are called by reflection after a
 * row is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XMLSCore;
using Xunit;

namespace Welneza.Tests
{
    /// <summary>Downloads started with XMLSWebRequest, as rows of the task manager.</summary>
    public class DownloadTests : UITest
    {
        private readonly ServerWindow server;
        private readonly ListView list;
        private readonly SlowServer slow = new SlowServer();

        public DownloadTests()
        {
            server = Start().ServerWindow;
            list = Field<ListView>(server, "listViewThread");
            Main.dockPanel.ActiveAutoHideContent = server;
            Pump();
        }

        public override void Dispose()
        {
            // Stops every download before the slow server's listener is stopped.
            XMLSWebRequest.StopAllDownload();
            slow.Dispose();
            base.Dispose();
        }

        private ListViewItem Row(string url)
        {
            // The string indexer of ListView.Items returns null when no row has this key.
            return list.Items[url];
        }

        /// <summary>
        /// Leaves exactly the row whose text is the URL selected.
        /// </summary>
        private void Select(string url)
        {
            foreach (ListViewItem row in list.Items)
            {
                row.Selected = row.Text == url;
            }
        }

        private void StartRunning(string url, string file)
        {
            XMLSWebRequest.Download(url, file);
            // Image 5 marks a running download, matching GetImageIndex(2, 1) in ServerWindowTests.
            WaitUntil(() => Row(url) != null && Row(url).ImageIndex == 5);
        }

        [Fact]
        public void DownloadWritesFileAndItsRowEndsFinished()
        {
            string url = new Uri(WriteFile("source.txt", "payload")).AbsoluteUri;
            string file = Path.Combine(Temp, "copy.txt");
            XMLSWebRequest.Download(url, file);
            // Image 4 is set both on finishing and on error, so the test also waits for the status
            // to leave the downloading text.
            WaitUntil(() => Row(url) != null && Row(url).ImageIndex == 4 && Row(url).SubItems[1].Text != "正在下载");
            Assert.Equal("下载完成", Row(url).SubItems[1].Text);
            Assert.Equal(file, Row(url).SubItems[2].Text);
            Assert.Equal("payload", File.ReadAllText(file));
        }

        [Fact]
        public void FailedDownloadShowsTheError()
        {
            // A missing file ends with image 4 and a non-empty status that is not the completion
            // text.
            string url = new Uri(Path.Combine(Temp, "missing.txt")).AbsoluteUri;
            XMLSWebRequest.Download(url, Path.Combine(Temp, "copy.txt"));
            WaitUntil(() => Row(url) != null && Row(url).SubItems[1].Text != "正在下载");
            Assert.Equal(4, Row(url).ImageIndex);
            Assert.NotEqual("下载完成", Row(url).SubItems[1].Text);
            Assert.NotEqual("", Row(url).SubItems[1].Text);
        }

        [Fact]
        public void StopRestartAndDeleteActOnTheSelectedDownload()
        {
            string url = slow.Url + "file";
            string file = Path.Combine(Temp, "slow.bin");
            StartRunning(url, file);
            WaitUntil(() => slow.Clients == 1);
            Select(url);
            // Stop sets the stopped text and image 4, and closes the connection.
            Handle(server, "menuItemStop_Click", EventArgs.Empty);
            WaitUntil(() => Row(url).SubItems[1].Text == "已停止");
            Assert.Equal(4, Row(url).ImageIndex);
            WaitUntil(() => slow.Clients == 0);

            Select(url);
            // Restart reuses the same row and file. The row count stays 1 and a new connection
            // opens.
            Handle(server, "menuItemRestart_Click", EventArgs.Empty);
            WaitUntil(() => Row(url) != null && Row(url).ImageIndex == 5);
            Assert.Equal("正在下载", Row(url).SubItems[1].Text);
            Assert.Equal(file, Row(url).SubItems[2].Text);
            Assert.Equal(1, list.Items.Count);
            WaitUntil(() => slow.Clients == 1);

            Select(url);
            // Delete removes the row at once and ends the transfer. Pumping afterwards shows no
            // late update brings the row back.
            Handle(server, "menuItemDelete_Click", EventArgs.Empty);
            Assert.Null(Row(url));
            WaitUntil(() => slow.Clients == 0);
            Pump();
            Assert.Null(Row(url));
        }

        [Fact]
        public void StopAllStopsEveryDownloadAndRemovesOnlyASelectedParsingRow()
        {
            StartRunning(slow.Url + "a", Path.Combine(Temp, "a.bin"));
            StartRunning(slow.Url + "b", Path.Combine(Temp, "b.bin"));
            // A kind-1 row is added directly, with no download behind it.
            server.Add(1, "parse", "", "");
            WaitUntil(() => slow.Clients == 2);

            Select(slow.Url + "a");
            // With a download selected, StopAll stops both downloads but keeps all three rows.
            // With the parsing row selected, it removes only that row.
            Handle(server, "menuItemStopAll_Click", EventArgs.Empty);
            WaitUntil(() => Row(slow.Url + "a").SubItems[1].Text == "已停止" && Row(slow.Url + "b").SubItems[1].Text == "已停止");
            Assert.Equal(3, list.Items.Count);
            WaitUntil(() => slow.Clients == 0);

            Select("parse");
            Handle(server, "menuItemStopAll_Click", EventArgs.Empty);
            Assert.Null(Row("parse"));
            Assert.Equal(2, list.Items.Count);
        }
    }
}
