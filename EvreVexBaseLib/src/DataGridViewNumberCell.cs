/*
 * A text-box grid cell whose editor is a DataGridViewNumberControl: EditType makes the grid create
 * that control, and InitializeEditingControl fills it with the cell's value and the limits taken
 * from the owning DataGridViewNumberColumn. Values are held as strings, with an empty string for
 * new rows.
 */
using System;
using System.Windows.Forms;
using EvreVex.BaseLib;

namespace EvreVex.BaseLib
{
	/// <summary> 
	/// DataGridViewNumberCell的摘要说明。 
	/// </summary> 
	public class DataGridViewNumberCell : DataGridViewTextBoxCell
	{ 
		#region 构造函数。

		public DataGridViewNumberCell()
			: base()
		{

		}
		#endregion

		#region 重载方法和属性。
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's DataGridViewTextBoxCell puts its own text box in place of the editing control
			// (its base class only checks), so under Mono the base is not called.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// EditType makes the grid build this control type, so the cast finds it; a null Value
			// is shown as "0".
			DataGridViewNumberControl numberControl = this.DataGridView.EditingControl as DataGridViewNumberControl;
			numberControl.EditingControlDataGridView = this.DataGridView;
            if (null == Value)
                numberControl.Text = "0";
            else
                numberControl.Text = Value.ToString();
			numberControl.MaxValue = MaxValue;
			numberControl.MinValue = MinValue;
		}

		public override Type EditType
		{
			get
			{
				return typeof(DataGridViewNumberControl);
			}
		}

		public override Type ValueType
		{
			get
			{
				return typeof(string);
			}
		}

		public override object DefaultNewRowValue
		{
			get
			{
				return "";
			}
		}
		#endregion

        #region 属性。

        private DataGridViewNumberColumn NumberColumn
        {
            get
            {
                // The cell must belong to a DataGridViewNumberColumn: this cast fails for any
                // other column type, and the null checks below cover only a cell with no column.
                return (DataGridViewNumberColumn)OwningColumn;
            }
        }

        private long MaxValue
        {
            get
            {
				if (null == NumberColumn)
				{
					throw new InvalidOperationException("未定义DataGridViewNumberColumn列。");
				}
 
                return NumberColumn.MaxValue;
            }
        }

        private long MinValue
        {
            get
			{
				if (null == NumberColumn)
				{
					throw new InvalidOperationException("未定义DataGridViewNumberColumn列。");
				}

                return NumberColumn.MinValue;
            }
        }
        #endregion
    } 
}
