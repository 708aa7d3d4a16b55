/*
 * Looks up a drug entry in a DataTable by typed text. The input is escaped and matched as a
 * substring against seven name and code columns through a DataView sorted by PHAM_ID. A single
 * match is taken directly. Several matches open FrmSelect with a fixed eight-column grid so the
 * user can pick one. The result is the PHAM_ID, and PHAM_NAME goes back through the ref argument.
 */
using System;
using System.Text;
using EvreVex.BaseLib;
using System.Windows.Forms;
using System.Data;

namespace EvreVex.FdaDictLib.Ctl
{
    class PhamDirProc
    {
        /// <summary>
        /// 按输入码获取本位品商品信息
        /// </summary>
        public static int GetPhamDirProcByInput(DataTable dirDataTable, string InputCode, ref string PhamName)
        {
            // Stays 0 for a null table, no match, a cancelled dialog or a DBNull PHAM_ID; PhamName
            // is changed only when a PHAM_NAME value is found.
            int intAns = 0;
            if (dirDataTable == null)
            {
                return 0;
            }

            string input = EscapeLikeValue(InputCode);
            // Input a'b becomes a''b and gives PHAM_NAME LIKE '%a''b%' OR ...; a null or empty
            // input gives LIKE '%%', which matches every non-null value in those columns.
            string filter = "PHAM_NAME LIKE " + "'%" + input + "%'" + " OR PHAM_CODE LIKE " + "'%" + input + "%' " +
                    "OR MEDICAL_NAME LIKE " + "'%" + input + "%'" + " OR MEDICAL_CODE LIKE " + "'%" + input + "%' " +
                    "OR ALIAS_NAME LIKE " + "'%" + input + "%'" + " OR ALIAS_CODE LIKE " + "'%" + input + "%' " +
                    "OR FOREIGN_NAME LIKE " + "'%" + input + "%'";
            string sort = "PHAM_ID";

            DataView dv = new DataView(dirDataTable, filter, sort, DataViewRowState.CurrentRows);
            intAns = GetPhamDirProcInfo(dv, ref PhamName);

            return intAns;
        }

        /// <summary>
        /// Wraps [, ], * and % in brackets so the DataView expression reads them as literal
        /// characters, and doubles a single quote so it stays inside the quoted literal. For
        /// example, 50% becomes 50[%] and O'Neil becomes O''Neil. Null or empty input is returned
        /// as is.
        /// </summary>
        internal static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static int GetPhamDirProcInfo(DataView dv, ref string PhamName)
        {
            int intAns = 0;
            if (dv.Count != 0)
            {
                if (dv.Count == 1)
                {
                    if (!Convert.IsDBNull(dv[0]["PHAM_ID"]))
                    {
                        intAns = Convert.ToInt32(dv[0]["PHAM_ID"]);
                    }
                    if (!Convert.IsDBNull(dv[0]["PHAM_NAME"]))
                    {
                        PhamName = dv[0]["PHAM_NAME"].ToString();
                    }
                }
                else
                {
                    // The dialog gets a BindingSource over this view, and the chosen row is read
                    // back from dv by SelectRowIndex.
                    FrmSelect frmSel = new FrmSelect(SetColumnHeader(), SetListDataSource(dv));
                    frmSel.Text = "请选择商品通用名";
                    frmSel.ShowDialog();
                    if (frmSel.IsOk && frmSel.SelectRowIndex >= 0)
                    {
                        if (!Convert.IsDBNull(dv[frmSel.SelectRowIndex]["PHAM_ID"]))
                        {
                            intAns = Convert.ToInt32(dv[frmSel.SelectRowIndex]["PHAM_ID"]);
                        }
                        if (!Convert.IsDBNull(dv[frmSel.SelectRowIndex]["PHAM_NAME"]))
                        {
                            PhamName = dv[frmSel.SelectRowIndex]["PHAM_NAME"].ToString();
                        }
                    }

                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here explicitly.
                    frmSel.Close();
                    frmSel.Dispose();
                }
            }

            return intAns;
        }

        /// <summary>
        /// Each column binds through DataPropertyName to a column of the view. FillWeight sets each
        /// column's share of the width when the grid fills its width, and Width applies otherwise.
        /// </summary>
        private static DataGridViewTextBoxColumn[] SetColumnHeader()
        {
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn phamName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn phamInput = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn medical = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn medicalInput = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn alias = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn aliasInput = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn foreign = new DataGridViewTextBoxColumn();

            id.HeaderText = "编码";
            id.FillWeight = 80;
            id.Width = 62;
            id.DataPropertyName = "PHAM_ID";

            phamName.HeaderText = "商品通用名";
            phamName.FillWeight = 300;
            phamName.Width = 200;
            phamName.DataPropertyName = "PHAM_NAME";

            phamInput.HeaderText = "输入码";
            phamInput.FillWeight = 150;
            phamInput.Width = 80;
            phamInput.DataPropertyName = "PHAM_CODE";

            medical.HeaderText = "化学名";
            medical.FillWeight = 200;
            medical.Width = 120;
            medical.DataPropertyName = "MEDICAL_NAME";

            medicalInput.HeaderText = "输入码";
            medicalInput.FillWeight = 200;
            medicalInput.Width = 120;
            medicalInput.DataPropertyName = "MEDICAL_CODE";

            alias.HeaderText = "别名";
            alias.FillWeight = 200;
            alias.Width = 120;
            alias.DataPropertyName = "ALIAS_NAME";

            aliasInput.HeaderText = "输入码";
            aliasInput.FillWeight = 200;
            aliasInput.Width = 120;
            aliasInput.DataPropertyName = "ALIAS_CODE";

            foreign.HeaderText = "外文名";
            foreign.FillWeight = 200;
            foreign.Width = 120;
            foreign.DataPropertyName = "FOREIGN_NAME";

            DataGridViewTextBoxColumn[] dgvgGoods = new DataGridViewTextBoxColumn[8];
            dgvgGoods[0] = id;
            dgvgGoods[1] = phamName;
            dgvgGoods[2] = phamInput;
            dgvgGoods[3] = medical;
            dgvgGoods[4] = medicalInput;
            dgvgGoods[5] = alias;
            dgvgGoods[6] = aliasInput;
            dgvgGoods[7] = foreign;

            return dgvgGoods;
        }

        internal static BindingSource SetListDataSource(DataView dv)
        {
            // GetPhamDirProcInfo reads the selected row back from the same view by index.
            BindingSource bs = new BindingSource();
            // Mono's BindingSource puts its own Filter on the view it takes, clearing the view's
            // RowFilter, so the same filter is given to it first.
            bs.Filter = dv.RowFilter;
            bs.DataSource = dv;

            return bs;
        }
    }
}
