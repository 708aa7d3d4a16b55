/*
 * A text box that serves as the editing control hosted in a DataGridView cell. It implements
 * IDataGridViewEditingControl so the grid can style it like the cell and read its text back as the
 * formatted value. Every text change sets the valueChanged flag and marks the current cell dirty,
 * which is how the grid learns an edit is pending. Key presses are filtered to digits, minus, dot,
 * backspace, percent and apostrophe. Further checks keep a single minus and a single dot, and stop
 * digits that would push the value past MinValue or MaxValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseVFL;

namespace EvreVex.BaseLib
{
    public class DataGridViewNumberControl : TextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// 需要将此编辑的控件放到表格的行的坐标
        /// </summary>
        protected int rowIndex;
        /// <summary>
        /// 当前数据表格
        /// </summary>
        protected DataGridView dataGridView;

        /// <summary>
        /// 数据表格可允许的最大数值控制
        /// </summary>
        private long _maxValue;
        /// <summary>
        /// 数据表格可允许的最大数值控制
        /// </summary>
        public long MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// 数据表格可允许输入的最小数值控制
        /// </summary>
        private long _minValue;
        /// <summary>
        /// 数据表格可允许输入的最小数值控制
        /// </summary>
        public long MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        /// <summary>
        /// 当控制的表格单元格值发生变化的时候需要调用
        /// 改变数据表格的一个方法来将改变通知表格
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.NotifyDataGridViewOfValueChange();
        }

        /// <summary>
        /// 调用这个方法之后会调用 OnDataGridViewCurrentCellDirtyStateChanged 事件
        /// </summary>
        private void NotifyDataGridViewOfValueChange()
        {
            this.valueChanged = true;
            // The grid must already be assigned through EditingControlDataGridView, because this
            // line dereferences it on every text change.
            this.dataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// 要显示的光标样式
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.IBeam;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this.dataGridView;
            }
            set
            {
                this.dataGridView = value;
            }
        }

        /// <summary>
        /// 设置编辑控件的文本
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                // The explicit notify marks the cell dirty even when the assignment raises no
                // TextChanged; a null value throws in ToString.
                this.Text = value.ToString();
                this.NotifyDataGridViewOfValueChange();
            }
        }

        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The context is ignored, so the grid receives the raw text, including any minus or
            // percent sign.
            return Text;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Keys are split by the grid's own choice: any key the grid wants goes to the grid,
            // and every other key stays in the text box.
            return !dataGridViewWantsInputKey;
        }

        /// <summary>
        /// 判断是不是数字
        /// </summary>
        public bool IsNumber(char ch)
        {
            bool result = false;
            // Only ASCII 0 to 9 count here. Because this filter runs first in OnKeyPress, the
            // later char.IsNumber check only ever sees ASCII digits, even though char.IsNumber
            // alone would also accept other Unicode digits.
            if (ch == '0' || ch == '1' || ch == '2' || ch == '3' || ch == '4' || ch == '5' || ch == '6' || ch == '7' || ch == '8' || ch == '9')
                result = true;
            return result;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Allowed keys (backspace is code 8) still pass through the sign, dot and range checks
            // below before reaching the base handler; any other key is swallowed by setting
            // Handled.
            if (IsNumber(e.KeyChar) || e.KeyChar == '-' || '.' == e.KeyChar || e.KeyChar ==  /*退格键*/ 8 || e.KeyChar == '.' || e.KeyChar == '%' || e.KeyChar == '\'')
            {
                if ('-' == e.KeyChar)
                {
                    int index = this.SelectionStart;
                    // A second minus is refused unless it is typed at the start over a selection.
                    if (Text.IndexOf("-") != -1 && (index > 0 || this.SelectionLength == 0))
                        e.Handled = true;
                    else
                        e.Handled = false;
                }

                if ('.' == e.KeyChar)
                {
                    // Only one dot is kept, and none at the very start, so ".5" cannot be typed
                    // while "0.5" and "-.5" can.
                    if (Text.IndexOf('.') != -1)
                        e.Handled = true;
                    else if (this.SelectionStart == 0)
                        e.Handled = true;
                }
                if (char.IsNumber((e.KeyChar)))
                {
                    // A digit typed in front of an existing minus with nothing selected is
                    // refused, which keeps the sign first.
                    if (this.SelectionStart == 0 && Text.IndexOf('-') != -1 && this.SelectionLength == 0)
                    {
                        e.Handled = true;
                    }
                    //判断数值是否超出范围
                    if (!e.Handled && Text.Length > 0 && CurrencyMethod.IsNumber(Text))
                    {
                        // Example with MinValue 0 and MaxValue 100: for text "50" with the caret
                        // at the end, typing "0" gives "500", which is above 100, so the key is
                        // refused. More digits only take a value further from 0, so a value
                        // between 0 and a limit of the same sign is still being typed.
                        if (Convert.ToDecimal(Text) < Math.Min(_minValue, 0) || Convert.ToDecimal(Text) > Math.Max(_maxValue, 0))
                            e.Handled = true;
                        else
                        {
                            // The candidate text is built as it would read after the key: the part
                            // before the caret, the digit, then the part after the selection, so a
                            // selected run is replaced. For "120" with "2" selected (start 1,
                            // length 1) and "5" typed, left is "1", right is "0" and newText is
                            // "150".
                            int curser = this.SelectionStart;       //光标位置
                            int length = this.SelectionLength;      //选中的部分
                            string left = Text.Substring(0, curser);
                            string right = "";
                            if (Text.Length - (curser + length) > 0)
                                right = Text.Substring(curser + length, Text.Length - (curser + length));
                            string newText = left + e.KeyChar + right;
                            if (newText.Length > 0 && Convert.ToDecimal(newText) < Math.Min(_minValue, 0) || Convert.ToDecimal(newText) > Math.Max(_maxValue, 0))
                                e.Handled = true;
                        }
                    }
                }
                base.OnKeyPress(e);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 准备激活编辑控件以用于进行编辑
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // With selectAll false the caret goes to the end, so typing appends to the existing
            // value.
            this.Focus();
            if (selectAll)
                this.SelectAll();
            else
                this.SelectionStart = this.Text.Length;
        }

        /// <summary>
        /// 获取一个值，该值指示在编辑控件布局发生更改时编辑控件是否应重新定位。
        /// </summary>
        public virtual bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 设置行号
        /// </summary>
        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        /// <summary>
        /// 将编辑控件样式设置成和单元格一样的风格
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // TextBox offers only horizontal alignment, so the top, middle and bottom variants of
            // each side map to the same value, and NotSet maps to Left.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
            switch (dataGridViewCellStyle.Alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    this.TextAlign = HorizontalAlignment.Left;
                    break;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    this.TextAlign = HorizontalAlignment.Center;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    this.TextAlign = HorizontalAlignment.Right;
                    break;
                case DataGridViewContentAlignment.NotSet:
                    this.TextAlign = HorizontalAlignment.Left;
                    break;
            }
        }

        /// <summary>
        /// 定义一个自己要使用的表格的值有改变的字段
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                // This class only ever sets the flag to true, once per notification; it goes back
                // to false only through this setter.
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        /// <summary>
        /// 表格值改变标志位
        /// </summary>
        protected bool valueChanged = false;
    }
}
