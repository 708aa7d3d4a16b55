/*
 * Lists instrument stock from the InstrumentStockView view on SQL Server via DbHelperSQL,
 * returning fourteen named columns. The date-range methods build an inclusive PURCHASE_DATE
 * condition from quote-escaped string literals and pass it to GetList, which appends it after
 * "where". Caller-supplied SQL is turned into runnable text by SQLDateProc.SqlProc. Every method
 * has a dataClass twin that forwards the value to DbHelperSQL.Query.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
namespace EvreVex.PhamCollect.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:InstrumentStockView
	/// </summary>
    public class InstrumentStockView : IInstrumentStockView
	{
		public InstrumentStockView()
		{}
		#region  BasicMethod


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC ");
            strSql.Append(" FROM InstrumentStockView ");
            // An empty or all-blank strWhere returns the whole view, while a null throws in Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new System.Text.StringBuilder();
            // Leaves out "where", which GetList supplies. For begin B and end E this yields
            // (PURCHASE_DATE >= 'B') and (PURCHASE_DATE <= 'E'), with both ends included.
            strSql.Append("(PURCHASE_DATE >= '");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString());
        }

        /// <summary>
        /// Each single quote is doubled so the value cannot end its literal early; for example,
        /// ab'c becomes ab''c. A null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate)
        {
            // Marker handling for the caller's SQL is done by SqlProc; its output runs unchanged.
            string sql = SQLDateProc.SqlProc(interfaceSql, beginDate, endDate);
            return DbHelperSQL.Query(sql);
        }
        
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC ");
            strSql.Append(" FROM InstrumentStockView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// Builds the same inclusive fragment as the two-date overload, then queries through the
        /// dataClass version of GetList.
        /// </summary>
        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("(PURCHASE_DATE >= '");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString(),dataClass);
        }

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate,int dataClass)
        {
            // Identical SqlProc step; dataClass only reaches DbHelperSQL.Query.
            string sql = SQLDateProc.SqlProc(interfaceSql, beginDate, endDate);
            return DbHelperSQL.Query(sql,dataClass);
        }

		#endregion  BasicMethod
	}
}
