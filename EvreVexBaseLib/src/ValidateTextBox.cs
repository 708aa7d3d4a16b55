using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 输入验证文本框，用于选择类用户控件的输入框；调用方只使用TextBox本身的成员
    /// </summary>
    public class ValidateTextBox : TextBox
    {
    }
}
