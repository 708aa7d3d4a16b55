/*
 * Loads the gathering rows whose BILL_CODE equals a given code into a new DataSet, running the
 * query inside an AceTransactionScop.
 */
using System;
using System.Data;
using System.Transactions;
using EvreVex.GspAccess.Dal;
using EvreVex.DBUtility;
namespace EvreVex.GspAccess.Bill
{
    public class BusinGathering
    {
        /// <summary>
        /// 根据业务账目编号获得由业务账目生成的所有收款计划和收款信息
        /// </summary>
        /// <param name="cillcode">业务账目编号</param>
        /// <returns>收款计划和收款DataSet</returns>
        public static DataSet GetBusinGather(string cillcode)
        {
            try
            {
                using (AceTransactionScop ats = new AceTransactionScop(TransactionScopeOption.Required))
                {
                    string strWhere = " BILL_CODE = " + AceHelper.FixSQL(cillcode);
                    DataTable dt = Dal.BusinGathering.GetGatheringBySQL(strWhere);
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dt);
                    ats.Complete();
                    return ds;
                }
            }
            catch (Exception ex)
            {

                // If the query throws, Dispose runs before this catch and, with Complete not
                // reached, rolls back. Callers then get a plain Exception carrying only the
                // message, without the original type or stack trace.
                throw new Exception(ex.Message);
            }

        }

    }
}
