/*
 * Fetches one class of corporations from the corporation web service and shows them in a
 * read-only, single-row-select grid whose designer columns pick fields by DataPropertyName.
 * GetDataClassId unpacks the service's bytes into a DataSet and binds its CORPORATION table
 * through bindingSource1. DGV_RowPostPaint then draws a row number in each row header.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using EvreVex.BaseLib;
using EvreVex.FdaDictLib.CorpWS;
using EvreVex.BaseVFL;

namespace EvreVex.FdaDictLib.Ctl
{
    /// <summary>
    /// 厂商选择编辑用户控件界面
    /// </summary>
    public partial class CorporationListViewUC : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CorporationListViewUC()
        {
            InitializeComponent();
            // Without this, binding would add a column for every field of the table beside the
            // nine columns defined in the designer.
            DGV.AutoGenerateColumns = false ;
        }

        /// <summary>
        /// 根据厂商类型读取厂商信息
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="isNative"></param>
        public void GetDataClassId(int classId, int? isNative)
        {
            try
            {
                GolbalService GS = GolbalService.GetGolbalService();
                CorpWS.CorpWS corpService = ServiceHelper.GetCorpService(GS.PubWebServiceURL);
                // Token and service URL come from the shared GolbalService instance; any failure
                // in the call or unpacking lands in the message box below.
                DataSet ds = DataSetUnZip.GetDataSetFromBytes(corpService.GetCorpInfo(GS.Token, classId, isNative));

                bindingSource1.DataSource = ds;
                // The returned set must hold a table named CORPORATION for the grid to show rows.
                bindingSource1.DataMember = "CORPORATION";
                DGV.DataSource = bindingSource1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 每行后画序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGV_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The text area is the row header less 4 pixels, so the right-aligned number stays
            // inside the header; RowIndex 0 is drawn as "1".
            Rectangle r1 = new Rectangle(e.RowBounds.Location.X,e.RowBounds.Location.Y, ((DataGridView)sender).RowHeadersWidth - 4,e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                ((DataGridView)sender).RowHeadersDefaultCellStyle.Font, r1,
                ((DataGridView)sender).RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
