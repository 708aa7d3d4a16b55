/*
 * A text-box cell that paints an image before its text when its column is a TreeGridColumn with a
 * DefaultNodeImage; otherwise it paints as a plain text cell.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// TreeGridColumn的单元格：在文本左边画出所在列的DefaultNodeImage
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridColumn column = this.OwningColumn as TreeGridColumn;
            Image image = column == null ? null : column.DefaultNodeImage;
            if (image == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // 文本右移，给图片留出位置
            Padding padding = cellStyle.Padding;
            // The left padding grows by the image width plus 2 for the base paint only. For
            // example, a 16-pixel image with 1-pixel padding moves the text start to 19.
            cellStyle.Padding = new Padding(padding.Left + image.Width + 2, padding.Top, padding.Right, padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Restores the padding on the style object that was passed in, so the widening does
            // not carry over to later uses of it.
            cellStyle.Padding = padding;
            // Centers the image vertically: a 22-pixel cell with a 16-pixel image gives Top + 3.
            int y = cellBounds.Top + (cellBounds.Height - image.Height) / 2;
            graphics.DrawImage(image, cellBounds.Left + padding.Left + 2, y, image.Width, image.Height);
        }
    }
}
