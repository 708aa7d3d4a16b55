/*
 * Reads rows of InstrumentSaleView whose SALE_DATE lies in an inclusive range through OLE DB,
 * using either a fixed select-all query or caller-supplied SQL. Dates are bound as OleDbType.Date
 * values to ? markers, begin then end, and OLE DB matches them by position rather than by the @
 * names. The dataClass overloads repeat the same steps and add dataClass to the
 * DbHelperOleDb.Query call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OleDbDAL
{
	/// <summary>
	/// 数据访问接口
	/// </summary>
    public class InstrumentSaleView : IInstrumentSaleView
    {
        #region  成员方法

        public InstrumentSaleView()
        { }

        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            // Select * means the returned columns follow whatever the view defines.
            string strSql = "select *" +
                " FROM InstrumentSaleView " +
                " WHERE SALE_DATE >= ? AND SALE_DATE <= ?";
            // Parameter names are labels only; passing oPBeginDate before oPEndDate is what ties
            // each value to its marker.
            OleDbParameter oPBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter oPEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOleDb.Query(strSql, oPBeginDate, oPEndDate);
        }

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate)
        {
            // Both case-sensitive tokens are required in the custom SQL; if either is missing, an
            // exception is thrown before the query is sent.
            if (interfaceSql.IndexOf("@BEGIN_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            }
            if (interfaceSql.IndexOf("@END_DATE") < 0)
            {
                throw new Exception("销售上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            }
            // Every occurrence is rewritten, e.g. "WHERE SALE_DATE >= @BEGIN_DATE AND SALE_DATE <=
            // @END_DATE" turns into "WHERE SALE_DATE >= ? AND SALE_DATE <= ?". Only two parameters
            // follow, so each token should appear once, with the begin token first.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OleDbParameter oPBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter oPEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOleDb.Query(interfaceSql, oPBeginDate, oPEndDate);
        }

        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            string strSql = "select *" +
                " FROM InstrumentSaleView " +
                " WHERE SALE_DATE >= ? AND SALE_DATE <= ?";
            OleDbParameter oPBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter oPEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOleDb.Query(strSql, dataClass, oPBeginDate, oPEndDate);
        }

        public DataSet GetListBySaleDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            // Identical checks and rewrite to the three-argument form; only dataClass is added
            // when querying.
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
            OleDbParameter oPBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter oPEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            oPBeginDate.Value = beginDate;
            oPEndDate.Value = endDate;
            return DbHelperOleDb.Query(interfaceSql, dataClass, oPBeginDate, oPEndDate);
        }

        #endregion  成员方法
    }
}
