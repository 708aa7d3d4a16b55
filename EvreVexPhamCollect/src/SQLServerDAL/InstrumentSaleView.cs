/*
 * Lists sales from the InstrumentSaleView view on SQL Server via DbHelperSQL, returning fourteen
 * named columns. The date-range methods build an inclusive SALE_DATE condition from quoted,
 * quote-escaped strings and hand it to GetList, which adds it after "Where". Caller-supplied SQL
 * is first processed by SQLDateProc.SqlProc. Each method has a twin that forwards dataClass to
 * DbHelperSQL.Query.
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
	/// 数据访问类:InstrumentSaleView
	/// </summary>
    public class InstrumentSaleView:IInstrumentSaleView
	{
		public InstrumentSaleView()
		{}
		#region  BasicMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE ");
            strSql.Append(" FROM InstrumentSaleView ");
            // A blank or empty strWhere returns every row; a null makes Trim throw.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // The condition is built without "Where" because GetList adds it. For begin B and end
            // E the text is (SALE_DATE >= 'B') and (SALE_DATE <= 'E'), inclusive at both ends.
            strSql.Append("(SALE_DATE >= '");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("') and (SALE_DATE <= '");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString());
        }

        /// <summary>
        /// Doubles single quotes so that a value stays inside its literal; for example, ab'c
        /// becomes ab''c. A null yields an empty string instead of an exception.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate)
        {
            // SqlProc turns the caller's SQL and dates into runnable text, which is then executed
            // as returned.
            string sql = SQLDateProc.SqlProc(interfaceSql, beginDate, endDate);
            return DbHelperSQL.Query(sql);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE ");
            strSql.Append(" FROM InstrumentSaleView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// Same fragment as the two-date overload, routed through the dataClass version of GetList.
        /// </summary>
        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("(SALE_DATE >= '");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("') and (SALE_DATE <= '");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString(), dataClass);
        }

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            // Same processing as the overload without dataClass; dataClass is used only by
            // DbHelperSQL.Query.
            string sql = SQLDateProc.SqlProc(interfaceSql, beginDate, endDate);
            return DbHelperSQL.Query(sql, dataClass);
        }

		#endregion  BasicMethod
	}
}
