/*
 * Tests the outbound bill layer on the fresh local store: wholesale slips and retail sales. The
 * slips are built by LocalStore.Slip against stock created by auditing receipts, or written
 * straight into stock by download. Each slip line names a STOCK_ID, so the StockId helper reads it
 * from the stock row first. The tests cover saving, listing, deleting, filtering by goods and
 * audit stock deduction, including opening a pack for a loose sale. They also cover refusal on
 * short stock, distinct offline codes, sync renaming, retail payment checks and all-or-nothing
 * rollback of a failed retail sale.
 */
using System;
using System.Data;
using EvreVex.GspAccess.Bill;
using Xunit;
using DepotOutDal = EvreVex.GspAccess.Dal.DepotOut;

namespace EvreVex.Tests
{
    public class DepotOutTests : LocalStore
    {
        /// <summary>
        /// Reads the stock row of a goods item. This fails if StockRow finds no single row, so the
        /// goods must have been received first.
        /// </summary>
        private static string StockId(int goods)
        {
            return StockRow(goods)["STOCK_ID"].ToString();
        }

        /// <summary>
        /// Lists slips of one kind with every other filter open: all audit states and all bill
        /// types.
        /// </summary>
        private static DataSet Listed(DepotOutDal.DepotOut单据种类 kind)
        {
            return DepotOut.GetDepotOut(null, null, null, null, DepotOutDal.DepotOut审核标记.全部, kind, DepotOutDal.DepotOut单据类型.全部);
        }

