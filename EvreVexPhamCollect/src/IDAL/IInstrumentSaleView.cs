using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 器械销售视图的数据访问接口。
    /// </summary>
    public interface IInstrumentSaleView
    {
        /// <summary>
        /// 按销售日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string beginDate, string endDate);

        /// <summary>
        /// 按销售日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string interfaceSQL, string beginDate, string endDate);

        /// <summary>
        /// 按销售日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass);

        /// <summary>
        /// 按销售日期得到对应的DataSet
        /// </summary>
        DataSet GetListBySaleDate(string interfaceSQL, string beginDate, string endDate, int dataClass);
       
    }
}
