/*
 * Reads the three sheet groups of ExcelImport.xls with ExcelHandler's ReadExcel, ReadMAExcel and
 * ReadHExcel. Each call takes the workbook path and three sheet names. The tests check typed
 * values in the resulting sales, stock and store data sets and the date properties. The failure
 * cases check the false return value and the text left in ReadFailHint.
 */
using System;
using System.Data;
using System.IO;
using EvreVex.PhamCollect.Bill;
using Xunit;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// ExcelImport.xls (next to this assembly) holds a header row and data rows per sheet:
    /// 销售/进货/库存 (pharmacy layout), 器械进货/器械销售/器械库存 (instruments), 物料进货/物料销售/
    /// 物料库存 (materials), and 器械进货错, whose second data row has the quantity "十". Dates are
    /// date cells, except the second 销售 row, which has them as text.
    /// </summary>
    public class ExcelImportTests
    {
        /// <summary>
        /// The workbook is resolved next to the test assembly, so the tests do not depend on the
        /// working directory.
        /// </summary>
        static readonly string Book = Path.Combine(Path.GetDirectoryName(typeof(ExcelImportTests).Assembly.Location), "ExcelImport.xls");

        [Fact]
        public void ReadExcel_ReadsThePharmacySheets()
        {
            ExcelHandler excel = new ExcelHandler();

            Assert.True(excel.ReadExcel(Book, "销售", "进货", "库存"));

            DataTable sales = excel.SaleDataSet.Tables[0];
            Assert.Equal(2, sales.Rows.Count);
            // SaleDate is 5 March 2024, and the second row's date, which the sheet stores as text,
            // still comes back as a DateTime.
            Assert.Equal(new DateTime(2024, 3, 5), excel.SaleDate);
            Assert.Equal(new DateTime(2024, 3, 6), sales.Rows[1]["SALE_DATE"]);
            // Codes come back as strings and quantities as doubles (1.5, 30.0); the values are
            // compared as boxed objects, so an int would not match.
            Assert.Equal("1001", sales.Rows[0]["PHAM_CODE"]);
            Assert.Equal(1.5, sales.Rows[1]["QTY"]);
            Assert.Equal(30.0, excel.StockDataSet.Tables[0].Rows[0]["QTY"]);
            Assert.Equal("B1", excel.StoreDataSet.Tables[0].Rows[0]["BATCH_NO"]);
        }

        [Fact]
        public void ReadMAExcel_ReadsTheInstrumentSheets()
        {
            ExcelHandler excel = new ExcelHandler();

            Assert.True(excel.ReadMAExcel(Book, "器械进货", "器械销售", "器械库存"));

            // The instrument layout has its own columns, such as REGIST_NO, and StockDate is taken
            // from the purchase sheet.
            Assert.Equal("械注准2024001", excel.StockDataSet.Tables[0].Rows[0]["REGIST_NO"]);
            Assert.Equal(20.0, excel.SaleDataSet.Tables[0].Rows[0]["QTY"]);
            Assert.Equal(80.0, excel.StoreDataSet.Tables[0].Rows[0]["QTY"]);
            Assert.Equal(new DateTime(2024, 3, 5), excel.StockDate);
        }

        [Fact]
        public void ReadHExcel_ReadsTheMaterialSheets()
        {
            ExcelHandler excel = new ExcelHandler();

            Assert.True(excel.ReadHExcel(Book, "物料进货", "物料销售", "物料库存"));

            // The material purchase sheet's MAKE_DATE is read as a DateTime.
            Assert.Equal(new DateTime(2024, 1, 10), excel.StockDataSet.Tables[0].Rows[0]["MAKE_DATE"]);
            Assert.Equal(6.0, excel.SaleDataSet.Tables[0].Rows[0]["QTY"]);
            Assert.Equal("W01", excel.StoreDataSet.Tables[0].Rows[0]["GOODS_CODE"]);
        }

        [Fact]
        public void BadQuantity_IsReportedWithItsRow()
        {
            ExcelHandler excel = new ExcelHandler();

            // The bad quantity in the second data row makes the whole read fail; the hint counts
            // the header row, so that data row is reported as row 3.
            Assert.False(excel.ReadMAExcel(Book, "器械进货错", "器械销售", "器械库存"));

            Assert.Equal("进货数据中的“进货数量”列的第3行有误！", excel.ReadFailHint);
        }

        [Fact]
        public void MissingSheets_CountAsEmpty()
        {
            ExcelHandler excel = new ExcelHandler();

            Assert.True(excel.ReadExcel(Book, "销售", "无此表", "库存"));
            // A missing sheet leaves its data set null while the read still succeeds; when none of
            // the three sheets exist, the read returns false with the no-content hint.
            Assert.Null(excel.StockDataSet);

            Assert.False(excel.ReadExcel(Book, "甲", "乙", "丙"));
            Assert.Equal("选定的Excel文件中无内容.", excel.ReadFailHint);
        }
    }
}
