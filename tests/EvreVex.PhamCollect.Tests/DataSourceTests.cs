/*
 * Tests DataSourceConfiguration.SetDataSource, which opens a modal DataConnectionDialog. Before
 * each call, a WinForms timer is armed that fills in or cancels the dialog once it is visible.
 * Each test then checks the provider class and connection string stored for either the default
 * source or a numbered data class. The constructor first sets both to the ODBC test database.
 */
using System;
using System.Windows.Forms;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.APP;
using Microsoft.Data.ConnectionUI;
using Xunit;

namespace EvreVex.PhamCollect.Tests
{
    public class DataSourceTests
    {
        public DataSourceTests()
        {
            OdbcSource.Use();
        }

        /// <summary>
        /// Answers the data-source dialog once it is open, as a user would.
        /// </summary>
        static void WhenDialogOpens(Action<DataConnectionDialog> answer)
        {
            // The timer must be started before the modal dialog opens, because its ticks run on
            // the dialog's message loop; it polls every 50 ms, stops at the first visible dialog
            // and answers it once.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    DataConnectionDialog dialog = form as DataConnectionDialog;
                    if (dialog != null && dialog.Visible)
                    {
                        timer.Stop();
                        answer(dialog);
                        return;
                    }
                }
            };
            timer.Start();
        }

        static void PickOdbc(DataConnectionDialog dialog)
        {
            ((ListBox)dialog.Controls["dataSourceListBox"]).SelectedItem = DataSource.OdbcDataSource;
            // Choosing the ODBC entry, typing the test connection string and accepting is the
            // choice the tests expect SetDataSource to store as OdbcDAL.
            dialog.Controls["connectionStringTextBox"].Text = OdbcSource.ConnectionString;
            ((Button)dialog.Controls["acceptButton"]).PerformClick();
        }

        [Fact]
        public void PickingOdbcStoresTheDefaultSource()
        {
            // Both default settings are emptied first, so the assertions can only pass if the
            // dialog's choice was saved.
            Confing.SetCnnCla("");
            DBConnection.SaveConnectionString("");
            WhenDialogOpens(PickOdbc);
            // Blocks until the timer has answered the dialog, so the stored settings can be read
            // right after the call.
            DataSourceConfiguration.SetDataSource(null);
            Assert.Equal("EvreVex.PhamCollect.OdbcDAL", DataSourceConfiguration.SelectedDataProviderString);
            Assert.Equal(OdbcSource.ConnectionString, DBConnection.ConnectionString);
        }

        [Fact]
        public void PickingOdbcStoresTheSourceOfADataClass()
        {
            WhenDialogOpens(PickOdbc);
            DataSourceConfiguration.SetDataSource(null, 2);
            Assert.Equal("EvreVex.PhamCollect.OdbcDAL", DataSourceConfiguration.GetSelectedDataProviderString(2));
            Assert.Equal(OdbcSource.ConnectionString, DBConnection.GetConnectionString(2));
        }

        [Fact]
        public void CancellingKeepsTheSettings()
        {
            // Data class 3 is given a different provider and a different server string, so any
            // overwrite by the cancelled dialog would show in the assertions.
            Confing.SetCnnCla("EvreVex.PhamCollect.SQLServerDAL", 3);
            DBConnection.SaveConnectionString("Server=127.0.0.1", 3);
            WhenDialogOpens(d =>
            {
                // The connection string is edited before cancelling, which checks that edits made
                // in a cancelled dialog are not stored.
                d.Controls["connectionStringTextBox"].Text = OdbcSource.ConnectionString;
                ((Button)d.Controls["cancelButton"]).PerformClick();
            });
            DataSourceConfiguration.SetDataSource(null, 3);
            Assert.Equal("EvreVex.PhamCollect.SQLServerDAL", DataSourceConfiguration.GetSelectedDataProviderString(3));
            Assert.Equal("Server=127.0.0.1", DBConnection.GetConnectionString(3));
        }
    }
}
