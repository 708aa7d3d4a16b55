/*
 * Enumerates five gradient layouts: vertical, horizontal, their centred variants and diagonal.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
namespace EvreVex.BaseLib
{
    public enum GradientMode
    {
        Vertical,//垂直
        VerticalCenter,//垂直中心
        Horizontal,//水平
        HorizontalCenter,//水平中心
        Diagonal//对角线
    }
}
