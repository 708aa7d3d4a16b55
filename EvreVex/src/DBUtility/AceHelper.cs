/*
 * Runs SQL against an OLE DB data source through static helpers that take their connection and
 * optional ambient transaction from AceConn.AceConnection and AceConn.AceTransaction. Most paths
 * build a command through PrepareCommand, which opens the connection if needed, attaches that
 * transaction and adds the parameters. The command is then run as a non-query, scalar, reader or
 * DataAdapter fill, and several callers clear the parameters afterwards so the same parameter
 * objects can be reused. The FixSQL family and FixSQLNo turn C# values into SQL literal text for
 * statements built by concatenation, writing null for empty values and for two sentinel dates.
 * UpdateTable and UpdateDataSets write DataTable changes back through commands generated by
 * OleDbCommandBuilder.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace EvreVex.DBUtility
{
    /// <summary>
    /// AceHelper数据访问抽象基类
    /// </summary>
    public abstract class AceHelper
    {
        /// <summary>
        /// 执行SQL语句，不返回结果集
        /// </summary>
        /// <param name="cmdText">执行的SQL语句</param>
        /// <param name="commandParameters">参数</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string cmdText, params OleDbParameter[] commandParameters)
        {
            // Always runs as CommandType.Text on the connection AceConn supplies.
            OleDbConnection conn = AceConn.AceConnection;
            return ExecuteNonQuerySQL(conn, CommandType.Text, cmdText, commandParameters);

        }

        /// <summary>
        /// 执行SQL语句，不返回结果集
        /// </summary>
        /// <param name="conn">oledbconnection对象，包含有效的连接串</param>
        /// <param name="cmdType">sql命令类型(存储过程、文本等)</param>
        /// <param name="cmdText">sql命令</param>
        /// <param name="commandParameters">sql参数</param>
        /// <returns></returns>
        private static int ExecuteNonQuerySQL(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            // The connection is opened only when it is not already open, and nothing in this
            // method closes it, so consecutive statements reuse it.
            if (conn.State != ConnectionState.Open) conn.Open();
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            if (commandParameters != null)
            {
                foreach (OleDbParameter parm in commandParameters)
                    cmd.Parameters.Add(parm);
            }
            // OleDb requires a command on a connection with a pending local transaction to carry
            // that transaction, otherwise execution throws InvalidOperationException. Setting it
            // here also makes the statement commit or roll back with the rest of the transaction.
            if (null != AceConn.AceTransaction) cmd.Transaction = AceConn.AceTransaction;
            try
            {
                // Returns the affected row count for INSERT, UPDATE and DELETE; for other
                // statements the provider reports -1.
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                // Parameters are detached, also when the statement fails, so the same
                // OleDbParameter array can be passed to a later call without an "already
                // contained" error.
                cmd.Parameters.Clear();
            }
        }

        /// <summary>
        /// 执行查询语句，返回OleDbDataReader。
        /// </summary>
        /// <param name="cmdText">查询语句</param>
        /// <param name="commandParameters">参数</param>
        /// <returns>OleDbDataReader</returns>
        public static OleDbDataReader ExecuteReader(string cmdText, params OleDbParameter[] commandParameters)
        {

            // Shortcut for plain SQL text; the overload below decides how the connection gets
            // closed.
            return ExecuteReader(CommandType.Text, cmdText, commandParameters);

        }

        /// <summary>
        /// 增加ExecuteReader方法，将Connection的关闭设定移动到外部，以防止Reader尚未读取数据即被关闭。
        /// 禁止使用现有方法， 除非明确要求读取Reader内容。
        /// 配套在外部关闭对应的Connection即可。
        /// </summary>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static OleDbDataReader ExecuteReader(CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            // With an ambient transaction the connection must stay open for later statements, so
            // the reader is opened without CloseConnection. Without one,
            // CommandBehavior.CloseConnection makes closing the reader also close the connection.
            // The conn variable is used only for cleanup in the catch block.
            OleDbTransaction trans = AceConn.AceTransaction;
            OleDbConnection conn = trans != null ? trans.Connection : AceConn.AceConnection;
            OleDbCommand cmd = new OleDbCommand();
            cmd.Transaction = trans;

            try
            {
                PrepareCommand(cmd, cmdType, cmdText, commandParameters);
                OleDbDataReader rdr;
                if (trans == null)
                    rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                else
                    rdr = cmd.ExecuteReader();
                // Parameters are detached once the reader exists, so the same OleDbParameter
                // objects can be handed to another command.
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // On failure the connection is closed only outside a transaction, because closing
                // an OleDbConnection rolls back its pending transaction.
                if (trans == null) conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 判断是否存在符合条件的纪录
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="commandParameters">参数</param>
        /// <returns>是否存在（true存在，false不存在）</returns>
        public static bool Exists(string cmdText, params OleDbParameter[] commandParameters)
        {
            // ExecuteScalar yields null when the query returns no rows and DBNull when the first
            // column is NULL, and both count as zero. Example: SELECT COUNT(*) returning 3 gives
            // cmdresult 3 and true, while returning 0 gives false.
            object obj = ExecuteScalar(CommandType.Text, cmdText, commandParameters);
            int cmdresult;
            if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                // The scalar must print as an integer, so the query should select a count or whole
                // number. Text such as "abc" or a decimal such as 2.5 makes int.Parse throw
                // FormatException.
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        /// <summary>
        /// 整型格式化
        /// </summary>
        /// <param name="intPara"></param>
        /// <returns></returns>
        public static string FixSQL(Nullable<int> intPara)
        {
            // A missing value becomes the unquoted SQL keyword null; otherwise 42 becomes "42" and
            // -7 becomes "-7".
            if (!intPara.HasValue)
                return "null";
            else
                return intPara.ToString();
        }
        /// <summary>
        /// 日期型格式化
        /// </summary>
        /// <param name="datePara"></param>
        /// <returns></returns>
        public static string FixSQL(DateTime datePara)
        {
            // Only the date part is compared, so any time on DateTime's default day or on the last
            // day of 1899 counts as no value and becomes null. Every other value is written
            // between # delimiters in yyyy-MM-dd HH:mm:ss form. Keep this test in step with
            // IsNull.
            if (datePara.Year == 1 && datePara.Month == 1 && datePara.Day == 1 || datePara.Year == 1899 && datePara.Month == 12 && datePara.Day == 31)
                return "null";
            else
                return "#" + datePara.ToString("yyyy-MM-dd HH:mm:ss")+"#";
        }
        /// <summary>
        /// 字符型串格式化
        /// </summary>
        /// <param name="strPara"></param>
        /// <returns></returns>
        public static string FixSQL(string strPara)
        {
            // An empty string is treated like null and becomes the SQL keyword null, not an empty
            // literal.
            if (string.IsNullOrEmpty(strPara))
            {
                return "null";
            }
            else
            {
                // Doubling each single quote keeps it inside the literal, so it's becomes 'it''s'.
                return "'" + strPara.Replace("'", "''") + "'";
            }
        }
        /// <summary>
        /// 布尔型格式化
        /// </summary>
        /// <param name="boolPara"></param>
        /// <returns></returns>
        public static string FixSQL(bool boolPara)
        {
            // Written as bare numbers 1 and 0, with no quotes.
            if (boolPara == true)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 字符型串格式化(不缩减Like '%内容%')
        /// </summary>
        /// <param name="strPara"></param>
        /// <returns></returns>
        public static string FixSQLNo(string strPara)
        {
            // Escapes quotes without adding the surrounding quotes, so the result can sit inside a
            // literal the caller writes, such as LIKE '%...%'. Null or empty input still yields
            // the bare text null.
            if (string.IsNullOrEmpty(strPara))
            {
                return "null";
            }
            else
            {
                return strPara.Replace("'", "''");
            }
        }
        /// <summary>
        /// 判断日期型值是否为空
        /// </summary>
        /// <param name="_date"></param>
        /// <returns></returns>
        public static bool IsNull(DateTime _date)
        {
            // Uses the same two sentinel days as FixSQL(DateTime), comparing only year, month and
            // day.
            if (_date.Year == 1 && _date.Month == 1 && _date.Day == 1 || _date.Year == 1899 && _date.Month == 12 && _date.Day == 31)
                return true;
            else
                return false;
        }
        /// 执行查询语句
        public static DataTable GetTable(string strSQL, string TableName, OleDbParameter[] commandParameters)
        {
            // PrepareCommand opens the connection and attaches the ambient transaction. Because
            // the connection is already open when Fill runs, Fill leaves it open afterwards.
            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, CommandType.Text, strSQL, commandParameters);
            OleDbDataAdapter myAdapter = new OleDbDataAdapter(cmd);
            // AddWithKey copies primary key and column constraints into myTable, which UpdateTable
            // needs if this table is later written back under the same TableName.
            myAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            DataTable myTable = new DataTable(TableName);
            myAdapter.Fill(myTable);
            return myTable;
        }

        /// <summary>
        /// 执行查询语句，返回DataSet。
        /// </summary>
        /// <param name="SQLString">查询sql</param>
        /// <param name="TableName">表名</param>
        public static DataSet GetDataSet(string SQLString, string TableName)
        {
            // A null parameter array is skipped by PrepareCommand, so the SQL runs as written.
            return GetDataSet(SQLString, TableName, null);
        }
        public static DataSet GetDataSet(string SQLString, string TableName, OleDbParameter[] cmdParms)
        {
            DataSet ds = new DataSet();
            OleDbConnection conn = AceConn.AceConnection;
            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, CommandType.Text, SQLString, cmdParms);
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                try
                {

                    // The rows land in a table of ds named TableName, and the already open
                    // connection stays open after Fill.
                    da.Fill(ds, TableName);
                    cmd.Parameters.Clear();
                }
                catch (OleDbException ex)
                {
                    // Provider errors are rethrown as a plain Exception carrying only the message,
                    // so callers see Exception rather than OleDbException and its Errors
                    // collection.
                    throw new Exception(ex.Message);
                }

            }
            return ds;

        }

        /// <summary>
        /// 获取前几条记录
        /// </summary>
        /// <param name="SQLString">查询sql</param>
        /// <param name="topRecord">前几条记录</param>
        /// <returns></returns>
        public static DataSet GetDataSet(string SQLString, string TableName, int topRecord, OleDbParameter[] cmdParms)
        {
            OleDbConnection conn = AceConn.AceConnection;
            OleDbCommand cmd = new OleDbCommand();
            PrepareCommand(cmd, CommandType.Text, SQLString, cmdParms);
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                try
                {
                    // Start record 0 and maxRecords topRecord keep the first topRecord rows, so 10
                    // gives at most 10 rows, while 0 returns all rows because DbDataAdapter treats
                    // a zero maximum as no limit. The SQL text itself gets no TOP clause.
                    da.Fill(ds, 0, topRecord, TableName);
                    cmd.Parameters.Clear();
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
                return ds;
            }
        }

        /// <summary>
        /// 有键的dataset，执行查询语句
        /// </summary>
        /// <param name="strSQL">SQL查询语句</param>
        /// <param name="tableName">别名</param>
        /// <param name="commandParameters"></param>
        /// <returns></returns>
        public static DataSet GetKeyDataSet(string strSQL, string tableName, params OleDbParameter[] commandParameters)
        {
            OleDbConnection conn = null;
            try
            {
                // The finally block closes and disposes this connection whether Fill succeeds or
                // fails.
                conn = AceConn.AceConnection;
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, CommandType.Text, strSQL, commandParameters);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                DataSet dst = new DataSet();
                da.Fill(dst, tableName);
                return dst;
            }
            catch (Exception ex)
            {
                // Any failure, not only OleDbException, is rethrown as a plain Exception holding
                // the original message.
                throw new System.Exception(ex.Message);
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// 有键的dataset，执行查询语句
        /// </summary>
        /// <param name="strSQL">SQL查询语句</param>
        /// <param name="tableName">别名</param>
        /// <returns></returns>
        public static DataSet GetKeyDataSet(string strSQL, string tableName)
        {
            OleDbConnection conn = null;
            try
            {
                conn = AceConn.AceConnection;
                // Open is called without a state check, so the connection must be closed on entry;
                // OleDbConnection.Open throws InvalidOperationException if it is already open, and
                // the catch below wraps that error. The command is built directly, so
                // AceConn.AceTransaction is not attached.
                conn.Open();
                OleDbCommand cmd = new OleDbCommand(strSQL, conn);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                DataSet dst = new DataSet();
                da.Fill(dst, tableName);
                return dst;
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// 使用DataAdapter的Update方法更新
        /// 因为使用ADO.NET更新时，要指定MissingMappingAction的属性值为Passthrough， MissingSchemaAction的属性值为AddWithKey。
        /// ADO.NET不知道DataTable更新前后的状态，要自动创建SQL来进行数据更新是不可能的。
        /// 所以需要一个CommandBuilder,传递给他需要自动更新的表，他经过连接到数据库检索表结构的key，确定更新语句，然后利用这个生成的语句来进行数据更新。
        /// </summary>
        /// <param name="MyTable">要修改的Table</param>
        /// <returns></returns>
        public static int UpdateTable(DataTable MyTable)
        {
            try
            {
                // WHERE 1=2 returns no rows, only the schema, from which OleDbCommandBuilder finds
                // the key and generates INSERT, UPDATE and DELETE statements. MyTable.TableName is
                // pasted in, so it must be the database table name: a table named Orders gives
                // Select * From Orders Where 1=2.
                string SelectSQL = "Select * From " + MyTable.TableName + " Where 1=2 ";
                OleDbCommand Command = new OleDbCommand();
                PrepareCommand(Command, CommandType.Text, SelectSQL, null);
                OleDbDataAdapter myAdapter = new OleDbDataAdapter(Command);
                OleDbCommandBuilder catcher = new OleDbCommandBuilder();

                // OverwriteChanges makes generated UPDATE and DELETE match rows by primary key
                // only, so a row changed in the database since it was read is overwritten instead
                // of raising a concurrency error. The table needs a primary key whenever rows were
                // modified or deleted.
                catcher.ConflictOption = ConflictOption.OverwriteChanges;
                // Assigning DataAdapter registers the builder, so the adapter gets the generated
                // commands when Update runs.
                catcher.DataAdapter = myAdapter;

                // Returns the number of rows changed, and unchanged rows are skipped. Two added
                // rows and one modified row give 3.
                return myAdapter.Update(MyTable);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 更新DataSet
        /// 因为使用ADO.NET更新时，要指定MissingMappingAction的属性值为Passthrough， MissingSchemaAction的属性值为AddWithKey。
        /// ADO.NET不知道DataTable更新前后的状态，要自动创建SQL来进行数据更新是不可能的。
        /// 所以需要一个CommandBuilder,传递给他需要自动更新的表，他经过连接到数据库检索表结构的key，确定更新语句，然后利用这个生成的语句来进行数据更新。
        /// </summary>
        /// <param name="dataSets">更新DataSet</param>
        public static void UpdateDataSets(DataSet dataSets)
        {
            // Tables are updated one after another in collection order, and their row counts are
            // dropped. An exception in one table stops the loop after earlier tables' changes were
            // already sent.
            foreach (DataTable table in dataSets.Tables)
            {
                UpdateTable(table);
            }
        }

        /// <summary>
        /// 内部的预读过程
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmdText"></param>
        /// <param name="commandParameters"></param>
        private static void PrepareCommand(OleDbCommand cmd, CommandType cmdType, string cmdText, OleDbParameter[] commandParameters)
        {
            // Each prepared command runs on AceConn.AceConnection, which is opened here if needed
            // and left open. Added parameters stay in cmd.Parameters until a caller clears them,
            // and one OleDbParameter cannot sit in two collections at once.
            OleDbConnection conn = AceConn.AceConnection;
            if (conn.State != ConnectionState.Open) conn.Open();
            cmd.Connection = conn;
            if (null != AceConn.AceTransaction) cmd.Transaction = AceConn.AceTransaction;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            if (commandParameters != null)
            {
                foreach (OleDbParameter parm in commandParameters)
                    cmd.Parameters.Add(parm);
            }

        }
        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        /// <param name="cmdType"></param>
        /// <param name="cmdText">计算查询结果语句</param>
        /// <param name="commandParameters"></param>
        /// <returns>查询结果（object）</returns>
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            OleDbConnection conn = AceConn.AceConnection;
            PrepareCommand(cmd, cmdType, cmdText, commandParameters);
            // Returns the first column of the first row, null when there are no rows, and
            // DBNull.Value when that column is NULL.
            object val = cmd.ExecuteScalar();
            // Cleared only after a successful run, which frees the parameters for reuse.
            cmd.Parameters.Clear();
            return val;
        }

    }
}
