/*
 * Fetches drug specification data from the DrugWS web service, using the address and token held by
 * the shared GolbalService object. The count and page calls take the same filter arguments, so a
 * pager can work out its pages from the count and then request one page at a time. Table results
 * arrive as GZip-compressed DataSets, and the first table is returned.
 */
using System.Data;

using EvreVex.BaseLib;
using EvreVex.BaseVFL;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    /// 药品规格查询（经 DrugWS）。过滤条件：空串或 0 表示不限
    /// </summary>
    public class PhamProc
    {
        /// <summary>
        /// 符合条件的规格总行数；与 GetPhamSpecPageData 的条件须一致
        /// </summary>
        public static int GetPhamSpecPageSum(string phamName, string phamCode, string tradeName, string tradeCode, string passNo, int funClassId, int corpId)
        {
            GolbalService gs = GolbalService.GetGolbalService();
            DrugWS.DrugWS drug = ServiceHelper.GetDrugService(gs.PubWebServiceURL);
            // The total is computed by the service, so it agrees with the page data only while
            // both calls get identical filters.
            return drug.GetPhamSpecSumLine(gs.Token, phamName, phamCode, tradeName, tradeCode, passNo, funClassId, corpId);
        }

        /// <summary>
        /// 第 pageNum 页（从 1 起），每页 pageRows 行
        /// </summary>
        public static DataTable GetPhamSpecPageData(int pageNum, int pageRows, string phamName, string phamCode, string tradeName, string tradeCode, string passNo, int funClassId, int corpId)
        {
            GolbalService gs = GolbalService.GetGolbalService();
            DrugWS.DrugWS drug = ServiceHelper.GetDrugService(gs.PubWebServiceURL);
            byte[] buff = drug.GetPhamSpecPageData(gs.Token, pageNum, pageRows, phamName, phamCode, tradeName, tradeCode, passNo, funClassId, corpId);
            // A null reply gives null from GetDataSetFromBytes, so indexing Tables throws here.
            // Callers get an exception, not a null table.
            return DataSetUnZip.GetDataSetFromBytes(buff).Tables[0];
        }

        /// <summary>
        /// 规格所属的职能分类（FCLASS_ID、FCLASS_NAME）
        /// </summary>
        public static DataTable GetPhamSpecFuncTable(int specId)
        {
            GolbalService gs = GolbalService.GetGolbalService();
            DrugWS.DrugWS drug = ServiceHelper.GetDrugService(gs.PubWebServiceURL);
            byte[] buff = drug.GetPhamSpecFunc(gs.Token, specId);
            return DataSetUnZip.GetDataSetFromBytes(buff).Tables[0];
        }
    }
}
