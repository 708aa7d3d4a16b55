/*
 * Forwards sale queries to an ISaleView data-access object from DataAccess, by sale date range and
 * optionally by sub-store. Calls without dataClass share the instance made when the manager is
 * constructed. Calls with dataClass build a new one with DataAccess.CreateSALEVIEW(dataClass) on
 * each call and pass dataClass along as well.
 */
using System.Data;
using EvreVex.PhamCollect.DALFactory;
using EvreVex.PhamCollect.IDAL;
namespace EvreVex.PhamCollect.Bill
{
	/// <summary>
	/// BLL_SALEVIEW 的摘要说明。
	/// </summary>
	public class SaleViewManager
	{
		/// <summary>
		/// Shared by the three overloads without dataClass; it is readonly, so it stays the same
		/// object for the manager's lifetime.
		/// </summary>
		private readonly ISaleView dal=DataAccess.CreateSALEVIEW();
		public SaleViewManager()
		{}

        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            return dal.GetListBySaleDate(beginDate, endDate);
        }

        public DataSet GetListBySaleDate(string interSQL,string beginDate, string endDate)
        {
            return dal.GetListBySaleDate(interSQL,beginDate, endDate);
        }

        public DataSet GetSubListBySaleDate(string beginDate,string endDate,string subStore)
		{
			return dal.GetSubListBySaleDate(beginDate,endDate,subStore);
		}
        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            // The local variable shadows the field, so each call gets its own factory-made object
            // chosen by dataClass.
            ISaleView dal = DataAccess.CreateSALEVIEW(dataClass);
            return dal.GetListBySaleDate(beginDate, endDate, dataClass);
        }

        public DataSet GetListBySaleDate(string interSQL, string beginDate, string endDate, int dataClass)
        {
            ISaleView dal = DataAccess.CreateSALEVIEW(dataClass);
            return dal.GetListBySaleDate(interSQL,beginDate, endDate, dataClass);
        }
		
        public DataSet GetSubListBySaleDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            ISaleView dal = DataAccess.CreateSALEVIEW(dataClass);
            return dal.GetSubListBySaleDate(beginDate, endDate, subStore, dataClass);
        }
	}
}
