/*
 * Forwards sale-report date-range queries to an IInstrumentSaleView data-access object built by
 * the DALFactory, and returns its DataSet unchanged. The overloads without dataClass reuse one
 * object created with each manager. The dataClass overloads ask the factory for a new object on
 * every call and pass dataClass to it again.
 */
using System.Data;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;

namespace EvreVex.PhamCollect.Bill
{
	public class InstrumentSaleViewManager
	{
        /// <summary>
        /// Created once per manager instance and used only by the two overloads that take no
        /// dataClass.
        /// </summary>
        private readonly IInstrumentSaleView dal = EvreVex.PhamCollect.DALFactory.DataAccess.CreateInstrumentSaleView();
       
		public InstrumentSaleViewManager()
		{}
		
		/// <summary>
		/// 销售信息上报，使用系统默认的文件说明
		/// </summary>
		public DataSet GetListBySaleDate(string beginDate,string endDate)
		{
            return dal.GetListBySaleDate(beginDate, endDate);
		}


		/// <summary>
		/// 使用接口SQL获得销售数据
		/// </summary>
		public DataSet GetListBySaleDate(string interfaceSQL,string beginDate,string endDate)
		{
			return dal.GetListBySaleDate(interfaceSQL,beginDate,endDate);
		}
		
		
		/// <summary>
		/// 接口1.1 销售上报接口
		/// </summary>
		/// <param name="beginDate">起始日期</param>
		/// <param name="endDate">截止日期</param>
		public DataSet GetListBySaleDate(string beginDate,string endDate,int dataClass) 
		{
            // This local hides the field, so the object the factory builds for dataClass serves
            // this call instead of the shared one.
            EvreVex.PhamCollect.IDAL.IInstrumentSaleView dal = EvreVex.PhamCollect.DALFactory.DataAccess.CreateInstrumentSaleView(dataClass);
			return dal.GetListBySaleDate(beginDate,endDate,dataClass);
		}

		/// <summary>
		/// 使用接口SQL获得销售数据
		/// </summary>
		public DataSet GetListBySaleDate(string interfaceSQL,string beginDate,string endDate,int dataClass) 
		{
            EvreVex.PhamCollect.IDAL.IInstrumentSaleView dal = EvreVex.PhamCollect.DALFactory.DataAccess.CreateInstrumentSaleView(dataClass);
			return dal.GetListBySaleDate(interfaceSQL,beginDate,endDate,dataClass);
		}

	}
}
