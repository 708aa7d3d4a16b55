/*
 * Reads instrument sale rows whose SALE_DATE lies in an inclusive range through ODBC, using either
 * a fixed query on InstrumentSaleView or caller-supplied SQL. Both paths bind the two dates to
 * positional ? markers, begin first, so values land by order and not by name. The dataClass
 * overloads repeat the same steps and only add dataClass to the DbHelperOdbc.ExecuteSql call.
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
	public class InstrumentSaleView:IInstrumentSaleView 
	{
		#region  成员方法

		public InstrumentSaleView()
		{}

		public DataSet GetListBySaleDate(string beginDate,string endDate)
		{
            string strSql = "select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE " +
                " FROM InstrumentSaleView " +
                " WHERE SALE_DATE >= ? AND SALE_DATE <= ?";
            // ODBC ignores the @ names; only the order of the arguments to ExecuteSql ties each
            // value to a ? marker.
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(strSql,oPBeginDate,oPEndDate);
		}

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate)
        {
            // The custom SQL must name both dates with exactly these case-sensitive tokens; if
            // either is missing, an exception is thrown before anything runs.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }
            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }
            // Replace changes every occurrence, so each token should appear once. For example,
            // "... WHERE D BETWEEN @BEGIN_DATE AND @END_DATE" becomes "... BETWEEN ? AND ?".
            // Because binding is positional, the begin token has to come before the end token in
            // the text.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, oPBeginDate, oPEndDate);
        }

        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            string strSql = "select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE " +
                " FROM InstrumentSaleView " +
                " WHERE SALE_DATE >= ? AND SALE_DATE <= ?";
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(strSql,dataClass, oPBeginDate, oPEndDate);
        }

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            // Same checks and token rewrite as the three-argument form; only dataClass is added to
            // the execution call.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }
            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OdbcParameter oPBeginDate = new OdbcParameter("@BEGIN_DATE", OdbcType.DateTime);
            OdbcParameter oPEndDate = new OdbcParameter("@END_DATE", OdbcType.DateTime);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOdbc.ExecuteSql(interfaceSql, dataClass, oPBeginDate, oPEndDate);
        }

		#endregion  成员方法
	}
}
