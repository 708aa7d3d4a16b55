using System.Data;

using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.DALFactory;

namespace EvreVex.PhamCollect.Bill
{
    public class StockViewManager
    {
        private readonly IStockView dal = DataAccess.CreateSTOCKVIEW();

        public StockViewManager()
        { }

        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            return dal.GetListByStockDate(beginDate, endDate);
        }

        public DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate)
        {
            return dal.GetListByStockDate(interfaceSQL, beginDate, endDate);
        }

        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore)
        {
            return dal.GetSubListByStockDate(beginDate, endDate, subStore);
        }

        public DataSet GetListByStockDate(string beginDate, string endDate, int DataClass)
        {
            IStockView dal = DataAccess.CreateSTOCKVIEW(DataClass);
            return dal.GetListByStockDate(beginDate, endDate, DataClass);
        }

        public DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate, int DataClass)
        {
            IStockView dal = DataAccess.CreateSTOCKVIEW(DataClass);
            return dal.GetListByStockDate(interfaceSQL, beginDate, endDate, DataClass);
        }

        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int DataClass)
        {
            IStockView dal = DataAccess.CreateSTOCKVIEW(DataClass);
            return dal.GetSubListByStockDate(beginDate, endDate, subStore, DataClass);
        }
    }
}
