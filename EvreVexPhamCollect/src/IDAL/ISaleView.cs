using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 物资发放视图的数据访问接口。
    /// </summary>
    public interface ISaleView
    {
        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string beginDate, string endDate);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate);

        /// <summary>
        /// 按物资发放视图的条件(流入方+日期)得到对应的DataSet
        /// </summary>
        DataSet GetSubListBySaleDate(string beginDate, string endDate,string paraId);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string beginDate, string endDate,int dataClass);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate, int dataClass);

        /// <summary>
        /// 按物资发放视图的条件(流入方+日期)得到对应的DataSet
        /// </summary>
        DataSet GetSubListBySaleDate(string beginDate, string endDate, string paraId,int dataClass);
    }
}
