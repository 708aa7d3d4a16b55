/*
 * Design-time support for WizardStep: the ParentControlDesigner base makes a step a drop target
 * for controls, and each newly created step is Reset to its default look.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 向导步骤的设计器：步骤页是容器，新放入的步骤恢复默认外观
    /// </summary>
    public class WizardStepDesigner : ParentControlDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            WizardStep step = Component as WizardStep;
            if (step != null)
                step.Reset();
        }
    }
}
