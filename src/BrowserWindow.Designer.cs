namespace Welneza
{
    partial class BrowserWindow
    {
        /// <summary>
        /// 设计器生成的代码，请不要重构或修改
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 扩展属性
        /// </summary>
        public System.Collections.Generic.Dictionary<string, XMLSControls.WebBrowserEx>
            BrowserList = new System.Collections.Generic.Dictionary<string, XMLSControls.WebBrowserEx>();

        public delegate void delegateCreate(string domain, int grade);
        public void Create(string domain, int grade)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index < 0)
            {

                System.Windows.Forms.ListViewItem vi = this.listViewThread.Items.Add(domain, "加载中...", 0);
                vi.SubItems.Add("");

                XMLSControls.WebBrowserEx
                    webBrowserEx1 = new XMLSControls.WebBrowserEx();

                webBrowserEx1.Size = new System.Drawing.Size(1024, 768);
                webBrowserEx1.EnableHtmlDocumentEventHandling = false;
                webBrowserEx1.FullScreen = false;
                webBrowserEx1.Location = new System.Drawing.Point(0, 0);
                webBrowserEx1.Name = "webBrowserEx1";
                webBrowserEx1.Offline = false;
                webBrowserEx1.OpenInNewWindow = false;
                webBrowserEx1.RegisterAsBrowser = false;
                webBrowserEx1.RegisterAsDropTarget = true;
                webBrowserEx1.ShowWebsiteInDesigner = false;
                webBrowserEx1.TabIndex = 0;
                webBrowserEx1.TheaterMode = false;
                webBrowserEx1.ScrollBarsVisible = false;
                webBrowserEx1.Border3D = false;

                switch (grade)
                {
                    case 1: //高
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x60000780;
                            break;
                        }
                    case 2: //较高
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x60000790;
                            break;
                        }
                    case 3: //中
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x60000700;
                            break;
                        }
                    case 4: //较低
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x60000410;
                            break;
                        }
                    case 5: //低
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x40000010;
                            break;
                        }
                    default: //封杀
                        {
                            webBrowserEx1.Options = (XMLSControls.BrowserOptions)0x60000780;
                            break;
                        }
                }

                webBrowserEx1.NewWindow +=
                    new AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler(OnNewWindow);

                webBrowserEx1.ProgressChange +=
                    new AxSHDocVw.DWebBrowserEvents2_ProgressChangeEventHandler(OnProgressChange);


                webBrowserEx1.Tag = vi;
                vi.Tag = webBrowserEx1;
            }
        }

        public delegate void delegateClose(string domain);
        public void Close(string domain)
        {
            try
            {
                int Index = this.listViewThread.Items.IndexOfKey(domain);
                if (Index >= 0)
                {
                    XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;
                    this.listViewThread.Items.RemoveByKey(domain);
                    web.Stop();
                    web.Tag = null;

                    web.Dispose();
                }
            }
            catch { }
        }

        public delegate void delegateNext(string domain, string text, string go);
        public void Next(string domain, string text, string url)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index >= 0)
            {
                XMLSControls.NextLocation location = new XMLSControls.NextLocation();

                location.Url = url;
                location.Domain = domain;
                location.Text = text;

                System.Windows.Forms.ListViewItem vi = this.listViewThread.Items[Index];
                vi.SubItems[1].Text = text;

                XMLSControls.WebBrowserEx web = vi.Tag as XMLSControls.WebBrowserEx;

                web.Next = location;
            }
        }

        public delegate bool delegateIsComplete(string domain);
        public bool IsComplete(string domain)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index >= 0)
            {
                XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;

                if (web.Completed)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        public delegate object delegateDrawToBitmap(string domain, int w, int h);
        public object DrawToBitmap(string domain, int w, int h)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index >= 0)
            {
                XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;

                return web.DrawToBitmap(w, h);
            }
            return null;
        }

        public delegate object delegateGetDocument(string domain);
        public object GetDocument(string domain)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index >= 0)
            {
                return this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;
            }
            return null;
        }


        public delegate void delegateOpen(string domain, string newUrl);
        public void Open(string domain, string newUrl)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index >= 0)
            {
                this.listViewThread.Items[Index].Text = newUrl;
                XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;
                this.listViewThread.Items[Index].SubItems[1].Text = "正在下载";

                web.Navigate(newUrl);
            }
        }

        private void OnNewWindow(object sender, AxSHDocVw.DWebBrowserEvents2_NewWindow2Event e)
        {
            XMLSControls.WebBrowserEx browser = (XMLSControls.WebBrowserEx)sender;
            e.cancel = true;
            if (browser.Visible)
            {
                string url = browser.CurrentDocument.activeElement.getAttribute("href", 0) as string;

                if (!string.IsNullOrEmpty(url))
                {
                    browser.Navigate(url);
                }
            }
        }

        private void OnProgressChange(object sender, AxSHDocVw.DWebBrowserEvents2_ProgressChangeEvent e)
        {
            XMLSControls.WebBrowserEx
             browser = (XMLSControls.WebBrowserEx)sender;

            if (browser.Completed)
            {
                System.Windows.Forms.ListViewItem item = browser.Tag as System.Windows.Forms.ListViewItem;
                if (item != null)
                {
                    if (browser.Next == null)
                    {
                        item.SubItems[1].Text = "完成";
                    }
                    else
                    {
                        item.SubItems[1].Text = browser.Next.Text;
                    }
                }
            }
        }

        public delegate object delegateInvokeScript(string domain, string method, object[] args);

        public void ShowWebBrowser(XMLSControls.WebBrowserEx webBrowserEx)
        {
            Program.MainForm.BrowserViewWindow.SetBrowser(webBrowserEx);
            Program.MainForm.BrowserViewWindow.Show(Program.MainForm.dockPanel);
        }

        private void listViewThread_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// 菜单项 - 关闭 - 点击事件
        /// </summary>
        private void menuItemClose_Click(object sender, System.EventArgs e)
        {
            if (this.listViewThread.SelectedItems.Count > 0)
            {
                ((XMLSControls.WebBrowserEx)this.listViewThread.SelectedItems[0].Tag).Dispose();
                this.listViewThread.SelectedItems[0].Remove();
            }
        }

        /// <summary>
        /// 菜单项 - 停止 - 点击事件
        /// </summary>
        private void menuItemStop_Click(object sender, System.EventArgs e)
        {
            if (this.listViewThread.SelectedItems.Count > 0)
            {
                ((XMLSControls.WebBrowserEx)this.listViewThread.SelectedItems[0].Tag).Stop();
            }
        }

        /// <summary>
        /// 菜单项 - 刷新 - 点击事件
        /// </summary>
        private void menuItemRefresh_Click(object sender, System.EventArgs e)
        {
            if (this.listViewThread.SelectedItems.Count > 0)
            {
                ((XMLSControls.WebBrowserEx)this.listViewThread.SelectedItems[0].Tag).Refresh();
            }
        }
        public object InvokeScript(string domain, string scriptName, object[] args)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index < 0) return null;
            XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;
            return web.InvokeScript(scriptName, args);
        }

        public delegate void delegateInsertScript(string domain, string script);
        public void InsertScript(string domain, string script)
        {
            int Index = this.listViewThread.Items.IndexOfKey(domain);
            if (Index < 0) return;
            XMLSControls.WebBrowserEx web = this.listViewThread.Items[Index].Tag as XMLSControls.WebBrowserEx;
            web.InsertScript(script);
        }

        private void listViewThread_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.listViewThread.SelectedItems.Count <= 0) return;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ShowWebBrowser((XMLSControls.WebBrowserEx)this.listViewThread.SelectedItems[0].Tag);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserWindow));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.listViewThread = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStop,
            this.menuItemRefresh,
            this.toolStripSeparator1,
            this.menuItemClose});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(116, 76);
            // 
            // menuItemStop
            // 
            this.menuItemStop.Name = "menuItemStop";
            this.menuItemStop.Size = new System.Drawing.Size(115, 22);
            this.menuItemStop.Text = "停止(&S)";
            this.menuItemStop.Click += new System.EventHandler(this.menuItemStop_Click);
            // 
            // menuItemRefresh
            // 
            this.menuItemRefresh.Name = "menuItemRefresh";
            this.menuItemRefresh.Size = new System.Drawing.Size(115, 22);
            this.menuItemRefresh.Text = "刷新(&R)";
            this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(112, 6);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Name = "menuItemClose";
            this.menuItemClose.Size = new System.Drawing.Size(115, 22);
            this.menuItemClose.Text = "关闭(&E)";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Control_SaveFileDialog.bmp");
            this.imageList1.Images.SetKeyName(1, "Control_OpenFileDialog.bmp");
            this.imageList1.Images.SetKeyName(2, "infoBubble.bmp");
            // 
            // listViewThread
            // 
            this.listViewThread.AllowColumnReorder = true;
            this.listViewThread.AutoArrange = false;
            this.listViewThread.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewThread.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewThread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewThread.FullRowSelect = true;
            this.listViewThread.GridLines = true;
            this.listViewThread.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewThread.HideSelection = false;
            this.listViewThread.Location = new System.Drawing.Point(0, 3);
            this.listViewThread.MultiSelect = false;
            this.listViewThread.Name = "listViewThread";
            this.listViewThread.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listViewThread.Size = new System.Drawing.Size(209, 400);
            this.listViewThread.SmallImageList = this.imageList1;
            this.listViewThread.TabIndex = 0;
            this.listViewThread.UseCompatibleStateImageBehavior = false;
            this.listViewThread.View = System.Windows.Forms.View.Details;
            this.listViewThread.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewThread_MouseDoubleClick);
            this.listViewThread.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewThread_MouseClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 95;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "状态";
            this.columnHeader2.Width = 93;
            // 
            // BrowserWindow
            // 
            this.ClientSize = new System.Drawing.Size(209, 406);
            this.Controls.Add(this.listViewThread);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BrowserWindow";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.TabText = "后台浏览器";
            this.Text = "后台浏览器";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuItemStop;
        private System.Windows.Forms.ToolStripMenuItem menuItemRefresh;
        private System.Windows.Forms.ToolStripMenuItem menuItemClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ListView listViewThread;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
