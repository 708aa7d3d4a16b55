/*
 * Builds a three-step wizard from the control library. The first step holds a department tree
 * drop-down filled from an in-memory table. The second holds a currency box whose amount in
 * Chinese capitals is refreshed once the box is validated. The finish step shows a summary. The
 * wizard's next-button handler stops the user leaving the first step with no department, and it
 * rewrites the summary on every click, so the finish step shows the values from the last click
 * before it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EvreVex.BaseLib;

// 示例：控件库的向导，第一步在部门树下拉框中选部门，第二步输入金额（显示格式和大写），第三步是完成页。
static class Program
{
    [STAThread]
    static void Main()
    {
        Application.Run(new ExampleForm());
    }
}

class ExampleForm : Form
{
    /// <summary>
    /// dept and amount can share the same location because each one is added to a different wizard
    /// step.
    /// </summary>
    readonly deptComboBoxTreeView dept = new deptComboBoxTreeView { Location = new Point(90, 40), Width = 240 };
    readonly CashTextBox amount = new CashTextBox { Location = new Point(90, 40), Width = 160, 是否显示货币符号 = true };
    readonly Label capital = new Label { Location = new Point(90, 75), AutoSize = true };
    readonly Label summary = new Label { Location = new Point(30, 40), AutoSize = true };

    public ExampleForm()
    {
        Text = "控件库示例";
        ClientSize = new Size(460, 260);
        StartPosition = FormStartPosition.CenterScreen;

        dept.deptDS = Departments();
        // Validated fires only after focus leaves the box and validation passes, so the capital
        // text does not change while the user types.
        amount.Validated += delegate { capital.Text = "大写：" + amount.ChinsesFinaceNumber(); };

        WizardStep step1 = new WizardStep();
        step1.Controls.Add(new Label { Text = "第一步：选择部门", Location = new Point(30, 10), AutoSize = true });
        step1.Controls.Add(new Label { Text = "部门：", Location = new Point(30, 43), AutoSize = true });
        step1.Controls.Add(dept);
        WizardStep step2 = new WizardStep();
        step2.Controls.Add(new Label { Text = "第二步：输入金额（离开输入框时格式化）", Location = new Point(30, 10), AutoSize = true });
        step2.Controls.Add(new Label { Text = "金额：", Location = new Point(30, 43), AutoSize = true });
        step2.Controls.Add(amount);
        step2.Controls.Add(capital);
        FinishStep finish = new FinishStep();
        finish.Controls.Add(new Label { Text = "完成", Location = new Point(30, 10), AutoSize = true, BackColor = Color.Transparent });
        finish.Controls.Add(summary);

        WizardControl wizard = new WizardControl { Dock = DockStyle.Fill };
        wizard.WizardSteps.Add(step1);
        wizard.WizardSteps.Add(step2);
        wizard.WizardSteps.Add(finish);
        // NextStepIndex 1 is the move from the department step to the amount step; a
        // SelectedDeptId of 0 counts as no choice, and no real row below uses 0 as an id.
        wizard.NextButtonClick += delegate (WizardControl w, WizardNextButtonClickEventArgs e)
        {
            // 没选部门不能进入下一步
            if (e.NextStepIndex == 1 && dept.SelectedDeptId == 0)
            {
                MessageBox.Show("请先选择部门");
                e.Cancel = true;
            }
            // This line runs even when the move was cancelled, so the summary always holds the
            // texts as they were at the latest click.
            summary.Text = "部门：" + dept.Text + "\n金额：" + amount.Text + "\n" + capital.Text;
        };
        Controls.Add(wizard);
    }

    static DataSet Departments()
    {
        // Each row's UPPER_ID holds its parent's DEPT_ID, with 0 for the top row; for example,
        // 650101 points to 6501, which points to 65.
        DataTable t = new DataTable("DEPT_ORGAN");
        t.Columns.Add("DEPT_ID", typeof(int));
        t.Columns.Add("DEPT_NAME");
        t.Columns.Add("UPPER_ID", typeof(int));
        t.Rows.Add(65, "市药品监督管理局", 0);
        t.Rows.Add(6501, "稽查科", 65);
        t.Rows.Add(650101, "稽查一组", 6501);
        t.Rows.Add(650102, "稽查二组", 6501);
        t.Rows.Add(6502, "药品流通监管科", 65);
        t.Rows.Add(6503, "办公室", 65);
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }
}
