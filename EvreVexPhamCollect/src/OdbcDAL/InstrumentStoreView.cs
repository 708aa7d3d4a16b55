/*
 * Reads the instrument store view over ODBC through DbHelperOdbc and returns a DataSet for each
 * query. The GetList forms select a fixed column list with an optional caller-supplied filter. The
 * GetListByStore forms either add the PROPERTY column with no filter or run caller-supplied SQL as
 * it is. Each dataClass overload passes that value unchanged to the matching Query overload.
 */
using System;
using System.Text;
using System.Data;

using EvreVex.PhamCollect.IDAL;
using EvreVex.DBUtility;

namespace EvreVex.PhamCollect.OdbcDAL
{
    public class InstrumentStoreView : IInstrumentStoreView
    {
        public InstrumentStoreView()
	{}
        #region  BasicMethod

        /// <summary>
        ///按条件得到对应的DataSet（库存物资视图）
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            // An empty or whitespace-only filter adds no where clause, and a null filter throws on
            // Trim. The filter text is appended verbatim, so "QTY > 0" gives "... FROM
            // InstrumentStoreView  where QTY > 0".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOdbc.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得库存物资视图的DataSet（库存物资视图）
        /// </summary>
        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetList, this column list includes PROPERTY.
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOdbc.Query(strSql.ToString());
        }

        public DataSet GetListByStore(string interfaceSql)
        {
            // No column list or filter is added, and the caller's statement runs as given.
            return DbHelperOdbc.Query(interfaceSql);
        }

        /// <summary>
        ///按条件得到对应的DataSet（库存物资视图）
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // dataClass is not read here and is only passed on to DbHelperOdbc.
            return DbHelperOdbc.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 获得库存物资视图的DataSet（库存物资视图）
        /// </summary>
        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,INSTRUMENT_CODE,INSTRUMENT_NAME,REGIST_NO,BATCH_NO,DESTROY_NO,VALIDITY ");
            strSql.Append(" FROM InstrumentStoreView ");
            return DbHelperOdbc.Query(strSql.ToString(), dataClass);
        }

        public DataSet GetListByStore(string interfaceSql, int dataClass)
        {
            return DbHelperOdbc.Query(interfaceSql, dataClass);
        }

        #endregion  BasicMethod
    }
}
