/*
 * A DataGridView column that uses a DataGridViewNumberCell as its template cell and stores lower
 * and upper bounds for entered values, which Clone carries over to copies.
 */
using System;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 数值列：单元格为DataGridViewNumberCell，编辑时只允许输入MinValue到MaxValue之间的数值
    /// </summary>
    public class DataGridViewNumberColumn : DataGridViewColumn
    {
        /// <summary>
        /// The defaults span the whole long range until MaxValue or MinValue is set.
        /// </summary>
        private long _maxValue = long.MaxValue;
        private long _minValue = long.MinValue;

        public DataGridViewNumberColumn()
            : base(new DataGridViewNumberCell())
        {
        }

        /// <summary>
        /// 允许输入的上限
        /// </summary>
        public long MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// 允许输入的下限
        /// </summary>
        public long MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public override object Clone()
        {
            // base.Clone copies only the base column state, so the bounds are copied here, or a
            // cloned column would fall back to the full long range.
            DataGridViewNumberColumn col = (DataGridViewNumberColumn)base.Clone();
            col._maxValue = this._maxValue;
            col._minValue = this._minValue;
            return col;
        }
    }
}
