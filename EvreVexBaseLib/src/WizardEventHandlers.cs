/*
 * Declares two delegate signatures for wizard clicks, both passing the WizardControl as sender.
 */
namespace EvreVex.BaseLib
{
    public delegate void WizardClickEventHandler(WizardControl sender, WizardClickEventArgs args);
    public delegate void WizardNextButtonClickEventHandler(WizardControl sender, WizardNextButtonClickEventArgs args);
}
