/*
 * A TreeView of classes built from the first table of LocalDict.FuncClassDataSet, with rows linked
 * by FCLASS_ID and UPPER_ID. Both constructors run GenerateTree. It adds each row with an empty or
 * "0" UPPER_ID as a root and recursively attaches every row whose UPPER_ID equals its parent's id.
 * FindNode and FindChildNode look nodes up by id, walking the tree depth first and comparing tags
 * as strings. The ancestry check, programmatic selection and the id-list builder all rely on that
 * lookup. Mouse clicks and SetCurrentNode raise SelectedFuncClassId with the node's integer id and
 * its text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using EvreVex.FdaDictLib;


namespace EvreVex.FdaDictLib
{
    public class FunClassTreeViewUC : System.Windows.Forms.TreeView
    {

        //定义药品分类选择产生的事件
        private ReturnSeletedfuncId selectedFuncClassIdHandler;
        /// <summary>
        /// Subscribers are kept in the private delegate field, which the selection code invokes
        /// directly after a null check.
        /// </summary>
        public event ReturnSeletedfuncId SelectedFuncClassId
        {
            add{selectedFuncClassIdHandler += value;}
            remove{selectedFuncClassIdHandler -= value;}
        }

        //dataset对象
        private DataSet functionDataSet;

        private System.ComponentModel.IContainer components;
        public FunClassTreeViewUC()
        {
            InitializeComponent();
            // The tree is built at construction. If LocalDict.FuncClassDataSet is null at that
            // moment, the tree stays empty until GenerateTree is called again.
            GenerateTree();
        }
        public FunClassTreeViewUC(IContainer container)
        {
            // Registers with the container first so the control is disposed along with it.
            container.Add(this);

            InitializeComponent();
            GenerateTree();
        }

        [Description("绑定的药品分类数据源ds")]
        [DefaultValue(0)]
        [Browsable(true)]
        public DataSet FuncClassDataSet
        {
            get
            {
                // No setter: the data set is replaced only when GenerateTree runs.
                return functionDataSet;   
            }
        }

        public bool IsChildNode(int parentClassId,int childClassId)
        {
            TreeNode childNode = FindNode(childClassId) ;
            TreeNode parenNode = FindNode(parentClassId);
            // Equal tags mean both ids name the same node, which counts as a child of itself.
            if (childNode.Tag.ToString() == parenNode.Tag.ToString())
                return true;
            else
            {
                return IsParentNode(parenNode, childNode);
            }
        }
        //检验父子关系
        private bool IsParentNode(TreeNode parNode, TreeNode childNode)
        {
            // Climbs one level per call until a tag matches or the top is passed. With 10 → 12 →
            // 111, asking whether 111 is under 10 checks 12, then 10, and returns true.
            TreeNode fndNode = childNode.Parent;
            if(fndNode!=null)
                if (fndNode.Tag.ToString() == parNode.Tag.ToString())
                    return true;
                else
                    return IsParentNode(parNode, fndNode);
            return false;
        }
        //生产树

        public void GenerateTree()
        {
            //生成树
            try
            {
                // Clearing first lets GenerateTree rebuild without duplicating nodes.
                Nodes.Clear();

                functionDataSet = LocalDict.FuncClassDataSet;

                if (functionDataSet == null)
                    return;

                if (functionDataSet.Tables[0].Rows.Count <= 0)
                    return;

                foreach (DataRow row in functionDataSet.Tables[0].Rows)
                {
                    string upperId = row["UPPER_ID"].ToString();

                    // Root rows are those whose UPPER_ID is empty or "0"; every other row is
                    // reached only through its parent.
                    if ((upperId.Length <= 0) || (upperId == "0"))
                    {
                        TreeNode node = new TreeNode();

                        node.Text = row["FCLASS_NAME"].ToString();
                        node.Name = row["FCLASS_NAME"].ToString();
                        node.ToolTipText = row["FCLASS_ID"].ToString();
                        // Root tags keep the raw cell value while child tags are ints. Comparisons
                        // elsewhere go through ToString or Convert.ToInt32, so both forms match.
                        node.Tag = row["FCLASS_ID"];

                        node.ExpandAll();

                        Nodes.Add(node);

                        GenerateChildfunc(node, row["FCLASS_ID"].ToString());
                    }
                }

                // The first root is selected by default after a build.
                if (Nodes.Count > 0)
                    this.SelectedNode = Nodes[0];

            }
            catch (System.Exception ex)
            {
                // Errors are shown in a message box, and the tree keeps whatever nodes were added
                // before the failure.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //在结点下生成所有子结点
        private void GenerateChildfunc(TreeNode node, string ParentfunctionId)
        {
            // Each level rescans every row. UPPER_ID links must form no cycle, since the recursion
            // follows them downward without tracking visited rows.
            foreach (DataRow row in functionDataSet.Tables[0].Rows)
            {
                if (row["UPPER_ID"].ToString() == ParentfunctionId.ToString())
                {
                    TreeNode Cnode = new TreeNode();

                    int ClassID = Convert.ToInt32(row["FCLASS_ID"]);

                    Cnode.Text = row["FCLASS_NAME"].ToString();
                    Cnode.Name = row["FCLASS_NAME"].ToString();
                    Cnode.ToolTipText = row["FCLASS_ID"].ToString();
                    Cnode.Tag = ClassID;

                    node.Nodes.Add(Cnode);

                    GenerateChildfunc(Cnode, ClassID.ToString());
                }
            }

        }

        #region 树型结构相关方法
        //定位结点，根据nodeid
        private TreeNode FindNode(int functionId)
        {
            // Searches each root and then its whole subtree before moving on to the next root.
            // Returns the first match in depth-first order, or null.
            foreach (TreeNode fndNode in Nodes)
            {
                if (fndNode.Tag != null && fndNode.Tag.ToString() == functionId.ToString())
                    return fndNode;

                TreeNode Cnode = FindChildNode(fndNode, functionId);

                if (Cnode != null)
                    return Cnode;
            }
            return null;
        }
        //使用递归定位，
        private TreeNode FindChildNode(TreeNode upperNode, int functionId)
        {
            foreach(TreeNode Node in upperNode.Nodes)
            {
                if (Node.Tag != null && Node.Tag.ToString() == functionId.ToString() )
                    return Node;

                TreeNode TreeNode = FindChildNode(Node, functionId);

                if (TreeNode != null)
                    return TreeNode;
            }
            return null;
        }

        #endregion

        public void SetCurrentNode(int FuncClassId)
        {
            TreeNode Node = FindNode(FuncClassId);

            if (Node != null)
            {
                // Expands the node and every ancestor so the node is visible.
                ExpandNodeTree(Node);
            }
            // Assigned even when no node was found, which leaves nothing selected; the event fires
            // only for a found node.
            SelectedNode = Node;

            //触发结点选择事件
            if (selectedFuncClassIdHandler != null && Node != null)
            {
                selectedFuncClassIdHandler(Convert.ToInt32(Node.Tag),Node.Text.ToString());
            }
        }

        private void ExpandNodeTree(TreeNode node)
        {
            node.Expand();

            TreeNode nUpper = node.Parent;

            if (nUpper != null)
            {
                ExpandNodeTree(nUpper);
            }
        }
        private void FunClassTreeViewUC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //触发结点选择事件
            if (selectedFuncClassIdHandler != null)
            {
                // The event passes the tag converted to int along with the node text.
                SelectedNode = e.Node;

                selectedFuncClassIdHandler(Convert.ToInt32(e.Node.Tag), e.Node.Text.ToString());

            }

        }

        /// <summary>
        /// 递归查找父节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private int FindParent(TreeNode node)
        {
            // Recurses to the top-level ancestor and returns its id; a root returns its own id.
            TreeNode ParentNode = node.Parent;
            if (ParentNode != null)
            {
                return FindParent(ParentNode);
            }
            return Convert.ToInt32(node.Tag);
        }

        /// <summary>
        /// 当前节点是否为根节点
        /// </summary>
        public bool isRootOfCurrentNode
        {
            get
            {
                // True when the selected node sits at the top level.
                TreeNode ParentNode = SelectedNode.Parent;
                if (ParentNode == null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 获得根节点ID（顶级类别）
        /// </summary>
        public int FuncClassRootID
        {
            get
            {
                if (SelectedNode != null)
                    return FindParent(SelectedNode);

                // -1 stands for no selection, here and in CurrentFuncClassID.
                return -1;
            }
        }

        [Category("自定义")]
        [Description("当前节点值")]
        public int CurrentFuncClassID
        {
            get
            {
                if(SelectedNode!=null)
                    return Convert.ToInt32(SelectedNode.Tag);
                return -1;
            }
        }

        [Category("自定义")]
        [Description("当前节点名称")]
        public string CurrentFuncClassName
        {
            get
            {
                if (SelectedNode != null)
                    return SelectedNode.Text;
                return "";
            }
        }

        [Category("自定义")]
        [Description("此结点是否有下级结点")]
        public bool CurrentNoteIsHaveChildNode
        {
            get
            {
                // Returns true when the selected node has children.
                if (SelectedNode.Nodes.Count != 0)
                {
                    return true;

                }
                return false;
            }
        }

        [Category("自定义")]
        [Description("节点及子结点的ClassId集合如(10,12,111)")]
        public string GetFuncClassCollections(int ClassId)
        {
            
            string Str="";

            TreeNode node = FindNode(ClassId);

            if (node != null)
            {
                // Starts with the node's own id, then appends its descendants depth first, comma
                // separated. A class 10 with children 12 (which has child 111) and 13 gives
                // "10,12,111,13"; an unknown id gives "".
                Str = node.Tag.ToString();
                
                GetChlidClassCollections(node,ref Str);

            }
           
            return Str;
        }

        private void GetChlidClassCollections(TreeNode node,ref string strCol)
        {
            foreach (TreeNode cNode in node.Nodes)
            {
                if (cNode != null)
                {
                    // The comma is added only when the string is non-empty, so the list never
                    // starts with one.
                    strCol = strCol + (strCol == "" ? cNode.Tag.ToString() : "," + cNode.Tag.ToString());

                    GetChlidClassCollections(cNode, ref strCol);
                }

            }

        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(FunClassTreeViewUC_NodeMouseClick);
        }// InitializeComponent
        #endregion
    }
}
