/*
 * Dockable panel for background browsers, with one list-view row per domain.
 */
using System.Windows.Forms;

namespace Welneza
{
    /// <summary>
    /// 浏览器管理窗体
    /// </summary>
    public partial class BrowserWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Builds listViewThread and its context menu, which the domain lookups and menu handlers
        /// depend on.
        /// </summary>
        public BrowserWindow()
        {
            //初始化-管理窗体
            InitializeComponent();
        }
    }
}
