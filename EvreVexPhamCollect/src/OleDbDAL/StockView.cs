/*
 * Queries stock by purchase date through OleDb. STOCKVIEW serves the full list, and
 * STOCKFORSUBVIEW, with a fixed column list, serves a single sub-store. Date bounds are inclusive
 * and are bound as positional ? parameters. Caller-supplied SQL is accepted if it holds both
 * @BEGIN_DATE and @END_DATE, which are rewritten to ? before binding. Each method has a dataClass
 * twin that differs only in passing dataClass to DbHelperOleDb.Query.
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
    /// 数据访问类:StockView
    /// </summary>
    public class StockView:IStockView
    {
        public StockView()
        { }

        /// <summary>
        /// 根据进货日期范围，显示进货入的有库存的商品
        /// </summary>
        public DataSet GetListByStockDate(string beginDate, string endDate)
        {
            string strSql;
            strSql = "Select *  FROM STOCKVIEW ";
            // Both bounds are inclusive, since >= and <= are used rather than strict comparisons.
            strSql += " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            // These names are not matched against the SQL; OleDb fills each ? in the order the
            // parameters are passed to Query.
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            return DbHelperOleDb.Query(strSql,pmBeginDate,pmEndDate);            
        }

        /// <summary>
        /// 根据进货日期范围，显示进货入的有库存的商品
        /// </summary>
        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate)
        {
            int pos1;
            // A missing marker throws before the SQL is touched, so no partly rewritten text is
            // ever run.
            pos1 = interfaceSql.IndexOf("@BEGIN_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有起始日期或起始日期格式不对!");

            pos1 = interfaceSql.IndexOf("@END_DATE");
            if (pos1 < 0)
                throw new Exception("进货上报定义的接口参数有误，没有终止日期或终止日期格式不对!");
            // Replace changes every occurrence. The text must hold each marker once, with begin
            // first, so the two ? line up with pmBeginDate and pmEndDate.
            interfaceSql = interfaceSql.Replace("@BEGIN_DATE", "?");
            interfaceSql = interfaceSql.Replace("@END_DATE", "?");
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            return DbHelperOleDb.Query(interfaceSql, pmBeginDate, pmEndDate);
        }
        /// <summary>
        /// 根据进货日期范围和分店，显示进货入的有库存的商品
        /// </summary>
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore)
        {
            string strSql;
            // Names twelve columns instead of *, so the result has the same column set whatever
            // else STOCKFORSUBVIEW contains.
            strSql = "Select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO  FROM STOCKFORSUBVIEW ";
            strSql += " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            // This gives three ? placeholders, in the order begin, end, sub-store, and the Query
            // call below passes the parameters in that same order.
            strSql += " AND SUB_STORE = ?";
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            // SUB_STORE is compared with =, so only an exact value matches; there is no pattern
            // matching.
            OleDbParameter pmSubInstore = new OleDbParameter("@SUB_STORE", OleDbType.VarChar);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            pmSubInstore.Value = subStore;
            return DbHelperOleDb.Query(strSql, pmBeginDate, pmEndDate, pmSubInstore);            
        }
        #region  BasicMethod

        public DataSet GetListByStockDate(string beginDate, string endDate, int dataClass)
        {
            string strSql;
            strSql = "Select *  FROM STOCKVIEW ";
            strSql += " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            // dataClass goes between the SQL and the parameters in this Query overload; the filter
            // is the same as in the two-date version.
            return DbHelperOleDb.Query(strSql, dataClass, pmBeginDate, pmEndDate);
        }

        /// <summary>
        /// 根据进货日期范围，显示进货入的有库存的商品
        /// </summary>
        public DataSet GetListByStockDate(string interfaceSql, string beginDate, string endDate, int dataClass)
        {
            int pos1;
            // Same presence checks and ?-rewrite as the three-argument overload; the only
            // difference is that dataClass is passed to Query.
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
            return DbHelperOleDb.Query(interfaceSql, dataClass, pmBeginDate, pmEndDate);
        }
        public DataSet GetSubListByStockDate(string beginDate, string endDate, string subStore, int dataClass)
        {
            string strSql;
            // Same twelve columns and three positional placeholders as the overload without
            // dataClass.
            strSql = "Select BATCH_NO,VALIDITY,PRODUCER,SPEC,UNIT,QTY,PROPERTY,PURCHASE_DATE,BUY_NO,PHAM_CODE,PHAM_NAME,PASS_NO  FROM STOCKFORSUBVIEW ";
            strSql += " WHERE PURCHASE_DATE >= ? AND PURCHASE_DATE <= ?";
            strSql += " AND SUB_STORE = ?";
            OleDbParameter pmBeginDate = new OleDbParameter("@BEGIN_DATE", OleDbType.Date);
            OleDbParameter pmEndDate = new OleDbParameter("@END_DATE", OleDbType.Date);
            OleDbParameter pmSubInstore = new OleDbParameter("@SUB_STORE", OleDbType.VarChar);
            pmBeginDate.Value = beginDate;
            pmEndDate.Value = endDate;
            pmSubInstore.Value = subStore;
            // The parameter order must stay begin, end, sub-store to match the ? order in the
            // text.
            return DbHelperOleDb.Query(strSql, dataClass, pmBeginDate, pmEndDate, pmSubInstore);
        }
        #endregion  BasicMethod
    }
}
