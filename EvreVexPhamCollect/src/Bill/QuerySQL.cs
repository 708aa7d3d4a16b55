/*
 * Runs a caller-supplied SQL string through the query object chosen by the configured data source
 * and returns the resulting DataSet as is.
 */
using System.Data;

using EvreVex.BaseVFL;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.Bill
{
	/// <summary>
	/// 查询SQL语句结果
	/// </summary>
	public class QuerySQL
	{
        private readonly IQuerySQL dal = DALFactory.DataAccess.CreateQuerySQL();
		
		public QuerySQL()
		{}
		
		#region  ExtensionMethod
        /// <summary>
        /// 查询SQL语句结果
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            return dal.GetDataSet(sql);
        }
		#endregion  ExtensionMethod
	}
}
