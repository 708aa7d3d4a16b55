/*
 * Reads stock rows for the OLE DB back end. Whole-store queries read STOREVIEW, sub-store queries
 * read STOREFORSUBVIEW filtered by SUB_STORE, and caller-supplied SQL runs verbatim. Each method
 * builds its SQL and hands it to DbHelperOleDb.Query. The dataClass overloads pass that value to
 * the helper unchanged.
 */
using System.Data;
using System.Text;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.IDAL;

namespace EvreVex.PhamCollect.OleDbDAL
{
	/// <summary>
	/// 数据访问类:StoreView
	/// </summary>
	public class StoreView : IStoreView
	{
		public StoreView()
		{}
		#region BasicMethod

        /// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		public DataSet GetListByStore()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
			strSql.Append(" FROM STOREVIEW ");
			return DbHelperOleDb.Query(strSql.ToString());
        }
		
		/// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		public DataSet GetListByStore(string interfaceSql)
		{
			// The interfaceSql text is executed as given, so its own column list decides the shape
			// of the returned set.
			return DbHelperOleDb.Query(interfaceSql);
		}

		/// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		public DataSet GetSubListByStore(string subStore)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
			strSql.Append(" FROM STOREFORSUBVIEW ");
			// OLE DB binds parameters by position, so the single ? takes subStore and the
			// @SUB_STORE name is not used for matching; for example, subStore A01 returns only
			// rows whose SUB_STORE equals A01.
			strSql.Append(" WHERE SUB_STORE = ?");
			OleDbParameter subStoreParam = new OleDbParameter("@SUB_STORE" , OleDbType.VarChar);
			subStoreParam.Value = subStore;
			return DbHelperOleDb.Query(strSql.ToString() , subStoreParam);
		}
		#endregion  BasicMethod

		#region BasicMethod - 扩展
		/// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		/// <param name="dataClass">表结构类型:1-新（分库表）；2-老（V3.1以前，分科表）</param>
		public DataSet GetListByStore(int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
			strSql.Append(" FROM STOREVIEW ");
			// Same SQL as the parameterless overload; only dataClass differs, and it goes to the
			// helper unchanged.
			return DbHelperOleDb.Query(strSql.ToString() , dataClass);
		}
		
		/// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		/// <param name="dataClass">表结构类型:1-新（分库表）；2-老（V3.1以前，分科表）</param>
		public DataSet GetListByStore(string interfaceSql , int dataClass)
		{
			return DbHelperOleDb.Query(interfaceSql , dataClass);
		}

		/// <summary>
		/// 浏览库存
		/// </summary>
		/// <returns>浏览库存结果集</returns>
		/// <param name="dataClass">表结构类型:1-新（分库表）；2-老（V3.1以前，分科表）</param>
		public DataSet GetSubListByStore(string subStore , int dataClass)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select PRODUCER,SPEC,UNIT,QTY,PROPERTY,PHAM_CODE,PHAM_NAME,PASS_NO,BATCH_NO,VALIDITY ");
			strSql.Append(" FROM STOREFORSUBVIEW ");
			strSql.Append(" WHERE SUB_STORE = ? ");
			OleDbParameter subStoreParam = new OleDbParameter("@SUB_STORE" , OleDbType.VarChar);
			subStoreParam.Value = subStore;
			// Argument order here is dataClass first, then the parameter bound to the ?
			// placeholder.
			return DbHelperOleDb.Query(strSql.ToString() , dataClass , subStoreParam);
		}
		#endregion  BasicMethod - 扩展

	}
}
