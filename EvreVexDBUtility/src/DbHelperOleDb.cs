/*
 * Runs SQL text through an OLE DB connection and returns a DataSet whose result table is named
 * "ds". The two overloads without parameters open the connection themselves and set a 3000-second
 * timeout. The parameterized overloads go through PrepareCommand, keep the provider's default
 * timeout and clear their parameters after the fill. Overloads without dataClass use a string
 * cached from DBConnection.ConnectionString, while those with dataClass try
 * DBConnection.GetConnectionString first. OLE DB errors during the fill are rethrown as plain
 * Exception objects that carry only the message.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace EvreVex.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于OLE)
    /// </summary>
    public abstract class DbHelperOleDb
    {
        private static string _ConnectionString = "";
        /// <summary>
        /// Is cached once it is non-empty; until then each access re-reads
        /// DBConnection.ConnectionString.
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
        /// Query方法返回DataSet
        /// 数据库查询
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand cmdOle = new OleDbCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    // Opening happens inside the try, so an OleDbException from opening is
                    // rewrapped too. In the parameterized overloads, PrepareCommand opens the
                    // connection before the try.
                    connection.Open();
                    // CommandTimeout is counted in seconds, so 3000 gives the query up to 50
                    // minutes.
                    cmdOle.CommandTimeout = 3000;
                    OleDbDataAdapter command = new OleDbDataAdapter(cmdOle);
                    command.Fill(ds, "ds");
                }
                catch (OleDbException ex)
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
            // For example, a dataClass whose GetConnectionString result is empty runs against
            // DBConnection.ConnectionString, read fresh rather than taken from the cached field.
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (OleDbConnection connection = new OleDbConnection(ConnectionString))
            {
                OleDbCommand cmdOle = new OleDbCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    cmdOle.CommandTimeout = 3000;
                    OleDbDataAdapter command = new OleDbDataAdapter(cmdOle);
                    command.Fill(ds, "ds");
                }
                catch (OleDbException ex)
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
        /// <param name="SQLString"></param>
        /// <param name="cmdParms"></param>
        /// <returns></returns>
        public static DataSet Query(string SQLString, int dataClass, params OleDbParameter[] cmdParms)
        {
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (OleDbConnection connection = new OleDbConnection(ConnectionString))
            {
                // No timeout is set on this command, so the default of 30 seconds applies instead
                // of the 3000 seconds used by the overloads without parameters.
                OleDbCommand cmd = new OleDbCommand();
                // For text commands OLE DB binds parameters by position, so cmdParms must match
                // the order of the ? markers in the SQL.
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        da.Fill(ds, "ds");
                        // Detaches the parameters so the same objects can be reused on another
                        // command.
                        cmd.Parameters.Clear();
                    }
                    catch (OleDbException ex)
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
        /// A call with only SQL text binds to Query(string) rather than to this overload with an
        /// empty array, because C# prefers the candidate that needs no params expansion.
        /// </summary>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, connection, SQLString, cmdParms);
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    try
                    {
                        da.Fill(ds, "ds");
                        cmd.Parameters.Clear();
                    }

                    catch (OleDbException ex)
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
        /// <param name="cmdText"></param>
        /// <param name="cmdParms"></param>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, string cmdText, OleDbParameter[] cmdParms)
        {
            // Opens the connection only if it is not already open, then sets the text, the command
            // type and the parameters. Input and InputOutput parameters with a null Value get
            // DBNull.Value so that a database NULL is sent.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (OleDbParameter parameter in cmdParms)
                {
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
