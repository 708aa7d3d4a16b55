/*
 * Small, half-transparent, topmost progress window with a message label and a ProgressBarEx. Title
 * and Position pump pending messages with Application.DoEvents and then force a repaint, so
 * updates show while the caller runs long work on the UI thread. Set PositionMax before Position.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace EvreVex.BaseLib
{
	/// <summary>
    /// 进度条form
	/// </summary>
	public class frmProgress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Written by PositionMax but never read; the bar holds the maximum in use.
        /// </summary>
        private int _PositionMax = 100;
        private System.Windows.Forms.Label lblMessage;

		private ProgressBarEx progressBarEx1;

		public frmProgress()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

        public string Title
        {
            set
            {
                Application.DoEvents();
                lblMessage.Text = value;
                lblMessage.Refresh();
            }
        }

        public int Position
        {
            set
            {
                // Values above the bar's maximum are dropped; no lower bound is checked here.
                if (value <= progressBarEx1.PositionMax)
                {
                    Application.DoEvents();
                    progressBarEx1.Position = value;
                    // Integer percent that needs a nonzero maximum: 37 of 200 gives 3700/200 =
                    // 18%.
                    progressBarEx1.Text = (value * 100 / progressBarEx1.PositionMax).ToString() + "%"; ;
                    progressBarEx1.Refresh();
                }
            }
        }

        public int PositionMax
        {
            set
            {
                _PositionMax = value;
                progressBarEx1.PositionMax = _PositionMax;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.progressBarEx1 = new EvreVex.BaseLib.ProgressBarEx();
           
            this.SuspendLayout();

            this.lblMessage.Location = new System.Drawing.Point(13, 18);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(439, 12);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "正在读取数据，请稍候...";
            
            this.progressBarEx1.ColorBackGround = System.Drawing.Color.White;
            this.progressBarEx1.ColorBarBorder = System.Drawing.Color.FromArgb(170, 240, 170);
            this.progressBarEx1.ColorBarCenter = System.Drawing.Color.FromArgb(10, 150, 10);
            this.progressBarEx1.ColorText = System.Drawing.Color.Black;
            this.progressBarEx1.Location = new System.Drawing.Point(14, 47);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Position = 1;
            this.progressBarEx1.PositionMax = 100;
            this.progressBarEx1.PositionMin = 0;
            this.progressBarEx1.Size = new System.Drawing.Size(438, 25);
            this.progressBarEx1.TabIndex = 5;
            
            
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 94);
            this.ControlBox = false;
            this.Controls.Add(this.progressBarEx1);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmProgress";
            this.Opacity = 0.5;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请等待...";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
	}
}
