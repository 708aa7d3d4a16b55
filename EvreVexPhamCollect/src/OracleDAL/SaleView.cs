/*
 * Queries the SALEVIEW and SALEFORSUBVIEW views on Oracle by SALE_DATE range, with date strings
 * read by TO_DATE in 'yyyy-mm-dd hh24:mi:ss' form. Some methods put the values into the SQL text
 * as literals after EscapeLiteral doubles their single quotes. The three-argument
 * GetSubListBySaleDate binds named :parameters instead. Caller-supplied SQL goes through
 * SQLDateProc.OraProc before it runs, and the dataClass twins pass dataClass on to
 * DbHelperOra.Query.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OracleClient;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
namespace EvreVex.PhamCollect.OracleDAL
{
	/// <summary>
	/// 数据访问类:SALEVIEW
	/// </summary>
	public class SaleView:ISaleView
	{
		public SaleView()
		{}
		#region BasicMethod

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM SALEVIEW ");
            // A blank or empty strWhere lists the whole view; a null makes Trim throw.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString());
        }

        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new System.Text.StringBuilder();
            // Builds only the condition, without "where", because GetList adds that keyword. For
            // begin B and end E the text is (SALE_DATE >= TO_DATE('B', ...)) and (SALE_DATE <=
            // TO_DATE('E', ...)), inclusive at both ends.
            strSql.Append("(SALE_DATE >= TO_DATE('");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (SALE_DATE <= TO_DATE('");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            return GetList(strSql.ToString());
        }

        /// <summary>
        /// Doubles each single quote so the value stays a single SQL string literal; for example,
        /// ab'c becomes ab''c. A null becomes an empty string, so the call does not throw on null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate)
        {           
            // Handling of markers in the caller's SQL is left to SQLDateProc.OraProc, and its
            // result is executed directly.
            string sql = SQLDateProc.OraProc(interSql,beginDate,endDate);
            return DbHelperOra.Query(sql);
        }

        public DataSet GetSubListBySaleDate(string beginDate, string endDate, string subStore)
        {
            string strSql;
            strSql = "Select *  FROM SALEFORSUBVIEW";
            // OracleClient binds the named :parameters. The values travel as VarChar, and TO_DATE
            // converts them inside the database.
            strSql += " WHERE (SALE_DATE >= TO_DATE(:BEGIN_DATE, 'yyyy-mm-dd hh24:mi:ss'))";
            strSql += " and (SALE_DATE <= TO_DATE(:END_DATE, 'yyyy-mm-dd hh24:mi:ss'))";
            strSql += " AND SUB_STORE = :SUB_STORE";
            OracleParameter pmBeginDate = new OracleParameter(":BEGIN_DATE", OracleType.VarChar);
            OracleParameter pmEndDate = new OracleParameter(":END_DATE", OracleType.VarChar);
            OracleParameter pmSubStore = new OracleParameter(":SUB_STORE", OracleType.VarChar);
            // A null argument is sent as DBNull. A comparison with NULL is never true, so such a
            // call returns no rows.
            pmBeginDate.Value = (object)beginDate ?? DBNull.Value;
            pmEndDate.Value = (object)endDate ?? DBNull.Value;
            pmSubStore.Value = (object)subStore ?? DBNull.Value;
            return DbHelperOra.Query(strSql, pmBeginDate, pmEndDate, pmSubStore);

        }
        

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere,int dataClass)
		{
            StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM SALEVIEW ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString(), dataClass);
		}

        /// <summary>
        /// Builds the same inclusive two-date condition as the overload without dataClass, then
        /// passes it to the dataClass version of GetList.
        /// </summary>
        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("(SALE_DATE >= TO_DATE('");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (SALE_DATE <= TO_DATE('");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            return GetList(strSql.ToString(), dataClass);
        }

        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate, int dataClass)
        {            
            string sql = SQLDateProc.OraProc(interSql,beginDate,endDate);
            return DbHelperOra.Query(sql, dataClass);
        }

		public DataSet GetSubListBySaleDate(string beginDate,string endDate,string subStore, int dataClass)
		{
            string strSql;
            strSql = "Select *  FROM SALEFORSUBVIEW";
            // Unlike the three-argument overload, this one puts the values into the text as
            // escaped literals, not as bound parameters.
            strSql += " WHERE (SALE_DATE >= TO_DATE('" + EscapeLiteral(beginDate) + "', 'yyyy-mm-dd hh24:mi:ss'))";
            strSql += " and (SALE_DATE <= TO_DATE('" + EscapeLiteral(endDate) + "', 'yyyy-mm-dd hh24:mi:ss'))";
            strSql += " AND SUB_STORE = '" + EscapeLiteral(subStore) + "'";
            return DbHelperOra.Query(strSql, dataClass);						
		}
		#endregion  BasicMethod
   
	}
}
