/*
 * Checks CorpProc's paged company queries and its lookup of a single company, and the
 * CorporationListViewUC grid, against the data of the FdaServices collection.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvreVex.FdaDictLib;
using EvreVex.FdaDictLib.Ctl;
using Xunit;

namespace EvreVex.FdaDictLib.Tests
{
    [Collection("FdaServices")]
    public class CorpTests
    {
        /// <summary>
        /// xUnit passes in the collection's shared StandIn; asking for it is enough for it to be
        /// set up before these tests run.
        /// </summary>
        public CorpTests(StandIn standIn)
        {
        }

        [Fact]
        public void CorpProc_CountsPagesAndReadsOneCompany()
        {
            // class 2 (经营企业) takes in its sub-classes 21 and 22
            Assert.Equal(3, CorpProc.GetCorpPageSum(2, "", ""));
            // This page is expected to hold one row, company 7.
            DataSet page2 = CorpProc.GetCorpPageData(2, 2, 2, "", "");
            Assert.Equal(7, page2.Tables[0].Rows[0]["CORP_ID"]);
            Assert.Single(page2.Tables[0].Rows.Cast<DataRow>());

            CorpInfo corp = CorpProc.GetCorpInfo(6);
            Assert.Equal("乌鲁木齐仁和大药房", corp.CorpName);
            Assert.Equal(22, corp.CorpClass);
            Assert.Equal(650102, corp.DeptId);
        }

        [Fact]
        public void CorpProc_UnknownCompany_GivesNull()
        {
            Assert.Null(CorpProc.GetCorpInfo(999));
        }

        [Fact]
        public void CompanyGrid_ShowsCompaniesOfClassAndOrigin()
        {
            using (Form form = new Form())
            using (CorporationListViewUC list = new CorporationListViewUC())
            {
                form.Controls.Add(list);
                form.Show();
                DataGridView grid = (DataGridView)list.Controls.Find("DGV", true)[0];

                // Class 1 with origin 0 shows companies 3 and 4 in the grid's first column, and
                // class 22 with a null origin shows two rows.
                list.GetDataClassId(1, 0);
                Assert.Equal(new object[] { 3, 4 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());

                list.GetDataClassId(22, null);
                Assert.Equal(2, grid.Rows.Count);
            }
        }
    }
}
