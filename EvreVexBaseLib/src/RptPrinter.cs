/*
 * Prints or previews a table report laid out by an RptConfig, filled from a DataView and a
 * dictionary of named parameters. Print builds a PrintDocument and attaches two handlers:
 * BeginPrint works out rows per page, page count and paper size, and PrintPage draws one page from
 * top to bottom (page header, table header, that page's rows, table footer, page footer) while a Y
 * cursor moves down in millimetres. The handlers share state through fields: m_Count,
 * m_maxPageCount, m_PageHeight and m_currentPageIndex, which BeginPrint resets and PrintPage
 * advances. ReportConfig must be set before Print, or Print does nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace EvreVex.BaseLib
{
    public class RptPrinter
    {
        #region 字段
        private float m_dpi = 96;
        /// <summary>
        /// Page height in millimetres; in unpaginated mode BeginPrint sets it from the row count.
        /// </summary>
        private int m_PageHeight = 0;
        private int m_currentPageIndex = 0;
        /// <summary>
        /// m_Count is the number of data rows on one page; BeginPrint sets it with m_maxPageCount.
        /// </summary>
        private int m_maxPageCount = 1;
        private int m_Count = 0;
        /// <summary>
        /// Width 0.2 is in world units, so after the millimetre scale in printDoc_PrintPage the
        /// grid lines are 0.2 mm wide.
        /// </summary>
        private Pen m_pen = new Pen(Color.Black, 0.2f);
        #endregion

        #region 属性
        /// <summary>
        /// 报表配置
        /// </summary>
        public RptConfig ReportConfig{
            get{
                return m_rptConfig;
            }
            set{
                m_rptConfig = value;
            }
        }
      
        /// <summary>
        /// 报表参数
        /// </summary>
        public Dictionary<string,object> ReportParams
        {
            get
            {
                return m_params;
            }
            set {
                m_params = value;
            }
        }

        /// <summary>
        /// 报表数据集
        /// </summary>
        public DataView DataSource {
            get {
                return m_dataSource;
            }
            set {
                m_dataSource = value;
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// With 预览, Print shows a maximized preview first and prints only if the dialog returns OK.
        /// Otherwise it detaches both handlers and returns. Rendering the preview fires BeginPrint
        /// as well, so the page counter starts again from zero when the real print runs.
        /// </summary>
        public void Print(PrintAct _act)
        {
            if (null == m_rptConfig) return;
            //创建打印文档
            PrintDocument printDoc = new PrintDocument();
            // When no valid printer is found, Print only shows an error and returns without
            // printing.
            if (!printDoc.PrinterSettings.IsValid)
            {
                string msg = string.Format("没有找到可用的打印机！");
                ShowMessageBox.ShowError(msg);
            }
            else
            {
                printDoc.BeginPrint += new PrintEventHandler(printDoc_BeginPrint);
                printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);

                if(_act == PrintAct.预览)
                { 
                    PrintPreviewDialog previewDlg = new PrintPreviewDialog();
                    previewDlg.WindowState = FormWindowState.Maximized;
                    previewDlg.Document = printDoc;
                    DialogResult result = previewDlg.ShowDialog();
                    previewDlg.Dispose();
                    if (result != DialogResult.OK)
                    {
                        printDoc.BeginPrint -= new PrintEventHandler(printDoc_BeginPrint);
                        printDoc.PrintPage -= new PrintPageEventHandler(printDoc_PrintPage); 
                        return;
                    }
                }
                printDoc.Print();
                printDoc.BeginPrint -= new PrintEventHandler(printDoc_BeginPrint);
                printDoc.PrintPage -= new PrintPageEventHandler(printDoc_PrintPage); 
            } 
        }
        private void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            // With no DataSource the report has zero data rows, so only the fixed sections are
            // drawn.
            int rows = null == m_dataSource ? 0 : m_dataSource.Count;
            if (m_rptConfig.Pagination)
            {
                m_PageHeight = m_rptConfig.PageHeight;
                // The height left for data rows is the page minus the margins and all four fixed
                // sections. For example 297 − 10 − 20 − 8 − 8 − 15 − 10 = 226 mm; at CellHeight 8
                // this gives 28 rows, and integer division drops the 2 mm that are left.
                int dataOrigHeight = m_rptConfig.PageHeight - m_rptConfig.MarginTop - m_rptConfig.HeadHeight - m_rptConfig.THeadHeight - m_rptConfig.TFootHeight - m_rptConfig.FootHeight - m_rptConfig.MarginBottom;
                m_Count = dataOrigHeight / m_rptConfig.CellHeight;
                // Rounds the page count up so a partial last page still prints; 100 rows at 27 per
                // page gives 4 pages. An empty view still prints one page.
                if (rows % m_Count > 0)
                {
                    m_maxPageCount = rows / m_Count + 1;
                }
                else
                {
                    m_maxPageCount = Math.Max(1, rows / m_Count);
                }
            }
            else
            {
                // Without pagination everything goes on one page, and the paper height is
                // stretched to fit all rows.
                m_Count = rows;
                m_maxPageCount = 1;
                m_PageHeight = m_rptConfig.MarginTop + m_rptConfig.HeadHeight + m_rptConfig.THeadHeight +
                               (rows * m_rptConfig.CellHeight) + m_rptConfig.TFootHeight +
                               m_rptConfig.FootHeight + m_rptConfig.MarginBottom;
            }
            ((PrintDocument)sender).DefaultPageSettings = PageSetting;
            m_currentPageIndex = 0;
        }
        //页
        private void printDoc_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // All config values are in millimetres. Mono's libgdiplus places text in device units
            // whatever the PageUnit, so the page keeps the device's unit (points when printing,
            // pixels in the preview) and the world transform scales millimetres to it; DrawText
            // gives the fonts in millimetres too.
            float unitsPerMm;
            // In preview the graphics are in screen pixels: at 96 dpi one millimetre is 3.78 px.
            // On a printer one millimetre is 72/25.4 ≈ 2.835 pt.
            if (((PrintDocument)sender).PrintController.IsPreview)
            {
                ev.Graphics.PageUnit = GraphicsUnit.Pixel;
                unitsPerMm = ev.Graphics.DpiX / 25.4f;
            }
            else
            {
                ev.Graphics.PageUnit = GraphicsUnit.Point;
                unitsPerMm = 72 / 25.4f;
            }
            ev.Graphics.ResetTransform();
            ev.Graphics.ScaleTransform(unitsPerMm, unitsPerMm);

            int X = m_rptConfig.MarginLeft;
            int Y = m_rptConfig.MarginTop;

            DrawPageHeader(ev.Graphics, X, Y);
            Y += m_rptConfig.HeadHeight;

            DrawTableHeader(ev.Graphics, X, Y);
            Y += m_rptConfig.THeadHeight;

            DrawTableItems(ev.Graphics, X, ref Y);
             
            DrawTableFooter(ev.Graphics, X, Y);
            Y += m_rptConfig.TFootHeight;

            // With FixHeaderOrFooter the page footer is pinned to the bottom margin. For example,
            // on a 297 mm page with MarginBottom 10 and FootHeight 15, a footer that would fall
            // above 272 is drawn at 272. It is never moved up.
            if (m_rptConfig.FixHeaderOrFooter)
            {
                if(Y < m_PageHeight - m_rptConfig.MarginBottom - m_rptConfig.FootHeight)
                Y = m_PageHeight - m_rptConfig.MarginBottom - m_rptConfig.FootHeight;
            }
            DrawPageFooter(ev.Graphics, X, Y);

            m_currentPageIndex++;
            // Printing stops after m_maxPageCount pages.
            ev.HasMorePages = m_currentPageIndex < m_maxPageCount;  
        }
         
        #endregion

        #region private method
        /// <summary>
        /// Cell rectangles in HeadItems are relative to the section's top-left corner; each is
        /// offset by the left margin and the current Y. Rectangle is a value type, so Offset moves
        /// only the copy in tempRect and leaves the configured rectangle as it is. The other three
        /// section methods work the same way.
        /// </summary>
        private void DrawPageHeader(Graphics graphics, int X, int Y)
        {
            if (null == m_rptConfig.HeadItems) return;
            foreach (CellItem cItem in m_rptConfig.HeadItems)
            {
                tempRect = cItem.Rect;
                tempRect.Offset(X, Y);
                DrawText(graphics, GetText(cItem), cItem.Font, tempRect, cItem.Align);
            }
        }

        private void DrawPageFooter(Graphics graphics, int X, int Y)
        {
            if (null == m_rptConfig.FootItems) return;
            foreach (CellItem cItem in m_rptConfig.FootItems)
            {
                tempRect = cItem.Rect;
                tempRect.Offset(X, Y);
                DrawText(graphics, GetText(cItem), cItem.Font, tempRect, cItem.Align);
            } 
        }

        private void DrawTableHeader(Graphics graphics, int X, int Y)
        {
            if (null == m_rptConfig.THeadItems) return;
            foreach (CellItem cItem in m_rptConfig.THeadItems)
            {
                tempRect = cItem.Rect;
                tempRect.Offset(X, Y);
                DrawText(graphics, GetText(cItem), cItem.Font, tempRect, cItem.Align);
                // Grid lines are drawn only for the table sections, never around the page header
                // or footer items.
                if (m_rptConfig.IsGridLines)
                    graphics.DrawRectangle(m_pen, tempRect); 
            }
        }

        private void DrawTableFooter(Graphics graphics, int X, int Y)
        {
            if (null == m_rptConfig.TFootItems) return;
            foreach (CellItem cItem in m_rptConfig.TFootItems)
            {
                tempRect = cItem.Rect;
                tempRect.Offset(X, Y);
                DrawText(graphics, GetText(cItem), cItem.Font, tempRect, cItem.Align);
                if (m_rptConfig.IsGridLines)
                    graphics.DrawRectangle(m_pen, tempRect); 
            }
        }

        /// <summary>
        /// Draws the current page's slice of rows and advances the caller's Y by one CellHeight per
        /// row drawn.
        /// </summary>
        private void DrawTableItems(Graphics graphics, int X, ref int Y)
        {
            if (m_rptConfig.TDataItems == null || null == m_dataSource) return;
            // Page p covers rows p·m_Count up to (p+1)·m_Count, capped at the row count. With 100
            // rows at 27 per page, page index 3 draws rows 81–99, which is 19 rows.
            int rowStop = (m_currentPageIndex + 1)*m_Count;
            if (rowStop > m_dataSource.Count)
            {
                rowStop = m_dataSource.Count;
            }
             int x = X;
            int i = 0;
            for (int rowStart = m_currentPageIndex*m_Count; rowStart < rowStop; rowStart++, i++)
            {
                x = X;
                foreach (CellItem cItem in m_rptConfig.TDataItems)
                {
                    CellItem tmpCell = cItem;
                    string text = string.Empty;
                    // Columns go left to right by each cell's Rect.Width. The row height always
                    // comes from CellHeight, and the Y of the cell's Rect is not used.
                    Rectangle r = new Rectangle(x, Y, tmpCell.Rect.Width, m_rptConfig.CellHeight);
                    try
                    {
                        // The cell's Text is used as a format string around the value in its
                        // DataMember column. If the lookup or the formatting throws, the cell
                        // prints empty.
                        text = String.Format(tmpCell.Text, m_dataSource[rowStart][tmpCell.DataMember]); 
                    }catch{}
                    DrawText(graphics, text, tmpCell.Font, r, tmpCell.Align);
                    if (m_rptConfig.IsGridLines)
                        graphics.DrawRectangle(m_pen, r);
                    x = x + tmpCell.Rect.Width; 
                } 
                Y = Y + m_rptConfig.CellHeight; 
            }
             // When grid lines are on, a short last page is padded with empty grid rows so the
             // table keeps its full height. With 27 rows per page and 19 drawn, c runs from 20 to
             // 27, which draws 8 empty rows. Y advances with them, so the table footer stays in
             // the same place on every page.
             if(i < m_Count && m_rptConfig.IsGridLines)
             { 
                 for (int c = i+1; c <= m_Count; c++)
                 {
                   x = X;
                   foreach (CellItem cItem in m_rptConfig.TDataItems)
                   {
                       CellItem tmpCell = cItem;
                       Rectangle r = new Rectangle(x, Y, tmpCell.Rect.Width, m_rptConfig.CellHeight);
                       graphics.DrawRectangle(m_pen, r);
                       x = x + tmpCell.Rect.Width;  
                   }
                   Y = Y + m_rptConfig.CellHeight;
                 }
             }
        }       
       
        /// <summary>
        /// Draws text with the font given at its size in millimetres (world units), so the world
        /// transform set in printDoc_PrintPage sizes it like the rest of the page.
        /// </summary>
        private void DrawText(Graphics graphics, string text, Font font, Rectangle rect, StringFormat align)
        {
            // Converting points to millimetres: a 12 pt font becomes 12 × 25.4 / 72 ≈ 4.23 mm.
            using (Font mmFont = new Font(font.FontFamily, font.SizeInPoints * 25.4f / 72, font.Style, GraphicsUnit.World))
                graphics.DrawString(text, mmFont, Brushes.Black, rect, align);
        }

        /// <summary>
        /// 获取打印页面设置
        /// </summary>
        private PageSettings PageSetting
        {
            get
            {
                // Paper size and margins are in hundredths of an inch, so every millimetre value
                // from the config goes through MmToInch.
                PageSettings ps = new PageSettings();
                PaperSize pz = new PaperSize();
                pz.Height = MmToInch(m_PageHeight);
                pz.Width = MmToInch(m_rptConfig.PageWidth);
                ps.PaperSize = pz;

                Margins mg = new Margins();
                mg.Left = MmToInch(m_rptConfig.MarginLeft);
                mg.Top = MmToInch(m_rptConfig.MarginTop);
                mg.Right = MmToInch(m_rptConfig.MarginRight);
                mg.Bottom = MmToInch(m_rptConfig.MarginBottom);
                ps.Margins = mg;
                return ps;
            }
        }
        #endregion
        /// <summary>
        /// m_dpi is used only by PixelToInch and PixelToMm; it does not affect the millimetre
        /// layout used for drawing.
        /// </summary>
        public float Dpi {
            set { m_dpi = value; }
        }

        /// <summary>
        /// 像素转换为英寸
        /// </summary>
        private int PixelToInch(int pixel)
        {
            // Returns hundredths of an inch: 96 px at 96 dpi gives 100.
            return Convert.ToInt32((pixel / m_dpi) * 100);
        }

        /// <summary>
        /// 像素转换为毫米
        /// </summary>
        private int PixelToMm(int pixel)
        {
            // For example, 96 px at 96 dpi gives 25.4 mm, which Convert.ToInt32 rounds to 25.
            return Convert.ToInt32((pixel * 25.4) / m_dpi);
        }

        /// <summary>
        /// 毫米转换为英寸
        /// </summary>
        private int MmToInch(int mm)
        {
            // Returns hundredths of an inch, not whole inches: 210 mm gives 21000 / 25.4 ≈ 826.8,
            // which rounds to 827.
            return Convert.ToInt32((mm * 100) / 25.4);
        }

        /// <summary>
        /// 提取文本
        /// </summary>
        private string GetText(CellItem item)
        {
            string text = "";
            // If a cell has no ParamName, its Text is printed as it is. Otherwise Text is a format
            // string filled from the named source.
            if (string.IsNullOrEmpty(item.ParamName))
                text = item.Text;
            else
            {
                switch (item.ParamName)
                {
                    case "SysDate":
                        text = string.Format(item.Text, DateTime.Now);
                        break;
                    case "SysPage":
                        // Produces the page label "第n页/共m页", with the 1-based current page and the
                        // total page count.
                        text = "第" + (m_currentPageIndex + 1) + "页/共" + m_maxPageCount + "页";
                        break;
                    default:
                        // Any other ParamName is read from ReportParams. A name that is not a key
                        // makes the Dictionary indexer throw while the page is drawing.
                        text = string.Format(item.Text, m_params[item.ParamName]);
                        break;
                }
            }
            return text;
        }
        public enum PrintAct
        {
            打印,
            预览
        }
        private RptConfig m_rptConfig;
        private Dictionary<string, object> m_params;
        private DataView m_dataSource; 
        /// <summary>
        /// A scratch rectangle shared by the section drawing methods; each cell overwrites it
        /// before use.
        /// </summary>
        private Rectangle tempRect;
    } 
 }
