/*
 * Runs SQL against SQL Server through SqlClient and returns the rows in a DataSet, filled into a
 * table named "ds". Each call opens and closes its own connection. The default connection string
 * is fetched once from DBConnection and cached. The dataClass overload looks up its string on each
 * call and falls back to the default when that string is null or empty. SQL errors come back as a
 * plain Exception with only the message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace EvreVex.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer)
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// Empty means not loaded. It is refilled only while empty, so a string saved later through
        /// DBConnection does not reach this class.
        /// </summary>
        private static string _ConnectionString = "";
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
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                SqlCommand cmdSql = new SqlCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    // CommandTimeout is in seconds, so a query may run 3000 s (50 minutes) before
                    // SqlClient gives up. It must be set before Fill, which executes the command.
                    cmdSql.CommandTimeout = 3000;
                    SqlDataAdapter command = new SqlDataAdapter(cmdSql);
                    command.Fill(ds, "ds");
                }
                catch (SqlException ex)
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
            // A null or empty string for the class sends the query to the default database. This
            // string is looked up on each call, not cached.
            string ConnectionString = DBConnection.GetConnectionString(dataClass);
            if (string.IsNullOrEmpty(ConnectionString))
            {
                ConnectionString = DBConnection.ConnectionString;
            }
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                SqlCommand cmdSql = new SqlCommand(SQLString, connection);
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    cmdSql.CommandTimeout = 3000;
                    SqlDataAdapter command = new SqlDataAdapter(cmdSql);
                    command.Fill(ds, "ds");
                }
                catch (SqlException ex)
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
    }
}
