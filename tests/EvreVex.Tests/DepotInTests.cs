/*
 * Tests the receipt (inbound) bill layer against the fresh local store that LocalStore's
 * constructor builds. Receipts are created by the Receipt and ReceiveIntoStock helpers. The tests
 * check that saving, listing and deleting work together, and that re-saving keeps each line's
 * acceptance id. They also check that two offline saves get distinct codes and that audit merges
 * stock at average cost and refuses a second audit. Finally, syncing renames a receipt and its
 * lines and takes it off the offline list.
 */
using System;
using System.Data;
using EvreVex.GspAccess.Bill;
using Xunit;
using DepotIn单据类型 = EvreVex.GspAccess.Dal.DepotIn.DepotIn单据类型;
using DepotIn审核标记 = EvreVex.GspAccess.Dal.DepotIn.DepotIn审核标记;

namespace EvreVex.Tests
{
    /// <summary>
    /// Inherits the fresh-store setup, so every test starts with an empty store and only the two
    /// downloaded goods.
    /// </summary>
    public class DepotInTests : LocalStore
    {
        [Fact]
        public void Receipt_IsSavedListedAndDeleted()
        {
            DepotIn.DepotInUpdate("RK-1", Receipt("R1", new object[] { Amoxil, "B1", 10, 5m }), 0);

            DataSet list = DepotIn.GetDepotIn(null, null, Amoxil, 7, DepotIn单据类型.入库单据, DepotIn审核标记.新单据);
            DataRow bill = Assert.Single(list.Tables["BUSIN_DEPOT_IN"].Select());
            Assert.Equal("RK-1", bill["BILL_CODE"]);
            // The line must be reachable through the FK_IN_GOODS_REF_IN relation, so the listed
            // DataSet carries master and lines linked.
            Assert.Single(bill.GetChildRows("FK_IN_GOODS_REF_IN"));

            DepotIn.DepotInDelete("RK-1");
            Assert.Empty(DepotIn.GetDepotIn(0, 0).Tables["BUSIN_DEPOT_IN"].Rows);
        }

        [Fact]
        public void Save_KeepsTheAcceptanceIdOfEachLine()
        {
            DataSet ds = Receipt("R1", new object[] { Amoxil, "B1", 10, 5m });
            DepotIn.DepotInUpdate("RK-1", ds, 0);
            // The receipt is saved a second time from the DataSet read back, not the one built by
            // hand. ACCEPT_ID must survive that round trip; the Receipt helper set it to "YS1".
            DepotIn.DepotInUpdate("RK-1", DepotIn.GetDepotIn(0, 0), 0);

            DataRow line = DepotIn.GetDepotIn(0, 0).Tables["BUSIN_DEPOT_GOODS"].Rows[0];
            Assert.Equal("YS1", line["ACCEPT_ID"]);
        }

        [Fact]
        public void OfflineReceiptsSavedInTheSameSecond_GetCodesOfTheirOwn()
        {
            // An empty code makes the save produce one; two saves run back to back, likely in the
            // same second, must still get different codes and two bills.
            string a = DepotIn.DepotInUpdate("", Receipt("", new object[] { Amoxil, "B1", 10, 5m }), 0);
            string b = DepotIn.DepotInUpdate("", Receipt("", new object[] { VitC, "B2", 4, 2m }), 0);

            Assert.NotEqual(a, b);
            Assert.Equal(2, DepotIn.GetDepotIn(0, 0).Tables["BUSIN_DEPOT_IN"].Rows.Count);
        }

        [Fact]
        public void Audit_AddsBothGoodsToStockAtAverageCost()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 10, 5m }, new object[] { VitC, "B2", 4, 2m });
            // Amoxil 10 at 5 plus 10 at 7 gives 20 units costing 120, so the expected average cost
            // is 120 / 20 = 6. VitC 4 at 2 is unchanged.
            ReceiveIntoStock("R2", new object[] { Amoxil, "B1", 10, 7m });

            Assert.Equal(20, StockRow(Amoxil)["BULL_QTY"]);
            Assert.Equal(6m, StockRow(Amoxil)["CONST_PRICE"]);
            Assert.Equal(4, StockRow(VitC)["BULL_QTY"]);
            Assert.Equal(2m, StockRow(VitC)["CONST_PRICE"]);
            // Auditing R2 a second time must throw with this exact message, whose text says the
            // bill is already audited. Stock is not counted twice.
            Exception again = Assert.Throws<Exception>(() => DepotIn.Auditing("R2", 1, "张三"));
            Assert.Equal("单据已经审核，不需再次审核！", again.Message);
        }

        [Fact]
        public void SyncSign_RenamesTheReceiptAndMarksItUploaded()
        {
            ReceiveIntoStock("R1", new object[] { Amoxil, "B1", 10, 5m });
            DataRow bill = DepotIn.GetOffLineDepotIn().Tables["BUSIN_DEPOT_IN"].Rows[0];

            // The offline code RK-R1 is replaced by RK2024001 on the bill and on its line. The old
            // code is kept in REMARK, and the bill leaves the offline list.
            DepotIn.SyncSignDepotIn(bill, "RK-R1", "RK2024001");

            Assert.Empty(DepotIn.GetOffLineDepotIn().Tables["BUSIN_DEPOT_IN"].Rows);
            DataRow signed = DepotIn.GetDepotIn(1, 0).Tables["BUSIN_DEPOT_IN"].Rows[0];
            Assert.Equal("RK2024001", signed["BILL_CODE"]);
            Assert.Contains("离线单据[RK-R1]", signed["REMARK"].ToString());
            Assert.Equal("RK2024001", signed.GetChildRows("FK_IN_GOODS_REF_IN")[0]["BILL_CODE"]);
        }
    }
}
