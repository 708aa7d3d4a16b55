/*
 * Prints reports to the default printer and checks the PDF each job leaves behind, using the
 * lpstat, pdfinfo and pdftotext command-line tools. PrintToPdf records the PDFs already in the
 * folder, runs the print action, then polls until the queue is empty and a new or rewritten PDF
 * appears. Report builds an RptPrinter with an A4 layout of head, table head, rows, table foot and
 * foot, all in millimetres, over a generated table. The RptPrinter tests print that layout with
 * and without pagination, with no data source and as a preview. The RdlcPrint tests print an
 * embedded RDLC report and inspect the EMF page it renders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EvreVex.BaseLib;
using Microsoft.Reporting.WinForms;
using Xunit;

// Printing goes to the default printer: the cups-pdf printer that stubs/Printer/setup.sh sets up,
// which writes each job as a PDF into ~/PDF.
public class PrintTests
{
    /// <summary>
    /// Starts a program without the shell and returns its standard output. The output is read to
    /// the end before WaitForExit, so a full pipe cannot stall the child.
    /// </summary>
    static string Run(string file, string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(psi))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>Prints, waits for the job to leave the queue and returns the PDF it made.</summary>
    static string PrintToPdf(Action print)
    {
        string dir = PdfDir;
        Directory.CreateDirectory(dir);
        // Recording write times as well as names lets a job that overwrites an existing PDF count
        // as new.
        Dictionary<string, DateTime> before = Directory.GetFiles(dir, "*.pdf").ToDictionary(f => f, File.GetLastWriteTimeUtc);
        print();
        // There are up to 300 polls 200 ms apart, about one minute in total.
        for (int i = 0; i < 300; i++)
        {
            Thread.Sleep(200);
            // A non-empty lpstat -o means a job is still queued, and its PDF may not be complete
            // yet.
            if (Run("lpstat", "-o").Trim() != "") continue;
            string pdf = Directory.GetFiles(dir, "*.pdf").FirstOrDefault(f => !before.ContainsKey(f) || before[f] != File.GetLastWriteTimeUtc(f));
            if (pdf != null) return pdf;
        }
        throw new TimeoutException("no PDF from the printer in " + dir);
    }

    static int Pages(string pdf)
    {
        string info = Run("pdfinfo", "\"" + pdf + "\"");
        // The "Pages:" label is six characters long, so they are skipped and the rest is parsed as
        // the count.
        return int.Parse(info.Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim());
    }

    /// <summary>Width x height of the first page in points, e.g. "595 x 841".</summary>
    static string PageSize(string pdf)
    {
        string info = Run("pdfinfo", "\"" + pdf + "\"");
        // This drops the ten-character "Page size:" label and, below, everything from " pts" on.
        string size = info.Split('\n').First(l => l.StartsWith("Page size:")).Substring(10).Trim();
        return size.Substring(0, size.IndexOf(" pts"));
    }

    static RptPrinter Report(int rows)
    {
        Font font = new Font("宋体", 10.5f);
        StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        StringFormat left = new StringFormat { LineAlignment = StringAlignment.Center };
        // Sizes are in millimetres, as the arithmetic in the tests below shows. Title is filled
        // from ReportParams, and SysDate and SysPage are expected to print as today's date and the
        // page numbers.
        RptConfig cfg = new RptConfig
        {
            Pagination = true, IsGridLines = true, FixHeaderOrFooter = true,
            PageWidth = 210, PageHeight = 297, MarginLeft = 15, MarginRight = 15, MarginTop = 10, MarginBottom = 10,
            HeadHeight = 20, THeadHeight = 8, TFootHeight = 8, FootHeight = 10, CellHeight = 8,
            HeadItems = new List<CellItem> { new CellItem { Rect = new Rectangle(0, 0, 180, 12), Font = new Font("宋体", 16, FontStyle.Bold), Align = center, ParamName = "Title", Text = "{0}" } },
            THeadItems = new List<CellItem>
            {
                new CellItem { Rect = new Rectangle(0, 0, 120, 8), Font = font, Align = center, Text = "药品名称" },
                new CellItem { Rect = new Rectangle(120, 0, 60, 8), Font = font, Align = center, Text = "金额" },
            },
            TDataItems = new List<CellItem>
            {
                new CellItem { Rect = new Rectangle(0, 0, 120, 8), Font = font, Align = left, Text = "{0}", DataMember = "PHAM_NAME" },
                new CellItem { Rect = new Rectangle(0, 0, 60, 8), Font = font, Align = center, Text = "{0:N2}", DataMember = "AMOUNT" },
            },
            TFootItems = new List<CellItem> { new CellItem { Rect = new Rectangle(0, 0, 180, 8), Font = font, Align = left, Text = "制表：药房" } },
            FootItems = new List<CellItem>
            {
                new CellItem { Rect = new Rectangle(0, 0, 90, 8), Font = font, Align = left, ParamName = "SysDate", Text = "打印日期：{0:yyyy-MM-dd}" },
                new CellItem { Rect = new Rectangle(90, 0, 90, 8), Font = font, Align = center, ParamName = "SysPage" },
            },
        };
        DataTable t = new DataTable();
        t.Columns.Add("PHAM_NAME");
        t.Columns.Add("AMOUNT", typeof(decimal));
        // Row i holds the name with i appended and an amount of i × 1.5. So rows 1 to 3 print as
        // 1.50, 3.00 and 4.50 under the N2 format.
        for (int i = 1; i <= rows; i++)
            t.Rows.Add("药品" + i, i * 1.5m);
        return new RptPrinter
        {
            ReportConfig = cfg,
            DataSource = t.DefaultView,
            ReportParams = new Dictionary<string, object> { { "Title", "药品销售清单" } },
        };
    }

    [Fact]
    public void RptPrinter_prints_head_rows_and_page_numbers_to_the_printer()
    {
        string pdf = PrintToPdf(() => Report(3).Print(RptPrinter.PrintAct.打印));
        string text = Run("pdftotext", "-layout \"" + pdf + "\" -");
        Assert.Contains("药品销售清单", text);
        Assert.Contains("药品名称", text);
        foreach (string value in new[] { "药品1", "1.50", "药品2", "3.00", "药品3", "4.50", "制表：药房", "第1页/共1页", "打印日期：" + DateTime.Now.ToString("yyyy-MM-dd") })
            Assert.Contains(value, text);
        // Three rows fit on one page.
        Assert.Equal(1, Pages(pdf));
    }

    [Fact]
    public void RptPrinter_pagination_prints_the_pages_the_rows_need()
    {
        // 297 - 10 - 20 - 8 - 8 - 10 - 10 = 231 mm, 28 rows of 8 mm a page: 60 rows need 3 pages
        string pdf = PrintToPdf(() => Report(60).Print(RptPrinter.PrintAct.打印));
        Assert.Equal(3, Pages(pdf));
        string text = Run("pdftotext", "-layout \"" + pdf + "\" -");
        // The SysPage cell counts the total pages, so the last page reads page 3 of 3.
        Assert.Contains("第3页/共3页", text);
        Assert.Contains("药品60", text);
    }

    [Fact]
    public void RptPrinter_without_pagination_stretches_the_paper_to_all_rows()
    {
        // 10 + 20 + 8 + 60 * 8 + 8 + 10 + 10 = 546 mm high, one page
        RptPrinter report = Report(60);
        report.ReportConfig.Pagination = false;
        string pdf = PrintToPdf(() => report.Print(RptPrinter.PrintAct.打印));
        Assert.Equal(1, Pages(pdf));
        // At 72 points per inch, 546 mm is 546 / 25.4 × 72 ≈ 1547.7, reported as 1548, and the 210
        // mm width gives 595.
        Assert.Equal("595 x 1548", PageSize(pdf));
        Assert.Contains("药品60", Run("pdftotext", "-layout \"" + pdf + "\" -"));
    }

    [Fact]
    public void RptPrinter_prints_the_page_without_a_data_source()
    {
        RptPrinter report = Report(0);
        // With no data source, only the head and foot parts are left to print, still on a single
        // page.
        report.DataSource = null;
        string pdf = PrintToPdf(() => report.Print(RptPrinter.PrintAct.打印));
        Assert.Equal(1, Pages(pdf));
        Assert.Contains("药品销售清单", Run("pdftotext", "-layout \"" + pdf + "\" -"));
    }

    [Fact]
    public void RptPrinter_preview_opens_on_the_report()
    {
        PrintPreviewDialog seen = null;
        // The preview dialog is recorded and closed as soon as a timer tick finds it open, so
        // Print returns.
        int closed = Ui.ClosingDialogs(f => { if (f is PrintPreviewDialog) seen = (PrintPreviewDialog)f; return f is PrintPreviewDialog; },
            () => Report(3).Print(RptPrinter.PrintAct.预览));
        Assert.Equal(1, closed);
        Assert.NotNull(seen.Document);
    }

    static string PdfDir
    {
        get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"); }
    }

    [Fact]
    public void RdlcPrint_prints_the_rendered_pages()
    {
        DataTable t = new DataTable();
        t.Columns.Add("PHAM_NAME");
        t.Rows.Add("阿莫西林胶囊");
        string pdf;
        using (RdlcPrint print = new RdlcPrint())
            pdf = PrintToPdf(() => print.PrintReport(RdlcReader.GetRptStream("EvreVex.BaseLib.Reports.Blank.rdlc"), t.DefaultView, new ReportParameter[0]));
        Assert.Equal(1, Pages(pdf));
        // Each page is rendered to an EMF next to the library, framed (in 0.01 mm) to the report's paper: A4, 210 x 297 mm.
        byte[] emf = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(RdlcPrint).Assembly.Location), "Report_1.EMF"));
        // Each range allows ±50 around 21000 and 29700, that is, 210 mm and 297 mm in 0.01 mm.
        Assert.InRange(BitConverter.ToInt32(emf, 32), 20950, 21050);
        Assert.InRange(BitConverter.ToInt32(emf, 36), 29650, 29750);
    }

    [Fact]
    public void RdlcPrint_prints_again_on_the_same_instance()
    {
        DataTable t = new DataTable();
        t.Columns.Add("PHAM_NAME");
        using (RdlcPrint print = new RdlcPrint())
            for (int i = 0; i < 2; i++)
                Assert.Equal(1, Pages(PrintToPdf(() => print.PrintReport(RdlcReader.GetRptStream("EvreVex.BaseLib.Reports.Blank.rdlc"), t.DefaultView, new ReportParameter[0]))));
    }
}
