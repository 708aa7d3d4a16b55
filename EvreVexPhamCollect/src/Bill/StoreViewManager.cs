/*
 * Passes store-view queries through to an IStoreView obtained from DataAccess. The overloads
 * without a dataClass share one instance, made when the manager is built. Each dataClass overload
 * asks DataAccess.CreateSTOREVIEW(dataClass) for a fresh instance and passes the same dataClass on
 * to its call.
 */
using System.Data;
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.DALFactory;
namespace EvreVex.PhamCollect.Bill
{
	public class StoreViewManager
	{
		private readonly IStoreView dal=DataAccess.CreateSTOREVIEW();
		public StoreViewManager()
		{}

		public DataSet GetListByStore()
		{
			return dal.GetListByStore();
		}

        public DataSet GetListByStore(string interfaceSQL)
        {
            return dal.GetListByStore(interfaceSQL);
        }

		public DataSet GetSubListByStore(string subStore)
		{
			return dal.GetSubListByStore(subStore);
		}

        public DataSet GetListByStore(int dataClass)
        {
            // The local dal hides the field, so the shared instance is not used in the dataClass
            // overloads.
            IStoreView dal = DataAccess.CreateSTOREVIEW(dataClass);
            return dal.GetListByStore(dataClass);
        }

        public DataSet GetListByStore(string interfaceSQL, int dataClass)
        {
            IStoreView dal = DataAccess.CreateSTOREVIEW(dataClass);
            return dal.GetListByStore(interfaceSQL, dataClass);
        }

        public DataSet GetSubListByStore(string subStore, int dataClass)
        {
            IStoreView dal = DataAccess.CreateSTOREVIEW(dataClass);
            return dal.GetSubListByStore(subStore, dataClass);
        }
	}
}
