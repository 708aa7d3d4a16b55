/*
 * Lists rows of InstrumentStoreView through DbHelperSQL in one of three ways: a fixed ten-column
 * select, that select plus a caller-written WHERE clause, or caller-supplied SQL run as given. No
 * parameters are bound and every statement is plain text; the dataClass overloads only forward
 * dataClass to Query.
 */
using System;
using System.Data;
using System.Text;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.SQLServerDAL
{
	/// <summary>
	/// 数据访问接口
	/// </summary>
	public class InstrumentStoreView:IInstrumentStoreView 
	{
		#region  成员方法

		public InstrumentStoreView()
		{}

		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
			strSql.Append(" FROM InstrumentStoreView ");
			// strWhere must not be null, since Trim is called on it. Empty or whitespace-only text
			// leaves the query unfiltered; otherwise the text is appended verbatim after " where
			// ".
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// The interface SQL is executed unchanged, so its columns need not match the fixed list
        /// above.
        /// </summary>
        public DataSet GetListByStore(string interfaceSQL) 
        {
            return DbHelperSQL.Query(interfaceSQL);
        }

		public DataSet GetList(string strWhere,int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
			strSql.Append(" FROM InstrumentStoreView ");
			// Same filter rule as the single-argument GetList.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString(),dataClass);
		}

        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperSQL.Query(strSql.ToString(), dataClass);
        }

        public DataSet GetListByStore(string interfaceSQL, int dataClass)
        {
            return DbHelperSQL.Query(interfaceSQL,dataClass);
        }
		#endregion  成员方法
	}
}
