/*
 * Enumerates three number categories, 全部, 正数 and 负数, valued 0 to 2.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace EvreVex.BaseLib
{
    public enum NumberTypes
    {
        全部, 正数, 负数
    }
}
