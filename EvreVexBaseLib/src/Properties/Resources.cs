/*
 * Each read of back returns a new blank 16 by 16 Bitmap.
 */
using System.Drawing;

namespace EvreVex.BaseLib.Properties
{
    /// <summary>
    /// 资源：完成步骤的背景图。原图不在项目中，这里用一张空白的占位图。
    /// </summary>
    internal class Resources
    {
        internal static Bitmap back
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
