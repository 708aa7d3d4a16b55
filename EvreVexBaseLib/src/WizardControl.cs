/*
 * A step-by-step container: WizardSteps holds the pages, and every change to that collection calls
 * SyncSteps, which re-adds each page to the step panel and reselects a valid step.
 * CurrentStepIndex shows only the selected page, and UpdateButtons enables Back, Next and Finish
 * according to its position. Each button click first raises its event with fresh args. Only if the
 * handler leaves Cancel false does the control move to another step or close the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 向导控件：依次显示WizardSteps中的步骤，下方是“上一步”“下一步”“完成”“取消”按钮。
    /// 每个按钮先触发对应事件，事件参数的Cancel为true时不执行该按钮的动作。
    /// “完成”和“取消”关闭所在窗体（DialogResult分别为OK和Cancel）。
    /// </summary>
    public class WizardControl : UserControl
    {
        private WizardStepCollection wizardSteps;
        private int currentStepIndex = -1;
        private Panel pnlSteps;
        private Panel pnlButtons;
        private Button btnBack;
        private Button btnNext;
        private Button btnFinish;
        private Button btnCancel;

        public event WizardClickEventHandler BackButtonClick;
        public event WizardNextButtonClickEventHandler NextButtonClick;
        public event WizardClickEventHandler FinishButtonClick;
        public event WizardClickEventHandler CancelButtonClick;

        public WizardControl()
        {
            wizardSteps = new WizardStepCollection(this);
            InitializeComponent();
            // This must run after InitializeComponent because it uses the buttons. With no steps
            // the index is -1, so Back, Next and Finish start disabled.
            UpdateButtons();
        }

        /// <summary>
        /// 向导步骤
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WizardStepCollection WizardSteps
        {
            get { return wizardSteps; }
        }

        /// <summary>
        /// 当前显示的步骤序号，没有步骤时为-1
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentStepIndex
        {
            get { return currentStepIndex; }
            set
            {
                // Out-of-range values are ignored silently, so a NextStepIndex set past the last
                // step leaves the current page shown.
                if (value < 0 || value >= wizardSteps.Count) return;
                currentStepIndex = value;
                for (int i = 0; i < wizardSteps.Count; i++)
                    wizardSteps[i].Visible = (i == currentStepIndex);
                UpdateButtons();
            }
        }

        internal void SyncSteps()
        {
            pnlSteps.Controls.Clear();
            for (int i = 0; i < wizardSteps.Count; i++)
            {
                wizardSteps[i].Dock = DockStyle.Fill;
                pnlSteps.Controls.Add(wizardSteps[i]);
            }
            // Keeps the previous step where possible: with three steps and step 2 shown, removing
            // one step clamps the index to 1.
            int index = currentStepIndex;
            if (index < 0) index = 0;
            if (index >= wizardSteps.Count) index = wizardSteps.Count - 1;
            // Resetting first ensures that an empty collection leaves the index at -1 and the
            // buttons disabled.
            currentStepIndex = -1;
            if (index >= 0)
                CurrentStepIndex = index;
            else
                UpdateButtons();
        }

        private void UpdateButtons()
        {
            int last = wizardSteps.Count - 1;
            btnBack.Enabled = currentStepIndex > 0;
            // With three steps, step 0 enables only Next, step 1 enables Back and Next, and step 2
            // enables Back and Finish. Cancel is never disabled here.
            btnNext.Enabled = currentStepIndex >= 0 && currentStepIndex < last;
            btnFinish.Enabled = currentStepIndex >= 0 && currentStepIndex == last;
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            WizardClickEventArgs args = new WizardClickEventArgs();
            if (BackButtonClick != null)
                BackButtonClick(this, args);
            if (!args.Cancel)
                CurrentStepIndex = currentStepIndex - 1;
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            // The default is the following step; a handler can change NextStepIndex to skip pages.
            WizardNextButtonClickEventArgs args = new WizardNextButtonClickEventArgs(currentStepIndex + 1);
            if (NextButtonClick != null)
                NextButtonClick(this, args);
            if (!args.Cancel)
                CurrentStepIndex = args.NextStepIndex;
        }

        private void btnFinish_Click(object sender, System.EventArgs e)
        {
            WizardClickEventArgs args = new WizardClickEventArgs();
            if (FinishButtonClick != null)
                FinishButtonClick(this, args);
            if (!args.Cancel)
                CloseForm(DialogResult.OK);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            WizardClickEventArgs args = new WizardClickEventArgs();
            if (CancelButtonClick != null)
                CancelButtonClick(this, args);
            if (!args.Cancel)
                CloseForm(DialogResult.Cancel);
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null) return;
            // DialogResult is set before Close so the code that showed the form can read OK or
            // Cancel. If the control is not on a form, nothing happens.
            form.DialogResult = result;
            form.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pnlSteps = new Panel();
            this.pnlButtons = new Panel();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.btnFinish = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // Sizes first, so the buttons keep their distance to the right edge when docked.
            this.Size = new Size(440, 300);
            this.pnlButtons.Size = new Size(440, 40);

            this.pnlSteps.Dock = DockStyle.Fill;
            this.pnlSteps.Name = "pnlSteps";

            this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBack.Location = new Point(110, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Text = "< 上一步";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Location = new Point(190, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = "下一步 >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnFinish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFinish.Location = new Point(280, 8);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Text = "完成";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(360, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Controls.AddRange(new Control[] { btnBack, btnNext, btnFinish, btnCancel });

            this.Controls.Add(this.pnlSteps);
            this.Controls.Add(this.pnlButtons);
            this.Name = "WizardControl";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
