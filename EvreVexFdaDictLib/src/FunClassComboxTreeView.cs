/*
 * Builds a drug function-class tree in a combo-box tree control from LocalDict.FuncClassDataSet
 * and lets callers read or set the selected class by its integer id. GenTreeView clears the tree
 * and takes every row whose UPPER_ID is empty or "0" as a top-level node. GenChildTreeView then
 * adds the rows whose UPPER_ID equals that node's FCLASS_ID and recurses into each. Every node
 * carries FCLASS_ID in Tag and ToolTipText and the class name in Text and Name. FunClassId
 * converts the selected Tag to int, and its setter searches the built tree depth first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    /// 药品分类的TreeView
    /// <para>使用数据集中的（FnClassCodeSubID域名称显示树菜单</para>
    /// </summary>
    public class FunClassComboxTreeView : BaseLib.ComboBoxTreeView
    {
        /// <summary>
        /// Reassigned from LocalDict on each GenTreeView run; GenChildTreeView scans its first
        /// table for every node added.
        /// </summary>
        DataSet functionDataSet;


        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 初始化函数分类树菜单
        /// </summary>
        public FunClassComboxTreeView()
        {
            // The tree is filled during construction, so the shared function-class set has to be
            // reachable before the control is created at run time.
            InitializeComponent();
            // 初始化菜单
            GenTreeView();
        }

        /// <summary>
        /// 初始化函数分类树菜单,用于初始化时进行非空判断处理
        /// </summary>
        /// <param name="container"></param>
        public FunClassComboxTreeView(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows.Forms 类撰写设计器支持所必需的
            ///
            container.Add(this);
            InitializeComponent();
            // 初始化菜单
            GenTreeView();
        }

        /// <summary>
        /// 绑定的药品分类数据源ds
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("绑定的药品分类数据源ds")]
        public DataSet FunctionDataSet
        {
            get
            {
                // Null until GenTreeView has run outside the designer; with no setter, the
                // property only exposes the set last read from LocalDict.
                return functionDataSet;
            }
        }


        /// <summary>
        /// 生成Tree
        /// </summary>
        public void GenTreeView()
        {
            // Public, so callers can rebuild the tree; each call clears the old nodes and reads
            // the shared set again.
            try
            {
                if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
                {
                    TreeView.Nodes.Clear();
                    functionDataSet = LocalDict.FuncClassDataSet;

                    string upperFNCodeId;
                    TreeNode node;

                    foreach (DataRow row in functionDataSet.Tables[0].Rows)
                    {
                        upperFNCodeId = row["UPPER_ID"].ToString();

                        // A missing or "0" parent marks a top-level class: a row with UPPER_ID "0"
                        // and FCLASS_ID "12" becomes a root whose children are the rows with
                        // UPPER_ID "12".
                        if (string.IsNullOrEmpty(upperFNCodeId) || (upperFNCodeId == "0"))
                        {
                            node = new TreeNode();
                            node.Text = row["FCLASS_NAME"].ToString();
                            node.Name = row["FCLASS_NAME"].ToString();
                            node.ToolTipText = row["FCLASS_ID"].ToString();
                            // Roots keep the raw cell value in Tag while children store its
                            // string; both are compared by ToString in the setter and converted by
                            // Convert.ToInt32 in the getter.
                            node.Tag = row["FCLASS_ID"];

                            TreeView.Nodes.Add(node);

                            GenChildTreeView(node, row["FCLASS_ID"].ToString());
                            // Only this root's subtree is expanded, after all of its descendants
                            // have been added.
                            node.ExpandAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unloaded set, is shown here, and the tree keeps the
                // nodes added before it.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 生成Child节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="parentId"></param>
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            TreeNode childNode;
            foreach (DataRow row in functionDataSet.Tables[0].Rows)
            {
                // Parent and child are matched on the string forms of FCLASS_ID and UPPER_ID, so a
                // numeric id 12 matches an UPPER_ID of "12".
                if (parentId == row["UPPER_ID"].ToString())
                {
                    childNode = new TreeNode();
                    childNode.Text = row["FCLASS_NAME"].ToString();
                    childNode.Name = row["FCLASS_NAME"].ToString();
                    childNode.ToolTipText = row["FCLASS_ID"].ToString();
                    childNode.Tag = row["FCLASS_ID"].ToString();
                    node.Nodes.Add(childNode);
                    //找当前树已是最末级节点（所包含的下层节点）
                    GenChildTreeView(childNode, row["FCLASS_ID"].ToString());
                }
            }

        }

        /// <summary>
        /// 获取树中当前选中节点的所属功能分类代码
        /// </summary>
        public int FunClassId
        {
            get
            {
                // With no selection the getter returns 0; a Tag that is not numeric makes
                // Convert.ToInt32 throw.
                if ((SelectTreeViewNode != null) && (SelectTreeViewNode.Tag != null))
                {
                    return Convert.ToInt32(SelectTreeViewNode.Tag);
                }
                return 0;
            }
            set
            {
                // 0 means no selection and clears the text and the tree's selection.
                if (value != 0)
                {
                    // The id is compared as its decimal string with each Tag's string; an id not
                    // found in the tree leaves the selection and text unchanged.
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
                                    // later top-level nodes, so with unique ids only the one match
                                    // is selected.
                                    SetSelectNode(node, value.ToString());
                                }
                            }
                        }
                    }
                }
                else
                {
                    TreeView.SelectedNode = null;
                    this.Text = "";
                }
            }
        }

        /// <summary>
        /// 用于选中节点设置
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="funClassId"></param>
        private void SetSelectNode(TreeNode ParentNode, string funClassId)
        {
            foreach (TreeNode node in ParentNode.Nodes)
            {
                // A node whose Tag is null or empty is skipped together with its whole subtree.
                if ((node.Tag != null) && (!string.IsNullOrEmpty(node.Tag.ToString())))
                {
                    // The break ends only this level's loop; callers higher up keep scanning their
                    // remaining nodes.
                    if (node.Tag.ToString() == funClassId)
                    {
                        TreeView.SelectedNode = node;
                        this.Text = node.Text;
                        break;
                    }
                    else
                    {
                        SetSelectNode(node, funClassId);
                    }
                }
            }
        }

        /// <summary>
        ///  clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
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
    }

}
