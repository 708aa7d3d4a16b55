/*
 * Tests that sales are collected through the Oracle data-access class against a fresh business
 * database file built for each test class. The fixture writes that file and builds a connection
 * string for it. Before each test, the test class's constructor registers that string under both
 * the default and data-class-5 settings. Through those settings, both Collector's fixed sale
 * queries and Collect's caller-written SQL reach the file. The tests check the sale numbers that
 * come back, how date placeholders are bound, and that a bad query surfaces the server's own error
 * text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.Bill;
using Xunit;
using static EvreVex.PhamCollect.Tests.BusinessDb;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// A fresh test business database for the Oracle stand-in (stubs/OracleClient), for the tests
    /// of one class.
    /// </summary>
    public sealed class OracleBusinessDb : IDisposable
    {
        /// <summary>
        /// The data class under which the second set of connection settings is saved;
        /// Collect.GetSaleData calls pass it so they use these settings.
        /// </summary>
        public const int DataClass = 5;
        public readonly string ConnectionString;
        /// <summary>
        /// A unique temp path per fixture, so test classes running side by side never share or
        /// overwrite each other's database file.
        /// </summary>
        readonly string db = Path.Combine(Path.GetTempPath(), "oracle-" + Guid.NewGuid().ToString("N") + ".db");

        public OracleBusinessDb()
        {
            // The file has to exist before any test connects, because the connection string only
            // points at it.
            BusinessDb.Write(db);
            ConnectionString = "Data Source=" + db + ";User ID=pharm;Password=pharm";
        }

        public void Dispose()
        {
            // Runs once, after the last test of the class, since xUnit creates one fixture per
            // class and shares it across that class's tests.
            File.Delete(db);
        }
    }

    /// <summary>
    /// Collection through the Oracle source (OracleDAL, DbHelperOra, System.Data.OracleClient),
    /// on the same views as the ODBC tests.
    /// </summary>
    public class OracleCollectTests : IClassFixture<OracleBusinessDb>
    {
        const string Begin = "2024-01-01 00:00:00";
        const string End = "2024-01-31 23:59:59";

        /// <summary>
        /// xUnit builds a new instance for each test, so the settings are saved again before every
        /// test. The class name is set first and the connection string second, for the default
        /// settings and then for data class 5.
        /// </summary>
        public OracleCollectTests(OracleBusinessDb source)
        {
            Confing.SetCnnCla("EvreVex.PhamCollect.OracleDAL");
            DBConnection.SaveConnectionString(source.ConnectionString);
            Confing.SetCnnCla("EvreVex.PhamCollect.OracleDAL", OracleBusinessDb.DataClass);
            DBConnection.SaveConnectionString(source.ConnectionString, OracleBusinessDb.DataClass);
        }

        [Fact]
        public void SalesOfADateRange()
        {
            Collector collector = new Collector();
            DataSet ds = collector.GetSaleData(Begin, End);
            Assert.Equal(new[] { "XS0001", "XS0002" }, Column(ds, "SALE_NO"));
            // SaleDataRow is read from the collector after the call, and it must match the two
            // rows returned for January.
            Assert.Equal(2, collector.SaleDataRow);
        }

        [Fact]
        public void InterfaceSqlTakesTheDateRange()
        {
            // The placeholder is written in lower case here, yet the query still filters by date.
            // This shows placeholder names are matched without regard to case; with QTY > 6, only
            // XS0001 is left.
            DataSet ds = new Collect().GetSaleData(
                "select SALE_NO, QTY from SALEVIEW where SALE_DATE >= @begin_date and SALE_DATE <= @END_DATE and QTY > 6", Begin, End, OracleBusinessDb.DataClass);
            Assert.Equal(new[] { "XS0001" }, Column(ds, "SALE_NO"));
            // Literals keep their case.
            ds = new Collect().GetSaleData(
                "select SALE_NO from SALEVIEW where SALE_DATE >= @BEGIN_DATE and SALE_DATE <= @END_DATE and SPEC = '0.25g*24粒'", Begin, End, OracleBusinessDb.DataClass);
            Assert.Equal(new[] { "XS0001" }, Column(ds, "SALE_NO"));
        }

        [Fact]
        public void SalesOfASubStoreBindTheDates()
        {
            // Collector's sub-store query binds :BEGIN_DATE, :END_DATE and :SUB_STORE.
            Collector collector = new Collector();
            Assert.Equal(new[] { "XS0002" }, Column(collector.GetSubSaleData(Begin, End, "02"), "SALE_NO"));
            // A February range returns no rows for sub-store 02. This shows the dates are really
            // bound, not ignored.
            Assert.Empty(collector.GetSubSaleData("2024-02-01 00:00:00", "2024-02-28 23:59:59", "02").Tables[0].Rows);
        }

        [Fact]
        public void BadSqlGivesTheServersError()
        {
            // A missing view surfaces as a plain Exception whose message carries the database's
            // own text, rather than an empty result.
            Exception ex = Assert.Throws<Exception>(() => new Collect().GetSaleData(
                "select * from NO_SUCH_VIEW where SALE_DATE >= @BEGIN_DATE and SALE_DATE <= @END_DATE", Begin, End, OracleBusinessDb.DataClass));
            Assert.Contains("no such table: NO_SUCH_VIEW", ex.Message);
        }
    }
}
