/*
 * Exercises LocalDict's dictionary cache and the combo and tree controls bound to it, against the
 * FdaServices collection data. The package test needs the .data files already cached in the
 * library's Data folder. It reloads with GolbalService offline and expects new DataSets read from
 * those files. LocalDict is static and the GolbalService instance is fetched by GetGolbalService,
 * so their state outlives a single test. Tests that take the service offline, move a cache file or
 * add a department row therefore put things back in finally blocks.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using EvreVex.BaseLib;
using EvreVex.FdaDictLib;
using EvreVex.FdaDictLib.Ctl;
using Xunit;

namespace EvreVex.FdaDictLib.Tests
{
    [Collection("FdaServices")]
    public class DictionaryTests
    {
        public DictionaryTests(StandIn standIn)
        {
        }

        [Fact]
        public void Package_DownloadedOnline_LoadsAgainOfflineFromCacheFiles()
        {
            string dataDir = Path.Combine(Path.GetDirectoryName(typeof(LocalDict).Assembly.Location), "Data");
            Assert.True(File.Exists(Path.Combine(dataDir, "PHAM_DIR.data")));
            // Keeps the online DataSet so the test can show that the offline load replaced it.
            DataSet online = LocalDict.DeptDataSet;

            GolbalService gs = GolbalService.GetGolbalService();
            gs.OnlineStatus = false;
            try
            {
                // The load runs inside try so OnlineStatus is set back to true even if the offline
                // load throws.
                LocalDict.NewDictDownLoad();
            }
            finally
            {
                gs.OnlineStatus = true;
            }

            Assert.NotSame(online, LocalDict.DeptDataSet);
            Assert.Equal(6, LocalDict.DeptDataSet.Tables[0].Rows.Count);
            Assert.Equal(8, LocalDict.CorpDataSet.Tables[0].Rows.Count);
            Assert.Equal(9, LocalDict.FuncClassDataSet.Tables[0].Rows.Count);
            Assert.Equal("布洛芬", LocalDict.PhamDirDataSet.Tables[0].Select("PHAM_ID = 5")[0]["PHAM_NAME"]);
            Assert.Equal(8, LocalDict.RegionDictDataSet.Tables[0].Rows.Count);
            Assert.Equal(7, LocalDict.CorpClassDicDS.Tables[0].Rows.Count);
            // Shape codes are looked up by string, so "5" finds the dosage form with id 5.
            Assert.Equal("干混悬剂", LocalDict.GetShapeName("5"));
        }

        [Fact]
        public void ShapeDict_OfflineWithoutCacheFile_CallsNoService()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(LocalDict).Assembly.Location), "Data", "SHAPE_DICT.data");
            // Moving the cache file aside makes it absent for the offline load.
            File.Move(file, file + ".bak");
            GolbalService gs = GolbalService.GetGolbalService();
            gs.OnlineStatus = false;
            try
            {
                LocalDict.NewDictDownLoad();
                // With neither a cache file nor the service, the shape dictionary is expected to
                // stay null rather than be fetched.
                Assert.Null(LocalDict.ShapeDictDs);
            }
            finally
            {
                File.Copy(file + ".bak", file, true);
                File.Delete(file + ".bak");
                // Reloads while still offline, after the file is back, so later tests find the
                // shape dictionary filled from the cache.
                LocalDict.NewDictDownLoad();
                gs.OnlineStatus = true;
            }
        }

        [Fact]
        public void DeptCombo_ShowsDepartmentsAsTree_AndSelectsByCode()
        {
            using (DeptComboxTreeView combo = new DeptComboxTreeView())
            {
                TreeNode root = Assert.Single(combo.TreeView.Nodes.Cast<TreeNode>());
                Assert.Equal("65", root.Tag);
                Assert.Equal(3, root.Nodes.Count);
                Assert.Equal(2, root.Nodes[0].Nodes.Count);

                // Setting a code selects that department's node and shows its name.
                combo.CurrentDeptCode = "650102";
                Assert.Equal("沙依巴克区食品药品监督管理局", combo.Text);
                Assert.Equal("650102", combo.CurrentDeptCode);
            }
        }

        [Fact]
        public void RegionCombo_ShowsRegionsUnderRoot_AndSelectsByCode()
        {
            using (RegionComboxTreeView combo = new RegionComboxTreeView())
            {
                TreeNode root = Assert.Single(combo.TreeView.Nodes.Cast<TreeNode>());
                Assert.Equal("新疆维吾尔自治区", root.Text);
                Assert.Equal(3, root.Nodes.Count);

                combo.CurrentRegionCode = "650202";
                Assert.Equal("独山子区", combo.Text);
                Assert.Equal("650202", combo.CurrentRegionCode);
            }
        }

        [Fact]
        public void DeptCombo_CodeEndingInZeros_IsNotItsOwnChild()
        {
            // Adds a row to the cached department table itself, so every combo built afterwards
            // sees it until it is removed.
            DataTable dept = LocalDict.DeptDataSet.Tables[0];
            DataRow row = dept.Rows.Add("6500", "自治区局机关");
            try
            {
                using (DeptComboxTreeView combo = new DeptComboxTreeView())
                {
                    // "6500" is expected once, as a fourth child of root 65, and not under itself.
                    Assert.Equal(4, combo.TreeView.Nodes[0].Nodes.Count);
                }
            }
            finally
            {
                dept.Rows.Remove(row);
            }
        }

        [Fact]
        public void RegionAndDeptCombos_EmptyRootCode_IsSavedByTheDesigner()
        {
            using (RegionComboxTreeView region = new RegionComboxTreeView())
            using (DeptComboxTreeView dept = new DeptComboxTreeView())
            {
                region.RootRegionCode = "";
                dept.RootDeptCode = "";

                // ShouldSerializeValue returning true means an explicitly set empty root code is
                // written by the designer rather than dropped.
                Assert.True(TypeDescriptor.GetProperties(region)["RootRegionCode"].ShouldSerializeValue(region));
                Assert.True(TypeDescriptor.GetProperties(dept)["RootDeptCode"].ShouldSerializeValue(dept));
            }
        }

        [Fact]
        public void FunClassCombo_ShowsClassTree_AndSelectsById()
        {
            using (FunClassComboxTreeView combo = new FunClassComboxTreeView())
            {
                Assert.Equal(4, combo.TreeView.Nodes.Count);
                Assert.Equal(2, combo.TreeView.Nodes[0].Nodes.Count);

                // Setting the id selects that node, and the id reads back from the selection.
                combo.FunClassId = 12;
                Assert.Equal("头孢菌素类", combo.Text);
                Assert.Equal(12, combo.FunClassId);
            }
        }

        [Fact]
        public void CorpClassCombo_ShowsClassTree_AndSelectsById()
        {
            using (CorpClassComboBox combo = new CorpClassComboBox())
            {
                Assert.Equal(3, combo.TreeView.Nodes.Count);
                Assert.Equal(2, combo.TreeView.Nodes[1].Nodes.Count);

                // 22 is a sub-class under the second root, which has two children.
                combo.CurrentCorpClass = 22;
                Assert.Equal("药品零售企业", combo.Text);
                Assert.Equal(22, combo.CurrentCorpClass);
            }
        }

        [Fact]
        public void FunClassTree_SetCurrentNode_RaisesSelectedFuncClassId()
        {
            using (FunClassTreeViewUC tree = new FunClassTreeViewUC())
            {
                int id = 0;
                string name = null;
                tree.SelectedFuncClassId += (i, n) => { id = i; name = n; };

                // Selecting class 22 raises SelectedFuncClassId with its id and name. It also sets
                // FuncClassRootID to its root, 2, and reports that the node has no children.
                tree.SetCurrentNode(22);

                Assert.Equal(22, id);
                Assert.Equal("非甾体抗炎药", name);
                Assert.Equal(2, tree.FuncClassRootID);
                Assert.False(tree.CurrentNoteIsHaveChildNode);
            }
        }

        [Fact]
        public void ShapeCombo_ListsDosageForms()
        {
            using (Form form = new Form())
            using (ShapeNameComboBox combo = new ShapeNameComboBox())
            {
                form.Controls.Add(combo);
                // Showing the form is what fills the combo's items, six dosage forms.
                form.Show();
                Assert.Equal(6, combo.Items.Count);

                // SelectedValue takes an int here, unlike the string code given to GetShapeName.
                combo.SelectedValue = 5;
                Assert.Equal("干混悬剂", combo.Text);
            }
        }
    }
}
