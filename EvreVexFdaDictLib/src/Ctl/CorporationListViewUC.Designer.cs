namespace EvreVex.FdaDictLib.Ctl
{
    partial class CorporationListViewUC
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DGV = new System.Windows.Forms.DataGridView();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.corpName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.licenceNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.corpProperty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.refisterAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.telM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // DGV
            // 
            this.DGV.AllowUserToAddRows = false;
            this.DGV.AllowUserToDeleteRows = false;
            this.DGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.corpName,
            this.Column3,
            this.licenceNo,
            this.corpProperty,
            this.refisterAddress,
            this.contact,
            this.telM,
            this.Column4});
            this.DGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGV.Location = new System.Drawing.Point(0, 0);
            this.DGV.MultiSelect = false;
            this.DGV.Name = "DGV";
            this.DGV.ReadOnly = true;
            this.DGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.DGV.RowHeadersWidth = 31;
            this.DGV.RowTemplate.Height = 23;
            this.DGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV.Size = new System.Drawing.Size(692, 372);
            this.DGV.TabIndex = 1;
            this.DGV.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DGV_RowPostPaint);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "CORP_ID";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.Frozen = true;
            this.Column1.HeaderText = "代码";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 62;
            // 
            // corpName
            // 
            this.corpName.DataPropertyName = "CORP_NAME";
            this.corpName.Frozen = true;
            this.corpName.HeaderText = "名称";
            this.corpName.Name = "corpName";
            this.corpName.ReadOnly = true;
            this.corpName.Width = 220;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "INPUT_CODE";
            this.Column3.HeaderText = "输入码";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // licenceNo
            // 
            this.licenceNo.DataPropertyName = "LICENCE_NO";
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.licenceNo.DefaultCellStyle = dataGridViewCellStyle3;
            this.licenceNo.HeaderText = "许可证号";
            this.licenceNo.Name = "licenceNo";
            this.licenceNo.ReadOnly = true;
            // 
            // corpProperty
            // 
            this.corpProperty.DataPropertyName = "CORP_PROPERTY";
            this.corpProperty.HeaderText = "所有制";
            this.corpProperty.Name = "corpProperty";
            this.corpProperty.ReadOnly = true;
            this.corpProperty.Width = 80;
            // 
            // refisterAddress
            // 
            this.refisterAddress.DataPropertyName = "REFISTER_ADDRESS";
            this.refisterAddress.HeaderText = "地址";
            this.refisterAddress.Name = "refisterAddress";
            this.refisterAddress.ReadOnly = true;
            this.refisterAddress.Width = 180;
            // 
            // contact
            // 
            this.contact.DataPropertyName = "CONTACT";
            this.contact.HeaderText = "联系人";
            this.contact.Name = "contact";
            this.contact.ReadOnly = true;
            // 
            // telM
            // 
            this.telM.DataPropertyName = "TEL";
            this.telM.HeaderText = "电话";
            this.telM.Name = "telM";
            this.telM.ReadOnly = true;
            this.telM.Width = 60;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "NOTES";
            this.Column4.HeaderText = "备注";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 200;
            // 
            // CorporationListViewUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DGV);
            this.Name = "CorpListUC";
            this.Size = new System.Drawing.Size(692, 372);
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView DGV;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn corpName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn licenceNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn corpProperty;
        private System.Windows.Forms.DataGridViewTextBoxColumn refisterAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn contact;
        private System.Windows.Forms.DataGridViewTextBoxColumn telM;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
    }
}
