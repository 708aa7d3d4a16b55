// Stand-in for Microsoft.Data.ConnectionUI.DataSource and DataProvider: the data sources the
// dialog offers and the ADO.NET providers of each; only the members the callers use are public.
using System.Collections.Generic;

namespace Microsoft.Data.ConnectionUI
{
    /// <summary>
    /// An ADO.NET provider; Name is its invariant name (e.g. "System.Data.SqlClient").
    /// </summary>
    public class DataProvider
    {
        private readonly string _displayName;

        internal DataProvider(string name, string displayName)
        {
            Name = name;
            _displayName = displayName;
        }

        public string Name { get; private set; }

        public static readonly DataProvider SqlDataProvider = new DataProvider("System.Data.SqlClient", ".NET Framework Data Provider for SQL Server");
        internal static readonly DataProvider OracleDataProvider = new DataProvider("System.Data.OracleClient", ".NET Framework Data Provider for Oracle");
        internal static readonly DataProvider OleDBDataProvider = new DataProvider("System.Data.OleDb", ".NET Framework Data Provider for OLE DB");
        internal static readonly DataProvider OdbcDataProvider = new DataProvider("System.Data.Odbc", ".NET Framework Data Provider for ODBC");

        public override string ToString()
        {
            return _displayName;
        }
    }

    /// <summary>
    /// A kind of database with the providers that can reach it, the first being the default.
    /// </summary>
    public class DataSource
    {
        private readonly string _displayName;

        internal DataSource(string displayName, params DataProvider[] providers)
        {
            _displayName = displayName;
            Providers = new List<DataProvider>(providers);
        }

        internal IList<DataProvider> Providers { get; private set; }

        public static readonly DataSource SqlDataSource = new DataSource("Microsoft SQL Server", DataProvider.SqlDataProvider, DataProvider.OleDBDataProvider);
        public static readonly DataSource OracleDataSource = new DataSource("Oracle Database", DataProvider.OracleDataProvider, DataProvider.OleDBDataProvider);
        public static readonly DataSource OdbcDataSource = new DataSource("ODBC Data Source", DataProvider.OdbcDataProvider);

        public override string ToString()
        {
            return _displayName;
        }
    }
}
