/*
 * Extends DataGridView so that leaving an editable cell is held back when its value no longer
 * matches the text recorded for that cell. CellOldValue, RowIndex and ColumnIndex are shared by
 * the handlers: data binding and the start of an edit record a cell's text and position, and
 * CellValidating compares the edited value against that text. A plain Return key is passed on to
 * subscribers through ProcessCmdEnter. The handlers are wired in the constructor, so every
 * instance behaves this way.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 自动验证的DataGridView类
    /// </summary>
    public class DataGridViewValidate : DataGridView
    {
        /// <summary>
        /// Text of the recorded cell's value as it stood when recorded; an empty string when no
        /// value could be read.
        /// </summary>
        string CellOldValue = "";
        /// <summary>
        /// Row and column of the recorded cell; 100000 and 1000 are the values written when no cell
        /// is recorded.
        /// </summary>
        int RowIndex = 100000;
        int ColumnIndex = 1000;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataGridViewValidate()
        {
            this.KeyDown += new KeyEventHandler(this_KeyDown);
            this.CellBeginEdit += new DataGridViewCellCancelEventHandler(DataGridViewValidate_CellBeginEdit);
            this.CellValidating += new DataGridViewCellValidatingEventHandler(this_CellValidating);
            this.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(DataGridViewValidate_DataBindingComplete);
        }

        /// <summary>
        /// After binding, records the current cell's text and position unless that same position is
        /// already recorded, so a rebind does not replace text taken before an edit; a null value
        /// clears the record instead.
        /// </summary>
        private void DataGridViewValidate_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (null == this.CurrentCell) return;
            if (null != this.CurrentCell.Value)
            {
                if (RowIndex != this.CurrentRow.Index || ColumnIndex != this.CurrentCell.ColumnIndex)
                {
                    CellOldValue = this.CurrentCell.Value.ToString();
                    RowIndex = this.CurrentCell.RowIndex;
                    ColumnIndex = this.CurrentCell.ColumnIndex;
                }
            }
            else
            {
                CellOldValue = "";
                RowIndex = 100000;
                ColumnIndex = 1000;
            }
        }
        /// <summary>
        /// KeyData includes modifier keys, so Shift+Enter or Ctrl+Enter do not match and only a
        /// plain Return raises ProcessCmdEnter, with the grid's own sender and arguments.
        /// </summary>
        private void this_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyData)
                if (null != ProcessCmdEnter)
                    ProcessCmdEnter(sender, e);
        }
        public event KeyEventHandler ProcessCmdEnter;
        /// <summary>
        /// Records the text of the cell about to be edited, but only when editing moves to a
        /// different cell; editing the same cell again keeps the text recorded the first time.
        /// </summary>
        private void DataGridViewValidate_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (RowIndex != e.RowIndex || ColumnIndex != e.ColumnIndex)
                {
                    CellOldValue = this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                }
            }
            catch
            {
                // A null Value throws on ToString, as can an index out of range, and the text is
                // then cleared; the index reset here is overwritten by the finally block.
                CellOldValue = "";
                RowIndex = 100000;
                ColumnIndex = 1000;
            }
            finally
            {
                // Runs whether or not the read failed, so the recorded position always matches the
                // cell being edited.
                RowIndex = e.RowIndex;
                ColumnIndex = e.ColumnIndex;
            }
        }
        /// <summary>
        /// Cancelling keeps the user in the cell. It happens only when the column is editable and
        /// the new text differs from CellOldValue: recorded "5" and typed "6" cancels, typed "5"
        /// passes.
        /// </summary>
        private void this_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // A negative column index means no real cell, so validation is not cancelled.
            if (0 > e.ColumnIndex) e.Cancel = false;
            else
            {
                // The type is matched by its full name, so only an exact DataGridViewComboBoxCell,
                // not a subclass, takes this branch.
                if (this.Rows[e.RowIndex].Cells[e.ColumnIndex].GetType().ToString() == "System.Windows.Forms.DataGridViewComboBoxCell")
                {
                    // EndEdit commits the selection so Value holds the chosen item, which is
                    // compared instead of formatted text; a null Value is let through.
                    this.EndEdit();
                    if (null != this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
                        e.Cancel = (!this.Columns[e.ColumnIndex].ReadOnly) && (CellOldValue != this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                    else
                        e.Cancel = false;
                }
                else
                {
                    // Other cells compare the pending formatted text before it is committed to
                    // Value.
                    e.Cancel = (!this.Columns[e.ColumnIndex].ReadOnly) && (CellOldValue != e.FormattedValue.ToString());
                }
            }
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
