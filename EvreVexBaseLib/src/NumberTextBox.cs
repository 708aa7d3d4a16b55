/*
 * A TextBox that filters keystrokes so only digits, '-', '.' and backspace can be typed, then
 * checks each against the settings for sign, decimal places and limits. The four properties only
 * store values; OnKeyPress reads them on each key press and decides by setting Handled, which
 * keeps the character out of the text. Only typed characters go through this check. Constructor
 * defaults allow 正数 input with no decimal point over the full long range.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EvreVex.BaseVFL;
namespace EvreVex.BaseLib
{
    public class NumberTextBox : TextBox
    {
        /// <summary>
        /// Digits allowed after '.'; 0 means '.' is refused.
        /// </summary>
        private int _precision;
        /// <summary>
        /// Limits compared against the decimal value of the text while typing, each widened to
        /// include 0.
        /// </summary>
        private long _maxValue;
        private long _minValue;
        private NumberTypes _numberTypes;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Defaults: full long range, no decimal places and 正数 mode, so '-' and '.' are both
        /// refused until changed.
        /// </summary>
        public NumberTextBox()
        {
            _maxValue = long.MaxValue;
            _minValue = long.MinValue;
            _precision = 0;
            _numberTypes = NumberTypes.正数;
        }
        /// <summary>
        /// 当输入浮点数后 描述允许的精度
        /// </summary>          
        [DefaultValue(0), Browsable(true), Description("当输入浮点数后，描述充许的精度")]
        public int 允许浮点的精度
        {
            get { return _precision; }
            set { _precision = value; }
        }
        /// <summary>
        ///  允许输入的上限
        /// </summary>          
        [Browsable(true), Description("允许输入的上限"), DefaultValue(0)]
        public long 数值上限
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        /// <summary>
        ///  允许输入的下限
        /// </summary>         
        [Browsable(true), Description("允许输入的下限"), DefaultValue(0)]
        public long 数值下限
        {
            get { return _minValue; }
            set { _minValue = value; }
        }
        /// <summary>
        ///  允许输入的数据类型
        /// </summary> 
        /// <remarks>设置值类型数据类型，若设置为 NumberTypes.正数则输入负数不起作用</remarks>
        [Browsable(true), Description("允许输入的数据类型"), DefaultValue(NumberTypes.正数)]
        public NumberTypes 数据类型
        {
            get { return _numberTypes; }
            set { _numberTypes = value; }
        }

        /// <summary>
        /// True only for the ASCII digits 0 to 9.
        /// </summary>
        private bool IsNumber(char ch)
        {
            bool b = false;
            if (ch == '0' || ch == '1' || ch == '2' || ch == '3' || ch == '4' ||
                ch == '5' || ch == '6' || ch == '7' || ch == '8' || ch == '9')
                b = true;
            return b;
        }

        /// <summary>
        /// Rules for '-', '.' and digits run in turn and, apart from the '-' branch, only ever set
        /// Handled to true, so a refusal from one check is not undone by a later one.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Backspace is char 8; it passes every later check untouched, so deleting stays
            // possible.
            if (IsNumber(e.KeyChar) || e.KeyChar == '-' || e.KeyChar == '.' || e.KeyChar == 8 || e.KeyChar == '.')
            {
                if (e.KeyChar == '-' && _numberTypes == NumberTypes.正数)
                {
                    e.Handled = true;
                }
                else if (e.KeyChar == '-' && (_numberTypes == NumberTypes.负数 || _numberTypes == NumberTypes.全部))
                {
                    int iSelectStart = this.SelectionStart;
                    // A '-' is refused when the text already has one, unless it is typed at the
                    // start over a selection.
                    if (this.Text.IndexOf("-") != -1 && (iSelectStart > 0 || this.SelectionLength == 0))
                        e.Handled = true;
                    else
                        e.Handled = false;
                }
                if (e.KeyChar == '.')
                {
                    // A point is refused with no precision, when one already exists, or at the
                    // start, so the text never begins with '.'.
                    if (_precision == 0)
                        e.Handled = true;
                    else
                        if ((this.Text.IndexOf('.') != -1))
                        e.Handled = true;
                    else
                        if (this.SelectionStart == 0)
                        e.Handled = true;
                }
                // Only ASCII digits reach here because of the outer test, so Char.IsNumber matches
                // the same characters as IsNumber.
                if (Char.IsNumber(e.KeyChar))
                {
                    // A digit cannot go in front of an existing leading '-' (for negative-only
                    // input not even over a selection).
                    if ((_numberTypes == NumberTypes.负数 || this.SelectionLength == 0) && this.SelectionStart == 0 && this.Text.IndexOf('-') != -1)
                    {
                        e.Handled = true;
                    }
                    // Counts digits after the point; with no selection a digit past the limit is
                    // refused. For precision 2, text "3.14" and the caret at the end: iPoint 1,
                    // iPreLen 4-1-1=2, which reaches 2, so refused. Digits before the point are
                    // not limited here.
                    if (_precision > 0 && this.Text.IndexOf('.') != -1)
                    {
                        int iPoint = this.Text.IndexOf('.');
                        int iStart = this.SelectionStart;
                        int iLen = this.SelectionLength;
                        if (iStart > iPoint)
                        {
                            int iPreLen = this.Text.Length - 1 - iPoint;
                            if (iPreLen >= _precision && iLen == 0)
                                e.Handled = true;
                        }
                    }
                    // Range checks are skipped when an earlier rule refused the key or the box is
                    // empty, and run only when CurrencyMethod.IsNumber accepts the current text
                    // before it goes to Convert.ToDecimal.
                    if (!e.Handled && this.Text.Length > 0 && CurrencyMethod.IsNumber(this.Text))
                    {
                        // The current text is checked first. Once it is out of range, no further
                        // digit is accepted. More digits only take a value further from 0, so a
                        // value between 0 and a limit of the same sign is still being typed.
                        if (Convert.ToDecimal(this.Text) < Math.Min(_minValue, 0) || Convert.ToDecimal(this.Text) > Math.Max(_maxValue, 0))
                            e.Handled = true;
                        else
                        {
                            // Builds the text as it would be once the key replaces the selection.
                            // For limits 0 to 100, text "10" and the caret at the end, sAfter is
                            // "100" and is accepted; from "100" the next digit gives "1000" and is
                            // refused.
                            int iStart = this.SelectionStart;
                            int iLen = this.SelectionLength;
                            string sLeft = this.Text.Substring(0, iStart);
                            string sRight = "";
                            if (this.Text.Length - (iStart + iLen) > 0)
                                sRight = this.Text.Substring((iStart + iLen), (this.Text.Length - (iStart + iLen)));
                            string sAfter = sLeft + e.KeyChar + sRight;
                            // sAfter always holds at least the typed character, so the length test
                            // is always true and the check comes down to the two range
                            // comparisons.
                            if (sAfter.Length > 0 && Convert.ToDecimal(sAfter) < Math.Min(_minValue, 0) || Convert.ToDecimal(sAfter) > Math.Max(_maxValue, 0))
                                e.Handled = true;
                        }
                    }
                }
                // Only characters in the accepted set reach the base class, so KeyPress
                // subscribers see them with Handled already decided.
                base.OnKeyPress(e);
            }
            else
            {
                // Any other character, including control characters other than backspace, is
                // marked handled.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
