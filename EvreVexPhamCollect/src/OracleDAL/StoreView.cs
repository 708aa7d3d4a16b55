/*
 * Builds and runs stock queries against Oracle through DbHelperOra, returning DataSets from the
 * STOREVIEW and STOREFORSUBVIEW views or from caller-supplied SQL. Each query comes in two forms:
 * one calls DbHelperOra.Query with the text alone, and the other takes dataClass and hands it to
 * Query together with the same text. No state is kept between calls.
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
	/// 数据访问类:StoreView
	/// </summary>
	public class StoreView:IStoreView
	{
		public StoreView()
		{}
		#region  BasicMethod
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select *  ");
			strSql.Append(" FROM STOREVIEW ");
			// An empty or whitespace-only filter returns the whole view, and a null strWhere
			// throws at Trim. Otherwise strWhere is appended verbatim as raw SQL, so "QTY>0" gives
			// "Select *   FROM STOREVIEW  Where QTY>0".
			if(strWhere.Trim()!="")
			{
				strSql.Append(" Where "+strWhere);
			}
            return DbHelperOra.Query(strSql.ToString());
		}

        /// <summary>
        /// 入库库存汇总上报
        /// </summary>
        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM STOREVIEW ");
            return DbHelperOra.Query(strSql.ToString());
        }

		/// <summary>
		/// 获得入库库存接口SQL定义结果
		/// </summary>
		public DataSet GetListByStore(string interfaceSql)
		{			
			// The interface SQL is executed exactly as given, without adding a view name or
			// filter.
			return DbHelperOra.Query(interfaceSql);
		}

		/// <summary>
		/// 获得分店库存明细数据列表
		/// </summary>
		public DataSet GetSubListByStore(string subStore)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREFORSUBVIEW ");
            strSql.Append(" WHERE SUB_STORE ='");
            // Doubling single quotes keeps the value inside the string literal, so A'B becomes
            // 'A''B'. A null subStore becomes empty, and because Oracle treats the literal '' as
            // NULL, that comparison matches no rows.
            strSql.Append((subStore ?? "").Replace("'", "''"));
            strSql.Append("'");
            return DbHelperOra.Query(strSql.ToString());
		}		
		#endregion  BasicMethod

		#region  BasicMethod
		/// <summary>
		/// The second set of the same queries, differing only in passing dataClass on to
		/// DbHelperOra.Query.
		/// </summary>
		public DataSet GetList(string strWhere,int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select *  ");
			strSql.Append(" FROM STOREVIEW ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" Where "+strWhere);
			}
            return DbHelperOra.Query(strSql.ToString(),dataClass);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select * ");
            strSql.Append(" FROM STOREVIEW ");
            return DbHelperOra.Query(strSql.ToString(), dataClass);
        }

		/// <summary>
		/// 获得入库库存接口SQL定义结果
		/// </summary>
		public DataSet GetListByStore(string interfaceSql,int dataClass)
		{			
			return DbHelperOra.Query(interfaceSql,dataClass);
		}

		/// <summary>
		/// 获得分店库存明细数据列表
		/// </summary>
		public DataSet GetSubListByStore(string subStore,int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREFORSUBVIEW ");
            strSql.Append(" WHERE SUB_STORE ='");
            strSql.Append((subStore ?? "").Replace("'", "''"));
            strSql.Append("'");
            return DbHelperOra.Query(strSql.ToString(),dataClass);
		}		
		#endregion  BasicMethod
	}
}
