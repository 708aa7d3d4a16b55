/*
 * An owner-drawn progress bar: every color, position and range setter stores its value and
 * invalidates the control, and OnPaint redraws everything from those fields. The bar length is the
 * position, clamped to the range, taken as a share of the inner width. The bar is filled with a
 * vertical gradient, and the current Text is drawn centered over it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 自绘进度条：背景色上画出Position所占的进度块（上下边缘ColorBarBorder、中间ColorBarCenter
    /// 的渐变），中间用ColorText写出Text
    /// </summary>
    public class ProgressBarEx : Control
    {
        private Color _colorBackGround = Color.White;
        private Color _colorBarBorder = Color.FromArgb(170, 240, 170);
        private Color _colorBarCenter = Color.FromArgb(10, 150, 10);
        private Color _colorText = Color.Black;
        private int _position = 0;
        private int _positionMin = 0;
        private int _positionMax = 100;

        public ProgressBarEx()
        {
            // The control paints itself, double-buffered, and repaints on every resize so the bar
            // width follows the control width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color ColorBackGround
        {
            get { return _colorBackGround; }
            set { _colorBackGround = value; Invalidate(); }
        }

        public Color ColorBarBorder
        {
            get { return _colorBarBorder; }
            set { _colorBarBorder = value; Invalidate(); }
        }

        public Color ColorBarCenter
        {
            get { return _colorBarCenter; }
            set { _colorBarCenter = value; Invalidate(); }
        }

        public Color ColorText
        {
            get { return _colorText; }
            set { _colorText = value; Invalidate(); }
        }

        public int Position
        {
            get { return _position; }
            // Position is not clamped here: values outside PositionMin..PositionMax are stored as
            // given and clamped only while painting.
            set { _position = value; Invalidate(); }
        }

        public int PositionMin
        {
            get { return _positionMin; }
            set { _positionMin = value; Invalidate(); }
        }

        public int PositionMax
        {
            get { return _positionMax; }
            set { _positionMax = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Text is drawn by OnPaint, so any text change needs a repaint.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The rectangle is one pixel smaller in each direction because DrawRectangle covers
            // width+1 by height+1 pixels, which keeps the border inside the control.
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (SolidBrush back = new SolidBrush(_colorBackGround))
                g.FillRectangle(back, ClientRectangle);

            int range = _positionMax - _positionMin;
            int pos = _position < _positionMin ? _positionMin : (_position > _positionMax ? _positionMax : _position);
            // Example: with Width 202, range 0..100 and Position 25, the bar is 200 * 25 / 100 =
            // 50 pixels. An empty or inverted range draws no bar.
            int barWidth = range > 0 ? (Width - 2) * (pos - _positionMin) / range : 0;
            if (barWidth > 0 && Height > 2)
            {
                // The bar starts one pixel in from the left and top, so the border drawn
                // afterwards stays visible around it.
                Rectangle bar = new Rectangle(1, 1, barWidth, Height - 2);
                using (LinearGradientBrush brush = new LinearGradientBrush(bar, _colorBarBorder, _colorBarCenter, LinearGradientMode.Vertical))
                {
                    // 上下边缘为边框色，中间为中心色
                    Blend blend = new Blend();
                    blend.Factors = new float[] { 0f, 1f, 0f };
                    blend.Positions = new float[] { 0f, 0.5f, 1f };
                    brush.Blend = blend;
                    g.FillRectangle(brush, bar);
                }
            }
            using (Pen border = new Pen(_colorBarBorder))
                g.DrawRectangle(border, rect);

            if (!string.IsNullOrEmpty(Text))
            {
                using (SolidBrush textBrush = new SolidBrush(_colorText))
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawString(Text, Font, textBrush, ClientRectangle, sf);
                }
            }
            base.OnPaint(e);
        }
    }
}
