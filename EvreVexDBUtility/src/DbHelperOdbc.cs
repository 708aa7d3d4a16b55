/*
 * Runs SQL text through ODBC and returns the result as a DataSet whose filled table is named "ds".
 * Each public method opens its own connection and prepares a text command through PrepareCommand.
 * It then fills the DataSet with an adapter, detaches any parameters and closes the connection.
 * Overloads without dataClass use a connection string cached from DBConnection.ConnectionString.
 * Those with dataClass ask DBConnection.GetConnectionString first and fall back to
 * DBConnection.ConnectionString when it returns null or empty. ODBC errors raised while filling
 * are rethrown as plain Exception objects that carry only the message.
 */
using System;
using System.Data;
using System.Data.Odbc;
namespace EvreVex.DBUtility
{
	/// <summary>
	/// Is abstract with only static members, so it is used through the type name and never
	/// instantiated.
	/// </summary>
	public abstract class DbHelperOdbc
    {
        private static string _ConnectionString = "";
        /// <summary>
        /// Copies DBConnection.ConnectionString on first use and fetches it again on each access
        /// while the copy is null or empty. Once the copy is non-empty it is kept, so later changes
        /// to DBConnection.ConnectionString do not reach the overloads without dataClass.
        /// </summary>
        private static string connectionString
        {
            get
            {
                if (string.IsNullOrEmpty(_ConnectionString))
                {
                    _ConnectionString = DBConnection.ConnectionString;
                }
                return _ConnectionString;
            }
        }

        /// <summary>
        /// 执行简单SQL语句
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            using (OdbcConnection connection = new OdbcConnection(connectionString))
            {
                OdbcCommand cmdOdbc = new OdbcCommand();
                // A CommandTimeout of 0 makes the command wait with no time limit for the query to
                // finish.
                cmdOdbc.CommandTimeout = 0;
                // PrepareCommand opens the connection here, outside the try below, so an error
                // while opening propagates as thrown rather than being rewrapped.
                PrepareCommand(cmdOdbc, connection, null, SQLString, null);
                using (OdbcDataAdapter command = new OdbcDataAdapter(cmdOdbc))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        command.Fill(ds, "ds");
                        // Removes the caller's parameter objects from this command so they can be
                        // added to another command later, since a parameter belongs to only one
                        // collection at a time.
                        cmdOdbc.Parameters.Clear();
                    }
                    catch (OdbcException ex)
                    {
                        // Passes on only the message; the OdbcException type, its error collection
                        // and its stack trace are lost.
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        cmdOdbc.Dispose();
                        connection.Close();
                    }
                    return ds;
                }
            }
        }
        /// <summary>
        /// Fills and returns a DataSet just like Query, but adds ODBC parameters. These bind by
        /// position to the ? markers in the SQL text, so cmdParms must follow the markers' order.
        /// </summary>
        public static DataSet ExecuteSql(string SQLString, params OdbcParameter[] cmdParms)
		{
            using (OdbcConnection connection = new OdbcConnection(connectionString))
            {
                OdbcCommand cmd = new OdbcCommand();
                cmd.CommandTimeout = 0;
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (OdbcDataAdapter command = new OdbcDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        command.Fill(ds, "ds");
                        cmd.Parameters.Clear();
                    }
                    catch (OdbcException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                        connection.Close();
                    }
                    return ds;
                }
			}
		}

        /// <summary>
        /// Query方法返回DataSet
        /// 数据库查询
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, int dataClass)
        {
            // A null or empty per-class string falls back to DBConnection.ConnectionString read
            // directly, not to the cached field.
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (OdbcConnection connection = new OdbcConnection(ConnectionString))
            {
                OdbcCommand cmdOdbc = new OdbcCommand();
                cmdOdbc.CommandTimeout = 0;
                PrepareCommand(cmdOdbc, connection, null, SQLString, null);
                using (OdbcDataAdapter command = new OdbcDataAdapter(cmdOdbc))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        command.Fill(ds, "ds");
                        cmdOdbc.Parameters.Clear();
                    }
                    catch (OdbcException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        cmdOdbc.Dispose();
                        connection.Close();
                    }
                    return ds;
                }
            }
        }
        public static DataSet ExecuteSql(string SQLString, int dataClass, params OdbcParameter[] cmdParms)
        {
            // Is the parameterized counterpart of Query(string, int) and uses the same fallback
            // when the per-class string is empty.
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (OdbcConnection connection = new OdbcConnection(ConnectionString))
            {
                OdbcCommand cmd = new OdbcCommand();
                cmd.CommandTimeout = 0;
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (OdbcDataAdapter command = new OdbcDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        command.Fill(ds, "ds");
                        cmd.Parameters.Clear();
                    }
                    catch (OdbcException ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        cmd.Dispose();
                        connection.Close();
                    }
                    return ds;
                }
            }
        }

        /// <summary>
        /// 执行查询SQL
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="conn"></param>
        /// <param name="trans"></param>
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        private static void PrepareCommand(OdbcCommand cmd, OdbcConnection conn, OdbcTransaction trans, string cmdText, OdbcParameter[] cmdParms)
        {
            // Does the shared setup for every public method: it opens the connection only if it is
            // not already open, then attaches the SQL as a text command. Every caller in this
            // class passes a null transaction.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (OdbcParameter parameter in cmdParms)
                {
                    // Gives an Input or InputOutput parameter with a null Value the value
                    // DBNull.Value, so the provider sends a database NULL instead of treating the
                    // value as missing. Output and ReturnValue parameters are left alone.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }
    }
}
