/*
 * Plain data holders for the report printer. RptConfig carries the page size, margins, band
 * heights and one CellItem list per band. CellItem carries a cell's rectangle, font, alignment,
 * text and bindings. Nothing here validates values or fills in defaults, so numbers start at 0,
 * flags at false and lists at null until assigned.
 */
using System.Collections.Generic;
using System.Drawing;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// RptPrinter的报表配置，尺寸单位均为毫米。页面自上而下为：页头(HeadItems)、表头(THeadItems)、
    /// 数据行(TDataItems，每行高CellHeight)、表尾(TFootItems)、页脚(FootItems)。
    /// </summary>
    public class RptConfig
    {
        /// <summary>是否分页；不分页时纸张高度按全部行计算</summary>
        public bool Pagination { get; set; }
        /// <summary>页脚是否固定在页面底部</summary>
        public bool FixHeaderOrFooter { get; set; }
        /// <summary>表格是否画格线</summary>
        public bool IsGridLines { get; set; }

        public int PageHeight { get; set; }
        public int PageWidth { get; set; }
        public int MarginTop { get; set; }
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        public int HeadHeight { get; set; }
        public int THeadHeight { get; set; }
        public int TFootHeight { get; set; }
        public int FootHeight { get; set; }
        /// <summary>数据行高</summary>
        public int CellHeight { get; set; }

        public List<CellItem> HeadItems { get; set; }
        public List<CellItem> FootItems { get; set; }
        public List<CellItem> THeadItems { get; set; }
        public List<CellItem> TFootItems { get; set; }
        /// <summary>数据列：只用Rect的宽度，从左边距起依次排列</summary>
        public List<CellItem> TDataItems { get; set; }
    }

    /// <summary>
    /// 报表中的一个格子。数据列的Text是格式串（如"{0:N2}"），DataMember是数据列名；
    /// ParamName为"SysDate"、"SysPage"或ReportParams中的参数名时，Text是该参数的格式串。
    /// </summary>
    public class CellItem
    {
        public Rectangle Rect { get; set; }
        public Font Font { get; set; }
        /// <summary>
        /// This is a StringFormat rather than a simple enum, so it can hold horizontal and vertical
        /// alignment together with other text layout flags.
        /// </summary>
        public StringFormat Align { get; set; }
        public string Text { get; set; }
        public string ParamName { get; set; }
        public string DataMember { get; set; }
    }
}
