// Stand-in for Microsoft.Data.ConnectionUI.DataConnectionDialog: a small dialog listing the data
// sources that were added, the providers of the chosen one, a connection-string box, OK and Cancel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    public class DataConnectionDialog : Form
    {
        private readonly List<DataSource> _dataSources = new List<DataSource>();
        private DataSource _selectedDataSource;
        private DataProvider _selectedDataProvider;
        private readonly ListBox dataSourceListBox = new ListBox();
        private readonly ComboBox dataProviderComboBox = new ComboBox();
        private readonly TextBox connectionStringTextBox = new TextBox();

        public DataConnectionDialog()
        {
            Text = "选择数据源";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 250);

            Label sourceLabel = new Label { Text = "数据源(&S):", Location = new Point(10, 10), AutoSize = true };
            dataSourceListBox.Name = "dataSourceListBox";
            dataSourceListBox.SetBounds(10, 30, 180, 90);
            dataSourceListBox.SelectedIndexChanged += delegate { SelectedDataSource = (DataSource)dataSourceListBox.SelectedItem; };

            Label providerLabel = new Label { Text = "数据提供程序(&P):", Location = new Point(200, 10), AutoSize = true };
            dataProviderComboBox.Name = "dataProviderComboBox";
            dataProviderComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            dataProviderComboBox.SetBounds(200, 30, 250, 21);
            dataProviderComboBox.SelectedIndexChanged += delegate { _selectedDataProvider = (DataProvider)dataProviderComboBox.SelectedItem; };

            Label connectionLabel = new Label { Text = "连接字符串(&C):", Location = new Point(10, 130), AutoSize = true };
            connectionStringTextBox.Name = "connectionStringTextBox";
            connectionStringTextBox.SetBounds(10, 150, 440, 21);

            Button acceptButton = new Button { Name = "acceptButton", Text = "确定", DialogResult = DialogResult.OK };
            acceptButton.SetBounds(290, 215, 75, 23);
            Button cancelButton = new Button { Name = "cancelButton", Text = "取消", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(375, 215, 75, 23);
            AcceptButton = acceptButton;
            CancelButton = cancelButton;

            Controls.AddRange(new Control[] { sourceLabel, dataSourceListBox, providerLabel, dataProviderComboBox,
                connectionLabel, connectionStringTextBox, acceptButton, cancelButton });
        }

        /// <summary>
        /// The data sources offered; the list shows them when the dialog opens.
        /// </summary>
        public ICollection<DataSource> DataSources
        {
            get { return _dataSources; }
        }

        public DataSource SelectedDataSource
        {
            get { return _selectedDataSource; }
            set
            {
                _selectedDataSource = value;
                dataProviderComboBox.Items.Clear();
                if (value == null)
                {
                    return;
                }
                foreach (DataProvider provider in value.Providers)
                {
                    dataProviderComboBox.Items.Add(provider);
                }
                // A provider the new source does not offer gives way to the source's default one.
                dataProviderComboBox.SelectedItem = value.Providers.Contains(_selectedDataProvider) ? _selectedDataProvider : value.Providers[0];
                if (dataSourceListBox.SelectedItem != value && dataSourceListBox.Items.Contains(value))
                {
                    dataSourceListBox.SelectedItem = value;
                }
            }
        }

        public DataProvider SelectedDataProvider
        {
            get { return _selectedDataProvider; }
            set
            {
                _selectedDataProvider = value;
                if (dataProviderComboBox.Items.Contains(value))
                {
                    dataProviderComboBox.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// This stub returns the raw text typed in the box and has no setter. The real dialog's
        /// ConnectionString can be set and is built from the chosen provider's connection
        /// properties.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionStringTextBox.Text; }
        }

        protected override void OnLoad(EventArgs e)
        {
            DataSource selected = _selectedDataSource;
            foreach (DataSource source in _dataSources)
            {
                dataSourceListBox.Items.Add(source);
            }
            if (selected != null && dataSourceListBox.Items.Contains(selected))
            {
                dataSourceListBox.SelectedItem = selected;
            }
            base.OnLoad(e);
        }

        public static DialogResult Show(DataConnectionDialog dialog, IWin32Window owner)
        {
            return dialog.ShowDialog(owner);
        }
    }
}
