/*
 * Replaces the stored goods settings with the rows of a downloaded goods table and then rewrites
 * the serialized INFO_GOODS_SETING cache that InfoGoodsSeting reads back. DownLoadInfoGoodsProc
 * runs everything inside one AceTransactionScop. It calls the delete first, then maps each row
 * through GetPopumateFromDataRow and inserts it only when its goods code is nonzero, and
 * serializes last. The mapper accepts tables with any subset of the known columns, and it skips
 * both missing columns and DBNull cells.
 */
using System;
using System.Data;
using System.Transactions;
using EvreVex.DBUtility;
using EvreVex.GspAccess.Dal;
using EvreVex.GspAccess.Model;
using EvreVex.BaseVFL;

namespace EvreVex.GspAccess.Bill
{
	/// <summary>
	/// Summary description for InfoGoods.
	/// </summary>
    public class InfoGoods
    {
        /// <summary>
        /// 下载商品信息
        /// </summary>
        /// <param name="busionTable">商品资料</param>
        public static void DownLoadInfoGoodsProc(DataTable busionTable)
        {
            // The delete, every insert and the cache write all sit inside this scope. Complete is
            // reached only if none of them throws, so a bad row or a failed serialize leaves the
            // scope uncompleted.
            using (AceTransactionScop scope = new AceTransactionScop(TransactionScopeOption.Required))
            {
                // The variable is reused across iterations, but each call returns a new instance,
                // so no values carry over from one row to the next.
                InfoGoodsSetingInfo m = null;

                // This runs once before any insert, with no argument. With an empty busionTable,
                // only this call and the cache rewrite happen.
                Dal.InfoGoods.DeleteInfoGoodsSeting();

                foreach (DataRow rd in busionTable.Rows)
                {
                    // Passing the table as well as the row lets the mapper test for each column
                    // before it reads it.
                    m = GetPopumateFromDataRow(busionTable, rd);

                    // GoodsCode stays 0 when the GOODS_CODE column is absent, when its cell is
                    // DBNull, or when the source value is 0. For example, a row whose GOODS_CODE
                    // is DBNull maps to 0 and is never inserted.
                    if (m.GoodsCode != 0)
                        Dal.InfoGoods.Insert(m);
                }

                // The goods cache Data\INFO_GOODS_SETING.data, which both audits read, is rewritten
                // from the new goods table.
                DataSetSerialize.Serialize(Dal.InfoGoods.GetDataSet(), "INFO_GOODS_SETING");

                // This is reached only after the serialize call has returned, so the cache is
                // written before the scope is completed.
                scope.Complete();
            }
        }

