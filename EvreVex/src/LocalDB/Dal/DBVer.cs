/*
 * Keeps one schema version number in the DBVER table. DDLTable.UpdateDB reads it to choose which
 * upgrade steps to run and raises it after each step. GetDbVer reports 0 when the table has no
 * row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using EvreVex.DBUtility;

namespace LocalDB.Dal
{
    public class DbVer
    {
        public static void ModifyDBVer(int dbVer)
        {
            // The UPDATE has no WHERE, so it rewrites every row; a first row is inserted only when
            // the update reports zero rows.
            if (Update(dbVer) == 0)
                Add(dbVer);
        }

        private static int Update(int dbVer)
        {
             string sql=" UPDATE DBVER SET VER = @DBVER";                                        
 
             int ret=AceHelper.ExecuteNonQuery(sql,new OleDbParameter("@DBVER",dbVer));

            return ret;
        }

        private static int Add(int dbVer)
        {
             string sql=" INSERT INTO DBVER(VER) VALUES(@DBVER)";

             int ret=AceHelper.ExecuteNonQuery(sql,new OleDbParameter("@DBVER",dbVer));

            return ret;
        }

        public static int GetDbVer()
        {
            string sql = "SELECT VER FROM DBVER";

            DataTable table = AceHelper.GetTable(sql, "DBVER", null);

            int v = 0;

            // Only the first row is read; a DBNull value there makes Convert.ToInt32 throw.
            if (table.Rows.Count > 0)
                v = Convert.ToInt32(table.Rows[0][0]);

            return v;
        }
    }
}
