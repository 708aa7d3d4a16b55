/*
 * A Panel used as one wizard page. Its designer lets controls be dropped onto it, and Reset
 * restores the default look.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 向导的一个步骤页，可放置其它控件
    /// </summary>
    [Designer(typeof(WizardStepDesigner))]
    [ToolboxItem(false)]
    public class WizardStep : Panel
    {
        /// <summary>
        /// 恢复步骤页的默认外观；设计器放入新步骤时调用
        /// </summary>
        internal virtual void Reset()
        {
            ResetBackColor();
            BackgroundImage = null;
        }
    }
}
