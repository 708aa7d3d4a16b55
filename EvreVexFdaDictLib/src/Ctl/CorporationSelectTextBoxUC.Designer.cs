using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EvreVex.BaseLib;

namespace EvreVex.FdaDictLib.Ctl
{
    ///功能:供应公司选择控件
public partial class CorporationSelectTextBoxUC 
{
	/// <summary> 
	/// Required designer variable.
	/// </summary>
    private IContainer components;
    private Button button1;
    private ValidateTextBox TextBox1;
	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) 
	{
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() 
	{
        this.button1 = new System.Windows.Forms.Button();
        this.TextBox1 = new EvreVex.BaseLib.ValidateTextBox();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.button1.Image = global::EvreVex.FdaDictLib.Properties.Resources.Find;
        this.button1.Location = new System.Drawing.Point(172, 0);
        this.button1.Margin = new System.Windows.Forms.Padding(2);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(23, 21);
        this.button1.TabIndex = 1;
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // TextBox1
        // 
        this.TextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.TextBox1.ForeColor = System.Drawing.SystemColors.WindowText;
        this.TextBox1.Location = new System.Drawing.Point(0, 0);
        this.TextBox1.Name = "TextBox1";
        this.TextBox1.ReadOnly = true;
        this.TextBox1.Size = new System.Drawing.Size(173, 21);
        this.TextBox1.TabIndex = 0;
        this.TextBox1.Leave += new System.EventHandler(this.CorporationUC_Leave);
        this.TextBox1.Enter += new System.EventHandler(this.CorporationUC_Enter);
        this.TextBox1.Validating += new System.ComponentModel.CancelEventHandler(this.CorporationUC_Validating);
        // 
        // CorporationSelectTextBoxUC
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.TextBox1);
        this.Controls.Add(this.button1);
        this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Name = "CorporationSelectTextBoxUC";
        this.Size = new System.Drawing.Size(195, 22);
        this.ResumeLayout(false);
        this.PerformLayout();

	}
	#endregion
	}
}
