/*
 * Declares delegate types for callbacks about grid rows, list view selections, page queries and
 * per-row fore colours. Nothing here invokes them.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
namespace EvreVex.BaseLib
{
    public delegate void SelectedCurrentRow(DataGridViewRow currentRow);
    public delegate void QueryString(BindingSource bindsource, String InputCode);
    public delegate void ListViewItemSelected(ListView.SelectedListViewItemCollection SelectedItems);
    public delegate void delegateQueryPage(int PageNum);
    public delegate Color SetRowPostForeColor(DataGridViewRow row);
}
