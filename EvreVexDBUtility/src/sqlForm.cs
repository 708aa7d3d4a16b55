/*
 * Shows a dialog for typing SQL. The caller can prefill the text box through SeletSQL and
 * subscribe to QuerySelectSQL, which receives the box's text when the query button is clicked.
 * That click also sets DialogResult to OK, which closes the form when it is shown modally.
 */
using System;
using EvreVex.DBUtility;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.DBUtility
{
    public class sqlForm : Form
    {
        private IContainer components = null;
        private TextBox quryTextBox;
        private Button qryBbutton;
        private Button cancleButton;

        /// <summary>
        /// 设置查询SQL
        /// </summary>
        public string SeletSQL
        {
            set
            {
                quryTextBox.Text = value;
            }
        }
        /// <summary> 
        /// 查询sql委托
        /// </summary>
        public event QuerySQL QuerySelectSQL;
        public sqlForm()
        {
            InitializeComponent();
        }

        private void sqlForm_Load(object sender, EventArgs e)
        {

        }

        private void qryBbutton_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing, and the form stays open.
            if (QuerySelectSQL != null)
            {
                QuerySelectSQL(quryTextBox.Text);
                this.DialogResult = DialogResult.OK;
            }
        }

        private void cancleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box is anchored on all four sides so it grows with the form, while both buttons
        /// stay at the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.quryTextBox = new TextBox();
            this.qryBbutton = new Button();
            this.cancleButton = new Button();
            this.SuspendLayout();
            // 
            // quryTextBox
            // 
            this.quryTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.quryTextBox.Location = new Point(1, 2);
            this.quryTextBox.Multiline = true;
            this.quryTextBox.Name = "quryTextBox";
            this.quryTextBox.Size = new Size(614, 251);
            this.quryTextBox.TabIndex = 0;
            // 
            // qryBbutton
            // 
            this.qryBbutton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.qryBbutton.Location = new Point(436, 265);
            this.qryBbutton.Name = "qryBbutton";
            this.qryBbutton.Size = new Size(67, 23);
            this.qryBbutton.TabIndex = 2;
            this.qryBbutton.Text = "查询";
            this.qryBbutton.UseVisualStyleBackColor = true;
            this.qryBbutton.Click += new EventHandler(this.qryBbutton_Click);
            // 
            // cancleButton
            // 
            this.cancleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancleButton.DialogResult = DialogResult.OK;
            this.cancleButton.Location = new Point(528, 265);
            this.cancleButton.Name = "cancleButton";
            this.cancleButton.Size = new Size(67, 23);
            this.cancleButton.TabIndex = 3;
            this.cancleButton.Text = "关闭";
            this.cancleButton.UseVisualStyleBackColor = true;
            this.cancleButton.Click += new EventHandler(this.cancleButton_Click);
            // 
            // sqlForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(615, 294);
            this.Controls.Add(this.cancleButton);
            this.Controls.Add(this.qryBbutton);
            this.Controls.Add(this.quryTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sqlForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SQL输入框";
            this.Load += new EventHandler(this.sqlForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
