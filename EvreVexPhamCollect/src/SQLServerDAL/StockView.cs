/*
 * Queries medicine purchase rows from SQL Server by purchase date, optionally for one sub-store,
 * or by running interface SQL after SqlProc fills in the dates. The private GetList methods turn a
 * WHERE fragment into SELECT * on STOCKVIEW; the sub-store queries read twelve named columns from
 * STOCKFORSUBVIEW instead. Values are embedded as quoted literals after Escape doubles single
 * quotes. Each dataClass overload runs the same text on the connection that value selects.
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
	/// 数据访问类:Stock
	/// </summary>
	public class StockView:EvreVex.PhamCollect.IDAL.IStockView
	{


        #region  ExtensionMethod
        /// <summary>
        /// 得到某个进货日期的信息
        /// </summary>
        private DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM STOCKVIEW ");
            // A blank fragment returns every STOCKVIEW row; otherwise the fragment follows WHERE
            // as written, and a null fragment throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // Produces (PURCHASE_DATE >= 'A') and (PURCHASE_DATE <= 'B') for begin A and end B, so
            // both bounds are inclusive and the date text is read by SQL Server.
            strSql.Append("(PURCHASE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString());
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string interSql, string beginDate, string endDate)
        {
            // Placeholders must appear unquoted and in upper case, since SqlProc adds the quotes
            // and uses a case-sensitive Replace. Interface SQL without them runs with no date
            // limit, because no check is made here.
            string sqlStockList = SQLDateProc.SqlProc(interSql, beginDate, endDate);
            return DbHelperSQL.Query(sqlStockList);
        }

        /// <summary>
        /// 根据日期和分库得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetListByStockDate, this path builds the whole statement itself and returns
            // only the listed columns.
            strSql.Append("select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO ");
            strSql.Append(" FROM STOCKFORSUBVIEW ");
            strSql.Append(" WHERE (PURCHASE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            // The closing parenthesis, the AND and the opening quote of the sub-store literal are
            // written as one piece. A value such as A'B ends as SUB_STORE ='A''B', and a null
            // sub-store appends nothing, which gives SUB_STORE =''.
            strSql.Append("') And SUB_STORE ='");
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");
            
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  ExtensionMethod


		#region 增加使用不同数据源的方法

        /// <summary>
        /// 得到某个进货日期的信息
        /// </summary>
        private DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM STOCKVIEW ");
            // Same blank-filter rule as GetList(string), run on the dataClass connection.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            // Same condition text as the version without dataClass.
            strSql.Append("(PURCHASE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("')");
            return GetList(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string interSql, string beginDate, string endDate, int dataClass)
        {
            // Same placeholder rules as the version without dataClass.
            string sqlStockList = SQLDateProc.SqlProc(interSql, beginDate, endDate);
            return DbHelperSQL.Query(sqlStockList, dataClass);
        }

        /// <summary>
        /// 根据日期和分库得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO ");
            strSql.Append(" FROM STOCKFORSUBVIEW ");
            // Same date and sub-store filters as GetSubListByStockDate without dataClass.
            strSql.Append(" WHERE (PURCHASE_DATE >= '");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("') and (PURCHASE_DATE <= '");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("') And SUB_STORE ='");
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }


        #endregion

	}
}
