/*
 * Tests the local store's setup and download paths on the fresh store from LocalStore. It covers
 * the schema upgrade to version 2, and the goods download replacing goods and writing the
 * serialized cache. It also checks that a full stock download replaces all stock while a partial
 * one replaces rows by STOCK_ID, and that the stock query filters by pass number, batch and
 * in-date.
 */
using System;
using System.Data;
using EvreVex.GspAccess.Bill;
using LocalDB.Dal;
using Xunit;

namespace EvreVex.Tests
{
    public class StoreTests : LocalStore
    {
        [Fact]
        public void UpdateDB_BringsTheShippedSchemaToVersion2()
        {
            // The store is reset again, undoing the upgrade the base constructor ran, so that
            // UpdateDB is tested on the raw script.
            Reset();
            DDLTable.UpdateDB();

            Assert.Equal(2, DbVer.GetDbVer());
            DataTable goods = GspAccess.Dal.DepotIn.GetDepotInGoodsBySQL("1=2");
            // DZJGM must exist on the receipt-line table after the upgrade.
            Assert.True(goods.Columns.Contains("DZJGM"));
        }

        [Fact]
        public void GoodsDownload_ReplacesTheGoodsAndWritesTheCache()
        {
            // The goods with code 0 must not reach the cache, and the earlier Amoxil and VitC must
            // be replaced. One row remains.
            InfoGoods.DownLoadInfoGoodsProc(Goods(
                new object[] { 2001, "板蓝根颗粒", 20, 8m, "国药准字Z003", "BLGKL" },
                new object[] { 0, "无编码", 0, 1m, "", "" }));

            DataTable cache = DataSetSerialize.DeSerialize("INFO_GOODS_SETING").Tables["INFO_GOODS_SETING"];
            DataRow only = Assert.Single(cache.Select());
            Assert.Equal("板蓝根颗粒", only["GOODS_NAME"]);
            Assert.Equal("BLGKL", only["PHAM_INPUT"]);
        }

        [Fact]
        public void StockDownload_FullReplacesAllAndPartialReplacesByStockId()
        {
            DataTable t = new DataTable();
            t.Columns.Add("STOCK_ID");
            t.Columns.Add("GOODS_CODE", typeof(int));
            t.Columns.Add("BATCH_NO");
            t.Columns.Add("BULL_QTY", typeof(int));
            t.Columns.Add("AMOUNT", typeof(decimal));
            t.Rows.Add("S1", Amoxil, "B1", 5, 50m);
            t.Rows.Add("S2", VitC, "B2", 8, 24m);
            Stock.DownLoadStockProc(t);
            // The same table is cleared and refilled, so the partial download carries only S2 with
            // new figures.
            t.Clear();
            t.Rows.Add("S2", VitC, "B2", 3, 9m);
            Stock.DownLoadSubStockProc(t);

            // S1 survives the partial download untouched, while S2 goes from 8 to 3 packs and its
            // amount from 24 to 9.
            Assert.Equal(5, StockRow(Amoxil)["BULL_QTY"]);
            Assert.Equal(3, StockRow(VitC)["BULL_QTY"]);
            Assert.Equal(9m, Stock.GetStock("S2").Tables[0].Rows[0]["AMOUNT"]);
        }

        [Fact]
        public void StockQuery_FiltersByPassNoBatchAndInDate()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 10, 5m }, new object[] { VitC, "B2", 4, 2m });

            // The pass-number filter matches a part of the value: the common prefix matches both
            // goods. Both goods were received on 2024-03-05, the INPUT_DATE the Receipt helper
            // writes.
            Assert.Equal(2, Stock.GetStockQuery(0, "国药准字", null, new DateTime(2024, 3, 5), new DateTime(2024, 3, 5)).Tables[0].Rows.Count);
            // A start date of 03-06, after the receipt date, excludes every row.
            Assert.Equal(0, Stock.GetStockQuery(0, null, null, new DateTime(2024, 3, 6), null).Tables[0].Rows.Count);
            DataRow b2 = Assert.Single(Stock.GetStockQuery(0, "H002", "B2", null, null).Tables[0].Select());
            Assert.Equal(VitC, b2["GOODS_CODE"]);
        }
    }
}
