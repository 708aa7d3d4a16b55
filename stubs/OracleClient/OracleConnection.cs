// Stand-in for System.Data.OracleClient.OracleConnection and OracleException, and for the Oracle
// server behind them: Data Source names an SQLite file (it must exist, as a service name must
// resolve), opened through Mono.Data.Sqlite; other keys (User ID, Password, ...) are not used.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Stubs.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        private readonly string _connectionString;
        internal SqliteConnection Sqlite;

        static OracleConnection()
        {
            SqliteFunction.RegisterFunction(typeof(ToDateFunction));
        }

        public OracleConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            var given = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            object source;
            given.TryGetValue("Data Source", out source);
            var cs = new SqliteConnectionStringBuilder { DataSource = Convert.ToString(source), FailIfMissing = true };
            var connection = new SqliteConnection(cs.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (SqliteException ex)
            {
                connection.Dispose();
                throw new OracleException(ex.Message, ex);
            }
            Sqlite = connection;
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OracleException : DbException
    {
        public OracleException(string message, Exception inner) : base(message, inner) { }
    }
}
