/*
 * Builds an Apps folder holding one well-formed app, one whose start.xml is cut off, and one with
 * no start.xml, then points XMLSGlobal.Directory at it and starts the main window. The tests then
 * check the application explorer's tree. They read its private tree view and call its private
 * handlers by reflection, so renaming those members breaks them. Only the Good app adds nodes,
 * which shows that the other two folders are passed over without stopping the load.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using XMLSControls;
using Xunit;

namespace Welneza.Tests
{
    public class AppExplorerTests : UITest
    {
        private readonly string apps;
        private readonly TreeView tree;

        public AppExplorerTests()
        {
            // The menu has one node of each link form: a site-relative link with a target, a
            // query-only link, an absolute URL, a nested dir, and two icon nodes, of which only
            // icon.png exists.
            WriteFile("Apps/Good/data/start.xml",
                "<apply><menu text='M'><node text='Page' link='/page.html' target='T'/><node text='Query' link='?id=3'/>" +
                "<node text='Web' link='http://h/x'/><dir text='D'><node text='Child' link='/c.html'/></dir>" +
                "<node text='Icon' link='/i.html' icon='/icon.png'/><node text='NoIcon' link='/n.html' icon='/none.png'/></menu>" +
                "<top text='Second' link='/s.html'/></apply>");
            WriteFile("Apps/Good/page.html", "<script>function answer() { return 42; }</script>");
            // A real PNG lets the Icon node get its own image index (2), while NoIcon's missing
            // file leaves it with the link image (1).
            new Bitmap(16, 16).Save(Path.Combine(Temp, "Apps/Good/icon.png"), ImageFormat.Png);
            WriteFile("Apps/Broken/data/start.xml", "<apply><menu text='X'>");
            Directory.CreateDirectory(Path.Combine(Temp, "Apps/NoStart"));
            apps = Path.Combine(Temp, "Apps");
            // Set before Start, so the load done when the main form starts sees these folders.
            XMLS.XMLSGlobal.Directory = new Uri(apps).AbsoluteUri;
            Start();
            tree = Field<TreeView>(Main.ApplyExplorer, "treeViewApp");
        }

        private static TreeNodeTag Tag(TreeNode node)
        {
            return (TreeNodeTag)node.Tag;
        }

        /// <summary>
        /// Simulates a left click 2 pixels inside the node's bounds by calling the private handler
        /// directly, not through the control.
        /// </summary>
        private void Click(TreeNode node)
        {
            Handle(Main.ApplyExplorer, "treeViewApp_NodeMouseClick",
                new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2));
        }

        [Fact]
        public void LoadFillsTreeFromEachAppFolderWithStartXml()
        {
            // Root nodes are the menu and top elements of start.xml, in document order.
            Assert.Equal(new[] { "M", "Second" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode menu = tree.Nodes[0];
            Assert.Equal(TreeNodeTagType.Folder, Tag(menu).NodeType);
            Assert.Equal(0, menu.ImageIndex);

            string good = Path.Combine(apps, "Good");
            TreeNodeCollection nodes = menu.Nodes;
            Assert.Equal(good + "/page.html", Tag(nodes[0]).Link);
            Assert.Equal("T", Tag(nodes[0]).Target);
            Assert.Equal(TreeNodeTagType.Link, Tag(nodes[0]).NodeType);
            // Image 0 marks a folder, 1 a link, and 2 the icon loaded from icon.png.
            Assert.Equal(1, nodes[0].ImageIndex);
            Assert.Equal("about:Good?id=3", Tag(nodes[1]).Link);
            Assert.Equal("http://h/x", Tag(nodes[2]).Link);
            Assert.Equal(TreeNodeTagType.Folder, Tag(nodes[3]).NodeType);
            Assert.Equal(good + "/c.html", Tag(nodes[3].Nodes[0]).Link);
            Assert.Equal(2, nodes[4].ImageIndex);
            Assert.Equal(1, nodes[5].ImageIndex);
        }

        [Fact]
        public void ClickTogglesFolderAndOpensLinkInDocumentWindow()
        {
            TreeNode menu = tree.Nodes[0];
            Click(menu);
            Assert.True(menu.IsExpanded);
            Click(menu);
            Assert.False(menu.IsExpanded);

            // Expanded again so the child is visible and has real bounds before it is clicked.
            Click(menu);
            Click(menu.Nodes[0]);
            // A link with target T opens a document window titled T.
            BrowserViewWindow window = Main.dockPanel.Documents.OfType<BrowserViewWindow>().Single(w => w.Text == "T");
            Assert.Equal(DockState.Document, window.DockState);
            WebBrowserEx browser = (WebBrowserEx)window.Controls[0];
            WaitUntil(() => browser.Completed);
            Assert.Equal(Tag(menu.Nodes[0]).Link, browser.LocationURL);
            // The script's result proves the browser loaded Good/page.html itself. The JavaScript
            // number comes back as a double.
            Assert.Equal(42.0, browser.InvokeScript("answer", new object[0]));
        }

        [Fact]
        public void ReloadRebuildsTreeAndOpenRunsExplorerOnAppsFolder()
        {
            // An app added after startup appears only after the reload handler runs.
            WriteFile("Apps/Later/data/start.xml", "<apply><top text='Third' link='/t.html'/></apply>");
            Handle(Main.ApplyExplorer, "reloadMenuItem_Click", EventArgs.Empty);
            // Sorted, so the test does not depend on the order in which app folders are read.
            Assert.Equal(new[] { "M", "Second", "Third" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));

            string record = Path.Combine(Temp, "explorer.txt");
            // The fake explorer.exe is a shell script that writes its first argument to the record
            // file, so the test can see the path the open handler passed.
            string script = WriteFile("bin/explorer.exe", "#!/bin/sh\necho \"$1\" > '" + record + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepended to PATH so the fake is found first. The finally block restores PATH for
            // later tests.
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(script) + Path.PathSeparator + path);
            try
            {
                Handle(Main.ApplyExplorer, "openMenuItem_Click", EventArgs.Empty);
                WaitUntil(() => File.Exists(record) && File.ReadAllText(record).Trim() == apps);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
