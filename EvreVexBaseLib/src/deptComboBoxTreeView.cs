/*
 * Fills a combo box's drop-down tree with departments from a DataSet's DEPT_ORGAN table and maps
 * between the selected node and a department id. Assigning deptDS builds the tree from the row
 * whose DEPT_ID is 65, then adds every row whose UPPER_ID names a node's id beneath that node,
 * recursively. Each node holds the department name as its text and the id as a string in its Tag.
 * SelectedDeptId reads that Tag back as an integer and, when set, searches the tree for a matching
 * Tag.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace EvreVex.BaseLib
{
    public class deptComboBoxTreeView : ComboBoxTreeView
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Last DataSet passed to GenTreeView; the recursive child builder reads its DEPT_ORGAN
        /// table.
        /// </summary>
        private DataSet _deptDS = null;

        #region Form components



        public deptComboBoxTreeView()
        {
            InitializeComponent();
        }



        #endregion

        #region Properties

        /// <summary>
        /// 绑定区域数据源ds
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Description("绑定区域数据源ds"), System.ComponentModel.DefaultValue(0)]
        public DataSet deptDS
        {
            get
            {
                return _deptDS;
            }
            set
            {
                _deptDS = value;
                // Rebuilds the tree at once, rooted at department id 65.
                GenTreeView(_deptDS, 65);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the deptComboBoxTreeView class.
        /// </summary>
        public deptComboBoxTreeView(System.ComponentModel.IContainer container)
        {
            // Registers with the designer container before the components container is created.
            container.Add(this);
            InitializeComponent();
        }

        #region Method

        public void GenTreeView(DataSet deptSet, Int32 MyDeptId)
        {
            // A null DataSet leaves the current tree and the stored DataSet unchanged.
            if (null == deptSet) return;
            _deptDS = deptSet;
            TreeView.Nodes.Clear();
            TreeNode tn;
            foreach (DataRow dr in _deptDS.Tables["DEPT_ORGAN"].Rows)
            {
                // Ids are compared as strings, so a row matches only when its DEPT_ID text equals
                // the id's decimal text, such as "65".
                if (MyDeptId.ToString() == dr["DEPT_ID"].ToString())
                {
                    tn = new TreeNode();
                    tn.Text = dr["DEPT_NAME"].ToString();
                    tn.Tag = dr["DEPT_ID"].ToString();
                    TreeView.Nodes.Add(tn);
                    GenChildTreeView(tn, dr["DEPT_ID"].ToString());
                    TreeView.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Each call scans every row again for those whose UPPER_ID equals parentId and recurses on
        /// each, so the UPPER_ID links must not loop back on themselves or the recursion would not
        /// end.
        /// </summary>
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            TreeNode tn;
            foreach (DataRow dr in _deptDS.Tables["DEPT_ORGAN"].Rows)
            {
                if (parentId == dr["UPPER_ID"].ToString())
                {
                    tn = new TreeNode();
                    tn.Text = dr["DEPT_NAME"].ToString();
                    tn.Tag = dr["DEPT_ID"].ToString();
                    node.Nodes.Add(tn);
                    GenChildTreeView(tn, dr["DEPT_ID"].ToString());
                }
            }
        }

        #endregion

        public int SelectedDeptId
        {
            get
            {
                // Returns 0 when nothing is selected or the node has no Tag; otherwise
                // Convert.ToInt32 parses the stored id string.
                if ((null != SelectTreeViewNode) && (null != SelectTreeViewNode.Tag)) return Convert.ToInt32(SelectTreeViewNode.Tag);
                return 0;
            }
            set
            {
                // Zero only clears the displayed text and leaves any existing tree selection in
                // place.
                if (0 != value)
                {
                    foreach (TreeNode parentNode in TreeView.Nodes)
                    {
                        // Nodes whose Tag is null or empty are skipped together with all of their
                        // children.
                        if ((null != parentNode.Tag) && (!string.IsNullOrEmpty(parentNode.Tag.ToString())))
                        {
                            if (parentNode.Tag.ToString() == value.ToString())
                            {
                                TreeView.SelectedNode = parentNode;
                                this.Text = parentNode.Text;
                                break;
                            }
                            else
                            {
                                SetSelectNode(parentNode, value);
                            }
                        }
                    }
                }
                else
                {
                    this.Text = "";
                }
            }
        }

        /// <summary>
        /// Depth-first search below ParentNode for a node whose Tag text equals DeptId; a match
        /// becomes the selected node and its name is shown in the box.
        /// </summary>
        private void SetSelectNode(TreeNode ParentNode, int DeptId)
        {
            foreach (TreeNode tn in ParentNode.Nodes)
            {
                if ((null != tn.Tag) && (!string.IsNullOrEmpty(tn.Tag.ToString())))
                {
                    if (tn.Tag.ToString() == DeptId.ToString())
                    {
                        TreeView.SelectedNode = tn;
                        this.Text = tn.Text;
                        break;
                    }
                    else
                    {
                        SetSelectNode(tn, DeptId);
                    }
                }
            }
        }
    }
}
#endregion
