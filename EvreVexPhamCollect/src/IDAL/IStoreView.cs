using System.Data;

namespace EvreVex.PhamCollect.IDAL
{
    /// <summary>
    /// 物资库存视图的数据访问接口。
    /// </summary>
    public interface IStoreView
    {
        /// <summary>
        /// 没有查询条件得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetListByStore();

        /// <summary>
        /// 获取库存物资的对应DataSet
        /// </summary>
        DataSet GetListByStore(string interfaceSQL);

        /// <summary>
        /// 按物资库存视图的条件得到对应的DataSet
        /// </summary>
        DataSet GetSubListByStore(string subStore);

        /// <summary>
        /// 没有查询条件得到对应的DataSet(库存物资视图)
        /// </summary>
        DataSet GetListByStore(int dataClass);

        /// <summary>
        /// 获取库存物资的对应DataSet
        /// </summary>
        DataSet GetListByStore(string interfaceSQL, int dataClass);

        /// <summary>
        /// 按物资库存视图的条件得到对应的DataSet
        /// </summary>
        DataSet GetSubListByStore(string subStore, int dataClass);
       
    }
}
