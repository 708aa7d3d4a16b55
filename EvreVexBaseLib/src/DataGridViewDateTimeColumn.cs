using System;
using System.Windows.Forms;
namespace EvreVex.BaseLib
{
    public class DataGridViewDateTimeColumn : DataGridViewColumn
    {
        public DataGridViewDateTimeColumn()
            : base(new DataGridViewDateTimeCell())
        {

        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null passes. Otherwise the value must be a DataGridViewDateTimeCell or one of
                // its subclasses, or InvalidCastException is thrown.
                if (value != null && !typeof(DataGridViewDateTimeCell).IsAssignableFrom(value.GetType()))
                {
                    throw new System.InvalidCastException("不是DataGridViewDateTimeCell");

                }
                base.CellTemplate = value;
            }
        }
    }
}
