/*
 * A right-aligned money box built on NumberTextBox: setting Text formats a number to a fixed count
 * of decimals, a currency symbol can be shown in front of it, and a negative amount turns the text
 * the negative color. The symbol is stripped while a key is typed and at the start of validation.
 * It is put back once validation passes and again on paint, so checking and formatting see the
 * bare number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseVFL;
using System.Text.RegularExpressions;
namespace EvreVex.BaseLib
{
    public class CashTextBox : NumberTextBox
    {
        private bool _isDisplyCurrencyCode;
        private string _currencyCode;
        private Color _negativeColor;
        /// <summary>
        /// Amounts must be an optional minus, one or more digits, and optionally a dot with one to
        /// four digits: "-12.5" matches, while ".5" and "1.23456" do not.
        /// </summary>
        private string pt = "^-?(0|[0-9]{1,})(\\.[0-9]{1,4})?$";
        private IContainer components = null;
        public CashTextBox()
        {
            // The symbol starts as "￥" but stays hidden until 是否显示货币符号 is set, and amounts default
            // to two decimals.
            this._isDisplyCurrencyCode = false;
            this._currencyCode = "￥";
            this._negativeColor = Color.Red;
            this.允许浮点的精度 = 2;
            this.TextAlign = HorizontalAlignment.Right;
        }
        #region 自定义属性

        [DefaultValue(false)]
        [Description("是否允许显示货币符号")]
        [Browsable(true)]
        public bool 是否显示货币符号
        {
            get
            { return this._isDisplyCurrencyCode; }
            set
            { this._isDisplyCurrencyCode = value; }
        }
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("允许显示货币符号时，所显示的货币符号")]
        public string 显示货币符号
        {
            get
            { return this._currencyCode; }
            set
            { this._currencyCode = value; }
        }
        [Description("当数值为负数时，显示的前景颜色")]
        [Browsable(true)]
        [DefaultValue(true)]
        public Color 负值时前景颜色
        {
            get
            { return this._negativeColor; }
            set
            { this._negativeColor = value; }
        }
        public override string Text
        {
            get
            { return base.Text; }
            // Numeric text is reformatted with one zero per decimal: with 允许浮点的精度 at 2 the pattern
            // is "##0.00", so "5" becomes "5.00" and "1234.5" becomes "1234.50". At zero decimals,
            // or for text that CurrencyMethod.IsNumber rejects, the value is stored as given.
            set
            {
                string strFormatInfo = "##0.";
                if (this.允许浮点的精度 > 0 && CurrencyMethod.IsNumber(value))
                {
                    for (int index = 1; index <= this.允许浮点的精度; index++)
                        strFormatInfo += "0";
                    base.Text = Convert.ToDecimal(value).ToString(strFormatInfo);
                    return;
                }
                base.Text = value;
                return;
            }
        }
        #endregion
        #region 自定义事件
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Remove the symbol while typing so the text being edited holds only the number. The
            // caret and selection stay on the same digits, so the key lands where it was typed.
            if (_isDisplyCurrencyCode && Text.IndexOf(this._currencyCode) != -1 && !string.IsNullOrEmpty(this._currencyCode))
            {
                // With "￥12.00" and the caret at 3, the one-character symbol moves the caret to 2
                // in "12.00". The clamp at 0 covers a caret placed before or inside the symbol.
                int start = Math.Max(0, SelectionStart - this._currencyCode.Length);
                int length = SelectionLength;
                Text = Text.Replace(this._currencyCode, "");
                // The length is trimmed so the selection cannot run past the now shorter text.
                Select(start, Math.Min(length, Text.Length - start));
            }
            base.OnKeyPress(e);
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            if (this._isDisplyCurrencyCode && this.Text.IndexOf(this._currencyCode) != -1 && !string.IsNullOrEmpty(this._currencyCode))
                this.Text = this.Text.Replace(this._currencyCode, "");
            // Setting the text again gives a typed amount the set number of decimals.
            this.Text = this.Text;
            Regex r = new Regex(pt);
            // An empty box passes; otherwise the text must match the amount pattern.
            if (Text != "" && !r.IsMatch(Text))
            {
                MessageBox.Show(Text);
                MessageBox.Show("对不起，输入的式有误！");
                e.Cancel = true;
            }
            else
            {
                // Only text that passed reaches here. With a non-empty symbol, a negative amount
                // sets the negative color, and the symbol goes back in front unless the box is
                // empty. The base handling runs only on this path.
                if (!string.IsNullOrEmpty(this._currencyCode))
                {
                    string strValue = Text.Replace(this._currencyCode, "");
                    if (strValue != "")
                    {
                        if (Convert.ToDecimal(strValue) < 0)
                        {
                            this.ForeColor = this._negativeColor;
                        }
                        if (this._isDisplyCurrencyCode)
                        {
                            Text = this._currencyCode + Text;
                        }
                    }
                }
                base.OnValidating(e);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Repeats, when the control paints, the negative-color and symbol steps that
            // validation applies.
            if (!string.IsNullOrEmpty(this._currencyCode))
            {
                string strValue = Text.Replace(this._currencyCode, "");
                // Text that is not a number (refused on leaving, or still being typed) is left as
                // it is, and a symbol already shown is not added again.
                if (strValue != "" && CurrencyMethod.IsNumber(strValue))
                {
                    if (Convert.ToDecimal(strValue) < 0)
                    {
                        this.ForeColor = this._negativeColor;
                    }
                    if (this._isDisplyCurrencyCode && this.Text.IndexOf(this._currencyCode) == -1)
                    {
                        this.Text = this._currencyCode + this.Text;
                    }
                }
            }
        }
        #endregion
        #region 常用方法
        /// <summary>
        /// 中国人民币数额
        /// </summary>
        public string ChinsesFinaceNumber()
        {
            // Replace throws on a null or empty search string, so an empty symbol passes the text
            // through unchanged.
            string value = string.IsNullOrEmpty(this._currencyCode) ? Text : Text.Replace(this._currencyCode, "");
            return ConvertRmb.ToChineseRMB(value);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.TextAlign = HorizontalAlignment.Right;
            this.ResumeLayout(false);
        }
    }
}
