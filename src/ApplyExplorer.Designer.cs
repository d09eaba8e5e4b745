namespace Welneza
{
    partial class ApplyExplorer
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeViewApp;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadMenuItem;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent( )
        {
            this.components = new System.ComponentModel.Container( );
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ApplyExplorer ) );
            this.treeViewApp = new System.Windows.Forms.TreeView( );
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.reloadMenuItem = new System.Windows.Forms.ToolStripMenuItem( );
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.contextMenuStrip1.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // treeViewApp
            // 
            this.treeViewApp.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewApp.ImageIndex = 0;
            this.treeViewApp.ImageList = this.imageList1;
            this.treeViewApp.Indent = 19;
            this.treeViewApp.ItemHeight = 30;
            this.treeViewApp.Location = new System.Drawing.Point( 0, 24 );
            this.treeViewApp.Name = "treeViewApp";
            this.treeViewApp.SelectedImageIndex = 0;
            this.treeViewApp.ShowPlusMinus = false;
            this.treeViewApp.ShowRootLines = false;
            this.treeViewApp.Size = new System.Drawing.Size( 245, 297 );
            this.treeViewApp.TabIndex = 0;
            this.treeViewApp.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.treeViewApp_NodeMouseClick );
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[ ] {
            this.openMenuItem,
            this.reloadMenuItem} );
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size( 179, 48 );
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Size = new System.Drawing.Size( 178, 22 );
            this.openMenuItem.Text = "打开应用文件夹(&O)";
            this.openMenuItem.Click += new System.EventHandler( this.openMenuItem_Click );
            // 
            // reloadMenuItem
            // 
            this.reloadMenuItem.Name = "reloadMenuItem";
            this.reloadMenuItem.Size = new System.Drawing.Size( 178, 22 );
            this.reloadMenuItem.Text = "刷新(&R)";
            this.reloadMenuItem.Click += new System.EventHandler( this.reloadMenuItem_Click );
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Black;
            this.imageList1.Images.SetKeyName( 0, "Folder_Open.png" );
            this.imageList1.Images.SetKeyName( 1, "run_build_file.png" );
            // 
            // ApplyExplorer
            // 
            this.ClientSize = new System.Drawing.Size( 245, 322 );
            this.Controls.Add( this.treeViewApp );
            this.DockAreas = ( ( WeifenLuo.WinFormsUI.Docking.DockAreas )( ( ( ( WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight )
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop )
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom ) ) );
            this.Font = new System.Drawing.Font( "宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 134 ) ) );
            this.HideOnClose = true;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "ApplyExplorer";
            this.Padding = new System.Windows.Forms.Padding( 0, 24, 0, 1 );
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.TabText = "应用管理器";
            this.Text = "应用管理器";
            this.Load += new System.EventHandler( this.ApplyExplorer_Load );
            this.contextMenuStrip1.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion
    }
}
