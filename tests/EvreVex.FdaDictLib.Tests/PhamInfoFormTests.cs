/*
 * Drives phamInfoForm against the FdaServices server shared through the StandIn fixture. Each test
 * fills a search field, presses the query button with SelectAnswer.Click and reads the bound
 * DataGridView back by each column's DataPropertyName rather than its position. One test turns to
 * the second page with a pager button found by its text. The other makes a row current, presses
 * the import button, and checks the values handed to the SelectPhamSpecInfo event and that the
 * form is hidden.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvreVex.FdaDictLib.Tests
{
    [Collection("FdaServices")]
    public class PhamInfoFormTests
    {
        /// <summary>
        /// The fixture is accepted but not stored; the Collection attribute puts these tests in the
        /// FdaServices collection, which shares one StandIn with the other tests there.
        /// </summary>
        public PhamInfoFormTests(StandIn standIn)
        {
        }

        private static DataGridView Grid(Form form)
        {
            // The true argument also searches nested controls, and the first match is taken;
            // indexing the empty result throws IndexOutOfRangeException when no control has that
            // name.
            return (DataGridView)form.Controls.Find("dataGridView1", true)[0];
        }

        private static int ColumnIndex(DataGridView grid, string field)
        {
            // Finds the column by its bound field, so the tests do not depend on column order;
            // First throws InvalidOperationException when no column is bound to the field.
            return grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == field).Index;
        }

        private static object[] Column(DataGridView grid, string field)
        {
            int index = ColumnIndex(grid, field);
            // Returns one cell value per row in row order; for example, the second page of the
            // name query yields SPEC_ID 16, 17, 18 and 19.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[index].Value).ToArray();
        }

        private static Button PagerButton(Control parent, string text)
        {
            // Depth-first search: each child is tested, then searched recursively before its next
            // sibling, so the first button in that order with exactly this text wins; null when
            // none matches.
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text == text) return (Button)c;
                Button found = PagerButton(c, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void QueryByName_ShowsFirstPage_AndTurnsToPage2()
        {
            using (phamInfoForm form = new phamInfoForm())
            {
                form.Show();
                form.Controls.Find("phamNameTextBox", true)[0].Text = "阿莫西林";

                SelectAnswer.Click(form, "qryButton");
                DataGridView grid = Grid(form);
                // The first page shows 15 rows, and the query has more results than fit on it.
                Assert.Equal(15, grid.Rows.Count);

                PagerButton(form, "下一页").PerformClick();

                // The second page holds the four remaining results, and its fourth row (index 3)
                // is the one whose PHAM_NAME is checked next.
                Assert.Equal(new object[] { 16, 17, 18, 19 }, Column(Grid(form), "SPEC_ID"));
                Assert.Equal("阿莫西林克拉维酸钾", Column(Grid(form), "PHAM_NAME")[3]);
            }
        }

        [Fact]
        public void QueryByFunctionClass_ImportRaisesSelectPhamSpecInfoWithTheRow()
        {
            // Stays null unless the event fires, so the final comparison also proves the handler
            // ran.
            object[] got = null;
            using (phamInfoForm form = new phamInfoForm())
            {
                // Keeps a selection of the thirteen event arguments plus funcTable's first
                // FCLASS_NAME and its row count, so a single array comparison checks them all.
                form.SelectPhamSpecInfo += (specId, phamName, phamCode, tradeName, tradeCode, spec, units, barCode,
                    passNo, shapeName, factoryId, factoryName, funcTable) =>
                    got = new object[] { specId, phamName, tradeName, spec, units, shapeName, factoryId, factoryName,
                        funcTable.Rows[0]["FCLASS_NAME"], funcTable.Rows.Count };
                form.Show();
                ((FunClassComboxTreeView)form.Controls.Find("funClassCombox", true)[0]).FunClassId = 12;

                SelectAnswer.Click(form, "qryButton");
                DataGridView grid = Grid(form);
                // Setting FunClassId to 12 narrows the query to two rows, SPEC_ID 20 and 21.
                Assert.Equal(new object[] { 20, 21 }, Column(grid, "SPEC_ID"));

                // Making a cell of the second row current chooses that row, so the import reports
                // SPEC_ID 21.
                grid.CurrentCell = grid.Rows[1].Cells[ColumnIndex(grid, "PHAM_NAME")];
                SelectAnswer.Click(form, "impButton");

                Assert.Equal(new object[] { 21, "头孢氨苄", "恒通头孢氨苄", "0.125g×12片", "盒", "片剂", 3,
                    "华北恒通制药股份有限公司", "头孢菌素类", 1 }, got);
                // The import both raises the event and hides the form, so Visible is false while
                // the form is still undisposed inside the using block.
                Assert.False(form.Visible);
            }
        }
    }
}
