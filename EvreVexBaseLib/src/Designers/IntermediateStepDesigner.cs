/*
 * Declares a wizard step designer that adds nothing to WizardStepDesigner.
 */
namespace EvreVex.BaseLib.Designers {
    class IntermediateStepDesigner : WizardStepDesigner {
        public IntermediateStepDesigner()
            : base() { }
    }
}
