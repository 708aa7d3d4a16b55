/*
 * Queries medicine purchase rows from Oracle for a date range, optionally for one sub-store, or by
 * running interface SQL after date substitution. Dates are sent as text inside TO_DATE with the
 * format 'yyyy-mm-dd hh24:mi:ss', so callers must pass strings in that shape. The private GetList
 * methods turn a WHERE fragment into a SELECT * on STOCKVIEW. The dataClass overloads repeat each
 * query on the connection chosen by that value.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OracleClient;
using EvreVex.PhamCollect.App;
using EvreVex.DBUtility;//Please add references
namespace EvreVex.PhamCollect.OracleDAL
{
	/// <summary>
	/// 数据访问类:Stock
	/// </summary>
	public class StockView:EvreVex.PhamCollect.IDAL.IStockView
	{
		

		#region ExtensionMethod


        /// <summary>
        ///  得到某个进货日期的信息
        /// </summary>
        private DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM STOCKVIEW ");
            // A blank fragment selects every row of STOCKVIEW; otherwise the fragment is appended
            // after "where" as is, and a null fragment throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString());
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
            // Builds only the condition, with both bounds inclusive. Example: begin A and end B
            // give (PURCHASE_DATE >= TO_DATE('A', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <=
            // TO_DATE('B', 'yyyy-mm-dd hh24:mi:ss')). Escape doubles quotes so each value stays
            // inside its literal.
            strSql.Append("(PURCHASE_DATE >= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            // The fragment ends up after "Select *  FROM STOCKVIEW  where", so all columns of
            // STOCKVIEW come back.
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
            // OraProc substitutes the dates, matching the placeholders in any case; the rest of
            // the interface SQL is kept as written.
            string sqlStockList = SQLDateProc.OraProc(interSql, beginDate, endDate);
            return DbHelperOra.Query(sqlStockList);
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
            // Selects twelve named columns from STOCKFORSUBVIEW rather than STOCKVIEW, so this
            // path does not go through GetList.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select PURCHASE_DATE,UNIT,QTY,PROPERTY,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY,PRODUCER,SPEC ");
            strSql.Append(" FROM STOCKFORSUBVIEW ");

            // WHERE follows " FROM STOCKFORSUBVIEW " directly; the trailing space in that piece
            // keeps the words apart.
            strSql.Append("WHERE (PURCHASE_DATE >= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");

            // The sub-store is quoted the same way as the dates, and a null sub-store appends
            // nothing, which gives SUB_STORE =''.
            strSql.Append(" AND SUB_STORE ='");
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");

            return DbHelperOra.Query(strSql.ToString());
        }

		#endregion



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
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string beginDate, string endDate, int DataClass)
        {
            StringBuilder strSql = new StringBuilder();
            // Same condition text as the version without DataClass; only the connection differs.
            strSql.Append("(PURCHASE_DATE >= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            return GetList(strSql.ToString(), DataClass);
        }

        /// <summary>
        /// 根据进货日期得到药品信息
        /// </summary>
        /// <param name="interSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStockDate(string interSql, string beginDate, string endDate, int DataClass)
        {
            // Same TO_DATE substitution as the version without DataClass.
            string sqlStockList = SQLDateProc.OraProc(interSql, beginDate, endDate);
            return DbHelperOra.Query(sqlStockList, DataClass);
        }

        /// <summary>
        /// 根据日期和分库得到药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int DataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select PURCHASE_DATE,UNIT,QTY,PROPERTY,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY,PRODUCER,SPEC ");
            strSql.Append(" FROM STOCKFORSUBVIEW ");

            // Same date and sub-store filters as GetSubListByStockDate without DataClass.
            strSql.Append("WHERE (PURCHASE_DATE >= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append(SQLDateProc.Escape(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");

            strSql.Append(" AND SUB_STORE ='");
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");

            return DbHelperOra.Query(strSql.ToString(), DataClass);
        }

		#endregion

	}
}
