/*
 * Runs an arbitrary SQL string through DbHelperOleDb and returns the result set, as the OLE DB
 * implementation of IQuerySQL.
 */
using System.Data;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OleDbDAL
{
	/// <summary>
	/// 数据访问类:QuerySQL
	/// </summary>
	public class QuerySQL : IQuerySQL
	{
		public QuerySQL()
		{}
		#region BasicMethod

        /// <summary>
		/// 查询
		/// </summary>
		/// <returns>结果集</returns>
		public DataSet GetDataSet(string sql)
		{
			return DbHelperOleDb.Query(sql);
        }
		#endregion  BasicMethod
	}
}
