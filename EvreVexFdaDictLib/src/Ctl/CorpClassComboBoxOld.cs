/*
 * A plain drop-down list of corporation classes bound to the first table that CorpWS.GetCorpClass
 * returns. It shows the CORP_NAME column, and SelectedValue returns CORP_CLASS. Both constructors
 * set DropDownList style, so the user can pick only listed items, and then load the data at once.
 * LoadData can be called again later to reload the list.
 */
using System;
using System.Windows.Forms;
using System.Data;
using EvreVex.BaseLib;

namespace EvreVex.FdaDictLib.Ctl
{
    public class CorpClassComboBoxOld : ComboBox
    {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ResumeLayout(false);
        }

        public CorpClassComboBoxOld()
        {
            InitializeComponent();

            this.DropDownStyle = ComboBoxStyle.DropDownList;
            LoadData();
        }

        public CorpClassComboBoxOld(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            this.DropDownStyle = ComboBoxStyle.DropDownList;
            LoadData();
        }

        /// <summary>
        /// The list is unbound and its items cleared before rebinding so a repeat call does not
        /// leave old entries; setting DataSource then replaces the list.
        /// </summary>
        public void LoadData()
        {
            try
            {
                // Skipped at design time so the designer does not call the web service.
                if (!this.DesignMode && System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
                {
                    this.DataSource = null;
                    this.Items.Clear();
                    GolbalService gs = GolbalService.GetGolbalService();
                    CorpWS.CorpWS corp = ServiceHelper.GetCorpService(gs.PubWebServiceURL);
                    DataSet ds = corp.GetCorpClass(gs.Token);

                    // The first table must have CORP_NAME and CORP_CLASS columns for DisplayMember
                    // and ValueMember to bind.
                    this.DataSource = ds.Tables[0];
                    this.DisplayMember = "CORP_NAME";
                    this.ValueMember = "CORP_CLASS";
                }
            }
            catch (Exception ex)
            {
                // If any step throws, the list stays empty, because it was already unbound and
                // cleared above.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
