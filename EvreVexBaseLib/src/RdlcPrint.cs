/*
 * Prints an RDLC local report silently on the default printer. PrintReport loads the definition
 * and data into a ReportViewer and calls Print. Print checks the printer and builds page settings
 * from the report's defaults, adjusting for orientation and the printer's hard margins.
 * ExportImage then renders each page as EMF into its own file stream via CreateStream.
 * PrintDocument raises PrintPage once per page, and PrintPage draws the streams in order. Dispose
 * closes the page streams, and ExportImage calls it before each render.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Microsoft.Reporting.WinForms;
using System.Reflection;
using System.Data;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    public class RdlcPrint : IDisposable
    {
        /// <summary>
        /// Index of the next page stream PrintPage draws; Print resets it to 0 before printing.
        /// </summary>
        int m_currentPageIndex;
        /// <summary>
        /// One stream per rendered page, in render order; null after Dispose.
        /// </summary>
        IList<Stream> m_streams;
        /// <summary>
        /// Built by PrintSetting; supplies the EMF device sizes and the printer's default settings.
        /// </summary>
        PageSettings m_pageSettings;
        private String _currentDir;

        /// <summary>
        /// 打印报表
        /// </summary>
        /// <param name="rdlcFile">文件名</param>
        /// <param name="dataSource">数据源</param>
        /// <param name="parms">参数</param>
        public void PrintReport(String rdlcFile, object dataSource, ReportParameter[] parms)
        {
            ReportViewer rptv = new ReportViewer();
            rptv.LocalReport.ReportPath = rdlcFile;
            rptv.LocalReport.SetParameters(parms);
            // The name "DataSource" must match the dataset name inside the report definition, or
            // the report finds no data.
            rptv.LocalReport.DataSources.Add(new ReportDataSource("DataSource", dataSource));
            rptv.RefreshReport();
            Print(rptv.LocalReport);
        }
        public void PrintReport(System.IO.Stream rdlcStream, DataView dataView, ReportParameter[] parms)
        {
            ReportViewer rptv = new ReportViewer();
         
            rptv.LocalReport.LoadReportDefinition(rdlcStream);
            rptv.LocalReport.SetParameters(parms);
            rptv.LocalReport.DataSources.Add(new ReportDataSource("DataSource", dataView));
            rptv.RefreshReport();
            Print(rptv.LocalReport);
        }
        /// <summary>
        /// Write-only; it takes effect when PrintSetting runs during the next print.
        /// </summary>
        bool m_isLandSapce = false;
        /// <summary>
        /// 是否是横向打印
        /// </summary>
        public bool IsLandSapce
        {
            set
            {
                m_isLandSapce = value;
            }
        }

        /// <summary>
        /// Only FromPixelToMM reads this value.
        /// </summary>
        int m_Dpi = 96;
        /// <summary>
        /// dpi,come from your settin
        /// </summary>
        public int Dpi
        {
            set
            {
                m_Dpi = value;
            }
            get
            {
                return m_Dpi;
            }
        }

        private String CurrentDir
        {
            get
            {
                // Resolved once, as the folder of the executing assembly's first module, then
                // cached.
                if (String.IsNullOrEmpty(_currentDir))
                    _currentDir = System.IO.Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

                return _currentDir;
            }
        }

        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding,
           string mimeType, bool willSeek)
        {
            // For example, name "p" with extension "emf" gives "<dir>\p.emf". FileMode.Create
            // overwrites any existing file.
            string fileName = CurrentDir + "\\" + name + "." + fileNameExtension;

            Stream stream = new FileStream(fileName, FileMode.Create);
            m_streams.Add(stream);
            return stream;
        }
        private void ExportImage(LocalReport report)
        {

            // PaperSize and Margins are in hundredths of an inch, so each is converted to cm for
            // the renderer.
            string devinfo = "<DeviceInfo>" +
            "  <OutputFormat>EMF</OutputFormat>" +
            "  <PageWidth>" + FromInchToCM(m_pageSettings.PaperSize.Width) + "cm</PageWidth>" +
            "  <PageHeight>" + FromInchToCM(m_pageSettings.PaperSize.Height) + "cm</PageHeight>" +
            "  <MarginTop>" + FromInchToCM(m_pageSettings.Margins.Top) + "cm</MarginTop>" +
            "  <MarginLeft>" + FromInchToCM(m_pageSettings.Margins.Left) + "cm</MarginLeft>" +
            "  <MarginRight>" + FromInchToCM(m_pageSettings.Margins.Right) + "cm</MarginRight>" +
            "  <MarginBottom>" + FromInchToCM(m_pageSettings.Margins.Bottom) + "cm</MarginBottom>" +
            "</DeviceInfo>";
            // Closes the page streams of an earlier print before its files are written again.
            Dispose();
            m_streams = new List<Stream>();
            Warning[] warnings;

            // Render calls CreateStream once per page, so m_streams ends up holding the pages in
            // order.
            report.Render("Image", devinfo, CreateStream, out warnings);
            // Rewind the streams so Metafile reads each page from its start.
            foreach (Stream stream in m_streams)
                stream.Position = 0;

        }
        private void ExportExcel(LocalReport report)
        {
            Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string filenameExtension;


            //渲染
            byte[] bytes = report.Render(
                "Excel", null, out mimeType, out encoding, out filenameExtension,
                out streamids, out warnings);

            //保存文件
            FileStream fstream = new FileStream(@"c:\output.xls", FileMode.Create);
            fstream.Write(bytes, 0, bytes.Length);
            fstream.Close();
        }

        /// <summary>
        /// 英寸转cm，保留两位小数
        /// </summary>
        /// <param name="inch"></param>
        /// <returns></returns>
        public Decimal FromInchToCM(Decimal inch)
        {
            // The input is in hundredths of an inch. For example, 850 gives 8.5 in × 2.54 = 21.59
            // cm.
            return Math.Round(inch / new Decimal(100) * Convert.ToDecimal(2.54), 2);
        }
        /// <summary>
        /// 像素转mm
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        public decimal FromPixelToMM(decimal pixel)
        {
            // For example, 96 pixels at the default 96 dpi is 1 inch, which gives 25.4 mm.
            return pixel / m_Dpi * 25.4m;

        }

        private void PrintSetting(LocalReport report)
        {
            ReportPageSettings rpSettings = report.GetDefaultPageSettings();
            m_pageSettings = new PageSettings();
            m_pageSettings.Margins = rpSettings.Margins;

            PaperSize paperSize = new PaperSize();
            // Landscape swaps the report's default width and height. Name and RawKind are copied
            // unchanged.
            if (m_isLandSapce)
            {
                paperSize.Height = rpSettings.PaperSize.Width;
                paperSize.Width = rpSettings.PaperSize.Height;
            }
            else
            {
                paperSize.Height = rpSettings.PaperSize.Height;
                paperSize.Width = rpSettings.PaperSize.Width;
            }
            paperSize.PaperName = rpSettings.PaperSize.PaperName;
            paperSize.RawKind = rpSettings.PaperSize.RawKind;

            m_pageSettings.PaperSize = paperSize;
            m_pageSettings.Landscape = m_isLandSapce;
        }
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {

            // With 3 streams, the calls draw indexes 0, 1 and 2. The third call sets HasMorePages
            // to false and ends the job.
            Metafile pageImage = new Metafile(m_streams[m_currentPageIndex]);
            ev.Graphics.DrawImage(pageImage, 0, 0);
            pageImage.Dispose();
            m_currentPageIndex++;
            ev.HasMorePages = (m_currentPageIndex < m_streams.Count);
        }
        private void Print(LocalReport report)
        {

            // This initial name is replaced by the default printer's name, which is used only in
            // the error message.
            string printerName = "Microsoft Office Document Image Writer";
            PrintDocument pd = new PrintDocument();
            printerName = pd.DefaultPageSettings.PrinterSettings.PrinterName;
            if (pd.PrinterSettings.IsValid)
            {
                PrintSetting(report);
                // Drawing at 0,0 starts at the printer's printable corner, so the margins shrink
                // by that hard offset. The content then lands at the intended margins.
                m_pageSettings.Margins.Left -= (int)pd.DefaultPageSettings.HardMarginX;
                m_pageSettings.Margins.Top -= (int)pd.DefaultPageSettings.HardMarginY;
                // A clone is assigned so the print document does not share the object held in
                // m_pageSettings.
                pd.DefaultPageSettings = (PageSettings)m_pageSettings.Clone();

            }
            else
            {
                string msg = string.Format("没有找到打印机 \"{0}\"。", printerName);
                throw new Exception(msg);
            }

            ExportImage(report);
            m_currentPageIndex = 0;
            // If rendering produced no pages, nothing is sent to the printer.
            if (m_streams == null || m_streams.Count == 0)
                return;
            pd.PrintPage += new PrintPageEventHandler(PrintPage);
            pd.Print();
        }

        #region IDisposable 成员

        /// <summary>
        /// Closes every page stream and drops the list, so a later render starts fresh.
        /// </summary>
        public void Dispose()
        {
            if (m_streams != null)
            {
                foreach (Stream stream in m_streams)
                    stream.Close();
                m_streams = null;
            }
        }

        #endregion
    }
}
