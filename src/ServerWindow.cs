/*
 * Shows a docked task list in which each row is keyed by its URL and tagged with a task kind: 1
 * parsing, 2 downloading, 3 polling. The user acts on the selected row through a context menu.
 * Add, Update and Remove keep the rows in step with running work. A row's icon always comes from
 * GetImageIndex, which combines the row's stored kind with a state number. Menu actions forward to
 * XMLSWebRequest or XMLSTag.XMLSTask and then drop rows. The Opening handler enables only the
 * actions that fit the selected row's kind.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Welneza.Properties;
using System.Collections.Generic;
using XMLSCore;
using XMLSControls;
using System.Web;
using XMLS;

namespace Welneza
{
    public class ServerWindow : DockContent
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewThread;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip contextMenuFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemStop;
        private System.Windows.Forms.ToolStripMenuItem menuItemRestart;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem menuItemStopAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of images in imageList1 matters, because GetImageIndex returns positions in
        /// this list rather than keys. MultiSelect is off, so the menu handlers see at most one
        /// selected row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerWindow));
            this.listViewThread = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemStopAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewThread
            // 
            this.listViewThread.AllowColumnReorder = true;
            this.listViewThread.AutoArrange = false;
            this.listViewThread.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewThread.ContextMenuStrip = this.contextMenuFile;
            this.listViewThread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewThread.FullRowSelect = true;
            this.listViewThread.GridLines = true;
            this.listViewThread.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewThread.HideSelection = false;
            this.listViewThread.Location = new System.Drawing.Point(0, 3);
            this.listViewThread.MultiSelect = false;
            this.listViewThread.Name = "listViewThread";
            this.listViewThread.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listViewThread.Size = new System.Drawing.Size(219, 418);
            this.listViewThread.SmallImageList = this.imageList1;
            this.listViewThread.TabIndex = 0;
            this.listViewThread.UseCompatibleStateImageBehavior = false;
            this.listViewThread.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "名称";
            this.columnHeader1.Width = 89;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "状态";
            this.columnHeader2.Width = 44;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "描述";
            this.columnHeader3.Width = 54;
            // 
            // contextMenuFile
            // 
            this.contextMenuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStop,
            this.menuItemRestart,
            this.toolStripSeparator2,
            this.menuItemStopAll,
            this.toolStripSeparator1,
            this.menuItemDelete});
            this.contextMenuFile.Name = "contextMenuStrip1";
            this.contextMenuFile.Size = new System.Drawing.Size(141, 104);
            this.contextMenuFile.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuFile_Opening);
            // 
            // menuItemStop
            // 
            this.menuItemStop.Name = "menuItemStop";
            this.menuItemStop.Size = new System.Drawing.Size(140, 22);
            this.menuItemStop.Text = "停止(&S)";
            this.menuItemStop.Click += new System.EventHandler(this.menuItemStop_Click);
            // 
            // menuItemRestart
            // 
            this.menuItemRestart.Name = "menuItemRestart";
            this.menuItemRestart.Size = new System.Drawing.Size(140, 22);
            this.menuItemRestart.Text = "重新开始(&R)";
            this.menuItemRestart.Click += new System.EventHandler(this.menuItemRestart_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(137, 6);
            // 
            // menuItemStopAll
            // 
            this.menuItemStopAll.Name = "menuItemStopAll";
            this.menuItemStopAll.Size = new System.Drawing.Size(140, 22);
            this.menuItemStopAll.Text = "停止所有(&A)";
            this.menuItemStopAll.Click += new System.EventHandler(this.menuItemStopAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(140, 22);
            this.menuItemDelete.Text = "删除(&D)";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "gear_1.bmp");
            this.imageList1.Images.SetKeyName(1, "Pause.bmp");
            this.imageList1.Images.SetKeyName(2, "clock.bmp");
            this.imageList1.Images.SetKeyName(3, "Run.bmp");
            this.imageList1.Images.SetKeyName(4, "Control_SaveFileDialog.bmp");
            this.imageList1.Images.SetKeyName(5, "Serious.bmp");
            this.imageList1.Images.SetKeyName(6, "appwindow_database_16.bmp");
            // 
            // ServerWindow
            // 
            this.ClientSize = new System.Drawing.Size(219, 424);
            this.Controls.Add(this.listViewThread);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ServerWindow";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.TabText = "任务管理器";
            this.Text = "任务管理器";
            this.contextMenuFile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public Dictionary<String, WebBrowserEx> BrowserList = new Dictionary<string, WebBrowserEx>();

        public delegate void delegateAdd(int kind, string url, string status, string desc);
        public delegate void delegateUpdate(string url, string status, int state);
        public delegate void delegateRemove(string url);

        public ServerWindow()
        {
            InitializeComponent();      
        }

        /// <summary>
        /// A URL that is already present is ignored, so a second Add keeps the first row's kind,
        /// status and description. New rows start at state 0 of their kind: kind 1 gives image 1
        /// and kind 2 gives image 4. The kind is stored in Tag, which Update and the menu handlers
        /// cast back to int.
        /// </summary>
        public void Add(int kind, string url, string status, string desc)
        {
            int ItemIndex = this.listViewThread.Items.IndexOfKey(url);
            if (ItemIndex < 0)
            {
                ListViewItem item = this.listViewThread.Items.Add(url, url, this.GetImageIndex(kind, 0));
                item.SubItems.Add(status);
                item.SubItems.Add(desc);
                item.Tag = kind;
            }
        }

        /// <summary>
        /// state is the row's state number for its kind, not a position in the image list; for a
        /// kind-1 row, passing 2 shows image 3. Status goes to the second column. An unknown URL is
        /// ignored.
        /// </summary>
        public void Update(string url, string status, int state)
        {
            int ItemIndex = this.listViewThread.Items.IndexOfKey(url);

            if (ItemIndex >= 0)
            {                
                this.listViewThread.Items[ItemIndex].SubItems[1].Text = status;
                this.listViewThread.Items[ItemIndex].ImageIndex = GetImageIndex((int)this.listViewThread.Items[ItemIndex].Tag, state);
            }
        }

        public void Remove(string url)
        {
           this.listViewThread.Items.RemoveByKey(url);
        }

        /// <summary>
        /// Kind 1 maps states 0, 1, 2 (stop, wait, run) to images 1, 2, 3. Kind 2 maps states 0 and
        /// 1 to images 4 and 5. Kinds 3 and 4 map only state 0, to image 6. Any other pair falls
        /// back to image 0.
        /// </summary>
        public int GetImageIndex(int kind, int state)
        {
            switch (kind)
            {
                case 1:
                    switch (state)
                    {
                        case 0: //停止
                            return 1;
                        case 1: //等待
                            return 2;
                        case 2://运行
                            return 3;
                    }
                    break;
                case 2:
                    switch (state)
                    {
                        case 0: //停止
                            return 4;
                        case 1://运行
                            return 5;
                    }
                    break;
                case 3:
                    switch (state)
                    {
                        case 0:
                            return 6;
                    }
                    break;
                case 4:
                    switch (state)
                    {
                        case 0:
                            return 6;
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Only download rows (kind 2) are stopped here, and the row itself is kept.
        /// </summary>
        private void menuItemStop_Click(object sender, EventArgs e)
        {
            if (listViewThread.SelectedItems.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < listViewThread.SelectedItems.Count; i++)
            {
                switch ((int)listViewThread.SelectedItems[i].Tag)
                {
                    case 2: //下载
                        XMLSWebRequest.StopDownload(listViewThread.SelectedItems[i].Text);
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the download again from the row's URL and its description column, then removes
        /// the row. Since only one row can be selected, index 0 and i name the same item.
        /// </summary>
        private void menuItemRestart_Click(object sender, EventArgs e)
        {
            if (listViewThread.SelectedItems.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < listViewThread.SelectedItems.Count; i++)
            {
                if ((int)listViewThread.SelectedItems[i].Tag == 2)
                {
                    XMLSWebRequest.Download(listViewThread.SelectedItems[0].Text, listViewThread.SelectedItems[0].SubItems[2].Text);
                    listViewThread.Items.RemoveByKey(listViewThread.SelectedItems[i].Text);
                }
            }
        }

        /// <summary>
        /// A download row's transfer is stopped before the row is removed; rows of other kinds
        /// stay.
        /// </summary>
        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            if (listViewThread.SelectedItems.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < listViewThread.SelectedItems.Count; i++)
            {
                if ((int)listViewThread.SelectedItems[i].Tag == 2)
                {
                    XMLSWebRequest.StopDownload(listViewThread.SelectedItems[i].Text);
                    listViewThread.Items.RemoveByKey(listViewThread.SelectedItems[i].Text);
                }
            }
        }

        /// <summary>
        /// Stops every download and every task, selected or not, then removes the selected row only
        /// if it is a parsing row (kind 1).
        /// </summary>
        private void menuItemStopAll_Click(object sender, EventArgs e)
        {
            XMLSWebRequest.StopAllDownload();
            XMLSTag.XMLSTask.StopAll();
            for (int i = 0; i < listViewThread.SelectedItems.Count; i++)
            {
                if ((int)listViewThread.SelectedItems[i].Tag == 1)
                {
                    listViewThread.SelectedItems[i].Remove();
                }
            }
        }

        /// <summary>
        /// Every item is re-enabled first so that states from the previous opening do not carry
        /// over. With nothing selected, all four items are disabled. A parsing row allows only Stop
        /// All and Delete, and a polling row only Stop and Stop All. Download and kind-4 rows keep
        /// all four.
        /// </summary>
        private void contextMenuFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            menuItemDelete.Enabled = true;
            menuItemRestart.Enabled = true;
            menuItemStop.Enabled = true;
            menuItemStopAll.Enabled = true;

            if (listViewThread.SelectedItems.Count <= 0)
            {
                menuItemDelete.Enabled = false;
                menuItemRestart.Enabled = false;
                menuItemStop.Enabled = false;
                menuItemStopAll.Enabled = false;
                return;
            }

            if (listViewThread.SelectedItems.Count == 1)
            {
                switch ((int)listViewThread.SelectedItems[0].Tag)
                {                 
                    case 1://解析
                        menuItemRestart.Enabled = false;
                        menuItemStop.Enabled = false;
                        break;
                    case 2://下载
                        break;
                    case 3://轮询
                        menuItemDelete.Enabled = false;
                        menuItemRestart.Enabled = false;
                        break;
                }
            }
        }
    }
}
