/*
 * Queries instrument purchase rows over ODBC within a date range, either with a fixed SELECT on
 * InstrumentStockView or with interface SQL supplied by the caller. ODBC binds parameters by
 * position, so both paths put "?" markers in the text and add the begin-date parameter before the
 * end-date one. The names given to the OdbcParameter objects do not affect binding. The dataClass
 * overloads do the same work on the connection chosen by that value.
 */
using System;
using System.Data;
using System.Data.Odbc;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OdbcDAL
{
	/// <summary>
	/// 数据访问类:InstrumentStock
	/// </summary>
	public class InstrumentStockView : IInstrumentStockView
	{
        #region ExtensionMethod
        /// <summary>
        /// 根据进货日期得到器械药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>器械药品信息</returns>
        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            // Both bounds are inclusive; the first "?" is the lower bound of PURCHASE_DATE and the
            // second its upper bound.
            string sqlStockList = "select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC  FROM InstrumentStockView  WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            OdbcParameter beginDateParameter = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter endDateParameter = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            return DbHelperOdbc.ExecuteSql(sqlStockList, beginDateParameter, endDateParameter);
        }

        /// <summary>
        /// 根据进货日期得到器械药品信息
        /// </summary>
        /// <param name="interfaceSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>器械药品信息</returns>
        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate)
        {
            // Both placeholder checks are case-sensitive, matching the case-sensitive Replace
            // below, so "@begin_date" fails this check.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }

            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }

            // Replace swaps every occurrence, but only two parameters are added, so the interface
            // SQL must contain each placeholder exactly once, with @BEGIN_DATE before @END_DATE,
            // and no other "?" markers. Example: "... PURCHASE_DATE <= @END_DATE AND PURCHASE_DATE
            // >= @BEGIN_DATE" binds the begin date to the first "?", which is the upper bound.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");

            OdbcParameter beginDateParameter = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter endDateParameter = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, beginDateParameter, endDateParameter);
        }
        #endregion  ExtensionMethod

		#region 增加使用不同数据源的方法
       

        /// <summary>
        /// 根据进货日期得到器械药品信息
        /// </summary>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>器械药品信息</returns>
        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            string sqlStockList = "select BUY_NO,PURCHASE_DATE,QTY,UNIT,PROVIDER_NAME,PROVIDER_CODE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY,PRODUCER,SPEC  FROM InstrumentStockView  WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            OdbcParameter beginDateParameter = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter endDateParameter = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            // Same query and binding order as above, run on the connection selected by dataClass.
            return DbHelperOdbc.ExecuteSql(sqlStockList, dataClass, beginDateParameter, endDateParameter);
        }

        /// <summary>
        /// 根据进货日期得到器械药品信息
        /// </summary>
        /// <param name="interfaceSql">接口SQL语句</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>器械药品信息</returns>
        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            // Validation runs before any substitution, so a missing placeholder stops the call
            // before the database is reached.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }

            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }

            // Same positional rule as the version without dataClass: each placeholder once, begin
            // before end.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");

            OdbcParameter beginDateParameter = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter endDateParameter = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, dataClass, beginDateParameter, endDateParameter);
        }
        #endregion
	}
}
