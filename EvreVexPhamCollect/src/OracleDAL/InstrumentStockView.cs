/*
 * Reads instrument purchase rows from InstrumentStockView on Oracle through DbHelperOra.Query.
 * Date-range lookups build a WHERE text with TO_DATE literals and pass it to GetList, which adds
 * it to a fixed column list. Lookups with an interface SQL let SQLDateProc.OraProc put the dates
 * in and run the result unchanged. The dataClass overloads mirror the others and add dataClass to
 * each Query call.
 */
using System;
using System.Data;
using System.Text;
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
using EvreVex.DBUtility;
using System.Data.OracleClient;
namespace EvreVex.PhamCollect.OracleDAL
{
	/// <summary>
	/// 数据访问类:InstrumentStockView
	/// </summary>
	public class InstrumentStockView:IInstrumentStockView
	{
		public InstrumentStockView()
		{}
		
		#region  BasicMethod

		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC ");
			strSql.Append(" FROM InstrumentStockView ");
			// strWhere is appended verbatim, so it must be a complete Oracle condition; a blank
			// one returns every row, and a null one throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOra.Query(strSql.ToString());
		}
		
		/// <summary>
		/// 按购置日期从某在某日间查询购置信息
		/// </summary>
		public DataSet GetListByStockDate(string beginDate,string endDate)
		{
			StringBuilder strSql = new StringBuilder();
            // Both bounds are inclusive, and the text must match 'yyyy-mm-dd hh24:mi:ss', for
            // example "2023-01-31 23:59:59". Quotes are doubled so a quote in the input cannot end
            // the literal, and null becomes an empty literal.
            strSql.Append("(PURCHASE_DATE >= TO_DATE('");
            strSql.Append((beginDate ?? "").Replace("'", "''"));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append((endDate ?? "").Replace("'", "''"));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            return this.GetList(strSql.ToString());
		}

		/// <summary>
		/// 按购置日期执行查询购置信息
		/// </summary>
		public DataSet GetListByStockDate(string interSql,string beginDate,string endDate)
		{
			// Placeholder handling is left to OraProc; the returned text is queried with no
			// parameters.
			string strSql = SQLDateProc.OraProc(interSql,beginDate,endDate);
			return DbHelperOra.Query(strSql);			
		}
		
		#endregion  BasicMethod
		#region  BasicMethod

		public DataSet GetList(string strWhere,int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC ");
			strSql.Append(" FROM InstrumentStockView ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOra.Query(strSql.ToString(),dataClass);
		}
		
		/// <summary>
		/// 按购置日期从某在某日间查询购置信息
		/// </summary>
		public DataSet GetListByStockDate(string beginDate,string endDate,int dataClass)
		{
			StringBuilder strSql = new StringBuilder();
            strSql.Append("(PURCHASE_DATE >= TO_DATE('");
            strSql.Append((beginDate ?? "").Replace("'", "''"));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (PURCHASE_DATE <= TO_DATE('");
            strSql.Append((endDate ?? "").Replace("'", "''"));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");
            return this.GetList(strSql.ToString(),dataClass);			
		}

		/// <summary>
		/// 按购置日期执行查询购置信息
		/// </summary>
		public DataSet GetListByStockDate(string interSql,string beginDate,string endDate,int dataClass)
		{
			string strSql = SQLDateProc.OraProc(interSql,beginDate,endDate);
            return DbHelperOra.Query(strSql, dataClass);
		}
		
		#endregion  BasicMethod
	}
}
