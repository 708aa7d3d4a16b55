/*
 * Base class for the local-store tests. Its constructor runs before each test: it resets the store
 * file and cache, upgrades the schema with DDLTable.UpdateDB, and downloads two goods, Amoxil with
 * pack size 10 and VitC with pack size 0. The static helpers build goods downloads, new receipts
 * and new outbound slips in the exact DataSet shapes the bill layer expects. They also save and
 * audit receipts into stock and read back a goods item's single stock row. Because the tests share
 * one store file, tests using this base depend on this reset running first.
 */
using System;
using System.Data;
using System.IO;
using EvreVex.GspAccess.Bill;
using LocalDB.Dal;
using Mono.Data.Sqlite;

namespace EvreVex.Tests
{
    /// <summary>
    /// Each test starts on a fresh local store: gsp\xsxx.mdb emptied and rebuilt from the shipped
    /// gsp\xsxx.sql (in place, as the store's shared connection may still hold the file), the goods
    /// cache removed, the store upgraded, and two goods downloaded.
    /// </summary>
    public abstract class LocalStore
    {
        /// <summary>
        /// Goods codes reused in every helper and test; Receipt also picks the line's goods name by
        /// comparing against Amoxil.
        /// </summary>
        protected const int Amoxil = 1001, VitC = 1002;

        protected LocalStore()
        {
            Reset();
            // Runs after Reset so each test starts from the schema upgraded from the script, not
            // from the raw script.
            DDLTable.UpdateDB();
            InfoGoods.DownLoadInfoGoodsProc(Goods(
                new object[] { Amoxil, "阿莫西林胶囊", 10, 12.5m, "国药准字H001", "AMXL" },
                new object[] { VitC, "维生素C片", 0, 3m, "国药准字H002", "WSSC" }));
        }

        protected static string Dir
        {
            // The store and its gsp and Data folders sit beside the assembly that holds DDLTable.
            get { return Path.GetDirectoryName(typeof(DDLTable).Assembly.Location); }
        }

        protected static void Reset()
        {
            // Deleting the goods cache means a stale cache from an earlier test cannot satisfy a
            // later one.
            File.Delete(Path.Combine(Dir, "Data", "INFO_GOODS_SETING.data"));
            using (var cn = new SqliteConnection("Data Source=" + Path.Combine(Dir, "gsp", "xsxx.mdb")))
            {
                cn.Open();
                var tables = new DataTable();
                // Every table is dropped before the script runs. The file is emptied in place
                // rather than deleted, so a connection held by the store stays valid.
                new SqliteDataAdapter("SELECT name FROM sqlite_master WHERE type='table'", cn).Fill(tables);
                foreach (DataRow t in tables.Rows)
                    new SqliteCommand("DROP TABLE " + t[0], cn).ExecuteNonQuery();
                // The whole script goes through one command, so it must be a batch the SQLite
                // provider runs statement by statement.
                new SqliteCommand(File.ReadAllText(Path.Combine(Dir, "gsp", "xsxx.sql")), cn).ExecuteNonQuery();
            }
        }

        /// <summary>A goods download: GOODS_CODE, GOODS_NAME, SCALE, RETAIL_PRICE, PASS_NO, PHAM_INPUT.</summary>
        protected static DataTable Goods(params object[][] rows)
        {
            var t = new DataTable("INFO_GOODS_SETING");
            t.Columns.Add("GOODS_CODE", typeof(int));
            t.Columns.Add("GOODS_NAME");
            t.Columns.Add("SCALE", typeof(int));
            t.Columns.Add("RETAIL_PRICE", typeof(decimal));
            t.Columns.Add("PASS_NO");
            t.Columns.Add("PHAM_INPUT");
            // Each row array must follow the column order above, and the values must convert to
            // each column's type.
            foreach (object[] r in rows) t.Rows.Add(r);
            return t;
        }

