/*
 * Adds to the click args the index that Next will show, preset by WizardControl to the current
 * step plus one; a handler may overwrite it.
 */
namespace EvreVex.BaseLib
{
    /// <summary>
    /// “下一步”的事件数据：NextStepIndex是将要显示的步骤，处理程序可改为其它步骤以跳过步骤
    /// </summary>
    public class WizardNextButtonClickEventArgs : WizardClickEventArgs
    {
        private int nextStepIndex;

        public WizardNextButtonClickEventArgs(int nextStepIndex)
        {
            this.nextStepIndex = nextStepIndex;
        }

        public int NextStepIndex
        {
            get { return nextStepIndex; }
            set { nextStepIndex = value; }
        }
    }
}
