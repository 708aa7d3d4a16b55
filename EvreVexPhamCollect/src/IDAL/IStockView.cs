using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 物资发放视图的数据访问接口。
    /// </summary>
    public interface IStockView
    {
        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string beginDate, string endDate);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate);

        /// <summary>
        /// 按物资发放视图的条件(流入方+日期)得到对应的DataSet
        /// </summary>
        DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string beginDate, string endDate, int DataClass);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate, int DataClass);

        /// <summary>
        /// 按物资发放视图的条件(流入方+日期)得到对应的DataSet
        /// </summary>
        DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int DataClass);
       
    }
}
