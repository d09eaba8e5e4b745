/*
 * The main window: a DockPanel that fills it, the tool windows docked by their own ShowHint, and a
 * 视图 menu that shows each tool window again after it has been closed (they hide on close).
 * Links from the app explorer open in document windows through OpenWindow.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using XMLSControls;

namespace Welneza
{
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        public ApplyExplorer ApplyExplorer;
        public ServerWindow ServerWindow;
        public OutputWindow OutputWindow;
        public BrowserWindow BrowserWindow;
        public BrowserViewWindow BrowserViewWindow;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DockPanel is added before the menu strip because WinForms lays out docked controls
        /// from the back of the z-order: the menu, added last and lying behind, takes its top 25
        /// pixels first and the Fill panel gets the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ApplyExplorer = new Welneza.ApplyExplorer();
            this.ServerWindow = new Welneza.ServerWindow();
            this.OutputWindow = new Welneza.OutputWindow();
            this.BrowserWindow = new Welneza.BrowserWindow();
            this.BrowserViewWindow = new Welneza.BrowserViewWindow();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 25);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(1024, 719);
            this.dockPanel.TabIndex = 1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.PlainTheme();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1024, 25);
            this.menuStrip1.TabIndex = 0;
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Size = new System.Drawing.Size(59, 21);
            this.viewMenuItem.Text = "视图(&V)";
            // 
            // BrowserViewWindow
            // 
            this.BrowserViewWindow.HideOnClose = true;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 744);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Welneza";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows each tool window by its ShowHint and gives it an item of the 视图 menu.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            foreach (DockContent window in new DockContent[] { ApplyExplorer, ServerWindow, OutputWindow, BrowserWindow })
            {
                window.Show(this.dockPanel);
                // The item's label is the window's Text as it stands at load time, and since C# 5
                // each foreach pass has its own window variable, so each delegate shows its own
                // window rather than the last one.
                this.viewMenuItem.DropDownItems.Add(window.Text, null, delegate { window.Show(this.dockPanel); });
            }
        }

        /// <summary>
        /// 在文档窗体中打开链接；同一目标（非空）的窗体会被重用
        /// </summary>
        public void OpenWindow(string link, string target)
        {
            BrowserViewWindow window = null;
            // The loop does not stop at a match, so if two documents carry the same title, the
            // later one in Documents is reused.
            foreach (IDockContent content in this.dockPanel.Documents)
            {
                // An empty target never matches, so each call with target "" opens a new window
                // titled by its link. If OpenWindow("b.htm", "main") follows OpenWindow("a.htm",
                // "main"), it finds the window titled main, keeps that title and navigates it to
                // b.htm.
                if (target != "" && content is BrowserViewWindow && ((BrowserViewWindow)content).Text == target)
                {
                    window = (BrowserViewWindow)content;
                }
            }
            if (window == null)
            {
                window = new BrowserViewWindow();
                window.Text = window.TabText = target != "" ? target : link;
                window.SetBrowser(new WebBrowserEx());
            }
            window.Show(this.dockPanel, DockState.Document);
            ((WebBrowserEx)window.Controls[0]).Navigate(link);
        }
    }
}
