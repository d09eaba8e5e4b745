/*
 * A window docked only in the document area, titled 浏览器, that holds one WebBrowserEx: SetBrowser
 * clears its controls first, so the browser becomes Controls[0], which MainForm.OpenWindow reads
 * back.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using XMLSControls;

namespace Welneza
{
    /// <summary>
    /// 浏览器视图窗体，停靠在文档区
    /// </summary>
    public class BrowserViewWindow : DockContent
    {
        public BrowserViewWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BrowserViewWindow
            // 
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "BrowserViewWindow";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.TabText = "浏览器";
            this.Text = "浏览器";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 把浏览器放进窗体并填满它
        /// </summary>
        public void SetBrowser(WebBrowserEx browser)
        {
            this.Controls.Clear();
            browser.Dock = DockStyle.Fill;
            this.Controls.Add(browser);
        }
    }
}
