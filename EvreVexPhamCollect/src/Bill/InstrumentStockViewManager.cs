/*
 * Passes instrument stock queries by purchase date range through to an IInstrumentStockView
 * data-access object from DataAccess. Overloads without dataClass use the one instance created
 * with the manager. Overloads with dataClass ask DataAccess for a new instance built from that
 * value, and also pass the value on to the query.
 */
using System.Data;
using EvreVex.PhamCollect.DALFactory;
using EvreVex.PhamCollect.IDAL;	
namespace EvreVex.PhamCollect.Bill
{
	/// <summary>
	/// BLL_INSTRUMENTSTOCKVIEW 的摘要说明。
	/// </summary>
	public class InstrumentStockViewManager
	{
		/// <summary>
		/// Created once per manager by the parameterless factory call and used only by the two
		/// overloads that take no dataClass.
		/// </summary>
		private readonly IInstrumentStockView dal=DataAccess.CreateInstrumentStockView();
		public InstrumentStockViewManager()
		{}		

        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            return dal.GetListByStockDate(beginDate, endDate);
        }

        public DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate)
        {
            return dal.GetListByStockDate(interfaceSQL,beginDate, endDate);
        }

        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            // This local dal hides the field, so the dataClass overloads never use the instance
            // created with the manager.
            IInstrumentStockView dal = DataAccess.CreateInstrumentStockView(dataClass);
            return dal.GetListByStockDate(beginDate, endDate, dataClass);
        }

        public DataSet GetListByStockDate(string interfaceSQL, string beginDate, string endDate, int dataClass)
        {
            IInstrumentStockView dal = DataAccess.CreateInstrumentStockView(dataClass);
            return dal.GetListByStockDate(interfaceSQL,beginDate, endDate, dataClass);
        }
	}
}
