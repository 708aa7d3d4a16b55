/*
 * Builds a department tree in a combo-box tree control from LocalDict's department table and lets
 * callers read or set the selection by department code. The tree is rooted at the row whose
 * DEPT_ID equals RootDeptCode, which defaults to "65". GenTreeView clears the nodes, caches the
 * table on first use and calls SetTreeView. SetTreeView adds the root node, and GenChildTreeView
 * recursively attaches children found by id prefix rather than by a parent column. Every node's
 * Tag holds its DEPT_ID string, which CurrentDeptCode returns and its setter searches for.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EvreVex.BaseVFL;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    ///  机构的TreeView
    /// <para>用齐数据库的主域名称显示树菜单</para>
    /// <para> 适用于窗体（如修改窗体）只需重新刷新treeview中得数据就可以从新显示</para>
    /// </summary>
    public class DeptComboxTreeView : BaseLib.ComboBoxTreeView
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 销毁资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components before the base control's own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Loaded on the first build and reused by every later rebuild, including rebuilds after a
        /// root change.
        /// </summary>
        DataTable deptDT;
        /// <summary>
        /// Root used until RootDeptCode is set; both constructors build the tree from it at once.
        /// </summary>
        string _RootDeptCode= "65";

        /// <summary>
        /// 初始化类的新实例
        /// </summary>
        public DeptComboxTreeView()
        {
            InitializeComponent();
            // The tree is filled during construction, so LocalDict's department set has to be
            // reachable before the control is created at run time.
            GenTreeView(_RootDeptCode);
        }

        /// <summary>
        /// 初始化类的新实例，包含容器组件
        /// </summary>
        /// <param name="container"></param>
        public DeptComboxTreeView(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows.Forms 类撰写设计器支持所必需的
            ///
            container.Add(this);
            InitializeComponent();
            GenTreeView(_RootDeptCode);
        }

        /// <summary>
        /// 机构根代码
        /// </summary>
        [Browsable(true)]
        [DefaultValue("65")]
        [Description("机构根代码，如新疆则取65")]
        public string RootDeptCode
        {
            get
            {
                return this._RootDeptCode;
            }
            set
            {
                this._RootDeptCode = value;
                 // A null or empty root is stored but leaves the current tree as it was.
                 if (!string.IsNullOrEmpty(value))
                 {
                     GenTreeView(value);
                 }
            }
        }

        /// <summary>
        /// 生成TreeView
        /// </summary>
        /// <param name="rootCode">根代码</param>
        private void GenTreeView(string rootCode)
        {
            try
            {
                // In the designer the dictionary is not read and the tree stays empty.
                if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                {
                    // Clearing first makes each call a full rebuild rather than an addition to the
                    // old nodes.
                    TreeView.Nodes.Clear();
                    if (deptDT == null)
                    {
                        deptDT = LocalDict.DeptDataSet.Tables[0];
                    }
                      
                    SetTreeView(rootCode);
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as an unloaded department set, is shown here, and the tree
                // keeps whatever nodes were added before it.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 生成treeview的根节点
        /// </summary>
        /// <param name="rootCode">treeview根节点code</param>
        private void SetTreeView(string rootCode)
        {
            if (deptDT != null)
            {
                TreeNode node;

                foreach (DataRow row in deptDT.Rows)
                {
                    // Each row whose DEPT_ID equals the root becomes a top-level node, so
                    // duplicate ids give several roots and no match leaves the tree empty.
                    if (rootCode.ToString() == row["DEPT_ID"].ToString())
                    {
                        node = new TreeNode();
                        node.Text = row["DEPT_NAME"].ToString();
                        node.Tag = row["DEPT_ID"].ToString();
                        TreeView.Nodes.Add(node);
                        // Children of the root are attached before the next row is checked, so the
                        // root's whole subtree exists when ExpandAll runs.
                        GenChildTreeView(node, row["DEPT_ID"].ToString());
                        TreeView.ExpandAll();
                    }
                }
            }
        }

        /// <summary>
        /// 生成树的子节点
        /// </summary>
        /// <param name="node">父节点</param>
        /// <param name="parentId">父节点的id（机构代码）</param>
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            TreeNode childNode;

            // Each call scans every row, so a tree of n departments costs about n full passes over
            // the table.
            foreach (DataRow row in deptDT.Rows)
            {
                // A child's id is its parent's id with trailing zeros trimmed plus two more
                // characters. For example, "6500" trims to "65" and matches "6501", but not
                // itself. An id shorter than 2 characters makes Substring throw, which ends the
                // build in GenTreeView's message box.
                if (row["DEPT_ID"].ToString() != parentId && CurrencyMethod.TrimEndZero(parentId,'0') == row["DEPT_ID"].ToString().Substring(0, row["DEPT_ID"].ToString().Length - 2))
                {
                    childNode = new TreeNode();
                    childNode.Text = row["DEPT_NAME"].ToString();
                    childNode.Tag = row["DEPT_ID"].ToString();
                    node.Nodes.Add(childNode);
                    GenChildTreeView(childNode, row["DEPT_ID"].ToString());
                }
            }
        }

        /// <summary>
        /// 获取树中当前选中节点的机构代码
        /// </summary>
        public string CurrentDeptCode
        {
            get
            {
                // Returns the selected node's DEPT_ID, or "" when nothing is selected or the node
                // has no Tag.
                if ((SelectTreeViewNode != null) && (SelectTreeViewNode.Tag != null))
                {
                    return SelectTreeViewNode.Tag.ToString();
                }
                return "";
            }
            set
            {
                if ((value != null) && (value != ""))
                {
                    // The search walks top-level nodes and then their subtrees depth first; a code
                    // not found in the tree leaves the selection and text unchanged.
                    if (!DesignMode)
                    {
                        foreach (TreeNode node in TreeView.Nodes)
                        {
                            if ((node.Tag != null) && (!string.IsNullOrEmpty(node.Tag.ToString())))
                            {
                                if (node.Tag.ToString() == value.ToString())
                                {
                                    TreeView.SelectedNode = node;
                                    this.Text = node.Text;
                                    break;
                                }
                                else
                                {
                                    // After a match inside a subtree the outer loop still visits
                                    // later top-level nodes, so with unique codes only the one
                                    // match is selected.
                                    SetSelectNode(node, value.ToString());
                                }
                            }
                        
                        }
                    }
        
                }
                else
                {
                    // An empty or null code clears the displayed text and the tree's selection.
                    TreeView.SelectedNode = null;
                    this.Text = "";
                }
            }
        }

        /// <summary>
        /// 用于选中节点设置
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="deptCode"></param>
        private void SetSelectNode(TreeNode ParentNode, string deptCode)
        {
            foreach (TreeNode node in ParentNode.Nodes)
            {
                // A node whose Tag is null or empty is skipped together with its whole subtree.
                if ((node.Tag != null) && (!string.IsNullOrEmpty(node.Tag.ToString())))
                {
                    // The break ends only this level's loop; callers higher up keep scanning their
                    // remaining nodes.
                    if (node.Tag.ToString() == deptCode)
                    {
                        TreeView.SelectedNode = node;
                        this.Text = node.Text;
                        break;
                    }
                    else
                    {
                        SetSelectNode(node, deptCode);
                    }
                }
                
            }
        }
    }
}
