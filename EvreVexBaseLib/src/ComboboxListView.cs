/*
 * Turns a ComboBox into a picker whose drop-down is a details-view ListView hosted in a
 * ToolStripDropDown. Mouse-down and double-click messages on the box open that drop-down instead
 * of the native list. A double-click on a row copies one column into Text and another into the
 * stored value, closes the drop-down and raises ListViewItemSelected. ShowTextIndex and ValueIndex
 * choose those columns by subitem position, and SelectedListValue runs the reverse lookup from a
 * value to its display text. Callers fill ListView with columns and rows before either direction
 * is used.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EvreVex.BaseLib
{ /// <summary>
  /// ComboboxListView 
  ///使用本控件引用EvreVex.BaseLib命名空间
  ///使用本控件需要在您设计的界面上引用本控件
  ///最常见的应用是很多系统点击下拉列表框和弹出信息列表
  ///EvreVex.BaseLib.ComboboxListView combox = new EvreVex.BaseLib.ComboboxListView();
  /// </summary>
	public class ComboboxListView : ComboBox
	{
		/// <summary>
		/// Wraps the ListView so it can sit in the drop-down; the ListView property reads the
		/// control back out of this host.
		/// </summary>
		private ToolStripControlHost listViewHost;
		private ToolStripDropDown dropDown;

		/// <summary>
		/// 初始化
		/// </summary>
		public ComboboxListView()
		{
            ListView listView = new ListView();
			listView.MouseDoubleClick += new MouseEventHandler(listView_MouseDoubleClick);
		
			listView.BorderStyle = BorderStyle.FixedSingle;
			listView.View = View.Details;
			listView.FullRowSelect = true;

			listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listView.MultiSelect = false;

			listViewHost = new ToolStripControlHost(listView);
			dropDown = new ToolStripDropDown();

			listViewHost.Dock = DockStyle.Fill;

			dropDown.Items.Add(listViewHost);
		}
        /// <summary>
        /// Subitem position copied into Text; -1 leaves Text untouched both on double-click and in
        /// the SelectedListValue lookup.
        /// </summary>
        private int showTextIndex = -1;
        public int ShowTextIndex
        {
            get { return showTextIndex; }
            set { showTextIndex = value; }
        }
        /// <summary>
        /// Subitem position compared with values; -1 turns off the lookup in the SelectedListValue
        /// setter and leaves the stored value alone on double-click.
        /// </summary>
        private int valueIndex = -1;
        /// <summary>
        /// 描述
        /// </summary>
        public int ValueIndex
        {
            get { return valueIndex; }
            set { valueIndex = value; }
        }
        private string selectedValue;
        /// <summary>
        /// 描述
        /// </summary>
        public string SelectedListValue
        {
            get { return selectedValue; }
            set { 
                // The value is kept even when no row matches it; in that case Text stays as it
                // was.
                selectedValue = value;
                getShowText(value);
            }
        }
        private void getShowText(string value)
        {
            if (ListView != null && valueIndex > -1)
            { 
                for(int i = 0; i <ListView.Items.Count; i++)
                {
                    // Each row needs at least ValueIndex+1 subitems here. Example: with ValueIndex
                    // 0 and ShowTextIndex 1, a row with subitems "07" and "North" makes setting
                    // "07" turn Text into "North", and the loop stops at that first match.
                    string id = ListView.Items[i].SubItems[valueIndex].Text;
                    if (id == value)
                    {
                        if (showTextIndex >= 0)
                        {
                            this.Text = ListView.Items[i].SubItems[showTextIndex].Text;
                        }
                        break;
                    }
                }
            }
        }
        private ListViewItemSelected listViewItemSelected;
        public event ListViewItemSelected ListViewItemSelected
        {
            add { listViewItemSelected += value; }
            remove { listViewItemSelected -= value; }
        }
		private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (ListView.SelectedItems.Count > 0)
			{
				if (showTextIndex >= 0)
					this.Text = ListView.SelectedItems[0].SubItems[showTextIndex].Text;
                if (valueIndex >= 0)
                selectedValue = ListView.SelectedItems[0].SubItems[valueIndex].Text;
				this.dropDown.Close();
				if (!(listViewItemSelected == null))
					listViewItemSelected(ListView.SelectedItems);
			}
		}
		//常量
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x203;

		public ListView ListView
		{
			get
			{
				return this.listViewHost.Control as ListView;
			}
		}
		//显示下拉列表
		private void ShowDropDown()
		{
			// Null after Dispose, so a later click shows nothing.
			if (this.dropDown != null)
			{
				//设置列表大小
				this.listViewHost.Size = new Size(this.DropDownWidth - 2, this.DropDownHeight);
				// Shown at the bottom-left corner of the box, with the host just sized to
				// DropDownWidth minus 2 by DropDownHeight.
				this.dropDown.Show(this, 0, this.Height);
			}
		}
		/// <summary>
		/// 消息处理函数
		/// </summary>
		/// <param name="m">具体消息</param>
		protected override void WndProc(ref Message m)
		{
			// These messages are not passed on to the base, so the native list never opens on a
			// click.
			if (m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_LBUTTONDOWN)
			{
				this.ShowDropDown();
			}
			else
				base.WndProc(ref m);
		}

		/// <summary>
		/// 资源清理
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.dropDown != null)
				{
					dropDown.Dispose();
					// Cleared so that ShowDropDown skips the disposed drop-down.
					dropDown = null;
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.DropDownHeight = 120;
			this.DropDownWidth = 500;
			this.IntegralHeight = false;
			this.ResumeLayout(false);
		}
	}
}
