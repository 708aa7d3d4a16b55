/*
 * Reads the InstrumentStoreView view through DbHelperOra and returns ten named columns from
 * producer through validity. It can return the full list, rows matching a caller's WHERE fragment,
 * or the result of caller SQL run unchanged. Each of these has a twin that forwards dataClass as
 * the second argument to DbHelperOra.Query.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OracleClient;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;
namespace EvreVex.PhamCollect.OracleDAL
{
	/// <summary>
	/// 数据访问类:InstrumentStoreView
	/// </summary>
    public class InstrumentStoreView:IInstrumentStoreView
	{
		public InstrumentStoreView()
		{}
        #region  BasicMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Naming the ten columns keeps the shape of the result fixed, whereas the OleDb
            // version of this view selects *.
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            // A blank or empty strWhere adds no condition. Otherwise the text follows "where" word
            // for word, and a null makes Trim throw.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString());
        }

        /// <summary>
        /// Matches GetList with an empty filter: the same ten columns for every row.
        /// </summary>
        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOra.Query(strSql.ToString());
        }

        /// <summary>
        /// The caller's SQL decides the columns here, so the result need not have the ten-column
        /// shape of the other methods.
        /// </summary>
        public DataSet GetListByStore(string interfaceSql)
        {
            return DbHelperOra.Query(interfaceSql);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString(), dataClass);
        }

        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOra.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// Passes the caller's SQL and dataClass on unchanged.
        /// </summary>
        public DataSet GetListByStore(string interfaceSql, int dataClass)
        {
            return DbHelperOra.Query(interfaceSql, dataClass);
        }
		#endregion  BasicMethod
    }
}