        /// <summary>A new receipt with its lines (goods, batch, qty, price), as the entry form builds it.</summary>
        protected static DataSet Receipt(string id, params object[][] lines)
        {
            // Because 1=2 is never true, the query returns the tables' columns with no rows,
            // giving an empty structure to fill.
            DataSet ds = GspAccess.Dal.DepotIn.GetDepotInBySQL("1=2");
            ds.Tables.Add(GspAccess.Dal.DepotIn.GetDepotInGoodsBySQL("1=2"));
            DataRow m = ds.Tables["BUSIN_DEPOT_IN"].NewRow();
            m["ID"] = id;
            m["INPUT_DATE"] = new DateTime(2024, 3, 5);
            m["PROVIDER"] = 7;
            m["PROVIDER_NAME"] = "华东医药";
            m["IS_CHECK"] = 0;
            m["BILL_TYPE"] = 0;
            ds.Tables["BUSIN_DEPOT_IN"].Rows.Add(m);
            int item = 0;
            foreach (object[] l in lines)
            {
                DataRow d = ds.Tables["BUSIN_DEPOT_GOODS"].NewRow();
                d["ID"] = id;
                d["ITEM_ID"] = ++item;
                d["GOODS_CODE"] = l[0];
                // These casts unbox, so a line's goods and qty must be boxed ints and its price a
                // boxed decimal; 5 instead of 5m throws InvalidCastException.
                d["GOODS_NAME"] = (int)l[0] == Amoxil ? "阿莫西林胶囊" : "维生素C片";
                d["BATCH_NO"] = l[1];
                d["QTY"] = l[2];
                d["PRICE"] = l[3];
                // The amount is qty × price; 10 at 5m gives 50.
                d["AMOUNT"] = (int)l[2] * (decimal)l[3];
                d["FACTORY_ID"] = 3;
                d["FACTORY_NAME"] = "石药集团";
                // Acceptance ids are numbered per line, so the first line is "YS1"; DepotIn's
                // re-save test checks that value.
                d["ACCEPT_ID"] = "YS" + item;
                ds.Tables["BUSIN_DEPOT_GOODS"].Rows.Add(d);
            }
            return ds;
        }

        /// <summary>Saves and audits a receipt; returns its bill code.</summary>
        protected static string ReceiveIntoStock(string id, params object[][] lines)
        {
            // The bill is saved under code "RK-" + id, but it is audited by its ID, which is why
            // the two values differ.
            string code = DepotIn.DepotInUpdate("RK-" + id, Receipt(id, lines), 0);
            DepotIn.Auditing(id, 1, "张三");
            return code;
        }

        protected static DataRow StockRow(int goods)
        {
            DataRow[] rows = Stock.GetStockQuery(goods, null, null, null, null).Tables[0].Select();
            // Returns null unless exactly one stock row exists, so a goods item with two batches
            // gives null.
            return rows.Length == 1 ? rows[0] : null;
        }

        /// <summary>
        /// A new outbound slip from the empty structure GetDepotRetail gives, with lines
        /// (stock id, qty, is split, sale price) and payments (defray code, amount).
        /// </summary>
        protected static DataSet Slip(string id, int billClass, object[][] lines, params object[][] pays)
        {
            // GetDepotRetail gives the empty outbound structure with three tables: the slip, its
            // sale lines and its payments.
            DataSet ds = DepotOut.GetDepotRetail();
            DataRow m = ds.Tables["BUSIN_DEPOT_OUT"].NewRow();
            m["ID"] = id;
            m["BUYER_NAME"] = "仁和大药房";
            m["BILL_TYPE"] = 0;
            // The tests pass 0 for slips listed as wholesale and 1 for retail sales.
            m["BILL_CLASS"] = billClass;
            m["IS_CHECK"] = 0;
            m["TBSTATE"] = 0;
            ds.Tables["BUSIN_DEPOT_OUT"].Rows.Add(m);
            int item = 0;
            foreach (object[] l in lines)
            {
                DataRow d = ds.Tables["BUSIN_DEPOT_SALE"].NewRow();
                d["ID"] = id;
                d["ITEM_ID"] = ++item;
                d["STOCK_ID"] = l[0];
                d["QTY"] = l[1];
                d["IS_SPLIT"] = l[2];
                d["SALE_PRICE"] = l[3];
                // As with receipts, qty must be a boxed int and price a boxed decimal; 2 at 3m
                // gives an amount of 6.
                d["AMOUNT"] = (int)l[1] * (decimal)l[3];
                ds.Tables["BUSIN_DEPOT_SALE"].Rows.Add(d);
            }
            // Payment item ids restart at 1, separate from the line numbering.
            item = 0;
            foreach (object[] p in pays)
            {
                DataRow g = ds.Tables["BUSIN_GATHERING"].NewRow();
                g["ID"] = id;
                g["ITEM_ID"] = ++item;
                g["DEFRAY_CODE"] = p[0];
                g["AMOUNT"] = p[1];
                ds.Tables["BUSIN_GATHERING"].Rows.Add(g);
            }
            return ds;
        }
    }
}
