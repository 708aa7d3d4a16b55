/*
 * A wizard step control for the finishing page that paints a light system background with a tiled
 * image resource, and restores that look when the wizard resets it. The BackColor override gives
 * the designer a matching default, while ForeColor is hidden from the property grid and from
 * designer serialization.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 向导完成步骤
    /// </summary>
    [Designer(typeof(WizardStepDesigner))]
    [ToolboxItem(false)]
    [DefaultEvent("Click")]
    public class FinishStep : WizardStep
    {
        public FinishStep()
        {
            BackColor = SystemColors.ControlLightLight;
            BackgroundImage = Properties.Resources.back;
        }

        internal override void Reset()
        {
            BackColor = SystemColors.ControlLightLight;
            BackgroundImage = Properties.Resources.back;
            // Only Reset sets tiling, so a newly built step keeps the inherited layout until Reset
            // runs.
            this.BackgroundImageLayout = ImageLayout.Tile;
        }

        /// <summary>
        /// Matches the constructor's colour, so the designer treats ControlLightLight as unchanged
        /// and does not write it out.
        /// </summary>
        [DefaultValue(typeof(Color), "ControlLightLight")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
    }
}
