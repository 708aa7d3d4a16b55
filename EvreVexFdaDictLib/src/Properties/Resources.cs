/*
 * Supplies the Find image to the controls; each read builds a new 16x16 bitmap.
 */
using System.Drawing;

namespace EvreVex.FdaDictLib.Properties
{
    /// <summary>
    /// 控件用到的图片资源；原图不在项目中，Find 为空白占位图（16x16 透明）
    /// </summary>
    internal class Resources
    {
        internal static Bitmap Find
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
