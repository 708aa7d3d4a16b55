/*
 * Runs whatever SQL text it is given on SQL Server through DbHelperSQL.Query, unchanged, and
 * returns the resulting DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using EvreVex.PhamCollect;
using EvreVex.PhamCollect.IDAL;
using EvreVex.DBUtility;
namespace EvreVex.PhamCollect.SQLServerDAL
{
    public class QuerySQL : IQuerySQL
    {
        public QuerySQL()
        { }

        #region  BasicMethod

        public DataSet GetDataSet(string sql)
        {
            return DbHelperSQL.Query(sql);
        }
        #endregion  BasicMethod
    }
}