        [Fact]
        public void Slip_IsSavedListedAndDeleted()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m });
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] { new object[] { StockId(Amoxil), 2, 0, 15m } }), 0);

            DataRow slip = Assert.Single(Listed(DepotOutDal.DepotOut单据种类.批发单据).Tables["BUSIN_DEPOT_OUT"].Select());
            // CILL_CODE, not BILL_CODE, is the code column on outbound slips and their lines.
            Assert.Equal("CK-1", slip["CILL_CODE"]);
            Assert.Equal("阿莫西林胶囊", slip.GetChildRows("FK_OUT_GOODS_REF_ITEM")[0]["GOODS_NAME"]);

            DepotOut.DepotOutDelete("CK-1");
            Assert.Empty(Listed(DepotOutDal.DepotOut单据种类.批发单据).Tables["BUSIN_DEPOT_OUT"].Rows);
        }

        [Fact]
        public void Slips_AreListedByTheGoodsOfTheirLines()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m }, new object[] { VitC, "B2", 5, 2m });
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] { new object[] { StockId(Amoxil), 2, 0, 15m } }), 0);
            DepotOut.DepotOutUpdate("CK-2", Slip("O2", 0, new[] { new object[] { StockId(VitC), 1, 0, 3m } }), 0);

            // The fourth filter is a goods code. CK-2 is returned because its only line holds VitC
            // stock, while CK-1 holds only Amoxil.
            DataSet byGoods = DepotOut.GetDepotOut(null, null, null, VitC, DepotOutDal.DepotOut审核标记.全部,
                DepotOutDal.DepotOut单据种类.批发单据, DepotOutDal.DepotOut单据类型.全部);

            Assert.Equal("CK-2", Assert.Single(byGoods.Tables["BUSIN_DEPOT_OUT"].Select())["CILL_CODE"]);
        }

        [Fact]
        public void Audit_DeductsPacksAndOpensAPackForALooseSale()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m }, new object[] { VitC, "B2", 5, 2m });
            // Amoxil is 3 packs costing 36, with pack size 10. The loose line (IS_SPLIT 1) of 4
            // units opens one pack, leaving 2 packs and 10 − 4 = 6 loose. Its cost is 12 / 10 =
            // 1.2 a unit, so 4.8, and the amount drops to 36 − 4.8. The whole-pack VitC line takes
            // 2 of 5 packs.
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] {
                new object[] { StockId(Amoxil), 4, 1, 1.5m },
                new object[] { StockId(VitC), 2, 0, 3m } }), 0);

            Assert.True(DepotOut.Auditing("O1", 1, "张三"));

            DataRow amoxil = StockRow(Amoxil);
            Assert.Equal(2, amoxil["BULL_QTY"]);
            Assert.Equal(6, amoxil["SPLIT_QTY"]);
            Assert.Equal(36m - 4.8m, amoxil["AMOUNT"]);
            Assert.Equal(3, StockRow(VitC)["BULL_QTY"]);
            DataRow line = DepotOutDal.GetDepotSale("O1").Tables[0].Select("ITEM_ID=1")[0];
            Assert.Equal(1.2m, line["COST_PRICE"]);
            Assert.Equal(4.8m, line["COST_AMOUNT"]);
        }

        [Fact]
        public void Audit_RefusesMoreThanTheStockAndNamesTheGoods()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m });
            // 31 loose units exceed the 3 × 10 = 30 units held. Audit must throw, name the goods
            // in the message and leave the 3 packs untouched.
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] { new object[] { StockId(Amoxil), 31, 1, 1.5m } }), 0);

            Exception e = Assert.Throws<Exception>(() => DepotOut.Auditing("O1", 1, "张三"));

            Assert.Equal("药品[阿莫西林胶囊]库存数量不足!", e.Message);
            Assert.Equal(3, StockRow(Amoxil)["BULL_QTY"]);
        }

        [Fact]
        public void Audit_ChecksALooseLineOfGoodsWithoutPackSizeAgainstWholePacks()
        {
            // VitC has pack size 0, so this stock (1 pack plus 5 loose, id S2) is written directly
            // by download rather than by a receipt.
            DataTable t = new DataTable();
            t.Columns.Add("STOCK_ID");
            t.Columns.Add("GOODS_CODE", typeof(int));
            t.Columns.Add("BULL_QTY", typeof(int));
            t.Columns.Add("SPLIT_QTY", typeof(int));
            t.Columns.Add("AMOUNT", typeof(decimal));
            t.Rows.Add("S2", VitC, 1, 5, 3m);
            Stock.DownLoadStockProc(t);
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] { new object[] { "S2", 3, 1, 1m } }), 0);

            // The loose line of 3 is checked against the single whole pack, not against the loose
            // units, so it is refused and the pack count stays 1.
            Exception e = Assert.Throws<Exception>(() => DepotOut.Auditing("O1", 1, "张三"));

            Assert.Equal("药品[维生素C片]库存数量不足!", e.Message);
            Assert.Equal(1, StockRow(VitC)["BULL_QTY"]);
        }

        [Fact]
        public void OfflineSlipsSavedInTheSameSecond_GetCodesOfTheirOwn()
        {
            ReceiveIntoStock("R1", new object[] { VitC, "B2", 5, 2m });
            string a = DepotOut.DepotOutUpdate("", Slip("", 0, new[] { new object[] { StockId(VitC), 1, 0, 3m } }), 0);
            string b = DepotOut.DepotOutUpdate("", Slip("", 0, new[] { new object[] { StockId(VitC), 2, 0, 3m } }), 0);
            // Retail sales (bill class 1) with one cash payment each. They are saved with an empty
            // code and audited in the same call.
            string c = DepotOut.DepotRetailSale(Slip("O1", 1, new[] { new object[] { StockId(VitC), 1, 0, 3m } }, new object[] { "现金", 3m }), "", 1, "张三");
            string d = DepotOut.DepotRetailSale(Slip("O2", 1, new[] { new object[] { StockId(VitC), 1, 0, 3m } }, new object[] { "现金", 3m }), "", 1, "张三");

            Assert.NotEqual(a, b);
            Assert.Equal(2, Listed(DepotOutDal.DepotOut单据种类.批发单据).Tables["BUSIN_DEPOT_OUT"].Rows.Count);
            Assert.NotEqual(c, d);
            // Sale c's payments are found by its own code alone, so d's payment saved just after
            // does not mix in.
            Assert.Single(BusinGathering.GetBusinGather(c).Tables["BUSIN_GATHERING"].Select());
        }

        [Fact]
        public void SyncSign_RenamesTheSlipAndMarksItUploaded()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m });
            DepotOut.DepotOutUpdate("CK-1", Slip("O1", 0, new[] { new object[] { StockId(Amoxil), 1, 0, 15m } }), 0);
            DataRow slip = DepotOut.GetOffLineDepotOut().Tables["BUSIN_DEPOT_OUT"].Rows[0];

            // The slip's code CK-1 becomes CK2024001 on the slip and its lines, and the slip
            // leaves the offline list.
            DepotOut.SyncSignDepotOut(slip, "CK-1", "CK2024001");

            Assert.Empty(DepotOut.GetOffLineDepotOut().Tables["BUSIN_DEPOT_OUT"].Rows);
            DataRow signed = Listed(DepotOutDal.DepotOut单据种类.批发单据).Tables["BUSIN_DEPOT_OUT"].Rows[0];
            Assert.Equal("CK2024001", signed["CILL_CODE"]);
            Assert.Equal("CK2024001", signed.GetChildRows("FK_OUT_GOODS_REF_ITEM")[0]["CILL_CODE"]);
        }

        [Fact]
        public void RetailSale_IsSavedAuditedAndItsPaymentsFound()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m }, new object[] { VitC, "B2", 5, 2m });

            // Two VitC packs at 3 come to 6, matched by payments of 5 + 1. The sale is saved
            // already audited (IS_CHECK 1), and only VitC stock drops from 5 to 3.
            string code = DepotOut.DepotRetailSale(Slip("O1", 1,
                new[] { new object[] { StockId(VitC), 2, 0, 3m } },
                new object[] { "现金", 5m }, new object[] { "医保卡", 1m }), "", 1, "张三");

            // An offline retail code starts with this prefix, which sets it apart from wholesale
            // codes.
            Assert.StartsWith("(离线零)", code);
            Assert.Equal(3, StockRow(VitC)["BULL_QTY"]);
            Assert.Equal(3, StockRow(Amoxil)["BULL_QTY"]);
            DataRow slip = Assert.Single(Listed(DepotOutDal.DepotOut单据种类.零售单据).Tables["BUSIN_DEPOT_OUT"].Select());
            Assert.Equal(1, slip["IS_CHECK"]);
            DataTable pays = BusinGathering.GetBusinGather(code).Tables["BUSIN_GATHERING"];
            Assert.Equal(2, pays.Rows.Count);
            Assert.Equal(6m, Convert.ToDecimal(pays.Compute("SUM(AMOUNT)", "")));
        }

        [Fact]
        public void RetailSale_RefusesPaymentsThatDoNotMatchTheAmount()
        {
            ReceiveIntoStock("R1", new object[] { VitC, "B2", 5, 2m });

            // A payment of 5 against an amount of 2 × 3 = 6 is refused with this message before
            // anything is saved.
            Exception e = Assert.Throws<Exception>(() => DepotOut.DepotRetailSale(Slip("O1", 1,
                new[] { new object[] { StockId(VitC), 2, 0, 3m } }, new object[] { "现金", 5m }), "", 1, "张三"));

            Assert.Equal("单据支付的金额和发生额不符！请检查。", e.Message);
        }

        [Fact]
        public void RetailSale_FailedAuditRollsBackTheWholeSale()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 3, 12m }, new object[] { VitC, "B2", 5, 2m });

            // The payments of 15 + 9 × 3 = 42 match, so the sale gets past the payment check, but
            // 9 VitC packs exceed the 5 held. The audit failure must undo everything: the Amoxil
            // pack is not deducted and no retail slip remains.
            Exception e = Assert.Throws<Exception>(() => DepotOut.DepotRetailSale(Slip("O1", 1, new[] {
                new object[] { StockId(Amoxil), 1, 0, 15m },
                new object[] { StockId(VitC), 9, 0, 3m } }, new object[] { "现金", 42m }), "", 1, "张三"));

            Assert.Contains("库存数量不足", e.Message);
            Assert.Equal(3, StockRow(Amoxil)["BULL_QTY"]);
            Assert.Empty(Listed(DepotOutDal.DepotOut单据种类.零售单据).Tables["BUSIN_DEPOT_OUT"].Rows);
        }
    }
}
