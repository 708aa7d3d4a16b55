// 示例：本地库（EvreVex，gsp\xsxx.mdb）升级库结构，下载药品与库存，保存并审核一张两种药品的
// 入库单，柜台零售一种药品（含支付），列出单据与库存，按零售单号查收款。
// 用法：MONO_IOMAP=all mono LocalStoreExample.exe
using System;
using System.Data;
using EvreVex.GspAccess.Bill;
using LocalDB.Dal;
using DepotInDal = EvreVex.GspAccess.Dal.DepotIn;
using DepotOutDal = EvreVex.GspAccess.Dal.DepotOut;

static class Program
{
    /// <summary>
    /// These goods codes tie the goods rows, the stock row, the receipt lines and the stock lookup
    /// for the sale to the same two items.
    /// </summary>
    const int Amoxil = 1001, VitC = 1002;

    static void Main()
    {
        // The schema upgrade runs before any data is downloaded or any bill is written.
        DDLTable.UpdateDB();
        Console.WriteLine("1. 升级本地库：版本 " + DbVer.GetDbVer());

        DataTable goods = new DataTable("INFO_GOODS_SETING");
        goods.Columns.Add("GOODS_CODE", typeof(int));
        goods.Columns.Add("GOODS_NAME");
        goods.Columns.Add("SCALE", typeof(int));
        goods.Columns.Add("RETAIL_PRICE", typeof(decimal));
        goods.Columns.Add("PASS_NO");
        goods.Columns.Add("PHAM_INPUT");
        goods.Rows.Add(Amoxil, "阿莫西林胶囊", 10, 12.5m, "国药准字H001", "AMXL");
        goods.Rows.Add(VitC, "维生素C片", 0, 3m, "国药准字H002", "WSSC");
        InfoGoods.DownLoadInfoGoodsProc(goods);
        Console.WriteLine("2. 下载药品（本地缓存 Data\\INFO_GOODS_SETING.data）：");
        // The goods are read back from the cache by the same name as the table passed to
        // DownLoadInfoGoodsProc.
        foreach (DataRow r in DataSetSerialize.DeSerialize("INFO_GOODS_SETING").Tables["INFO_GOODS_SETING"].Rows)
            Console.WriteLine("   " + r["GOODS_CODE"] + " " + r["GOODS_NAME"] + " 拆零 " + r["SCALE"] + " " + r["PASS_NO"]);

        // Stock starts with one batch, B1 of the first item: 10 units at cost 5 give an amount of
        // 50. The second item has no stock until the receipt's batch B2 is audited.
        DataTable stock = new DataTable();
        stock.Columns.Add("STOCK_ID");
        stock.Columns.Add("GOODS_CODE", typeof(int));
        stock.Columns.Add("GOODS_NAME");
        stock.Columns.Add("BATCH_NO");
        stock.Columns.Add("BULL_QTY", typeof(int));
        stock.Columns.Add("AMOUNT", typeof(decimal));
        stock.Columns.Add("CONST_PRICE", typeof(decimal));
        stock.Rows.Add("S1", Amoxil, "阿莫西林胶囊", "B1", 10, 50m, 5m);
        Stock.DownLoadStockProc(stock);
        // GetStockQuery is called with 0 and nulls here and in PrintStock to list the stock.
        Console.WriteLine("3. 下载库存：" + Stock.GetStockQuery(0, null, null, null, null).Tables[0].Rows.Count + " 条");
        PrintStock();

        // 入库单：主表一行、明细两行（药品、批号、数量、单价），ID 每次新生成
        string inId = Guid.NewGuid().ToString("N");
        // The filter "1=2" matches no row, so each call returns only the table layout. The line
        // table is added to the same DataSet, so the header and its lines are saved together.
        DataSet receipt = DepotInDal.GetDepotInBySQL("1=2");
        receipt.Tables.Add(DepotInDal.GetDepotInGoodsBySQL("1=2"));
        DataRow m = receipt.Tables["BUSIN_DEPOT_IN"].NewRow();
        m["ID"] = inId;
        m["INPUT_DATE"] = DateTime.Now;
        m["PROVIDER"] = 7;
        m["PROVIDER_NAME"] = "华东医药";
        m["IS_CHECK"] = 0;
        m["BILL_TYPE"] = 0;
        receipt.Tables["BUSIN_DEPOT_IN"].Rows.Add(m);
        // Line amounts come from AddReceiptLine: 10 × 7 = 70 for the first item and 5 × 2 = 10 for
        // the second.
        AddReceiptLine(receipt, inId, 1, Amoxil, "阿莫西林胶囊", "B1", 10, 7m);
        AddReceiptLine(receipt, inId, 2, VitC, "维生素C片", "B2", 5, 2m);
        // The receipt is saved first, and its bill code is returned. The audit is then done by the
        // generated ID, and stock is printed again to compare with the earlier listing.
        string inCode = DepotIn.DepotInUpdate("", receipt, 0);
        Console.WriteLine("4. 保存入库单：" + inCode);
        Console.WriteLine("   审核入库单：" + DepotIn.Auditing(inId, 1, "张三"));
        PrintStock();

        // 零售单：维生素C片 2 片 × 3 元，现金支付 6 元；保存即审核扣库存
        DataSet sale = DepotOut.GetDepotRetail();
        // The one outId links the header, the sale line and the payment row through their ID
        // columns.
        string outId = Guid.NewGuid().ToString("N");
        DataRow o = sale.Tables["BUSIN_DEPOT_OUT"].NewRow();
        o["ID"] = outId;
        o["BUYER_NAME"] = "零售顾客";
        o["BILL_TYPE"] = 0;
        o["BILL_CLASS"] = 1;
        o["IS_CHECK"] = 0;
        o["TBSTATE"] = 0;
        sale.Tables["BUSIN_DEPOT_OUT"].Rows.Add(o);
        DataRow d = sale.Tables["BUSIN_DEPOT_SALE"].NewRow();
        d["ID"] = outId;
        d["ITEM_ID"] = 1;
        // Rows[0] assumes that batch B2 of the second item is in stock, which depends on the
        // receipt audited above.
        d["STOCK_ID"] = Stock.GetStockQuery(VitC, null, "B2", null, null).Tables[0].Rows[0]["STOCK_ID"];
        d["QTY"] = 2;
        d["IS_SPLIT"] = 0;
        d["SALE_PRICE"] = 3m;
        // The line amount 6 is 2 × 3, and the cash payment below is also 6.
        d["AMOUNT"] = 6m;
        sale.Tables["BUSIN_DEPOT_SALE"].Rows.Add(d);
        DataRow g = sale.Tables["BUSIN_GATHERING"].NewRow();
        g["ID"] = outId;
        g["ITEM_ID"] = 1;
        g["DEFRAY_CODE"] = "现金";
        g["AMOUNT"] = 6m;
        sale.Tables["BUSIN_GATHERING"].Rows.Add(g);
        // The returned sale code is the key that is used later for the payment lookup.
        string saleCode = DepotOut.DepotRetailSale(sale, "", 1, "张三");
        Console.WriteLine("5. 零售：" + saleCode);

        Console.WriteLine("6. 今日入库单：");
        DataSet ins = DepotIn.GetDepotIn(DateTime.Today, null, 0, 0, DepotInDal.DepotIn单据类型.全部, DepotInDal.DepotIn审核标记.全部);
        foreach (DataRow r in ins.Tables["BUSIN_DEPOT_IN"].Rows)
        {
            Console.WriteLine("   " + r["BILL_CODE"] + " " + r["PROVIDER_NAME"] + " 审核=" + r["IS_CHECK"] + " 审核人=" + r["ASSESSOR_NAME"]);
            // The relation names used with GetChildRows must exist in the DataSet that the query
            // returns.
            foreach (DataRow l in r.GetChildRows("FK_IN_GOODS_REF_IN"))
                Console.WriteLine("     " + l["GOODS_NAME"] + " 批号" + l["BATCH_NO"] + " " + l["QTY"] + " × " + l["PRICE"]);
        }
        Console.WriteLine("   今日零售单：");
        DataSet outs = DepotOut.GetDepotOut(DateTime.Today, null, null, null, DepotOutDal.DepotOut审核标记.全部,
            DepotOutDal.DepotOut单据种类.零售单据, DepotOutDal.DepotOut单据类型.全部);
        foreach (DataRow r in outs.Tables["BUSIN_DEPOT_OUT"].Rows)
        {
            Console.WriteLine("   " + r["CILL_CODE"] + " " + r["BUYER_NAME"] + " 审核=" + r["IS_CHECK"]);
            foreach (DataRow l in r.GetChildRows("FK_OUT_GOODS_REF_ITEM"))
                Console.WriteLine("     " + l["GOODS_NAME"] + " " + l["QTY"] + " × " + l["SALE_PRICE"] + " 成本 " + l["COST_AMOUNT"]);
        }

        Console.WriteLine("7. 库存：");
        PrintStock();

        Console.WriteLine("8. 收款查询 " + saleCode + "：");
        foreach (DataRow r in BusinGathering.GetBusinGather(saleCode).Tables["BUSIN_GATHERING"].Rows)
            Console.WriteLine("   " + r["DEFRAY_CODE"] + " " + r["AMOUNT"]);
    }

