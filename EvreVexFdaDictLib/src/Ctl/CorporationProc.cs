/*
 * Looks up a company in a DataTable the caller already holds, keeping the rows whose name, input
 * code or short name contain the typed text, ordered by CORP_ID. With exactly one match, that row
 * is taken directly. With several, an FrmSelect picker lists them in five columns. No match, a
 * cancelled picker or a null table yields 0. The chosen CORP_ID is returned and its CORP_NAME is
 * written to the ref argument, which keeps the caller's value when nothing is chosen.
 */
using System;
using EvreVex.BaseLib;
using System.Windows.Forms;
using System.Data;

namespace EvreVex.FdaDictLib.Ctl
{
    /// <summary>
    /// Searches the local company table by substring across name, input code and short name,
    /// returning CORP_ID or 0 when nothing is chosen. "%" lists every company.
    /// </summary>
    class CorporationProc
    {
        /// <summary>
        /// 按输入码获取厂商信息
        /// </summary>
        public static int GetCorporationByInput(DataTable corpTable, string InputCode, ref string CorpName)
        {
            if (corpTable == null)
            {
                return 0;
            }

            // An empty filter string makes the DataView show every row, which is how "%" lists all
            // companies.
            string filter = "";
            if (InputCode != "%")
            {
                // The escaped input is wrapped in '%' on both sides in each of the three LIKE
                // clauses, so a row matches when any one of the three columns contains it.
                string input = PhamDirProc.EscapeLikeValue(InputCode);
                filter = "CORP_NAME LIKE " + "'%" + input + "%'" + " OR INPUT_CODE LIKE " + "'%" + input + "%' " +
                        "OR SHORT_NAME LIKE " + "'%" + input + "%'";
            }
            // Sorting by CORP_ID fixes the row order, so the picker rows and the dv index line up.
            DataView dv = new DataView(corpTable, filter, "CORP_ID", DataViewRowState.CurrentRows);
            return GetCorporationInfo(dv, ref CorpName);
        }

        private static int GetCorporationInfo(DataView dv, ref string CorpName)
        {
            // row stays -1 unless a single match or a valid picker choice sets it, and -1 leads to
            // the 0 return.
            int intAns = 0;
            int row = -1;
            if (dv.Count == 1)
            {
                row = 0;
            }
            else if (dv.Count > 1)
            {
                FrmSelect frmSel = new FrmSelect(SetColumnHeader(), PhamDirProc.SetListDataSource(dv));
                frmSel.Text = "请选择厂商";
                frmSel.ShowDialog();
                // Both IsOk and a non-negative index are required, so closing the picker without
                // choosing leaves row at -1.
                if (frmSel.IsOk && frmSel.SelectRowIndex >= 0)
                {
                    row = frmSel.SelectRowIndex;
                }
                frmSel.Close();
                frmSel.Dispose();
            }

            if (row >= 0)
            {
                // A chosen row with a DBNull CORP_ID still returns 0, and a DBNull CORP_NAME
                // leaves CorpName as the caller passed it.
                if (!Convert.IsDBNull(dv[row]["CORP_ID"]))
                {
                    intAns = Convert.ToInt32(dv[row]["CORP_ID"]);
                }
                if (!Convert.IsDBNull(dv[row]["CORP_NAME"]))
                {
                    CorpName = dv[row]["CORP_NAME"].ToString();
                }
            }
            return intAns;
        }

        /// <summary>
        /// Columns bind by DataPropertyName to the list source built from dv. LICENCE_NO is shown
        /// in the picker but is not part of the search filter. Widths are in pixels:
        /// 62+220+80+100+120 = 582 in total.
        /// </summary>
        private static DataGridViewTextBoxColumn[] SetColumnHeader()
        {
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn corpName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn input = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn shortName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn licenceNo = new DataGridViewTextBoxColumn();

            id.HeaderText = "编码";
            id.Width = 62;
            id.DataPropertyName = "CORP_ID";

            corpName.HeaderText = "厂商名称";
            corpName.Width = 220;
            corpName.DataPropertyName = "CORP_NAME";

            input.HeaderText = "输入码";
            input.Width = 80;
            input.DataPropertyName = "INPUT_CODE";

            shortName.HeaderText = "简称";
            shortName.Width = 100;
            shortName.DataPropertyName = "SHORT_NAME";

            licenceNo.HeaderText = "许可证号";
            licenceNo.Width = 120;
            licenceNo.DataPropertyName = "LICENCE_NO";

            return new DataGridViewTextBoxColumn[] { id, corpName, input, shortName, licenceNo };
        }
    }
}
