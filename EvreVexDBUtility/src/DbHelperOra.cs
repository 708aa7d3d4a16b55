/*
 * Runs SQL against Oracle through System.Data.OracleClient and returns the rows in a DataSet,
 * filled into a table named "ds". Each call opens its own connection and closes it before
 * returning. The default connection string comes from DBConnection once and is then cached in a
 * static field for the life of the process. The dataClass overload instead looks up its string on
 * every call and falls back to the default. Oracle errors are rethrown as a plain Exception
 * carrying only the message, so callers cannot catch OracleException.
 */
using System;
using System.Data;
using System.Data.OracleClient;
namespace EvreVex.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于Oracle)
    /// </summary>
    public abstract class DbHelperOra
    {
        /// <summary>
        /// Cache of the default connection string; empty means not yet loaded. It is refilled only
        /// while empty, so a string saved later through DBConnection is not picked up by this
        /// class.
        /// </summary>
        private static string _ConnectionString = "";
        private static string connectionString
        {
            get
            {
                // If the configured default is itself empty, it is requested again on each access
                // until a non-empty value comes back.
                if (string.IsNullOrEmpty(_ConnectionString))
                {
                    _ConnectionString = DBConnection.ConnectionString;
                }
                return _ConnectionString;
            }
        }

        /// <summary>
        /// Query方法返回DataSet
        /// 数据库查询
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            using (OracleConnection connection = new OracleConnection(connectionString))
            {
                OracleCommand cmdOra = new OracleCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    // The connection is opened before Fill, so Fill leaves it open, and the
                    // finally block closes it even when Fill throws.
                    connection.Open();
                    OracleDataAdapter command = new OracleDataAdapter(cmdOra);
                    command.Fill(ds, "ds");
                }
                catch (OracleException ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    connection.Close();
                }
                return ds;
            }
        }

        /// <summary>
        /// Query方法返回DataSet(自定义连接字符串)
        /// 数据库查询
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, int dataClass)
        {
            // Example: if data class 3 has no string configured (null or ""), Query(sql, 3) runs
            // against the default database. Unlike the default, this string is not cached.
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (OracleConnection connection = new OracleConnection(ConnectionString))
            {
                OracleCommand cmdOra = new OracleCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    OracleDataAdapter command = new OracleDataAdapter(cmdOra);
                    command.Fill(ds, "ds");
                }
                catch (OracleException ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    connection.Close();
                }
                return ds;
            }
        }

        /// <summary>
        /// DataSet查询带参数SQL语句
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="cmdParms">参数</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, params OracleParameter[] cmdParms)
        {
            using (OracleConnection connection = new OracleConnection(connectionString))
            {
                OracleCommand cmd = new OracleCommand();
                // PrepareCommand opens the connection and attaches the parameters, so Fill finds
                // the connection open and leaves closing it to the finally block.
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                using (OracleDataAdapter da = new OracleDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        da.Fill(ds, "ds");
                        // Clearing detaches the caller's OracleParameter objects from this command
                        // so they can be added to another command; ADO.NET refuses a parameter
                        // that is still in another collection. If Fill throws, this line is
                        // skipped.
                        cmd.Parameters.Clear();
                    }
                    catch (OracleException ex)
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
        private static void PrepareCommand(OracleCommand cmd, OracleConnection conn, string cmdText, OracleParameter[] cmdParms)
        {
            // The connection is opened only when it is not already open, so a caller may pass an
            // open connection.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            // A null parameter array adds nothing and runs the text as it is.
            if (cmdParms != null)
            {
                foreach (OracleParameter parameter in cmdParms)
                {
                    // Input and InputOutput parameters whose Value is C# null are given
                    // DBNull.Value, so the database receives NULL for them. Output and ReturnValue
                    // parameters are left unchanged.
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
