// Stand-in for System.Data.OleDb.OleDbDataAdapter and OleDbCommandBuilder of the Jet/ACE OLE DB
// provider. Fill and Update are ADO.NET's own (DbDataAdapter, DbCommandBuilder) over the
// stand-in's commands, so keys, MissingSchemaAction.AddWithKey and start/max records work as
// with Jet; generated commands use positional ? markers.
using System;
using System.Data;
using System.Data.Common;

namespace Stubs.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        internal event EventHandler<RowUpdatingEventArgs> Updating;

        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (Updating != null) Updating(this, value);
        }
    }

    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
                ((OleDbDataAdapter)adapter).Updating -= Handler;
            else
                ((OleDbDataAdapter)adapter).Updating += Handler;
        }

        private void Handler(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
