/*
 * Runs instrument stock queries on the InstrumentStockView view through OleDb, filtering on
 * PURCHASE_DATE between a begin and an end date. Two overloads build the SQL themselves. The other
 * two take caller-supplied SQL, which must contain the @BEGIN_DATE and @END_DATE markers; the
 * markers are checked, replaced by positional ? placeholders and then bound. Overloads with
 * dataClass pass it as the second argument to DbHelperOleDb.Query.
 */
using System;
using System.Data.OleDb;
using System.Data;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;
namespace EvreVex.PhamCollect.OleDbDAL
{
	/// <summary>
	/// 数据访问类:InstrumentStockView
	/// </summary>
	public class InstrumentStockView:IInstrumentStockView
	{
        public InstrumentStockView()
        { }
        #region  BasicMethod

        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            string strSql;
            strSql = "select *  FROM InstrumentStockView ";
            // BETWEEN includes both ends, so this matches the >= and <= form used by the dataClass
            // overload.
            strSql += " WHERE PURCHASE_DATE BETWEEN  ? AND  ?";
            // OleDb fills ? placeholders by position, not by name, so the parameters must reach
            // Query in begin-then-end order; the names are only labels.
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            // The raw strings go into Date-typed parameters; this method does no parsing of its
            // own.
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            return DbHelperOleDb.Query(strSql, pmBeginDate, pmEndDate);
        }

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate)
        {
            int pos1;
            // Only presence is checked. IndexOf returns -1 when a marker is absent, and either
            // missing marker throws before any query runs.
            pos1 = interfaceSql.IndexOf("@BEGIN_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            
            pos1 = interfaceSql.IndexOf("@END_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");

            // Replace rewrites every occurrence, while only two parameters are bound, so each
            // marker should appear once and begin should come before end for the positions to line
            // up. Example: "... WHERE D BETWEEN @BEGIN_DATE AND @END_DATE" becomes "... WHERE D
            // BETWEEN ? AND ?".
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            return DbHelperOleDb.Query(interfaceSql, pmBeginDate, pmEndDate);
        }

        public DataSet GetListByStockDate(string beginDate, string endDate,int dataClass)
        {
            string strSql;
            strSql = "select *  FROM InstrumentStockView ";
            strSql += " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            // In this Query overload, dataClass sits between the SQL text and the parameters.
            return DbHelperOleDb.Query(strSql,dataClass, pmBeginDate, pmEndDate);
        }

        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate,int dataClass)
        {
            int pos1;
            // Same marker checks and rewrite as the overload without dataClass; only the final
            // Query call differs.
            pos1 = interfaceSql.IndexOf("@BEGIN_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");
            
            pos1 = interfaceSql.IndexOf("@END_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");

            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            return DbHelperOleDb.Query(interfaceSql,dataClass, pmBeginDate, pmEndDate);
        }
        #endregion  BasicMethod
    }
}
