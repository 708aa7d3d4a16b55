/*
 * Refreshes the local stock table from a DataTable of shop stock, and builds filter text for stock
 * queries; both pass their work to DepotStock. Each download method runs inside an
 * AceTransactionScop and calls Complete only after every row is written, so an exception leaves
 * the scope uncompleted. GetBusinStockModel turns each row into a BusinStockInfo, copying only the
 * columns that exist and hold a value. The query methods join conditions into one string and hand
 * it to DepotStock.GetStockQuery.
 */
using System.Data;
using System.Data.OleDb;
using EvreVex.DBUtility;
using EvreVex.BaseVFL;
using System;
using EvreVex.GspAccess.Dal;
using EvreVex.GspAccess.Model;

namespace EvreVex.GspAccess.Bill
{
    public class Stock
    {
        public Stock()
        {
        }

        #region 库存同步

        /// <summary>
        ///同步服务器本地数据库   按批号
        /// </summary>
        /// <param name="busionTable">本店库存</param>
        public static void DownLoadStockProc(DataTable busionTable)
        {
            using (AceTransactionScop tran = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
            {
                // Called with null rather than an id, unlike DownLoadSubStockProc, which deletes
                // by each STOCK_ID before inserting.
                DepotStock.DeleteStock(null); //先删除原有数据
                foreach (DataRow row in busionTable.Rows)
                {
                    BusinStockInfo model = GetBusinStockModel(busionTable, row);
                    // Only models with a non-empty StockId are inserted; the delete has already
                    // run, so skipped rows are simply absent afterwards.
                    if (!String.IsNullOrEmpty(model.StockId))
                        DepotStock.Insert(model);
                }
                tran.Complete();
            }
        }

        /// <summary>
        ///同步服务器本地数据库   按批号
        /// </summary>
        /// <param name="busionTable">本店库存</param>
        public static void DownLoadSubStockProc(DataTable busionTable)
        {
            using (AceTransactionScop tran = new AceTransactionScop(System.Transactions.TransactionScopeOption.Required))
            {
                //先按ID删除原有数据，再加入更新后的数据
                foreach (DataRow row in busionTable.Rows)
                {
                    // Indexing the column directly throws if the table has no STOCK_ID column. A
                    // DBNull value becomes an empty string, and that empty string is what
                    // DeleteStock receives.
                    var stockId = row["STOCK_ID"].ToString();
                    DepotStock.DeleteStock(stockId);
                }
                // Deleting every id before any insert matters when the table holds the same
                // STOCK_ID twice. If the two steps were interleaved, the second row's delete would
                // remove the record the first row had just inserted.
                foreach (DataRow row in busionTable.Rows)
                {
                    BusinStockInfo model = GetBusinStockModel(busionTable, row);
                    if (!String.IsNullOrEmpty(model.StockId))
                        DepotStock.Insert(model);

                }
                tran.Complete();
            }
        }


        /// <summary>
        /// 获取库存信息
        /// </summary>
        private static BusinStockInfo GetBusinStockModel(DataTable dt, DataRow row)
        {
            var stModel = new BusinStockInfo();
            // A null row returns null. Both download callers pass rows taken from Rows, which are
            // never null, so they always get a model.
            if (null != row)
            {
                // Each column is copied only if the table has it and the cell is not DBNull, so
                // missing fields keep the BusinStockInfo defaults.
                if (DTProc.isTableExistColumn(dt, "STOCK_ID"))
                    if (!Convert.IsDBNull(row["STOCK_ID"]))
                        stModel.StockId = Convert.ToString(row["STOCK_ID"]);
                if (DTProc.isTableExistColumn(dt, "GOODS_CODE"))
                    if (!Convert.IsDBNull(row["GOODS_CODE"]))
                        stModel.GoodsCode = Convert.ToInt32(row["GOODS_CODE"]);
                if (DTProc.isTableExistColumn(dt, "GOODS_NAME"))
                    if (!Convert.IsDBNull(row["GOODS_NAME"]))
                        stModel.GoodsName = row["GOODS_NAME"].ToString();
                if (DTProc.isTableExistColumn(dt, "SPEC_NAME"))
                    if (!Convert.IsDBNull(row["SPEC_NAME"]))
                        stModel.SpecName = row["SPEC_NAME"].ToString();
                if (DTProc.isTableExistColumn(dt, "UNITS"))
                    if (!Convert.IsDBNull(row["UNITS"]))
                        stModel.Units = row["UNITS"].ToString();
                if (DTProc.isTableExistColumn(dt, "BATCH_NO"))
                    if (!Convert.IsDBNull(row["BATCH_NO"]))
                        stModel.BatchNo = row["BATCH_NO"].ToString();
                if (DTProc.isTableExistColumn(dt, "IN_DATE"))
                    if (!Convert.IsDBNull(row["IN_DATE"]))
                        stModel.InDate = Convert.ToDateTime(row["IN_DATE"].ToString());
                if (DTProc.isTableExistColumn(dt, "MAKE_DATE"))
                    if (!Convert.IsDBNull(row["MAKE_DATE"]))
                        stModel.MakeDate = Convert.ToDateTime(row["MAKE_DATE"].ToString());
                if (DTProc.isTableExistColumn(dt, "VALIDITY_DATE"))
                    if (!Convert.IsDBNull(row["VALIDITY_DATE"]))
                        stModel.ValidityDate = Convert.ToDateTime(row["VALIDITY_DATE"].ToString());
                if (DTProc.isTableExistColumn(dt, "BULL_QTY"))
                    if (!Convert.IsDBNull(row["BULL_QTY"]))
                        stModel.BullQty = Convert.ToInt32(row["BULL_QTY"]);
                if (DTProc.isTableExistColumn(dt, "SPLIT_QTY"))
                    if (!Convert.IsDBNull(row["SPLIT_QTY"]))
                        stModel.SplitQty = Convert.ToInt32(row["SPLIT_QTY"]);
                if (DTProc.isTableExistColumn(dt, "LAST_PRICE"))
                    if (!Convert.IsDBNull(row["LAST_PRICE"]))
                        stModel.LastPrice = Convert.ToDecimal(row["LAST_PRICE"]);
                if (DTProc.isTableExistColumn(dt, "CONST_PRICE"))
                    if (!Convert.IsDBNull(row["CONST_PRICE"]))
                        stModel.ConstPrice = Convert.ToDecimal(row["CONST_PRICE"]);
                if (DTProc.isTableExistColumn(dt, "AMOUNT"))
                    if (!Convert.IsDBNull(row["AMOUNT"]))
                        stModel.Amount = Convert.ToDecimal(row["AMOUNT"]);
                if (DTProc.isTableExistColumn(dt, "FACTORY_ID"))
                    if (!Convert.IsDBNull(row["FACTORY_ID"]))
                        stModel.FactId = Convert.ToInt32(row["FACTORY_ID"]);
                if (DTProc.isTableExistColumn(dt, "FACTORY_NAME"))
                    if (!Convert.IsDBNull(row["FACTORY_NAME"]))
                        stModel.FactName = row["FACTORY_NAME"].ToString();
                if (DTProc.isTableExistColumn(dt, "OUT_DATE"))
                    if (!Convert.IsDBNull(row["OUT_DATE"]))
                        stModel.OutDate = Convert.ToDateTime(row["OUT_DATE"].ToString());
                stModel.TBState = 1;//标记为未同步
            }
            else
            {
                return null;
            }
            return stModel;

        }

        #endregion

        #region 库存查询

        /// <summary>
        /// Builds a WHERE fragment from only the filters that are set. A goodsCode of 0, empty
        /// strings and null dates add nothing, so with no filters an empty string is passed on. For
        /// example, goodsCode 5 with only an endDate gives " busin_stock.goods_code = 5 and
        /// busin_stock.in_date &lt;=" followed by the FixSQL text of the date.
        /// </summary>
        public static DataSet GetStockQuery(int goodsCode, string passNo,
        string batchNo, DateTime? startDate, DateTime? endDate)
        {
            var whereStr = string.Empty;
            if (goodsCode != 0)
                whereStr = " busin_stock.goods_code = " + goodsCode;
            if (!string.IsNullOrEmpty(passNo))
            {
                // Matches pass numbers that contain the text anywhere, and goes through FixSQLNo
                // rather than FixSQL. The column belongs to info_goods_seting, not busin_stock.
                string str1 = " info_goods_seting.pass_no  like '%" + AceHelper.FixSQLNo(passNo) + "%'";
                whereStr += (whereStr == "") ? str1 : " AND " + str1;
            }
            if (!string.IsNullOrEmpty(batchNo))
            {
                string str1 = " busin_stock.batch_no = " + AceHelper.FixSQL(batchNo);
                whereStr += (whereStr == "") ? str1 : " AND " + str1;
            }
            // Both date bounds are inclusive on in_date, so an equal startDate and endDate keeps
            // only rows whose in_date equals that value exactly.
            if (startDate != null)
                if (string.IsNullOrEmpty(whereStr))
                    whereStr = " busin_stock.in_date >=" + AceHelper.FixSQL(startDate.Value);
                else
                    whereStr = whereStr + " and busin_stock.in_date >=" + AceHelper.FixSQL(startDate.Value);
            if (endDate != null)
                if (string.IsNullOrEmpty(whereStr))
                    whereStr = " busin_stock.in_date <=" + AceHelper.FixSQL(endDate.Value);
                else
                    whereStr = whereStr + " and busin_stock.in_date <=" + AceHelper.FixSQL(endDate.Value);
            return DepotStock.GetStockQuery(whereStr);
        }

        public static DataSet GetStock(string stockId)
        {
            // Reuses the same DepotStock query as GetStockQuery with a single stock_id condition,
            // so the result has the same shape.
            string whereStr = " busin_stock.stock_id = " + AceHelper.FixSQL(stockId);
            return DepotStock.GetStockQuery(whereStr);
        }
        #endregion

    }
}
