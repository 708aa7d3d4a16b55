/*
 * A tree-style drop-down for picking a region from the REGION_DICT table of regionDS, whose rows
 * carry REGION_CODE, REGION_NAME and UPPER_CODE. GenTreeView builds the tree from either the
 * parentless rows or one named row. It recurses through GenChildTreeView to hang each row under
 * the row whose code equals its UPPER_CODE, and every node keeps its code in Tag. RegionCode then
 * reads the code of the selected node, or walks the built tree to select a node by code, so the
 * tree must be generated before codes are set.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 区域选择下拉框TreeView控件
    /// </summary>
	public class regionComboxTreeView : ComboBoxTreeView
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts as an empty DataSet. GenTreeView needs a REGION_DICT table in it: Tables returns
        /// null for a missing name, and the loop then throws.
        /// </summary>
        private DataSet _regionDS = new DataSet();
        public regionComboxTreeView()
        {
            InitializeComponent();
        }
        public regionComboxTreeView(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        [Browsable(true),  Description("绑定区域数据源ds"), DefaultValue(0)]//winform设计器识别属性。
        public DataSet regionDS
        {
            get { return _regionDS; }
            set { _regionDS = value; }
        }
        public void GenTreeView()
        {
            
            try
            {
                // At design time nothing is built.
                if (!DesignMode)
                {
                    foreach (DataRow currRow in _regionDS.Tables["REGION_DICT"].Rows)
                    {
                        // A DBNull UPPER_CODE marks a root. Nodes are appended to any already
                        // present.
                        if (Convert.IsDBNull(currRow["UPPER_CODE"]))
                        {
                            TreeNode itemNode = new TreeNode();
                            itemNode.Text = currRow["REGION_NAME"].ToString();
                            itemNode.Tag = currRow["REGION_CODE"].ToString();
                            this.TreeView.Nodes.Add(itemNode);
                            GenChildTreeView(itemNode, currRow["REGION_CODE"].ToString());
                            itemNode.Expand();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors from a missing table or column show in a message box; the other overload
                // lets them propagate.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        public void GenTreeView(string regionCode)
        {
            if (!DesignMode)
            {
                foreach (DataRow currRow in _regionDS.Tables["REGION_DICT"].Rows)
                {
                    // Every row with this code becomes a root, and its subtree is built below it.
                    if (regionCode == currRow["REGION_CODE"].ToString())
                    {
                        TreeNode itemNode = new TreeNode();
                        itemNode.Text = currRow["REGION_NAME"].ToString();
                        itemNode.Tag = currRow["REGION_CODE"].ToString();
                        this.TreeView.Nodes.Add(itemNode);
                        GenChildTreeView(itemNode, currRow["REGION_CODE"].ToString());
                        itemNode.Expand();
                    }
                }
            }
        }
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            foreach (DataRow currRow in _regionDS.Tables["REGION_DICT"].Rows)
            {
                // DBNull.ToString() is empty, so root rows match no non-empty parent code.
                // Example: rows 11 (no parent) and 1101 (parent 11) give node 11 with child 1101.
                // Each call scans the whole table.
                if (parentId == currRow["UPPER_CODE"].ToString())
                {
                    TreeNode itemNode = new TreeNode();
                    itemNode.Text = currRow["REGION_NAME"].ToString();
                    itemNode.Tag = currRow["REGION_CODE"].ToString();
                    node.Nodes.Add(itemNode);
                    GenChildTreeView(itemNode, currRow["REGION_CODE"].ToString());
                }
            }
        }
        public string RegionCode
        {
            get 
            {
                // SelectTreeViewNode comes from the base class; no selection or a null Tag gives
                // "".
                if (SelectTreeViewNode != null && null != SelectTreeViewNode.Tag)
                    return SelectTreeViewNode.Tag.ToString();
                else
                    return "";
            }
            set 
            {
                if (value != "")
                {
                    if (!DesignMode)
                    {
                        foreach (TreeNode node in this.TreeView.Nodes)
                        {
                            // Nodes whose Tag is null or empty are skipped together with their
                            // subtrees.
                            if (node.Tag != null && !string.IsNullOrEmpty(node.Tag.ToString()))
                            {
                                if (node.Tag.ToString() == value)
                                {
                                    this.TreeView.SelectedNode = node;
                                    this.Text = node.Text;
                                    // This break stops only the root loop. A match found inside
                                    // SetSelectNode does not stop it, so the walk goes on into
                                    // later branches.
                                    break;
                                }
                                SetSelectNode(node, value);
                            }
                        }
                    }
                }
                else
                {
                    // Only the text is cleared; the selected node stays, so the getter still
                    // returns its code.
                    this.Text = "";
                }
            }
        }
        private void SetSelectNode(TreeNode ParentNode, string regionCode)
        {
            foreach (TreeNode node in ParentNode.Nodes)
            {
                if (node.Tag != null && !string.IsNullOrEmpty(node.Tag.ToString()))
                {
                    if (node.Tag.ToString() == regionCode)
                    {
                        this.TreeView.SelectedNode = node;
                        this.Text = node.Text;
                        break;
                    }
                    SetSelectNode(node, regionCode);
                }
            }
        }

        
		#region 组件设计器生成的代码
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region 组件设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new  System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}
}
