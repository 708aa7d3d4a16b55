// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (the report viewer control, served by no
// package registry). RefreshReport shows the rows of the data source that the report definition
// names in a grid; the display and zoom settings are kept.
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public enum ZoomMode
    {
        FullPage,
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

        public DisplayMode DisplayMode { get; private set; }
        public int ZoomPercent { get; set; }
        public ZoomMode ZoomMode { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowFindControls { get; set; }

        public void SetDisplayMode(DisplayMode mode)
        {
            DisplayMode = mode;
        }

        public void RefreshReport()
        {
            ReportDataSource ds = localReport.DataSourceOfDefinition();
            grid.DataSource = ds == null ? null : ds.Value;
        }
    }
}
