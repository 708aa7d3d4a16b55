using System.Data.OleDb;

namespace LocalDB.Dal
{
    public class DDLTable
    {
        /// <summary>
        /// Runs every upgrade step above the stored version in order, so a new database at version
        /// 0 goes through both steps and ends at 2.
        /// </summary>
        public static void UpdateDB()
        {
            int oldDbVer = 0;

            // If the read fails, for example because DBVER does not exist yet, the version stays 0
            // and the full upgrade runs.
            try
            {
                oldDbVer= DbVer.GetDbVer();
            }
            catch
            {
            }

            if (oldDbVer <= 0)
            {
                AlterVer0();
            }

            if (oldDbVer <= 1)
            {
                AlterVer1();
            }
        }

        /// <summary>
        /// Each statement swallows its own error, so a table or column that already exists does not
        /// stop the step, and the version is still set to 1.
        /// </summary>
        private static void AlterVer0()
        {
            try
            {
                string sql = "CREATE TABLE DBVER(VER INT)";

                EvreVex.DBUtility.AceHelper.ExecuteNonQuery(sql, null);
            }
            catch { }


            try
            {
                string sql = "ALTER TABLE INFO_GOODS_SETING ADD PHAM_INPUT VARCHAR(20)";

                EvreVex.DBUtility.AceHelper.ExecuteNonQuery(sql, null);
            }
            catch { }

            DbVer.ModifyDBVer(1);
        }

        /// <summary>
        /// Unlike step 0, an error on the second column propagates and the version stays
        /// unchanged; the first column swallows its error as step 0 does, so a rerun after the
        /// first column was already added goes on to the second.
        /// </summary>
        private static void AlterVer1()
        {
            try
            {
                string sql = "ALTER TABLE BUSIN_DEPOT_GOODS  ADD DZJGM VARCHAR(36)";

                try
                {
                    EvreVex.DBUtility.AceHelper.ExecuteNonQuery(sql, null);
                }
                catch { }

                sql = "ALTER TABLE BUSIN_DEPOT_SALE  ADD DZJGM VARCHAR(36)";

                EvreVex.DBUtility.AceHelper.ExecuteNonQuery(sql, null);

            }
            catch
            {
                throw;
            }

            DbVer.ModifyDBVer(2);
        }
    }
}
