/*
 * Queries medicine sale rows from SQL Server for a date range, optionally limited to one
 * sub-store, or by running interface SQL after date substitution. Dates are placed as quoted
 * string literals, which leaves reading the text as dates to SQL Server. GetList wraps a WHERE
 * fragment into SELECT * on SALEVIEW. The dataClass overloads run the same text on the connection
 * that value selects.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using EvreVex.PhamCollect.App;
using EvreVex.DBUtility;//Please add references
namespace EvreVex.PhamCollect.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Sale
	/// </summary>
	public class SaleView : EvreVex.PhamCollect.IDAL.ISaleView
	{

        #region  ExtensionMethod
        /// <summary>
        /// 得到某个时间段售出的药品信息
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM SALEVIEW ");
            // A blank fragment returns every row of SALEVIEW; any other fragment is appended after
            // "where" unchanged, and a null fragment throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 根据销售日期得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // Both bounds are inclusive: begin A and end B give (SALE_DATE >= 'A') and (SALE_DATE
            // <= 'B'), after Escape doubles any quote in the values.
            strSql.Append("(SALE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (SALE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString());
        }

        /// <summary>
        /// 根据销售日期得到药品信息
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate)
        {
            // SqlProc wraps each date in quotes and replaces @BEGIN_DATE and @END_DATE
            // case-sensitively, so the placeholders must appear unquoted in the interface SQL. If
            // neither appears, the SQL runs unchanged with no date filter. Example: "... WHERE
            // SALE_DATE >= @BEGIN_DATE" becomes "... WHERE SALE_DATE >= 'A'".
            string sqlSaleList = SQLDateProc.SqlProc(interSql, beginDate, endDate);
            return DbHelperSQL.Query(sqlSaleList);
        }

        /// <summary>
        /// 根据销售日期和分库得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListBySaleDate(string beginDate, string endDate, string subStore)
        {
            // BETWEEN includes both ends, matching the >= and <= of GetListBySaleDate, but this
            // query reads SALEFORSUBVIEW and adds a SUB_STORE match. The string pieces begin with
            // spaces so the keywords stay separated.
            string strSql = "Select *" +
                            "  FROM SALEFORSUBVIEW" +
                            "  WHERE SALE_DATE between '" + SQLDateProc.Escape(beginDate) + "' And '" + SQLDateProc.Escape(endDate) +
                            "' AND SUB_STORE ='" + SQLDateProc.Escape(subStore) + "'";
            return DbHelperSQL.Query(strSql);
        }
        #endregion  ExtensionMethod

		#region 增加使用不同数据源的方法

        /// <summary>
        /// 得到某个时间段售出的药品信息
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM SALEVIEW ");
            // Same blank-filter rule as GetList(string).
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据销售日期得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("(SALE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (SALE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据销售日期得到药品信息
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate, int dataClass)
        {
            // Same substitution rules as the version without dataClass.
            string sqlSaleList = SQLDateProc.SqlProc(interSql, beginDate, endDate);
            return DbHelperSQL.Query(sqlSaleList, dataClass);
        }

        /// <summary>
        /// 根据销售日期和分库得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListBySaleDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            // Same query text as GetSubListBySaleDate without dataClass.
            string strSql = "Select *" +
                            "  FROM SALEFORSUBVIEW" +
                            "  WHERE SALE_DATE between '" + SQLDateProc.Escape(beginDate) + "' And '" + SQLDateProc.Escape(endDate) +
                            "' AND SUB_STORE ='" + SQLDateProc.Escape(subStore) + "'";
            return DbHelperSQL.Query(strSql, dataClass);
        }

		#endregion
	}
}