        /// <summary>
        /// Populates a new object instance from the given DataRow
        /// </summary>
        /// <param name="dt">The DataTable the row belongs to.</param>
        /// <param name="rd">The DataRow object holding the data to retrieve.</param>
        /// <returns>Populated InfoGoodsSetingInfo object instance</returns>
        private static InfoGoodsSetingInfo GetPopumateFromDataRow(DataTable dt, DataRow rd)
        {
            // Any property whose column is missing or null keeps whatever the InfoGoodsSetingInfo
            // constructor gave it.
            InfoGoodsSetingInfo instance = new InfoGoodsSetingInfo();
            // Every column is optional. The existence check comes before the indexer, because
            // reading an unknown column name through a DataRow throws.
            if (DTProc.isTableExistColumn(dt, "FACT_AREA"))
            {
                if (!Convert.IsDBNull(rd["FACT_AREA"])) instance.FactArea = rd["FACT_AREA"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "GOODS_CODE"))
            {
                // Convert.ToInt32 throws on text such as "A12", and that aborts the whole download
                // before Complete. A fractional value is rounded to the nearest even integer, so
                // 12.5 becomes 12.
                if (!Convert.IsDBNull(rd["GOODS_CODE"])) instance.GoodsCode = Convert.ToInt32(rd["GOODS_CODE"]);
            }
            if (DTProc.isTableExistColumn(dt, "SPEC"))
            {
                if (!Convert.IsDBNull(rd["SPEC"])) instance.Spec = rd["SPEC"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "FULL_UNIT"))
            {
                if (!Convert.IsDBNull(rd["FULL_UNIT"])) instance.FullUnit = rd["FULL_UNIT"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "SPLIT_UNIT"))
            {
                if (!Convert.IsDBNull(rd["SPLIT_UNIT"])) instance.SplitUnit = rd["SPLIT_UNIT"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "SCALE"))
            {
                if (!Convert.IsDBNull(rd["SCALE"])) instance.Scale = Convert.ToInt32(rd["SCALE"]);
            }
            if (DTProc.isTableExistColumn(dt, "RETAIL_PRICE"))
            {
                // Prices go through Convert.ToDecimal, so a non-numeric cell throws here in the
                // same way as the integer columns do.
                if (!Convert.IsDBNull(rd["RETAIL_PRICE"])) instance.RetailPrice = Convert.ToDecimal(rd["RETAIL_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "MIN_PRICE"))
            {
                if (!Convert.IsDBNull(rd["MIN_PRICE"])) instance.MinPrice = Convert.ToDecimal(rd["MIN_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "SPLIT_PRICE"))
            {
                if (!Convert.IsDBNull(rd["SPLIT_PRICE"])) instance.SplitPrice = Convert.ToDecimal(rd["SPLIT_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "COST_PRICE"))
            {
                if (!Convert.IsDBNull(rd["COST_PRICE"])) instance.CostPrice = Convert.ToDecimal(rd["COST_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "LAST_PRICE"))
            {
                if (!Convert.IsDBNull(rd["LAST_PRICE"])) instance.LastPrice = Convert.ToDecimal(rd["LAST_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "DELIVER_PRICE"))
            {
                if (!Convert.IsDBNull(rd["DELIVER_PRICE"])) instance.DeliverPrice = Convert.ToDecimal(rd["DELIVER_PRICE"]);
            }
            if (DTProc.isTableExistColumn(dt, "MIN_STORE"))
            {
                if (!Convert.IsDBNull(rd["MIN_STORE"])) instance.MinStore = Convert.ToInt32(rd["MIN_STORE"]);
            }
            if (DTProc.isTableExistColumn(dt, "PACK_NUMBER"))
            {
                if (!Convert.IsDBNull(rd["PACK_NUMBER"])) instance.PackNumber = Convert.ToInt32(rd["PACK_NUMBER"]);
            }
            if (DTProc.isTableExistColumn(dt, "MAX_STOCK"))
            {
                if (!Convert.IsDBNull(rd["MAX_STOCK"])) instance.MaxStock = Convert.ToInt32(rd["MAX_STOCK"]);
            }
            if (DTProc.isTableExistColumn(dt, "MIN_STOCK"))
            {
                if (!Convert.IsDBNull(rd["MIN_STOCK"])) instance.MinStock = Convert.ToInt32(rd["MIN_STOCK"]);
            }
            if (DTProc.isTableExistColumn(dt, "MAX_STORE"))
            {
                if (!Convert.IsDBNull(rd["MAX_STORE"])) instance.MaxStore = Convert.ToInt32(rd["MAX_STORE"]);
            }
            if (DTProc.isTableExistColumn(dt, "PACK_UNIT"))
            {
                if (!Convert.IsDBNull(rd["PACK_UNIT"])) instance.PackUnit = rd["PACK_UNIT"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "DEPOT_CODE"))
            {
                if (!Convert.IsDBNull(rd["DEPOT_CODE"])) instance.DepotCode = rd["DEPOT_CODE"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "IS_MSG"))
            {
                if (!Convert.IsDBNull(rd["IS_MSG"])) instance.IsMsg = Convert.ToInt32(rd["IS_MSG"]);
            }
            if (DTProc.isTableExistColumn(dt, "GOODS_NAME"))
            {
                if (!Convert.IsDBNull(rd["GOODS_NAME"])) instance.GoodsName = rd["GOODS_NAME"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "PHAM_NAME"))
            {
                if (!Convert.IsDBNull(rd["PHAM_NAME"])) instance.PhamName = rd["PHAM_NAME"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "PHAM_INPUT"))
            {
                if (!Convert.IsDBNull(rd["PHAM_INPUT"])) instance.PhamInput = rd["PHAM_INPUT"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "INPUT_CODE"))
            {
                if (!Convert.IsDBNull(rd["INPUT_CODE"])) instance.InputCode = rd["INPUT_CODE"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "MAST_CLASS"))
            {
                if (!Convert.IsDBNull(rd["MAST_CLASS"])) instance.MastClass = Convert.ToInt32(rd["MAST_CLASS"]);
            }
            if (DTProc.isTableExistColumn(dt, "FUNC_CLASS"))
            {
                if (!Convert.IsDBNull(rd["FUNC_CLASS"])) instance.FuncClass = Convert.ToInt32(rd["FUNC_CLASS"]);
            }
            if (DTProc.isTableExistColumn(dt, "FACT_ID"))
            {
                if (!Convert.IsDBNull(rd["FACT_ID"])) instance.FactId = Convert.ToInt32(rd["FACT_ID"]);
            }
            if (DTProc.isTableExistColumn(dt, "FACT_NAME"))
            {
                if (!Convert.IsDBNull(rd["FACT_NAME"])) instance.FactName = rd["FACT_NAME"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "PASS_NO"))
            {
                if (!Convert.IsDBNull(rd["PASS_NO"])) instance.PassNo = rd["PASS_NO"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "TIAOMA"))
            {
                if (!Convert.IsDBNull(rd["TIAOMA"])) instance.Tiaoma = rd["TIAOMA"].ToString();
            }
            if (DTProc.isTableExistColumn(dt, "SHAPE_ID"))
            {
                if (!Convert.IsDBNull(rd["SHAPE_ID"])) instance.ShapeId = Convert.ToInt32(rd["SHAPE_ID"]);
            }
            // The returned object may have only some of its properties filled, depending on which
            // columns the downloaded table carried.
            return instance;
        }
    }
}
