/*
 * Shows a local RDLC report in a maximized form whose viewer fills the window. SetReport stores
 * the report file name, parameters and data source, and the Load handler uses them, so SetReport
 * must be called before the form is shown. The definition stream comes from
 * RdlcReader.GetRptStream.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace EvreVex.BaseLib
{
    public class frmReportPrint : Form
    {
        private string _fileName;
        private ReportParameter[] _params;
        private object _datasource;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        /// <summary>
        /// 必须的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmReportPrint()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Parameters are set after the definition is loaded, because LocalReport matches them
        /// against the parameters that definition declares.
        /// </summary>
        private void frmReportPrint_Load(object sender, System.EventArgs e)
        {
            
            reportViewer1.LocalReport.LoadReportDefinition(RdlcReader.GetRptStream(_fileName));
            reportViewer1.LocalReport.SetParameters(_params);

            // Registered under the name "DataSource", so the report's dataset must use that name
            // to receive the data.
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSource", _datasource));
            reportViewer1.RefreshReport();
            // Print layout shows pages as they will print; ZoomMode is set last, to PageWidth, so
            // each page fits the viewer's width.
            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            reportViewer1.ZoomPercent = 100;
            reportViewer1.ZoomMode = ZoomMode.PageWidth;
        }
        /// <summary>
        /// 传入数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="parms"></param>
        /// <param name="datasource"></param>
        public void SetReport(string fileName, ReportParameter[] parms, object datasource)
        {
            // Only stores the values; nothing is read until the form loads.
            _fileName = fileName;
            _params = parms;
            _datasource = datasource;
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowBackButton = false;
            this.reportViewer1.ShowDocumentMapButton = false;
            this.reportViewer1.ShowFindControls = false;
            this.reportViewer1.Size = new System.Drawing.Size(791, 505);
            this.reportViewer1.TabIndex = 0;
            // 
            // frmReportPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 505);
            this.Controls.Add(this.reportViewer1);
            this.Name = "frmReportPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报表打印";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmReportPrint_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
