using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 通用查询的数据访问接口。
    /// </summary>
    public interface IQuerySQL
    {
        /// <summary>
        /// 按Sql得到对应的DataSet
        /// </summary>
        DataSet GetDataSet(string sql);
    }
}
