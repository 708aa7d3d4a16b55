/*
 * Reads rows whose PURCHASE_DATE falls in an inclusive range over ODBC. It can return all columns
 * of STOCKVIEW, run caller-supplied SQL, or select a fixed column list from STOCKFORSUBVIEW
 * narrowed to one SUB_STORE. Values are bound to ? markers by position, so the order in which
 * parameters are handed to DbHelperOdbc.ExecuteSql must follow the order of the markers in the
 * SQL. Each method builds its own command text and parameters and keeps no state between calls;
 * the dataClass overloads differ only in passing dataClass along.
 */
using System;
using System.Data;
using System.Data.Odbc;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OdbcDAL
{
	/// <summary>
	/// 数据访问接口
	/// </summary>
	public class StockView:IStockView 
	{
		#region  成员方法

		public StockView()
		{}

		public DataSet GetListByStockDate(string beginDate,string endDate)
		{
            // Select * returns whatever columns STOCKVIEW has, so the shape of the DataSet follows
            // the view.
            string strSql = "Select *" +
                " FROM STOCKVIEW " +
				" WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
			// The @ names are labels only; ODBC matches values by position.
			OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
			OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
			oPBeginDate.Value = beginDate;
			oPEndDate.Value = endDate;
			return DbHelperOdbc.ExecuteSql(strSql, oPBeginDate, oPEndDate);
		}

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate)
        {
            // The custom SQL must contain both case-sensitive tokens; without either one, an
            // exception is thrown and no query runs.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }
            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }
            // Every occurrence is replaced, so a token used twice would yield more ? markers than
            // the two parameters supplied. With "@BEGIN_DATE" written before "@END_DATE", the
            // begin date binds to the first marker.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, oPBeginDate, oPEndDate);
        }

		public DataSet GetSubListByStockDate(string beginDate,string endDate,string subStore)
		{
            // Three markers in order: begin date, end date, then the sub-store code, which is
            // compared for equality.
            string strSql = "Select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO " +
                " FROM STOCKFORSUBVIEW " +
                " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ? AND SUB_STORE = ?";
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            // The sub-store is bound as text and must be third in the ExecuteSql call to reach the
            // SUB_STORE marker.
            OdbcParameter oPSubStore = new OdbcParameter("@SUB_STORE", OdbcType.Text);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            oPSubStore.Value = subStore;
            return DbHelperOdbc.ExecuteSql(strSql, oPBeginDate, oPEndDate, oPSubStore);
		}

        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            string strSql = "Select *" +
                " FROM STOCKVIEW " +
                " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(strSql, dataClass, oPBeginDate, oPEndDate);
        }

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            // Same validation and token rewrite as the three-argument interface overload.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }
            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, dataClass, oPBeginDate, oPEndDate);
        }

        /// <summary>
        /// Same query and parameter order as the three-argument form, with dataClass passed before
        /// the parameters.
        /// </summary>
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            string strSql = "Select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO " +
                " FROM STOCKFORSUBVIEW " +
                " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ? AND SUB_STORE = ?";
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            OdbcParameter oPSubStore = new OdbcParameter("@SUB_STORE", OdbcType.Text);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            oPSubStore.Value = subStore;
            return DbHelperOdbc.ExecuteSql(strSql, dataClass, oPBeginDate, oPEndDate, oPSubStore);
        }
		#endregion  成员方法
	}
}
