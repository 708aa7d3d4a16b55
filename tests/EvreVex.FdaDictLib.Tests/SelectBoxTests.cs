/*
 * Exercises the drug-name and company select boxes against the shared FdaServices server. Each
 * test places a box on a shown Form, sets a name, id or typed code, and then either presses the
 * box's inner button1 or moves focus away. When the lookup may open the modal FrmSelect pick-list,
 * a SelectAnswer created before the click answers it from a timer. It chooses a row or cancels,
 * and it records how many rows the list showed.
 */
using System.Windows.Forms;
using EvreVex.FdaDictLib.Ctl;
using Xunit;

namespace EvreVex.FdaDictLib.Tests
{
    [Collection("FdaServices")]
    public class SelectBoxTests
    {
        /// <summary>
        /// This class is in the same collection as PhamInfoFormTests, so both use one server and
        /// the dictionaries it loaded.
        /// </summary>
        public SelectBoxTests(StandIn standIn)
        {
        }

        [Fact]
        public void DrugNameBox_OneMatch_IsTakenWithoutAsking()
        {
            using (Form form = new Form())
            {
                PhamDirSelectTextBoxUC box = new PhamDirSelectTextBoxUC();
                form.Controls.Add(box);
                form.Show();
                box.PhamName = "芬";

                // No SelectAnswer is created here, so the test relies on the box taking the single
                // match for the fragment without opening the pick-list.
                SelectAnswer.Click(box, "button1");

                Assert.Equal(5, box.PhamId);
                Assert.Equal("布洛芬", box.PhamName);
            }
        }

        [Fact]
        public void DrugNameBox_SeveralMatches_OfferAChoice()
        {
            using (Form form = new Form())
            {
                PhamDirSelectTextBoxUC box = new PhamDirSelectTextBoxUC();
                form.Controls.Add(box);
                form.Show();
                box.PhamName = "amxl";

                // The answer has to exist before the click, because the pick-list is modal and the
                // click returns only after a timer tick closes it; row 1 picks the second of the
                // two matches.
                using (SelectAnswer answer = new SelectAnswer(1))
                {
                    SelectAnswer.Click(box, "button1");
                    // RowsShown stays -1 if the pick-list never opened, so this also proves that a
                    // choice was offered.
                    Assert.Equal(2, answer.RowsShown);
                }

                Assert.Equal(2, box.PhamId);
                Assert.Equal("阿莫西林克拉维酸钾", box.PhamName);
            }
        }

        [Fact]
        public void CompanyBox_Button_OffersEveryCompany()
        {
            using (Form form = new Form())
            {
                CorporationSelectTextBoxUC box = new CorporationSelectTextBoxUC();
                form.Controls.Add(box);
                form.Show();

                // With no name set, the button lists all eight companies; row 5, the sixth, is the
                // company with CorpId 6.
                using (SelectAnswer answer = new SelectAnswer(5))
                {
                    SelectAnswer.Click(box, "button1");
                    Assert.Equal(8, answer.RowsShown);
                }

                Assert.Equal(6, box.CorpId);
                Assert.Equal("乌鲁木齐仁和大药房", box.CorpName);
            }
        }

        [Fact]
        public void CompanyBox_TypedInputCode_IsLookedUpOnLeaving()
        {
            using (Form form = new Form())
            {
                CorporationSelectTextBoxUC box = new CorporationSelectTextBoxUC();
                TextBox next = new TextBox();
                form.Controls.Add(box);
                form.Controls.Add(next);
                form.Show();
                // Starting from CorpId 3 shows that the lookup replaces an existing id rather than
                // only filling an empty box.
                box.CorpId = 3;
                Control typed = box.Controls.Find("TextBox1", true)[0];

                // The typed input code is looked up when focus leaves the inner text box for the
                // sibling TextBox; a matching code sets both the id and the name.
                typed.Focus();
                typed.Text = "XJTSZY";
                next.Focus();
                Assert.Equal(1, box.CorpId);
                Assert.Equal("新疆天山制药有限公司", box.CorpName);

                typed.Focus();
                // An unknown code sets the id to 0 rather than keeping the previous company.
                typed.Text = "NOSUCH";
                next.Focus();
                Assert.Equal(0, box.CorpId);
            }
        }

        [Fact]
        public void CompanyBox_CancelledChoice_KeepsTheCompany()
        {
            using (Form form = new Form())
            {
                CorporationSelectTextBoxUC box = new CorporationSelectTextBoxUC();
                form.Controls.Add(box);
                form.Show();
                box.CorpId = 3;
                box.CorpName = "华北恒通制药股份有限公司";

                // The value -1 makes SelectAnswer press the pick-list's cancel button once the
                // list has shown all eight rows.
                using (SelectAnswer answer = new SelectAnswer(-1))
                {
                    SelectAnswer.Click(box, "button1");
                    Assert.Equal(8, answer.RowsShown);
                }

                // After the cancel, the id and name are still the values set before the click.
                Assert.Equal(3, box.CorpId);
                Assert.Equal("华北恒通制药股份有限公司", box.CorpName);
            }
        }
    }
}
