// Stand-in for System.Data.OleDb.OleDbConnection, OleDbTransaction and OleDbException of the
// Jet/ACE OLE DB provider (Mono implements no OLE DB). Data Source names the file: a database is
// opened with SQLite through Mono.Data.Sqlite; a source whose Extended Properties name Excel is a
// workbook, read through ExcelDataReader when a command runs (see ExcelSheet.cs).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string _connectionString;
        private ConnectionState _state;
        internal SqliteConnection Sqlite;
        internal OleDbTransaction Pending;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString ?? ""; }
            set { _connectionString = value; }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return Part("Data Source"); } }
        /// <summary>
        /// A fixed string, returned even while closed. System.Data.OleDb asks the provider and
        /// throws InvalidOperationException on a closed connection.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return _state; } }

        internal bool IsExcel
        {
            get { return Part("Extended Properties").IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        // Paths are written Windows-style (gsp\xsxx.mdb); the native SQLite library needs '/'.
        internal string FilePath
        {
            get { return DataSource.Replace('\\', Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// Provider is never read, so a string without it opens too. System.Data.OleDb rejects a
        /// string without Provider.
        /// </summary>
        private string Part(string key)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            object v;
            return b.TryGetValue(key, out v) ? Convert.ToString(v) : "";
        }

        public override void Open()
        {
            if (_state == ConnectionState.Open)
                throw new InvalidOperationException("连接已经打开。");
            if (!File.Exists(FilePath))
                throw new OleDbException("数据库文件 " + DataSource + " 不存在。");
            if (!IsExcel)
            {
                var cs = new SqliteConnectionStringBuilder { DataSource = FilePath };
                Sqlite = new SqliteConnection(cs.ConnectionString);
                OleDbCommand.Run(() => { Sqlite.Open(); return 0; });
            }
            _state = ConnectionState.Open;
        }

        public override void Close()
        {
            if (_state != ConnectionState.Open) return;
            // Closing with a pending transaction rolls it back, as Jet does.
            if (Pending != null) Pending.Rollback();
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
            _state = ConnectionState.Closed;
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)base.BeginTransaction();
        }

        /// <summary>
        /// The requested level is ignored, and the transaction always reports ReadCommitted.
        /// System.Data.OleDb passes the level to the provider.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Sqlite == null)
                throw new InvalidOperationException("只有打开的数据库连接能开始事务。");
            Pending = new OleDbTransaction(this, Sqlite.BeginTransaction());
            return Pending;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection _connection;
        private SqliteTransaction _tx;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction tx)
        {
            _connection = connection;
            _tx = tx;
        }

        /// <summary>The owning connection while the transaction is open; null once it has completed.</summary>
        public new OleDbConnection Connection { get { return _tx == null ? null : _connection; } }
        protected override DbConnection DbConnection { get { return Connection; } }
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.ReadCommitted; } }

        public override void Commit() { Finish().Commit(); }
        public override void Rollback() { Finish().Rollback(); }

        private SqliteTransaction Finish()
        {
            if (_tx == null)
                throw new InvalidOperationException("事务已经提交或回滚。");
            SqliteTransaction tx = _tx;
            _tx = null;
            _connection.Pending = null;
            return tx;
        }
    }

    /// <summary>
    /// Unlike System.Data.OleDb's, this exception has public constructors and no Errors collection.
    /// </summary>
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }
}
