/*
 * Forwards stock queries to an IStockView from DataAccess, either by purchase date range alone or
 * by date range plus sub-store. Methods without dataClass reuse the instance created when the
 * manager is built. Methods with dataClass create a fresh instance from
 * DataAccess.CreateSTOCKVIEW(dataClass) on every call and hand the same value to the query.
 */
using System.Data;
using EvreVex.PhamCollect.DALFactory;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.Bill
{
    /// <summary>
    /// BLL_STOCKVIEW 的摘要说明。
    /// </summary>
    public class StockViewManager
    {
        /// <summary>
        /// Readonly and created once per manager, it serves only the overloads that take no
        /// dataClass.
        /// </summary>
        private readonly IStockView dal = DataAccess.CreateSTOCKVIEW();
        public StockViewManager()
        { }

        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            return dal.GetListByStockDate(beginDate, endDate);
        }

        public DataSet GetListByStockDate(string interSQL, string beginDate, string endDate)
        {
            return dal.GetListByStockDate(interSQL,beginDate, endDate);
        }

         public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore)
        {
            return dal.GetSubListByStockDate(beginDate, endDate,subStore);
        }
       
        public DataSet GetListByStockDate(string beginDate, string endDate,int dataClass)
        {
            // Shadows the field: the dataClass chooses which data-access object is built, and the
            // same value is passed again to the query.
            IStockView dal = DataAccess.CreateSTOCKVIEW(dataClass);
            return dal.GetListByStockDate(beginDate, endDate, dataClass);
        }
        
        public DataSet GetListByStockDate(string interSQL, string beginDate, string endDate, int dataClass)
        {
            IStockView dal = DataAccess.CreateSTOCKVIEW(dataClass);
            return dal.GetListByStockDate(interSQL,beginDate, endDate, dataClass);
        }
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            IStockView dal = DataAccess.CreateSTOCKVIEW(dataClass);
            return dal.GetSubListByStockDate(beginDate, endDate, subStore,dataClass);
        }
    }
}
