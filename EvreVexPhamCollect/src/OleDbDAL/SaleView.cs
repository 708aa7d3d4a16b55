/*
 * Runs the same sale queries over OLE DB through DbHelperOleDb.Query, using positional "?"
 * placeholders with Date parameters. Each date string is first turned into a DateTime with
 * Convert.ToDateTime, so bad text fails in this class before the database is reached. In interface
 * SQL the @BEGIN_DATE and @END_DATE markers are checked and replaced by "?". The dataClass
 * overloads build identical statements and add dataClass to the Query call.
 */
using System;
using System.Data;
using System.Text;
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
using System.Data.OleDb;
using EvreVex.DBUtility;

namespace EvreVex.PhamCollect.OleDbDAL
{
	/// <summary>
	/// 数据访问类:SaleView
	/// </summary>
	public class SaleView:ISaleView
	{
		public SaleView()
		{}
		#region  BasicMethod

		public DataSet GetListBySaleDate(string beginDate,string endDate)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select * ");
			// BETWEEN is inclusive at both ends; with OLE DB positional binding the begin
			// parameter must come first in the array below.
			strSql.Append(" FROM SALEVIEW WHERE SALE_DATE BETWEEN ? AND ? ");

			OleDbParameter oleDbBegDate = new OleDbParameter("@BEG_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
			// Convert.ToDateTime parses with the current culture and throws FormatException on
			// unparseable text, while a null string yields DateTime.MinValue. A date-only value
			// such as "2023-01-31" becomes midnight, so sales later that day fall outside the
			// range.
			oleDbBegDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);
			
			return DbHelperOleDb.Query(strSql.ToString(),new OleDbParameter[]{oleDbBegDate,oleDbEndDate});			

		}

		/// <summary>
		/// 使用接口SQL获得销售数据
		/// </summary>
		public DataSet GetListBySaleDate(string interSql,string beginDate,string endDate)
		{
			// Both markers must be present or a plain Exception is thrown; this check runs before
			// the dates are parsed, so a bad SQL text is reported ahead of a bad date.
			if(interSql.IndexOf("@BEGIN_DATE")<0)
				throw new Exception("销售上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
			if(interSql.IndexOf("@END_DATE")<0)
				throw new Exception("销售上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
			
			// After replacement the placeholders bind by position, so @BEGIN_DATE must appear
			// before @END_DATE, and each only once, for the two parameters to line up.
			interSql = interSql.Replace("@BEGIN_DATE","?");
			interSql = interSql.Replace("@END_DATE","?");
			 
			OleDbParameter oleDbBeginDate = new OleDbParameter("@BEGIN_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
			oleDbBeginDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);

			return DbHelperOleDb.Query(interSql,new OleDbParameter[]{oleDbBeginDate,oleDbEndDate});
		}

		/// <summary>
		/// 获得按分店汇总的销售数据
		/// </summary>
		public DataSet GetSubListBySaleDate(string beginDate,string endDate,string subStore) 
		{
			// Selects every column of the sub-store view, unlike the fixed list in the ODBC
			// version; the sub-store code is bound as VarChar in the third position.
			string strSql= "Select *  FROM SALEFORSUBVIEW  WHERE SALE_DATE BETWEEN ? AND ?  AND SUB_STORE = ?";
			
			OleDbParameter oleDbBegDate = new OleDbParameter("@BEG_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
            OleDbParameter oleDbSubStore = new OleDbParameter("@SUB_STORE", OleDbType.VarChar);
			oleDbBegDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);
            oleDbSubStore.Value = subStore;
			
			return DbHelperOleDb.Query(strSql,new OleDbParameter[]{oleDbBegDate,oleDbEndDate,oleDbSubStore});		
		}		
		
		#endregion  BasicMethod

		#region  BasicMethod

		public DataSet GetListBySaleDate(string beginDate,string endDate,int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("Select * ");
			strSql.Append(" FROM SALEVIEW WHERE SALE_DATE BETWEEN ? AND ? ");

			OleDbParameter oleDbBegDate = new OleDbParameter("@BEG_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
			oleDbBegDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);
			
			// dataClass is passed to Query ahead of the parameter array; everything else matches
			// the two-argument overload.
			return DbHelperOleDb.Query(strSql.ToString(),dataClass,new OleDbParameter[]{oleDbBegDate,oleDbEndDate});			
		}
		
		/// <summary>
		/// 获得按分店汇总的销售数据
		/// </summary>
		public DataSet GetSubListBySaleDate(string beginDate,string endDate,string subStore,int dataClass) 
		{
			string strSql= "Select *  FROM SALEFORSUBVIEW  WHERE SALE_DATE BETWEEN ? AND ?  AND SUB_STORE = ?";
			
			OleDbParameter oleDbBegDate = new OleDbParameter("@BEG_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
            OleDbParameter oleDbSubStore = new OleDbParameter("@SUB_STORE", OleDbType.VarChar);
			oleDbBegDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);
            oleDbSubStore.Value = subStore;
			
			return DbHelperOleDb.Query(strSql,dataClass,new OleDbParameter[]{oleDbBegDate,oleDbEndDate,oleDbSubStore});		
		}

		/// <summary>
		/// 使用接口SQL获得销售数据
		/// </summary>
		public DataSet GetListBySaleDate(string interSql,string beginDate,string endDate,int dataClass)
		{
			if(interSql.IndexOf("@BEGIN_DATE")<0)
				throw new Exception("销售上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
			if(interSql.IndexOf("@END_DATE")<0)
				throw new Exception("销售上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
			
			interSql = interSql.Replace("@BEGIN_DATE","?");
			interSql = interSql.Replace("@END_DATE","?");
			 
			OleDbParameter oleDbBeginDate = new OleDbParameter("@BEGIN_DATE",OleDbType.Date);			
			OleDbParameter oleDbEndDate = new OleDbParameter("@END_DATE",OleDbType.Date);
			oleDbBeginDate.Value = Convert.ToDateTime(beginDate);
			oleDbEndDate.Value = Convert.ToDateTime(endDate);

			return DbHelperOleDb.Query(interSql,dataClass,new OleDbParameter[]{oleDbBeginDate,oleDbEndDate});
		}
		#endregion  BasicMethod
	}
}
