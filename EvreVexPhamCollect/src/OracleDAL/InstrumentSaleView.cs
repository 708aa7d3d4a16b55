/*
 * Queries the instrument sale view in Oracle through DbHelperOra. The date overloads escape two
 * date strings, turn them into an inclusive SALE_DATE range and hand that fragment to GetList,
 * which wraps it in a fixed select. The overloads that take interSql instead pass it with the
 * dates to SQLDateProc.OraProc and run the SQL it returns. Each dataClass overload passes that
 * value unchanged to the matching Query overload.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using EvreVex.DBUtility;

using EvreVex.PhamCollect.IDAL;
using EvreVex.PhamCollect.App;

namespace EvreVex.PhamCollect.OracleDAL
{
    public class InstrumentSaleView : IInstrumentSaleView
    {
        public InstrumentSaleView()
	{}
        #region  BasicMethod

        /// <summary>
        /// 按器械销售视图的条件得到对应的DataSet
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE ");
            strSql.Append(" FROM InstrumentSaleView ");
            // An empty or blank filter returns every row of the view, and a null filter throws on
            // Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString());
        }

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        public DataSet GetListBySaleDate(string beginDate, string endDate)
        {
            StringBuilder strSql = new StringBuilder();
            // Both bounds are inclusive and are parsed by TO_DATE with the pattern 'yyyy-mm-dd
            // hh24:mi:ss', so each string must follow that pattern. The end bound reaches only up
            // to the given second.
            strSql.Append("(SALE_DATE >= TO_DATE('");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (SALE_DATE <= TO_DATE('");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");

            return GetList(strSql.ToString());
        }

        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate)
        {
            // The SQL that OraProc returns is run without further changes.
            string sql=SQLDateProc.OraProc(interSql, beginDate, endDate);
            return DbHelperOra.Query(sql);
        }

        /// <summary>
        /// 按器械销售视图的条件得到对应的DataSet
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select SALE_NO,SALE_DATE,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,VALIDITY,DESTROY_NO,PRODUCER,SPEC,UNIT,QTY,PURCHASER_NAME,PURCHASER_CODE ");
            strSql.Append(" FROM InstrumentSaleView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperOra.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 按物资发放视图的日期得到对应的DataSet
        /// </summary>
        public DataSet GetListBySaleDate(string beginDate, string endDate, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("(SALE_DATE >= TO_DATE('");
            strSql.Append(EscapeLiteral(beginDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss')) and (SALE_DATE <= TO_DATE('");
            strSql.Append(EscapeLiteral(endDate));
            strSql.Append("', 'yyyy-mm-dd hh24:mi:ss'))");

            // This reuses the same range fragment as the two-argument form, and only the Query
            // overload differs.
            return GetList(strSql.ToString(), dataClass);
        }

        public DataSet GetListBySaleDate(string interSql, string beginDate, string endDate, int dataClass)
        {
            string sql = SQLDateProc.OraProc(interSql, beginDate, endDate);
            return DbHelperOra.Query(sql, dataClass);
        }

        #endregion  BasicMethod

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the value stays one SQL literal, e.g. a'b becomes a''b.
            // Null stays null, and the builder then appends nothing.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
