using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 物资发放视图的数据访问接口。
    /// </summary>
    public interface IInstrumentStockView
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
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string beginDate, string endDate, int dataClass);

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate, int dataClass);

    }
}
