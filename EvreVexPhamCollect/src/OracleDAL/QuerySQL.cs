using System.Data;
using EvreVex.DBUtility;//Please add references
namespace EvreVex.PhamCollect.OracleDAL
{
	/// <summary>
	/// 数据访问类:QuerySQL
	/// </summary>
	public class QuerySQL:EvreVex.PhamCollect.IDAL.IQuerySQL
	{	
	

		#region 增加使用不同数据源的方法

        /// <summary>
        /// 查询SQL语句的结果集
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            // The caller's SQL goes straight to Oracle. Nothing is escaped or checked here.
            return DbHelperOra.Query(sql);
        }

		#endregion

	}
}
