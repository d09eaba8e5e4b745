/*
 * Builds a dockable navigation tree from every subdirectory of XMLSGlobal.Directory that holds a
 * readable data\start.xml file. Each XML element becomes a tree node: an element with children
 * becomes a folder, and a childless one becomes a link whose address is resolved against its
 * directory. Clicking a link passes its link and target to Program.MainForm.OpenWindow. The form's
 * image list is shared state: slots 0 and 1 hold the designer's folder and link icons, and custom
 * icons are appended after them, so a reload trims the list back to two.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using WeifenLuo.WinFormsUI.Docking;
using XMLS;


namespace Welneza
{
    /// <summary>
    /// 应用资源管理窗口
    /// </summary>
    public partial class ApplyExplorer : DockContent
    {
        /// <summary>
        /// 构造实例
        /// </summary>
        public ApplyExplorer( )
        {
            InitializeComponent( );
        }

        #region Event Handlers

        // notify treeViewApp about RightToLeftLayout changes
        protected override void OnRightToLeftLayoutChanged( EventArgs e )
        {
            base.OnRightToLeftLayoutChanged( e );
            // The tree fills the whole window, so it is given the form's layout direction.
            this.treeViewApp.RightToLeftLayout = this.RightToLeftLayout;
        }

        private void ApplyExplorer_Load( object sender, EventArgs e )   //初始化导航菜单
        {
            // Uri.LocalPath turns the stored directory string, which may be a file URI, into a
            // plain local path.
            DirectoryInfo dir = new DirectoryInfo( new Uri( XMLSGlobal.Directory ).LocalPath );
            foreach ( DirectoryInfo d in dir.GetDirectories( ) )
            {
                // The result is ignored, so a subdirectory without a loadable start.xml adds no
                // entries and gives no message.
                loadTree( this.treeViewApp.Nodes, d );
            }
        }
        /// <summary>
        /// 创建出菜单
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        private bool loadTree( TreeNodeCollection parent, DirectoryInfo dir )
        {
            string xmlfile = dir.FullName + "\\data\\start.xml"; //配置文件
            try
            {
                XmlDocument doc = new XmlDocument( );
                // With no resolver, the document loads without fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load( xmlfile );

                XmlElement root = doc.DocumentElement;

                loadNode( parent, dir, root );
            }
            catch
            {
                // Any failure returns false: a missing file, bad XML, or a cast error thrown in
                // loadNode. Nodes that loadNode added before the failure stay in the tree.
                return false;
            }

            return true;
        }
        /// <summary>
        /// 创建菜单的树形结构
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="dir"></param>
        /// <param name="root"></param>
        private void loadNode( TreeNodeCollection parent, DirectoryInfo dir, XmlNode root )
        {
            TreeNodeTag tag;
            TreeNode node;
            string imagefile;
            Image img;
            // Every child must be an element. A comment or text child makes the XmlElement cast
            // throw, which ends loading for this directory.
            foreach ( XmlNode n in root )
            {
                tag = new TreeNodeTag( );
                tag.Text = ( ( XmlElement )n ).GetAttribute( "text" );
                tag.Link = ( ( XmlElement )n ).GetAttribute( "link" );
                if ( tag.Link.StartsWith( "?" ) )
                {
                    tag.Link = "about:" + dir.Name + tag.Link;
                }
                else if ( ! tag.Link.Contains( "://" ) )
                {
                    tag.Link = dir.FullName + tag.Link;
                }
                tag.Target = ( ( XmlElement )n ).GetAttribute( "target" );
                node = new TreeNode( tag.Text ); //菜单控件

                if ( n.HasChildNodes )
                {
                    tag.NodeType = TreeNodeTagType.Folder;
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                    // The nested elements are resolved against the same directory.
                    loadNode( node.Nodes, dir, n );
                }
                else
                {
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    tag.NodeType = TreeNodeTagType.Link;
                }

                imagefile = ( ( XmlElement )n ).GetAttribute( "icon" );
                if ( imagefile != "" )  //菜单子项图片路径
                {
                    // The icon path is joined to the directory the same way links are.
                    imagefile = dir.FullName + imagefile;
                    if ( File.Exists( imagefile ) )
                    {
                        img = Image.FromFile( imagefile );
                        imageList1.Images.Add( img );
                        img.Dispose( );

                        // The image just added is the last one in the list, so its index is Count
                        // - 1. Each node that has an icon adds its own copy.
                        node.ImageIndex = imageList1.Images.Count - 1;
                        node.SelectedImageIndex = imageList1.Images.Count - 1;
                    }
                }

                // The click handler reads this tag back with a cast.
                node.Tag = tag;
                parent.Add( node );
            }
        }

        private void treeViewApp_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
        {
            // The node under the pointer is selected for any mouse button, but only a left click
            // acts on it.
            this.treeViewApp.SelectedNode = this.treeViewApp.GetNodeAt( e.X, e.Y );
            if ( e.Button == MouseButtons.Left && this.treeViewApp.SelectedNode != null )
            {
                TreeNodeTag tag = ( TreeNodeTag )this.treeViewApp.SelectedNode.Tag;

                // The designer hides the plus/minus buttons, so clicking a folder is the way to
                // expand or collapse it.
                if ( tag.NodeType == TreeNodeTagType.Folder )
                {
                    if ( this.treeViewApp.SelectedNode.IsExpanded )
                    {
                        this.treeViewApp.SelectedNode.Collapse( );
                    }
                    else
                    {
                        this.treeViewApp.SelectedNode.Expand( );
                    }
                }
                else
                {
                    Program.MainForm.OpenWindow( tag.Link, tag.Target );
                }
            }
        }

        private void openMenuItem_Click( object sender, EventArgs e )
        {
            Process.Start( "explorer.exe", new Uri( XMLSGlobal.Directory ).LocalPath );
        }

        private void reloadMenuItem_Click( object sender, EventArgs e )
        {
            // Clearing first stops a reload from duplicating every entry; the app icons past the
            // designer's two are loaded again.
            this.treeViewApp.Nodes.Clear( );
            while ( imageList1.Images.Count > 2 )
            {
                // Slots 0 and 1 are the designer's folder and link icons.
                imageList1.Images.RemoveAt( 2 );
            }
            DirectoryInfo dir = new DirectoryInfo( new Uri( XMLSGlobal.Directory ).LocalPath );
            foreach ( DirectoryInfo d in dir.GetDirectories( ) )
            {
                loadTree( this.treeViewApp.Nodes, d );
            }
        }

        #endregion
    }
}
