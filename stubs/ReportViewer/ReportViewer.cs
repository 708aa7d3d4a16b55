// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (the report viewer control, served by no
// package registry). RefreshReport shows the rows of the data source that the report definition
// names in a grid; the zoom settings are kept, the display mode is not.
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        PrintLayout
    }

    public enum ZoomMode
    {
        PageWidth,
        Percent
    }

    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly DataGridView grid = new DataGridView();

        public ReportViewer()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            Controls.Add(grid);
            ZoomPercent = 100;
            ZoomMode = ZoomMode.Percent;
        }

        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        public int ZoomPercent { get; set; }
        public ZoomMode ZoomMode { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowFindControls { get; set; }

        public void SetDisplayMode(DisplayMode mode)
        {
        }

        public void RefreshReport()
        {
            ReportDataSource ds = localReport.DataSourceOfDefinition();
            grid.DataSource = ds == null ? null : ds.Value;
        }
    }
}
