using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 物资库存视图的数据访问接口。
    /// </summary>
    public interface IInstrumentStoreView
    {

        /// <summary>
        /// 条件查询得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetList(string strWhere);

        /// <summary>
        /// 没有查询条件得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetListByStore();

        /// <summary>
        /// 获取库存物资的对应DataSet
        /// </summary>
        DataSet GetListByStore(string interfaceSQL);

        /// <summary>
        /// 条件查询得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetList(string strWhere, int dataClass);

        /// <summary>
        /// 没有查询条件得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetListByStore(int dataClass);

        /// <summary>
        /// 获取库存物资的对应DataSet
        /// </summary>
        DataSet GetListByStore(string interfaceSQL, int dataClass);
       
    }
}
