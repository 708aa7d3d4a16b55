using System.IO;
using EvreVex.DBUtility;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// The test business database reached through unixODBC and the SQLite3 ODBC driver, set as the
    /// default data source and as data class 1.
    /// </summary>
    static class OdbcSource
    {
        public const int DataClass = 1;
        public static readonly string ConnectionString;

        static OdbcSource()
        {
            string db = Path.Combine(Path.GetDirectoryName(typeof(OdbcSource).Assembly.Location), "business.db");
            BusinessDb.Write(db);
            ConnectionString = "Driver=SQLite3;Database=" + db;
        }

        public static void Use()
        {
            Confing.SetCnnCla("EvreVex.PhamCollect.OdbcDAL");
            DBConnection.SaveConnectionString(ConnectionString);
            Confing.SetCnnCla("EvreVex.PhamCollect.OdbcDAL", DataClass);
            DBConnection.SaveConnectionString(ConnectionString, DataClass);
        }
    }
}
