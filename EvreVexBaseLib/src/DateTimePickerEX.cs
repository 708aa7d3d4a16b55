using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvreVex.BaseLib
{
	/// <summary>
	/// Summary description for DateTimePickerEX.
	/// </summary>
	public class DateTimePickerEX : DateTimePicker
	{
		private System.ComponentModel.IContainer components = null;

		public DateTimePickerEX()
		{
			InitializeComponent();
			this.Format = DateTimePickerFormat.Short;
			this.ValueChanged += new System.EventHandler(this.UseDateTimePicker_ValueChanged);
		}
		public DateTimePickerEX(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			this.Format = DateTimePickerFormat.Short;
			this.ValueChanged += new System.EventHandler(this.UseDateTimePicker_ValueChanged);
		}


		private void UseDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			// Any date change drops the one-space format and goes back to Short, so the picked date
			// shows again. Both constructors hook this and set Short format.
			this.CustomFormat = null;
			this.Format = DateTimePickerFormat.Short;
		}
		public DateTime? Value
		{
			get
			{
				// An empty date is a Text of one space. The base Value still holds the last date.
				return this.Text == " " ? null : new DateTime?(base.Value);
			}
			set
			{
				if (value == null)
				{
					this.Format = DateTimePickerFormat.Custom;
					// A custom format of a single space shows a blank box.
					this.CustomFormat = " ";
				}
				else
				{
					base.Value = value.Value;
					// A date equal to the one held raises no change event, so the blank format
					// is dropped here as well.
					UseDateTimePicker_ValueChanged(this, EventArgs.Empty);
				}
			}
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Backspace or Delete blanks the field, and the Value getter then returns null.
			if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
			{
				this.Format = DateTimePickerFormat.Custom;
				this.CustomFormat = " ";
			}
			base.OnKeyUp(e);
		}
		#region 组件设计器生成的代码
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region 组件设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}
}
