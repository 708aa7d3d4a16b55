/*
 * Reads medicine stock over ODBC by building SQL text. It can return the whole STOREVIEW with an
 * optional filter, a fixed column list from STOREVIEW, the result of caller-supplied interface SQL
 * run as is, or the rows of STOREFORSUBVIEW for one sub-store. Each query has an overload taking
 * dataClass that runs the same text on the connection chosen by that value. No parameters are
 * bound; values are placed in the text itself.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Odbc;
using EvreVex.PhamCollect.App;
using EvreVex.DBUtility;//Please add references
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OdbcDAL
{
    /// <summary>
    /// 数据访问类:StoreView
    /// </summary>
    public class StoreView : IStoreView
    { 
		#region 增加接口方法
        /// <summary>
        /// 得到药品信息
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM STOREVIEW ");
            // A blank or whitespace-only filter leaves out the WHERE clause and returns all rows.
            // Any other filter is appended verbatim, so it must be valid SQL for the ODBC source,
            // and a null filter throws NullReferenceException at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperOdbc.Query(strSql.ToString());
        }

        /// <summary>
        /// 得到库存药品信息
        /// </summary>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns only these ten columns, for every stock row, with no filter.
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREVIEW ");
            return DbHelperOdbc.Query(strSql.ToString());
        }

        /// <summary>
        /// 根据接口SQL语句得到库存药品信息
        /// </summary>
        /// <param name="interfaceSql">接口SQL语句</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(string interfaceSql)
        {
            // The text is passed through unchanged, with no placeholder substitution.
            return DbHelperOdbc.Query(interfaceSql);
        }

        /// <summary>
        /// 根据分库得到药品信息
        /// </summary>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListByStore(string subStore)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREFORSUBVIEW ");
            // The sub-store value goes inside single quotes after Escape doubles any quote in it,
            // so A'B becomes SUB_STORE ='A''B'. A null value appends nothing, which gives
            // SUB_STORE =''.
            strSql.Append(" WHERE SUB_STORE ='");
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");
            return DbHelperOdbc.Query(strSql.ToString());
        }
        #endregion

		#region 增加使用不同数据源的方法

        /// <summary>
        /// 得到药品信息
        /// </summary>
        public DataSet GetList(string strWhere, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM STOREVIEW ");
            // Same blank-filter rule as GetList(string).
            if (strWhere.Trim() != "")
            {
                strSql.Append(" Where " + strWhere);
            }
            return DbHelperOdbc.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 得到库存药品信息
        /// </summary>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREVIEW ");
            return DbHelperOdbc.Query(strSql.ToString(), dataClass);
        }

        /// <summary>
        /// 根据接口SQL语句得到库存药品信息
        /// </summary>
        /// <param name="interfaceSql">接口SQL语句</param>
        /// <returns>药品信息</returns>
        public DataSet GetListByStore(string interfaceSql, int dataClass)
        {
            return DbHelperOdbc.Query(interfaceSql, dataClass);
        }

        /// <summary>
        /// 根据分库得到药品信息
        /// </summary>
        /// <param name="subStore">分库</param>
        /// <returns>药品信息</returns>
        public DataSet GetSubListByStore(string subStore, int dataClass)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
            strSql.Append(" FROM STOREFORSUBVIEW ");
            strSql.Append(" WHERE SUB_STORE ='");
            // Quoting matches the version without dataClass.
            strSql.Append(SQLDateProc.Escape(subStore));
            strSql.Append("'");
            return DbHelperOdbc.Query(strSql.ToString(), dataClass);
        }
		#endregion
	}
}
