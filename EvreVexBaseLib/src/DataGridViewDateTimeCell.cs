/*
 * A text-box cell whose ValueType is DateTime, so the grid treats its values as dates and displays
 * them with the yyyy-MM-dd format set in the constructor.
 */
using System;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 日期单元格：值为DateTime，按“yyyy-MM-dd”显示，编辑时输入的文本转换为日期
    /// </summary>
    public class DataGridViewDateTimeCell : DataGridViewTextBoxCell
    {
        public DataGridViewDateTimeCell()
            : base()
        {
            this.Style.Format = "yyyy-MM-dd";
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }
    }
}
