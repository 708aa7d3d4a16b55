/*
 * A ComboBox whose drop-down is a TreeView hosted in a ToolStripControlHost inside a
 * ToolStripDropDown. WndProc intercepts left-button presses and opens that drop-down just below
 * the box instead of the native list. A left click on a node's text area then selects the node,
 * copies its text into the box and closes the drop-down. The tree is created once in the
 * constructor and afterwards reached only through the host.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 下拉框TreeView控件：下拉部分是一棵树，单击节点即选中该节点、显示其文本并收起。
    /// 与ComboboxListView相同，树放在ToolStripDropDown中显示。
    /// </summary>
    public class ComboBoxTreeView : ComboBox
    {
        private ToolStripControlHost treeViewHost;
        private ToolStripDropDown dropDown;

        public ComboBoxTreeView()
        {
            TreeView treeView = new TreeView();
            treeView.BorderStyle = BorderStyle.FixedSingle;
            treeView.HideSelection = false;
            // This handler is the only code here that changes the box text, so selecting a node
            // with the keyboard inside the tree leaves Text unchanged.
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);

            treeViewHost = new ToolStripControlHost(treeView);
            treeViewHost.Dock = DockStyle.Fill;
            dropDown = new ToolStripDropDown();
            dropDown.Items.Add(treeViewHost);
        }

        /// <summary>
        /// 下拉显示的树
        /// </summary>
        public TreeView TreeView
        {
            get { return this.treeViewHost.Control as TreeView; }
        }

        /// <summary>
        /// 当前选中的节点（单击选中，或代码设置TreeView.SelectedNode）
        /// </summary>
        public TreeNode SelectTreeViewNode
        {
            get { return TreeView.SelectedNode; }
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // 单击展开/收起符号只展开节点，不选中
            if (e.Button != MouseButtons.Left || e.X < e.Node.Bounds.Left)
                return;
            TreeView.SelectedNode = e.Node;
            this.Text = e.Node.Text;
            this.dropDown.Close();
        }

        //显示下拉树
        private void ShowDropDown()
        {
            if (this.dropDown != null)
            {
                // 树用下拉框的字体（否则用下拉菜单的字体）
                this.TreeView.Font = this.Font;
                // The tree is two pixels narrower than DropDownWidth and as tall as
                // DropDownHeight, so those ComboBox properties size the tree.
                this.treeViewHost.Size = new Size(this.DropDownWidth - 2, this.DropDownHeight);
                this.dropDown.Show(this, 0, this.Height);
            }
        }

        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x203;

        /// <summary>
        /// Windows left-button down and double-click messages never reach the base ComboBox. Every
        /// other message, keyboard input included, is still passed to the base.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 左键不交给ComboBox，只弹出树
            if (m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_LBUTTONDOWN)
            {
                this.ShowDropDown();
            }
            else
                base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.dropDown != null)
                {
                    // dropDown is set to null after disposal, which is why ShowDropDown checks it
                    // before use.
                    dropDown.Dispose();
                    dropDown = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
