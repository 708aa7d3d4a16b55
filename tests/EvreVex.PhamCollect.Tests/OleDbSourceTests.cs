using System.Data;
using System.IO;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.Bill;
using Xunit;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// The business database as an OLE DB source, stored as the data-source dialog stores it when
    /// the OLE DB provider is picked: the SQLite file is read through the OLE DB stand-in.
    /// </summary>
    public class OleDbSourceTests
    {
        static readonly string Db = Path.Combine(Path.GetDirectoryName(typeof(OleDbSourceTests).Assembly.Location), "business-oledb.db");

        static OleDbSourceTests()
        {
            BusinessDb.Write(Db);
        }

        public OleDbSourceTests()
        {
            Confing.SetCnnCla("EvreVex.PhamCollect.OleDbDAL");
            DBConnection.SaveConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Db);
        }

        [Fact]
        public void Collector_ReadsSalesStockAndStoreOfTheDateRange()
        {
            Collector collector = new Collector();

            DataTable sales = collector.GetSaleData("2024-01-01", "2024-01-31").Tables[0];
            collector.GetStockData("2024-01-01", "2024-01-31");
            collector.GetStoreData();

            Assert.Equal(2, sales.Rows.Count);
            Assert.Equal(2, collector.SaleDataRow);
            Assert.Equal(2, collector.StockDataRow);
            Assert.Equal(3, collector.StoreDataRow);
        }

        [Fact]
        public void InterfaceSql_BindsTheNamedDatesByPosition()
        {
            DataSet sales = new Collector().GetSaleData(
                "SELECT * FROM SALEVIEW WHERE SUB_STORE = '01' AND SALE_DATE BETWEEN @BEGIN_DATE AND @END_DATE",
                "2024-02-01", "2024-02-29");

            DataRow sale = Assert.Single(sales.Tables[0].Select());
            Assert.Equal("XS0003", sale["SALE_NO"]);
        }
    }
}
