/*
 * Builds an administrative-region tree in a combo-box tree control from
 * LocalDict.RegionDictDataSet and lets callers read or set the selection by region code. The tree
 * is rooted at RootRegionCode, which defaults to "650000". GenTreeView clears the tree, caches the
 * table on first use and calls SetTreeView. SetTreeView adds the root row, or every row without an
 * UPPER_CODE when the root is empty. GenChildTreeView then attaches the rows whose UPPER_CODE
 * equals the parent's REGION_CODE. Each node's Tag holds its REGION_CODE, which CurrentRegionCode
 * returns and its setter searches for.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    ///  行政区划的TreeView
    /// <para>用齐数据库的主域名称显示树菜单</para>
    /// <para> 适用于窗体（如修改窗体）只需重新刷新treeview中得数据就可以从新显示</para>
    /// </summary>
    public class RegionComboxTreeView : BaseLib.ComboBoxTreeView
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
        DataTable regionDT;
        /// <summary>
        /// Root used until RootRegionCode is set; both constructors build the tree from it at once.
        /// </summary>
        string _RootRegionCode = "650000";


        /// <summary>
        /// 初始化类的新实例
        /// </summary>

        public RegionComboxTreeView()
        {
            // The tree is filled during construction, so the shared region set has to be reachable
            // before the control is created at run time.
            InitializeComponent();
                //获取数据集
                GenTreeView(_RootRegionCode);

        }

        /// <summary>
        /// 初始化类的新实例，包含容器组件
        /// </summary>
        /// <param name="container"></param>

        public RegionComboxTreeView(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows.Forms 类撰写设计器支持所必需的
            ///
            container.Add(this);
            InitializeComponent();
            //获取数据集
            GenTreeView(_RootRegionCode);
        }

        /// <summary>
        /// 显示根代码下的树
        /// </summary>
        [Description("地区根代码，如新疆则取650000")]
        [Browsable(true)]
        [DefaultValue("650000")]
        public string RootRegionCode
        {
            get
            {
                return this._RootRegionCode;
            }
            set
            {
                this._RootRegionCode = value;
                // Any assigned value rebuilds the tree; an empty string shows every region that
                // has no UPPER_CODE as a root.
                GenTreeView(value);
            }
        }


        /// <summary>
        /// 生成树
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
                    if (regionDT == null)
                    {
                         regionDT = LocalDict.RegionDictDataSet.Tables[0];
                    }
                       
                    SetTreeView(rootCode);
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as an unloaded region set, is shown here, and the tree keeps
                // the nodes added before it.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 生成treeview的根节点
        /// </summary>
        /// <param name="rootCode">treeview根节点code</param>
        private void SetTreeView(string rootCode)
        {
            if (regionDT != null)
            {
                TreeNode node, childNode;

                foreach (DataRow row in regionDT.Rows)
                {
                    // With an empty root, each row whose UPPER_CODE is DBNull becomes a top-level
                    // node; otherwise only rows whose REGION_CODE equals the root do, so "650000"
                    // gives one root and its descendants.
                    if (string.IsNullOrEmpty(rootCode) && row["UPPER_CODE"] == System.DBNull.Value)
                    {
                        node = new TreeNode();
                        node.Text = row["REGION_NAME"].ToString();
                        node.Tag = row["REGION_CODE"].ToString();
                        TreeView.Nodes.Add(node);
                        GenChildTreeView(node, row["REGION_CODE"].ToString());
                        // Runs after each root is added, so every subtree built so far ends up
                        // fully expanded.
                        TreeView.ExpandAll();
                    }
                    else if (rootCode.ToString() == row["REGION_CODE"].ToString())
                    {
                        childNode = new TreeNode();
                        childNode.Text = row["REGION_NAME"].ToString();
                        childNode.Tag = row["REGION_CODE"].ToString();
                        TreeView.Nodes.Add(childNode);
                        GenChildTreeView(childNode, row["REGION_CODE"].ToString());
                        TreeView.ExpandAll();
                    }
                }
            }
        }



        /// <summary>
        /// 生成树的子节点
        /// </summary>
        /// <param name="node">父节点</param>
        /// <param name="parentId">父节点的id（行政区划代码）</param>
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            TreeNode childNode;

            // Each call scans every row, so a tree of n regions costs about n full passes over the
            // table.
            foreach (DataRow row in regionDT.Rows)
            {
                // A DBNull UPPER_CODE converts to "" and so never matches a non-empty parent code.
                if (parentId == row["UPPER_CODE"].ToString())
                {
                    childNode = new TreeNode();
                    childNode.Text = row["REGION_NAME"].ToString();
                    childNode.Tag = row["REGION_CODE"].ToString();
                    node.Nodes.Add(childNode);
                    GenChildTreeView(childNode, row["REGION_CODE"].ToString());
                }
            }
        }

        /// <summary>
        /// 获取树中当前选中节点的行政区划代码
        /// </summary>
        public string CurrentRegionCode
        {
            get
            {
                // Returns the selected node's REGION_CODE, or "" when nothing is selected or the
                // node has no Tag.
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
                    if (!DesignMode)
                    {
                        // The search walks top-level nodes and then their subtrees depth first; a
                        // code not found in the tree leaves the selection and text unchanged.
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
        /// <param name="regionCode"></param>
        private void SetSelectNode(TreeNode ParentNode, string regionCode)
        {
            foreach (TreeNode node in ParentNode.Nodes)
            {
                // A node whose Tag is null or empty is skipped together with its whole subtree.
                if ((node.Tag != null) && (!string.IsNullOrEmpty(node.Tag.ToString())))
                {
                    // The break ends only this level's loop; callers higher up keep scanning their
                    // remaining nodes.
                    if (node.Tag.ToString() == regionCode)
                    {
                        TreeView.SelectedNode = node;
                        this.Text = node.Text;
                        break;
                    }
                    else
                    {
                        SetSelectNode(node, regionCode);
                    }
                }
            }
        }
    }
}
