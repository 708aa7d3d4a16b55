/*
 * Wraps an instrument-stock data access object and forwards each query to it, returning its
 * DataSet unchanged. The parameterless methods share one object created from the default data
 * source when the manager is constructed. The dataClass overloads ask the factory for a new object
 * bound to that data source on every call.
 */
using System.Data;


using EvreVex.BaseVFL;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.Bill
{
	/// <summary>
    /// 器械库存处理
	/// </summary>
    public class InstrumentStoreViewManager
    {
        /// <summary>
        /// Built once per manager from the default configured data source; the factory can return
        /// null, and then every call through this field throws NullReferenceException.
        /// </summary>
        private readonly IInstrumentStoreView dal = DALFactory.DataAccess.CreateInstrumentStoreView();
		
        public InstrumentStoreViewManager()
        {
        }

        #region  ExtensionMethod
        /// <summary>
        /// 得到器械药品信息
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 得到器械药品库存信息
        /// </summary>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore()
        {
            return dal.GetListByStore();
        }

        /// <summary>
        /// 根据接口SQL语句得到器械药品库存信息
        /// </summary>
        /// <param name="interfaceSQL">接口SQL语句</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(string interfaceSQL)
        {
            return dal.GetListByStore(interfaceSQL);
        }

        /// <summary>
        /// 得到所有器械药品信息
        /// </summary>
        public DataSet GetAllList()
        {
            return GetList("");
        }
        #endregion  ExtensionMethod


        #region   不同数据源的方法
        /// <summary>
        /// 得到器械药品库存信息
        /// </summary>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(int dataClass)
        {
            // This local hides the field, so the default object is not used here; falling back to
            // the default source when dataClass has no configured type happens inside the factory.
            IInstrumentStoreView dal = DALFactory.DataAccess.CreateInstrumentStoreView(dataClass);
            return dal.GetListByStore( dataClass);
        }

        /// <summary>
        /// 根据接口SQL语句得到器械药品库存信息
        /// </summary>
        /// <param name="interfaceSQL">接口SQL语句</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(string interfaceSQL, int dataClass)
        {
            IInstrumentStoreView dal = DALFactory.DataAccess.CreateInstrumentStoreView(dataClass);
            return dal.GetListByStore(interfaceSQL, dataClass);
        }
        #endregion
    }
}
