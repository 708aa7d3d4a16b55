/*
 * Runs a caller-supplied SQL string through DbHelperOdbc.Query and returns the resulting DataSet,
 * without adding to or checking the text first.
 */
using System.Data;
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
using System.Data.Odbc;
using EvreVex.DBUtility;

namespace EvreVex.PhamCollect.OdbcDAL
{
	/// <summary>
	/// 数据访问类:QuerySQL
	/// </summary>
	public class QuerySQL:IQuerySQL
	{
		public QuerySQL()
		{}

		#region  BasicMethod

		public DataSet GetDataSet(string sql)
		{
            return DbHelperOdbc.Query(sql);
		}

		#endregion  BasicMethod
	}
}
