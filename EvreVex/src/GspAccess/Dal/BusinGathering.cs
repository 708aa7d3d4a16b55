/*
 * Reads, deletes and relabels BUSIN_GATHERING rows through AceHelper, matching on the ID column.
 * Delete and update act on every row with the given ID and return the count that
 * AceHelper.ExecuteNonQuery reports. The ID lookup, the delete and the update bind values as OleDb
 * parameters, while GetGatheringBySQL appends the caller's condition text unchanged.
 */
using System.Data;
using System.Data.OleDb;
using EvreVex.GspAccess.Model;
using EvreVex.DBUtility;
namespace EvreVex.GspAccess.Dal
{
    /// <summary>
    /// BUSIN_GATHERING
    /// </summary>
    public class BusinGathering
    {
        /// <summary>
        /// 得到帐单
        /// </summary>
        /// <param name="ID">账单号</param>
        public static DataTable GetGathering(string ID)
        {
            try
            {
                // OleDb binds parameters by position, not by name, so the single @Id placeholder
                // takes the one parameter supplied.
                string sql = "Select * From BUSIN_GATHERING Where ID= @Id";
                OleDbParameter parameters = new OleDbParameter("@Id", ID);
                return AceHelper.GetTable(sql, "BUSIN_GATHERING", new OleDbParameter[] { parameters });
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 获取复合条件的结算单表
        /// </summary>
        /// <param name="strQuery"> 组合后的复合条件</param>
        public static DataTable GetGatheringBySQL(string strQuery)
        {
            string query = "SELECT * FROM BUSIN_GATHERING " ;
            if (!string.IsNullOrEmpty(strQuery)) {
                // A null or empty condition leaves out the WHERE clause and returns the whole
                // table.
                query+=" WHERE " + strQuery;
            }
            return AceHelper.GetTable(query, "BUSIN_GATHERING", null);
        }

        /// <summary>
        ///根据账单号删除对应结算单(s)
        /// </summary>
        /// <param name="ID">账单号</param>
        public static int DeleteGathering(string ID)
        {
            // Every row whose ID equals the value is removed, so the returned count can exceed
            // one.
            string sql = "DELETE FROM BUSIN_GATHERING WHERE  ID = @Id ";
            OleDbParameter[] parm;
            parm = new OleDbParameter[] { new OleDbParameter("@Id", OleDbType.VarChar, 36) };
            parm[0].Value = ID;
            return AceHelper.ExecuteNonQuery(sql, parm);
        }
        /// <summary>
        ///更新对应结算单账单号
        /// </summary>
        /// <param name="id">业务id</param>
        /// <param name="newcillcode">账单号</param>
        /// <returns>数量</returns>
        public static int Upgather(string id, string newcillcode)
        {
            string sql = " UPDATE BUSIN_GATHERING SET BILL_CODE = @CILL_CODE WHERE ID = @ID ";
            OleDbParameter cill_code = new OleDbParameter("@CILL_CODE", newcillcode);
            OleDbParameter parmid = new OleDbParameter("@ID", id);
            OleDbParameter[] parm;
            // The array order must follow the placeholder order in the SQL, with the BILL_CODE
            // value first and ID second, because OleDb matches parameters by position.
            parm = new OleDbParameter[] { cill_code, parmid };
            int result;
            result = AceHelper.ExecuteNonQuery(sql, parm);
            return result;
        }
    }
}