    /// <summary>
    /// AMOUNT is derived as quantity × price. ACCEPT_ID is built from the line number, giving YS1
    /// and YS2, and the factory fields are the same on every line.
    /// </summary>
    static void AddReceiptLine(DataSet ds, string id, int item, int goodsCode, string name, string batch, int qty, decimal price)
    {
        DataRow d = ds.Tables["BUSIN_DEPOT_GOODS"].NewRow();
        d["ID"] = id;
        d["ITEM_ID"] = item;
        d["GOODS_CODE"] = goodsCode;
        d["GOODS_NAME"] = name;
        d["BATCH_NO"] = batch;
        d["QTY"] = qty;
        d["PRICE"] = price;
        d["AMOUNT"] = qty * price;
        d["FACTORY_ID"] = 3;
        d["FACTORY_NAME"] = "石药集团";
        d["ACCEPT_ID"] = "YS" + item;
        ds.Tables["BUSIN_DEPOT_GOODS"].Rows.Add(d);
    }

    static void PrintStock()
    {
        foreach (DataRow r in Stock.GetStockQuery(0, null, null, null, null).Tables[0].Rows)
            Console.WriteLine("   " + r["GOODS_NAME"] + " 批号" + r["BATCH_NO"] + " 整 " + r["BULL_QTY"] + " 零 " + r["SPLIT_QTY"]
                + " 成本价 " + r["CONST_PRICE"] + " 金额 " + r["AMOUNT"]);
    }
}
