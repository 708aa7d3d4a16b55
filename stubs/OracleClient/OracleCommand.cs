// Stand-in for System.Data.OracleClient.OracleCommand, OracleParameter, OracleParameterCollection,
// OracleType and OracleDataAdapter: the command text runs on SQLite (through Mono.Data.Sqlite) as
// written; :name bind variables bind by name, as Oracle binds them, and TO_DATE is ToDateFunction.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Stubs.OracleClient
{
    /// <summary>
    /// Carries command text and parameters to SQLite: ToSqlite binds each parameter under its name
    /// with one leading colon, and a null Value as DBNull, for OracleDataAdapter to fill through.
    /// </summary>
    public sealed class OracleCommand : IDisposable
    {
        public OracleCommand() { }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OracleConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        internal SqliteCommand ToSqlite()
        {
            var cmd = new SqliteCommand(CommandText, Connection.Sqlite);
            foreach (OracleParameter p in Parameters.Items)
                cmd.Parameters.Add(new SqliteParameter(":" + p.ParameterName.TrimStart(':'), p.Value ?? DBNull.Value));
            return cmd;
        }

        public void Dispose() { }
    }

    public sealed class OracleParameterCollection
    {
        internal readonly List<OracleParameter> Items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter value)
        {
            Items.Add(value);
            return value;
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public enum OracleType
    {
        VarChar = 22
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string name, OracleType oracleType)
        {
            ParameterName = name;
            OracleType = oracleType;
        }

        public string ParameterName { get; set; }
        public OracleType OracleType { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// ToSqlite ignores this and binds every parameter as input, so no output value comes back
        /// as it would from the real OracleParameter.
        /// </summary>
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        private readonly OracleCommand _selectCommand;

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        // Fill(DataSet, string) lands here: the query runs on the command's open SQLite
        // connection, and SQLite's errors come out as OracleException.
        protected override int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable, IDbCommand command, CommandBehavior behavior)
        {
            try
            {
                using (SqliteCommand sqlite = _selectCommand.ToSqlite())
                    return base.Fill(dataSet, startRecord, maxRecords, srcTable, sqlite, behavior);
            }
            catch (SqliteException ex)
            {
                throw new OracleException(ex.Message, ex);
            }
        }
    }
}
