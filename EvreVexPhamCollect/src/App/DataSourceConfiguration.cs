/*
 * Lets the user pick a database in a connection dialog, then records which data-access namespace
 * matches the chosen provider and saves the connection string, either for the default slot or for
 * a numbered DataClass slot. Each SetDataSource call builds, shows and disposes its own dialog, so
 * this class holds no state of its own. The chosen namespace goes to Confing, the string to
 * DBConnection, and the read-back members return the namespace through Confing.GetCnnCla. The
 * provider name is mapped before the string is saved, because an unmapped provider returns early
 * and leaves the connection string unsaved.
 */
using System;
using System.Windows.Forms;
using Microsoft.Data.ConnectionUI;
using EvreVex.DBUtility;

namespace EvreVex.PhamCollect.APP
{
	public class DataSourceConfiguration
    {
        /// <summary>
        /// Default-slot variant: cancelling the dialog, or getting a null connection string,
        /// changes nothing.
        /// </summary>
        public static void SetDataSource(IWin32Window form)
        {
            DataConnectionDialog dcd = new DataConnectionDialog();
            try
            {
               // Only SQL Server, Oracle and ODBC sources are offered, so the user chooses among
               // these three.
               dcd.DataSources.Add(DataSource.SqlDataSource);
               dcd.DataSources.Add(DataSource.OracleDataSource);
			   dcd.DataSources.Add(DataSource.OdbcDataSource);
               dcd.SelectedDataSource = DataSource.SqlDataSource;                    //设置SQL Server Data Provider为默认项。 
               dcd.SelectedDataProvider = DataProvider.SqlDataProvider;  
		       if (DataConnectionDialog.Show(dcd,form) == DialogResult.OK)
               {	
			        if (dcd.ConnectionString != null)
				    {
						// The invariant provider name picks the namespace, for example
						// System.Data.Odbc maps to EvreVex.PhamCollect.OdbcDAL.
						if ("System.Data.SqlClient".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.SQLServerDAL");
						}						
						else if ("System.Data.OracleClient".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OracleDAL");
						}		
						else if ("System.Data.Odbc".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OdbcDAL");
						}	
						else if ("System.Data.OleDb".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OleDbDAL");
						}							
						else
						{
							// An unrecognised provider clears the stored namespace and returns
							// before the connection string is saved.
							Confing.SetCnnCla("");
							MessageBox.Show("本系统目前只支持Oracle、SQLServer、ODBC、OleDB数据源！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						DBConnection.SaveConnectionString(dcd.ConnectionString);
				    }
		        }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success, cancel, early return or exception, so the dialog is released in
                // every case.
                dcd.Dispose();
            }
        }

		/// <summary>
		/// Same flow as the overload above, but the namespace and connection string are stored
		/// under the given DataClass rather than the default slot.
		/// </summary>
		public static void SetDataSource(IWin32Window form , int DataClass)
        {
			DataConnectionDialog dcd = new DataConnectionDialog();
			try
            {
				dcd.DataSources.Add(DataSource.SqlDataSource);
				dcd.DataSources.Add(DataSource.OracleDataSource);
				dcd.DataSources.Add(DataSource.OdbcDataSource);
				dcd.SelectedDataSource = DataSource.SqlDataSource;                    //设置SQL Server Data Provider为默认项。 
				dcd.SelectedDataProvider = DataProvider.SqlDataProvider;  
				if (DataConnectionDialog.Show(dcd,form) == DialogResult.OK)
				{	
					if (dcd.ConnectionString != null)
					{
						if ("System.Data.SqlClient".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.SQLServerDAL" , DataClass);
						}						
						else if ("System.Data.OracleClient".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OracleDAL" , DataClass);
						}		
						else if ("System.Data.Odbc".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OdbcDAL" , DataClass);
						}	
						else if ("System.Data.OleDb".Equals(dcd.SelectedDataProvider.Name))
						{
							Confing.SetCnnCla("EvreVex.PhamCollect.OleDbDAL" , DataClass);
						}						
						else
						{
							Confing.SetCnnCla("" , DataClass);
							MessageBox.Show("本系统目前只支持Oracle、SQLServer、ODBC三种数据源！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						DBConnection.SaveConnectionString(dcd.ConnectionString , DataClass);
					}
				}
            }
            catch
            {
                throw;
            }
            finally
            {
                dcd.Dispose();
            }
        }

		public static string SelectedDataProviderString
		{
			get
			{
				return Confing.GetCnnCla();
			}
		}

		public static string GetSelectedDataProviderString(int DataClass)
		{
			return Confing.GetCnnCla(DataClass);
		}

    } // End of Class
} // End of Namespace
