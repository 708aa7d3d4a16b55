/*
 * Lists rows of the InstrumentStoreView view through DbHelperOleDb. It can return all rows, rows
 * that match a WHERE fragment from the caller, or the result of caller-supplied SQL run as is.
 * Each of these has a twin that takes dataClass and passes it as the second argument to
 * DbHelperOleDb.Query.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;
namespace EvreVex.PhamCollect.OleDbDAL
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
            strSql.Append("select * ");
            strSql.Append(" FROM InstrumentStoreView ");
            // strWhere is appended word for word after "where", with no parameters. An empty or
            // all-blank string means no filter, and a null makes Trim throw.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// Gives the same result as GetList with an empty filter: every row of the view.
        /// </summary>
        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// The text runs unchanged; no marker checks or parameter binding are applied.
        /// </summary>
        public DataSet GetListByStore(string interfaceSql)
        {            
            return DbHelperOleDb.Query(interfaceSql);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM InstrumentStoreView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString(), dataClass);
        }

        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOleDb.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// Hands the caller's SQL and dataClass straight to DbHelperOleDb.Query.
        /// </summary>
        public DataSet GetListByStore(string interfaceSql, int dataClass)
        {
            return DbHelperOleDb.Query(interfaceSql, dataClass);
        }
		#endregion  BasicMethod
    }
}
