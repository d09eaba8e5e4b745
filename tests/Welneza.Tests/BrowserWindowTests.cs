/*
 * Exercises the browser window's per-domain browsers, where each domain name keys one WebBrowserEx
 * and one row of the private listViewThread list. Tests create a browser with a grade, open pages
 * written to Temp, and wait on IsComplete. They then check the row texts, drawing, script calls,
 * menu actions and closing. The constructor makes the window the active auto-hide content and
 * pumps messages before any test runs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using XMLSControls;
using Xunit;

namespace Welneza.Tests
{
    public class BrowserWindowTests : UITest
    {
        private readonly BrowserWindow browsers;
        private readonly ListView list;
        private readonly string page;

        public BrowserWindowTests()
        {
            browsers = Start().BrowserWindow;
            list = Field<ListView>(browsers, "listViewThread");
            Main.dockPanel.ActiveAutoHideContent = browsers;
            Pump();
            // The page defines add, which the inserted script calls, and go, which calls
            // window.open to exercise the NewWindow handling.
            page = new Uri(WriteFile("page.html",
                "<p>Hello</p><script>function add(a, b) { return a + b; } function go(url) { window.open(url); }</script>")).AbsoluteUri;
        }

        private WebBrowserEx Browser(string domain)
        {
            // GetDocument returns null for an unknown domain, as checked further down.
            return (WebBrowserEx)browsers.GetDocument(domain);
        }

        private void Load(string domain, string url)
        {
            browsers.Open(domain, url);
            WaitUntil(() => browsers.IsComplete(domain));
        }

        private void SelectOnly(string domain)
        {
            // Selects this row without clearing others, so callers deselect earlier rows
            // themselves.
            list.Items[domain].Selected = true;
        }

        [Fact]
        public void CreateOpenAndNextShowTheBrowsersProgress()
        {
            // A second Create for the same domain keeps one row and the first browser's options:
            // 0x60000700 is the grade-3 entry of the table in
            // GradeSelectsTheDownloadControlOptions.
            browsers.Create("d", 3);
            browsers.Create("d", 5);
            Assert.Equal(1, list.Items.Count);
            Assert.Equal("加载中...", list.Items["d"].Text);
            Assert.Equal((BrowserOptions)0x60000700, Browser("d").Options);
            Assert.False(browsers.IsComplete("d"));
            // A domain with no browser counts as complete.
            Assert.True(browsers.IsComplete("unknown"));

            // Open sets the row text to the URL and the status to the downloading text. Completion
            // then sets the finished text.
            browsers.Open("d", page);
            Assert.Equal(page, list.Items["d"].Text);
            Assert.Equal("正在下载", list.Items["d"].SubItems[1].Text);
            WaitUntil(() => browsers.IsComplete("d"));
            Assert.Equal("完成", list.Items["d"].SubItems[1].Text);

            // Next stores the URL on the browser and puts its label in the status column, and that
            // label stays after the following load completes.
            browsers.Next("d", "下一页", "http://h/next");
            Assert.Equal("下一页", list.Items["d"].SubItems[1].Text);
            Assert.Equal("http://h/next", Browser("d").Next.Url);
            Load("d", page);
            Assert.Equal("下一页", list.Items["d"].SubItems[1].Text);
        }

        [Fact]
        public void GradeSelectsTheDownloadControlOptions()
        {
            // options[g] is the expected value for grade g. Grades 0, 1 and 6 share the same
            // value.
            int[] options = { 0x60000780, 0x60000780, 0x60000790, 0x60000700, 0x60000410, 0x40000010, 0x60000780 };
            for (int grade = 0; grade <= 6; grade++)
            {
                browsers.Create("g" + grade, grade);
                Assert.Equal((BrowserOptions)options[grade], Browser("g" + grade).Options);
            }
        }

        [Fact]
        public void DrawScriptAndCloseWorkOnTheDomainsPage()
        {
            browsers.Create("d", 4);
            Load("d", page);
            using (Bitmap bitmap = (Bitmap)browsers.DrawToBitmap("d", 300, 120))
            {
                Assert.Equal(new Size(300, 120), bitmap.Size);
                // Looks for any non-white pixel in the top 40 rows, where the page's "Hello" is
                // drawn.
                Assert.Contains(Enumerable.Range(0, 300 * 40), i => bitmap.GetPixel(i % 300, i / 300).ToArgb() != Color.White.ToArgb());
            }
            Assert.Null(browsers.DrawToBitmap("unknown", 1, 1));

            // The inserted script can call the page's own add, so twice(21) returns 42.0.
            browsers.InsertScript("d", "function twice(x) { return add(x, x); }");
            Assert.Equal(42.0, browsers.InvokeScript("d", "twice", new object[] { 21 }));
            Assert.Null(browsers.InvokeScript("unknown", "twice", new object[] { 21 }));

            WebBrowserEx browser = Browser("d");
            // Close removes the row and disposes the browser.
            browsers.Close("d");
            Assert.Equal(0, list.Items.Count);
            Assert.True(browser.IsDisposed);
        }

        [Fact]
        public void MenuAndClickActOnTheSelectedRowsBrowser()
        {
            // SlowServer keeps the page loading, so Stop has a live request to cut. Clients
            // dropping to 0 shows the connection closed, and the page stays incomplete.
            using (SlowServer slow = new SlowServer())
            {
                browsers.Create("slow", 1);
                browsers.Open("slow", slow.Url);
                WaitUntil(() => slow.Clients == 1);
                SelectOnly("slow");
                Handle(browsers, "menuItemStop_Click", EventArgs.Empty);
                WaitUntil(() => slow.Clients == 0);
                Assert.False(browsers.IsComplete("slow"));
            }

            string file = WriteFile("refresh.html", "<script>function v() { return 1; }</script>");
            browsers.Create("d", 3);
            Load("d", new Uri(file).AbsoluteUri);
            // The file is rewritten after the first load, so v returning 2 proves the refresh
            // re-read it.
            WriteFile("refresh.html", "<script>function v() { return 2; }</script>");
            // The slow row is still selected from above and is cleared so that only d is selected.
            list.Items["slow"].Selected = false;
            SelectOnly("d");
            Handle(browsers, "menuItemRefresh_Click", EventArgs.Empty);
            WaitUntil(() => browsers.IsComplete("d") && 2.0.Equals(browsers.InvokeScript("d", "v", new object[0])));

            // With d the only selected row, a click puts that browser into the main
            // BrowserViewWindow, docked as a document.
            Handle(browsers, "listViewThread_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Same(Browser("d"), Main.BrowserViewWindow.Controls[0]);
            Assert.Equal(DockState.Document, Main.BrowserViewWindow.DockState);

            WebBrowserEx browser = Browser("d");
            Handle(browsers, "menuItemClose_Click", EventArgs.Empty);
            Assert.Null(browsers.GetDocument("d"));
            Assert.True(browser.IsDisposed);
        }

        [Fact]
        public void WindowOpenIsCancelledAndNavigatesTheSameBrowser()
        {
            string next = new Uri(WriteFile("next.html", "<script>function where() { return 'next'; }</script>")).AbsoluteUri;
            browsers.Create("d", 3);
            Load("d", page);
            bool cancelled = false;
            // Records e.cancel as it stands when this handler runs.
            Browser("d").NewWindow += (sender, e) => cancelled = e.cancel;

            // With a null URL, window.open is cancelled and the location is unchanged. With a URL,
            // it is still cancelled but the same browser navigates there.
            browsers.InvokeScript("d", "go", new object[] { null });
            Assert.True(cancelled);
            Assert.Equal(page, Browser("d").LocationURL);
            cancelled = false;
            browsers.InvokeScript("d", "go", new object[] { next });
            Assert.True(cancelled);
            WaitUntil(() => browsers.IsComplete("d") && Browser("d").LocationURL == next);
            Assert.Equal("next", browsers.InvokeScript("d", "where", new object[0]));
        }

        [Fact]
        public void OpenWindowReusesAWindowOnlyForTheSameNonEmptyTarget()
        {
            // The repeated non-empty target T reuses one window, which then shows about:x. Each
            // empty target opens a new window titled by its URL.
            Main.OpenWindow(page, "T");
            Main.OpenWindow("about:x", "T");
            Main.OpenWindow(page, "");
            Main.OpenWindow(page, "");
            BrowserViewWindow[] windows = Main.dockPanel.Documents.OfType<BrowserViewWindow>().Where(w => w != Main.BrowserViewWindow).ToArray();
            // OrderBy on t != "T" puts T first, because false sorts before true.
            Assert.Equal(new[] { "T", page, page }, windows.Select(w => w.Text).OrderBy(t => t != "T"));
            Assert.Equal("about:x", ((WebBrowserEx)windows.Single(w => w.Text == "T").Controls[0]).LocationURL);
        }
    }
}
