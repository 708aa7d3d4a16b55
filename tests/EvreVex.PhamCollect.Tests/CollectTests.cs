/*
 * Tests Collect, which takes a data class number, and Collector, which uses the default source,
 * against the SQLite business database reached over ODBC. The constructor calls OdbcSource.Use so
 * that both the default source and data class 1 point at that file before each test. The tests
 * cover sales, purchases and stock for January 2024, per-store subsets, and instrument data. They
 * also cover caller-supplied SQL using @BEGIN_DATE and @END_DATE, zipped results, grid headers,
 * and the SQL runner and its form.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvreVex.BaseVFL;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.Bill;
using Xunit;
using static EvreVex.PhamCollect.Tests.BusinessDb;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// Collection from the ODBC business database through Collect (per data class) and Collector
    /// (default source).
    /// </summary>
    public class CollectTests
    {
        /// <summary>
        /// Inclusive text bounds covering the whole of January 2024; End reaches the last second,
        /// so rows dated on the 31st are included.
        /// </summary>
        const string Begin = "2024-01-01 00:00:00";
        const string End = "2024-01-31 23:59:59";
        /// <summary>
        /// Data class 1 is the class OdbcSource.Use configures, so Collect reads the same file as
        /// Collector.
        /// </summary>
        const int DataClass = OdbcSource.DataClass;

        public CollectTests()
        {
            // xUnit creates a new instance for each test, so this rewrites the settings before
            // every test, including any that DataSourceTests changed.
            OdbcSource.Use();
        }

        static DataGridView Grid(DataTable table)
        {
            // Giving the unparented grid its own BindingContext lets it bind to the table and
            // create columns named after the fields, which the header tests then look up.
            DataGridView grid = new DataGridView();
            grid.BindingContext = new BindingContext();
            grid.DataSource = table;
            return grid;
        }

        [Fact]
        public void SalesOfADateRange()
        {
            Collector collector = new Collector();
            DataSet ds = collector.GetSaleData(Begin, End);
            Assert.Equal(new[] { "XS0001", "XS0002" }, Column(ds, "SALE_NO"));
            // SaleDataRow holds the row count of the latest sales fetch, here the two January
            // sales.
            Assert.Equal(2, collector.SaleDataRow);
            Assert.Equal("阿莫西林胶囊", ds.Tables[0].Select("SALE_NO = 'XS0001'")[0]["PHAM_NAME"]);
        }

        [Fact]
        public void PurchasesOfADateRange()
        {
            Collect collect = new Collect();
            DataSet ds = collect.GetStockData(Begin, End, DataClass);
            Assert.Equal(new[] { "JH0001", "JH0002" }, Column(ds, "BUY_NO"));
            Assert.Equal(2, collect.StockDataRow);
        }

        [Fact]
        public void StockOnHand()
        {
            Collect collect = new Collect();
            DataSet ds = collect.GetStoreData(DataClass);
            Assert.Equal(new[] { "YP001", "YP002", "YP003" }, Column(ds, "PHAM_CODE"));
            Assert.Equal(3, collect.StoreDataRow);
        }

        [Fact]
        public void SubStoreDataFillsItsOwnKind()
        {
            Collect collect = new Collect();
            // Store code 01 limits each kind to that store's rows, and each call sets only its own
            // counter, so afterwards the three counters read 1, 1 and 2.
            Assert.Equal(new[] { "XS0001" }, Column(collect.GetSubSaleData(Begin, End, DataClass, "01"), "SALE_NO"));
            Assert.Equal(new[] { "JH0001" }, Column(collect.GetSubStockData(Begin, End, DataClass, "01"), "BUY_NO"));
            Assert.Equal(new[] { "YP001", "YP003" }, Column(collect.GetSubStoreData(DataClass, "01"), "PHAM_CODE"));
            Assert.Equal(new[] { 1, 1, 2 }, new[] { collect.SaleDataRow, collect.StockDataRow, collect.StoreDataRow });
            // SaleDS keeps the latest sales result, which is the sub-store fetch just made.
            Assert.Equal(new[] { "XS0001" }, Column(collect.SaleDS, "SALE_NO"));

            Collector collector = new Collector();
            collector.GetSubSaleData(Begin, End, "02");
            collector.GetSubStoreData("02");
            Assert.Equal(new[] { "XS0002" }, Column(collector.SaleDS, "SALE_NO"));
            Assert.Equal(new[] { "YP002" }, Column(collector.StoreDS, "PHAM_CODE"));
            // Only sales and store were fetched on this Collector, so StockDS is still null.
            Assert.Null(collector.StockDS);
        }

        [Fact]
        public void InstrumentSalesPurchasesAndStock()
        {
            Collect collect = new Collect();
            Assert.Equal(new[] { "QXS001" }, Column(collect.GetInstrumentSaleData(Begin, End, DataClass), "SALE_NO"));
            Assert.Equal(new[] { "QJH001" }, Column(collect.GetInstrumentStockData(Begin, End, DataClass), "BUY_NO"));
            Assert.Equal(new[] { "QX001", "QX002" }, Column(collect.GetInstrumentStoreData(DataClass), "INSTRUMENT_CODE"));
        }

        [Fact]
        public void InterfaceSqlTakesTheDateRange()
        {
            // The caller's SQL uses both date parameters, and the extra QTY > 6 condition leaves
            // only XS0001 of the two January sales.
            DataSet ds = new Collect().GetSaleData(
                "select * from SALEVIEW where SALE_DATE >= @BEGIN_DATE and SALE_DATE <= @END_DATE and QTY > 6", Begin, End, DataClass);
            Assert.Equal(new[] { "XS0001" }, Column(ds, "SALE_NO"));
        }

        [Fact]
        public void InterfaceSqlWithoutEndDateIsRefused()
        {
            // SQL without @END_DATE is refused with an exception of exactly type Exception, whose
            // message contains the checked text.
            Exception ex = Assert.Throws<Exception>(() =>
                new Collect().GetSaleData("select * from SALEVIEW where SALE_DATE >= @BEGIN_DATE", Begin, End, DataClass));
            Assert.Contains("没有终止日期", ex.Message);
        }

        [Fact]
        public void ZippedPurchasesUnzipToTheSameRows()
        {
            Collector collector = new Collector();
            // The zipped variant takes DateTime bounds instead of strings; unzipping with
            // DataSetUnZip must give back the same rows, and the first row must equal the one kept
            // in StockDS.
            byte[] zip = collector.GetStockDataZiped(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31, 23, 59, 59));
            DataSet back = DataSetUnZip.GetDataSetFromBytes(zip);
            Assert.Equal(new[] { "JH0001", "JH0002" }, Column(back, "BUY_NO"));
            Assert.Equal(collector.StockDS.Tables[0].Rows[0].ItemArray, back.Tables[0].Rows[0].ItemArray);
        }

        [Fact]
        public void SalesGridGetsChineseHeaders()
        {
            DataTable table = new Collect().GetSaleData(Begin, End, DataClass).Tables[0];
            DataGridView grid = Grid(table);
            Collect.SetSalesHeaderText(table, grid);
            Assert.Equal("销售日期", grid.Columns["SALE_DATE"].HeaderText);
            Assert.Equal("药品名称", grid.Columns["PHAM_NAME"].HeaderText);
            // Besides setting the header text, SetSalesHeaderText moves PHAM_NAME to display index
            // 3 (the fourth position) and hides SUB_STORE.
            Assert.Equal(3, grid.Columns["PHAM_NAME"].DisplayIndex);
            Assert.False(grid.Columns["SUB_STORE"].Visible);
        }

        [Fact]
        public void MissingRequiredColumnsAreNamed()
        {
            // The select list leaves out PASS_NO and QTY, and the error names each missing column
            // as its header text followed by the field name in brackets, in this order.
            DataTable table = new Collector().GetStockData(
                "select PURCHASE_DATE, BUY_NO, PHAM_CODE, PHAM_NAME, BATCH_NO, VALIDITY, PRODUCER, SPEC, UNIT, PROVIDER_CODE, PROVIDER_NAME, PROPERTY from STOCKVIEW where PURCHASE_DATE between @BEGIN_DATE and @END_DATE",
                Begin, End).Tables[0];
            Exception ex = Assert.Throws<Exception>(() => Collector.SetStockHeaderText(table, Grid(table)));
            Assert.Contains("批准文号[PASS_NO]、进货数量[QTY]", ex.Message);
        }

        [Fact]
        public void TypedSqlIsRun()
        {
            // Bill.QuerySQL runs the statement as written against the default source; store 02 has
            // one item.
            DataSet ds = new Bill.QuerySQL().GetDataSet("select PHAM_NAME from STOREVIEW where SUB_STORE = '02'");
            Assert.Equal(new[] { "复方甘草片" }, Column(ds, "PHAM_NAME"));
        }

        [Fact]
        public void SqlFormHandsOnTheTypedSql()
        {
            string received = null;
            using (sqlForm form = new sqlForm())
            {
                // The event receives the SQL set through SeletSQL when the qryBbutton child is
                // pressed; Controls[...] looks only at the form's direct children.
                form.QuerySelectSQL += sql => received = sql;
                form.SeletSQL = "select * from STOREVIEW";
                form.Show();
                ((Button)form.Controls["qryBbutton"]).PerformClick();
            }
            Assert.Equal("select * from STOREVIEW", received);
        }
    }
}
