/*
 * A modal picker over a BindingSource: the caller supplies the columns and data. Double-click,
 * Enter and OK all go through SelectCurrent, which records the current row index, sets IsOk and
 * sets DialogResult to OK, closing the dialog. Cancelling or closing the form leaves IsOk false
 * and SelectRowIndex at -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 选择窗体：按给定的列显示数据，双击、回车或“确定”选中当前行。
    /// SelectRowIndex是所选行在给定数据中的位置（列表不排序）。
    /// </summary>
    public class FrmSelect : Form
    {
        private DataGridView dgvList;
        private Button btnOk;
        private Button btnCancel;
        private bool _isOk = false;
        private int _selectRowIndex = -1;

        public FrmSelect(DataGridViewTextBoxColumn[] columns, BindingSource data)
        {
            InitializeComponent();
            // Sorting is switched off so that a grid row index always equals the item's position
            // in the data.
            foreach (DataGridViewTextBoxColumn column in columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvList.Columns.AddRange(columns);
            dgvList.DataSource = data;
        }

        /// <summary>
        /// 是否确定选择
        /// </summary>
        public bool IsOk
        {
            get { return _isOk; }
        }

        /// <summary>
        /// 选中行的序号，未选为-1
        /// </summary>
        public int SelectRowIndex
        {
            get { return _selectRowIndex; }
        }

        private void SelectCurrent()
        {
            // With no rows there is no current row, so nothing is recorded and the dialog stays
            // open.
            if (dgvList.CurrentRow == null) return;
            _selectRowIndex = dgvList.CurrentRow.Index;
            _isOk = true;
            this.DialogResult = DialogResult.OK;
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the header give RowIndex -1 and are ignored.
            if (e.RowIndex >= 0) SelectCurrent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectCurrent();
        }

        private void dgvList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                SelectCurrent();
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.dgvList = new DataGridView();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.dgvList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvList.Location = new Point(0, 0);
            this.dgvList.Size = new Size(600, 330);
            this.dgvList.AutoGenerateColumns = false;
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.ReadOnly = true;
            this.dgvList.MultiSelect = false;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
            this.dgvList.KeyDown += new KeyEventHandler(this.dgvList_KeyDown);

            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(430, 338);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(515, 338);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(600, 370);
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "FrmSelect";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
