/*
 * Lets the user pick a data source, collect sales, purchase or stock data for a date range into a
 * grid, and run typed SQL. Both data actions go through Run. Run does nothing but show a prompt
 * until DataSourceConfiguration.SelectedDataProviderString is set, so the data source button must
 * be used first. Run also turns any exception into an error box. Collecting turns the pickers'
 * dates into strings, calls the Collector method chosen by the kind box's index, binds the first
 * table and then sets the header text. The SQL dialog passes its query text through
 * QuerySelectSQL, and that query is run and bound the same way.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EvreVex.BaseVFL;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.APP;
using EvreVex.PhamCollect.Bill;

namespace PhamCollectExample
{
    /// <summary>
    /// Example of the database helpers and the collection library: pick the data source in the
    /// dialog, collect a date range into a grid with its header text, run a typed SQL.
    /// </summary>
    class MainForm : Form
    {
        private readonly DateTimePicker beginPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly DateTimePicker endPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly ComboBox kindBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        MainForm()
        {
            Text = "药品数据采集示例";
            Width = 1000;
            Height = 500;
            // The begin picker defaults to the first day of the current month, and the end picker
            // keeps its default of the current date.
            beginPicker.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            kindBox.Items.AddRange(new object[] { "药品销售", "药品进货", "药品库存" });
            kindBox.SelectedIndex = 0;

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            bar.Controls.Add(NewButton("数据源…", delegate { DataSourceConfiguration.SetDataSource(this); }));
            bar.Controls.Add(new Label { Text = "起始日期", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(beginPicker);
            bar.Controls.Add(new Label { Text = "终止日期", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(endPicker);
            bar.Controls.Add(kindBox);
            bar.Controls.Add(NewButton("采集", delegate { Run(CollectRange); }));
            bar.Controls.Add(NewButton("SQL查询…", delegate { OpenSqlForm(); }));
            Controls.Add(grid);
            Controls.Add(bar);
        }

        static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Runs an action, showing any error (e.g. the missing required columns) in a message box.
        /// </summary>
        void Run(Action action)
        {
            if (string.IsNullOrEmpty(DataSourceConfiguration.SelectedDataProviderString))
            {
                MessageBox.Show(this, "请先选择数据源！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void CollectRange()
        {
            string beginDate = CurrencyMethod.ConvertString(beginPicker.Value.Date);
            // The end moves to the last second of its day (one day later, less one second), so an
            // inclusive upper bound covers the whole final day; an end picked on the 15th becomes
            // 23:59:59 on the 15th.
            string endDate = CurrencyMethod.ConvertString(endPicker.Value.Date.AddDays(1).AddSeconds(-1));
            Collector collector = new Collector();
            DataTable table;
            // Index 0 means sales and 1 means purchases; any other index means stock, which takes
            // no dates.
            switch (kindBox.SelectedIndex)
            {
                case 0:
                    table = collector.GetSaleData(beginDate, endDate).Tables[0];
                    grid.DataSource = table;
                    // Header text is set after binding, so the grid already has the table's
                    // columns to rename.
                    Collector.SetSalesHeaderText(table, grid);
                    break;
                case 1:
                    table = collector.GetStockData(beginDate, endDate).Tables[0];
                    grid.DataSource = table;
                    Collector.SetStockHeaderText(table, grid);
                    break;
                default:
                    table = collector.GetStoreData().Tables[0];
                    grid.DataSource = table;
                    Collector.SetStoreHeaderText(table, grid);
                    break;
            }
            // The title shows the kind and the row count, for example "药品销售 12 条".
            Text = "药品数据采集示例 - " + kindBox.Text + " " + table.Rows.Count + " 条";
        }

        void OpenSqlForm()
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (sqlForm form = new sqlForm())
            {
                // The query runs inside Run, so a missing data source or a failing SQL shows a
                // message box instead of throwing out of the dialog.
                form.QuerySelectSQL += sql => Run(() => grid.DataSource = new EvreVex.PhamCollect.Bill.QuerySQL().GetDataSet(sql).Tables[0]);
                form.ShowDialog(this);
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
