// Stand-in for System.Data.OleDb.OleDbCommand, OleDbParameter, OleDbParameterCollection and
// OleDbType of the Jet/ACE OLE DB provider. The command text is handed on to SQLite (through
// Mono.Data.Sqlite) the way Jet reads it: parameters bind by position (each ? or @name outside
// quoted text takes the next parameter), #yyyy-MM-dd HH:mm:ss# is a date literal, dates are
// stored as "yyyy-MM-dd HH:mm:ss". On an Excel source only "select * from [<sheet>$]" is read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string _text = "";
        private OleDbConnection _connection;
        private OleDbTransaction _transaction;
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            _connection = connection;
        }

        public override string CommandText
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters { get { return _parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        // SQLite keeps one transaction per connection, so the command runs inside whatever the
        // connection has open; a completed transaction left on the command is ignored, as in Jet.
        public new OleDbTransaction Transaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (OleDbTransaction)value; }
        }

        /// <summary>
        /// Both do nothing here. System.Data.OleDb's Cancel tries to stop a running command, and
        /// its Prepare throws InvalidOperationException when the connection is missing or closed.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return Run(() => cmd.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader rd = ExecuteReader())
                return rd.Read() ? rd.GetValue(0) : null;
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            OleDbConnection closeWith = (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null;
            if (CheckOpen().IsExcel)
                return new OleDbDataReader(ExcelSheet.Read(_connection.FilePath, _text).CreateDataReader(), null, closeWith);
            SqliteCommand cmd = ToSqlite();
            DbDataReader inner = Run(() => cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection));
            return new OleDbDataReader(inner, cmd, closeWith);
        }

        private OleDbConnection CheckOpen()
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
                throw new InvalidOperationException("命令的连接没有打开。");
            return _connection;
        }

        /// <summary>
        /// Transaction is never checked on either path. System.Data.OleDb throws
        /// InvalidOperationException when the connection has a pending transaction that the
        /// command's Transaction does not name.
        /// </summary>
        private SqliteCommand ToSqlite()
        {
            if (CheckOpen().IsExcel)
                throw new OleDbException("Excel 数据源只能读取。");
            SqliteCommand cmd = _connection.Sqlite.CreateCommand();
            cmd.CommandTimeout = CommandTimeout;
            cmd.CommandText = Translate(cmd);
            return cmd;
        }

        /// <summary>Rewrites the Jet text for SQLite, binding parameters by position as @p0, @p1, ...</summary>
        private string Translate(SqliteCommand cmd)
        {
            var sql = new StringBuilder();
            string s = _text;
            int n = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    int end = s.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (end < 0) end = s.Length - 1;
                    sql.Append(s, i, end - i + 1);
                    i = end;
                }
                else if (c == '#' && s.IndexOf('#', i + 1) > i)
                {
                    int end = s.IndexOf('#', i + 1);
                    DateTime d = DateTime.Parse(s.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture);
                    sql.Append('\'').Append(d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\'');
                    i = end;
                }
                else if (c == '?' || c == '@')
                {
                    if (c == '@')
                        while (i + 1 < s.Length && (char.IsLetterOrDigit(s[i + 1]) || s[i + 1] == '_')) i++;
                    if (n >= _parameters.Count)
                        throw new OleDbException("SQL 里的参数多于给出的参数值。");
                    object v = _parameters[n].Value;
                    if (v == null) v = DBNull.Value;
                    // Jet converts text bound as a date to a date.
                    if (v is string && _parameters[n].OleDbType == OleDbType.Date) v = DateTime.Parse((string)v, CultureInfo.InvariantCulture);
                    if (v is DateTime) v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    cmd.Parameters.Add(new SqliteParameter("@p" + n, v));
                    sql.Append("@p").Append(n++);
                }
                else
                    sql.Append(c);
            }
            return sql.ToString();
        }

        /// <summary>Provider errors reach the caller as OleDbException, as from Jet.</summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// Only two members are defined here, at the same values as in System.Data.OleDb, whose enum
    /// has many more.
    /// </summary>
    public enum OleDbType
    {
        Date = 7,
        VarChar = 200
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        /// <summary>
        /// OleDbType and DbType are kept apart here: neither sets the other, and neither follows
        /// Value. System.Data.OleDb links them and infers them from Value until one is set. So here
        /// only an explicit OleDbType.Date makes Translate turn bound text into a date.
        /// </summary>
        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        /// <summary>
        /// Does nothing here. System.Data.OleDb's ResetDbType goes back to inferring the type from
        /// Value.
        /// </summary>
        public override void ResetDbType() { }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        /// <summary>
        /// Read-only here, while System.Data.OleDb's indexer can also set.
        /// </summary>
        public new OleDbParameter this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// Both Add overloads accept null and a parameter already held by another collection.
        /// System.Data.OleDb throws for both.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            _items.Add(value);
            return value;
        }

        public override int Add(object value) { _items.Add((OleDbParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override int Count { get { return _items.Count; } }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        public override int IndexOf(object value) { return _items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { _items.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { RemoveAt(IndexOf(parameterName)); }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (OleDbParameter)value; }
        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
    }
}
