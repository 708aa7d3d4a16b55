/*
 * A drop-down tree of corporation classes built from the first table of LocalDict.CorpClassDicDS
 * when the control is constructed. Rows whose SUPER_CLASS is DBNull or "0" become root nodes, and
 * every other row is nested under the row whose CLASS_ID equals its SUPER_CLASS. Each node keeps
 * its CLASS_ID string in Tag. CurrentCorpClass parses that Tag on read and, on write, searches the
 * tree depth first for a matching Tag.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace EvreVex.FdaDictLib.Ctl
{
    public partial class CorpClassComboBox : EvreVex.BaseLib.ComboBoxTreeView
    {
        /// <summary>
        /// Filled from LocalDict on the first GenTreeView call and kept for later rebuilds.
        /// </summary>
        private DataTable CorpClassDicDT;

        public CorpClassComboBox()
        {
            InitializeComponent();
            GenTreeView();
        }

        public CorpClassComboBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            GenTreeView();
        }

        private void GenTreeView()
        {
            try
            {
                // Nothing is loaded at design time. Any exception while loading is shown in a
                // message box, and the tree keeps whatever nodes were added before the failure.
                if (!this.DesignMode && System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
                {
                    // Clearing first means a rebuild replaces the tree instead of adding a second
                    // copy of each node.
                    this.TreeView.Nodes.Clear();
                    if (CorpClassDicDT == null)
                    {
                        CorpClassDicDT = LocalDict.CorpClassDicDS.Tables[0];
                    }
                   SetTreeView();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void SetTreeView()
        {
            if (CorpClassDicDT != null)
            {
                foreach (DataRow dr in CorpClassDicDT.Rows)
                {
                    if (dr["SUPER_CLASS"] == DBNull.Value ||
                        dr["SUPER_CLASS"].ToString() == "0")
                    {
                        TreeNode tn = new TreeNode();
                        tn.Text = dr["CLASS_NAME"].ToString();
                        tn.Tag = dr["CLASS_ID"].ToString();
                        this.TreeView.Nodes.Add(tn);
                        GenChildTreeView(tn, dr["CLASS_ID"].ToString());

                        // Runs after each root is added, so the whole tree is expanded once the
                        // last root is in place.
                        this.TreeView.ExpandAll();
                    }
                }
            }
        }

        /// <summary>
        /// Scans every row for each node and recurses on each child, so the SUPER_CLASS links must
        /// form a tree for this to end. A DBNull SUPER_CLASS turns into "" and never matches a
        /// parent's CLASS_ID.
        /// </summary>
        private void GenChildTreeView(TreeNode node, string parentId)
        {
            foreach (DataRow dr in CorpClassDicDT.Rows)
            {
                if (parentId == dr["SUPER_CLASS"].ToString())
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = dr["CLASS_NAME"].ToString();
                    tn.Tag = dr["CLASS_ID"].ToString();
                    node.Nodes.Add(tn);
                    GenChildTreeView(tn, dr["CLASS_ID"].ToString());
                }
            }
        }

        public int CurrentCorpClass
        {
            get
            {
                if (this.SelectTreeViewNode != null &&
                    this.SelectTreeViewNode.Tag != null)
                {
                    // A Tag of "12" returns 12. The getter returns -1 when no node is selected,
                    // and a non-numeric Tag makes Convert.ToInt32 throw.
                    return Convert.ToInt32(this.SelectTreeViewNode.Tag.ToString());
                }
                return -1;
            }
            // For a non-zero value, each root's Tag is compared with value.ToString() (12 matches
            // "12"). A root that does not match has its subtree searched by SetSelectNode, and the
            // loop still goes on to the next root. If nothing matches, the selection and the text
            // stay as they were.
            set
            {
                // Zero means no class and clears the text and the tree's selection.
                if (value != 0)
                {
                    if (!this.DesignMode)
                    {
                        foreach (TreeNode tn in this.TreeView.Nodes)
                        {
                            if (tn.Tag != null && !String.IsNullOrEmpty(tn.Tag.ToString()))
                            {
                                if (tn.Tag.ToString() == value.ToString())
                                {
                                    TreeView.SelectedNode = tn;
                                    this.Text = tn.Text;
                                    break;
                                }
                                else
                                {
                                    SetSelectNode(tn, value.ToString());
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
        /// Searches depth first; break stops only this level's loop, so the caller keeps searching
        /// its remaining siblings.
        /// </summary>
        private void SetSelectNode(TreeNode ParentNode, string classID)
        {
            foreach (TreeNode tn in ParentNode.Nodes)
            {
                if (tn.Tag != null && !String.IsNullOrEmpty(tn.Tag.ToString()))
                {
                    if (tn.Tag.ToString() == classID)
                    {
                        TreeView.SelectedNode = tn;
                        this.Text = tn.Text;
                        break;
                    }
                    else
                    {
                        SetSelectNode(tn, classID);
                    }
                }
            }
        }
    }
}
