/*
 * Tests sales collection through the SQL Server data-access class. The fixture launches
 * SqlServerStandIn.exe under mono on a free loopback port and serves a fresh business database
 * file from it. The fixture waits for the server's first line of output before it exposes a
 * connection string, so no test connects too early. Before each test, the test class registers
 * that string for the default settings and for data class 4. The tests check row contents, the
 * .NET types of the values, the date binding of caller SQL, sub-store filtering and error text.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EvreVex.DBUtility;
using EvreVex.PhamCollect.Bill;
using Xunit;
using static EvreVex.PhamCollect.Tests.BusinessDb;

namespace EvreVex.PhamCollect.Tests
{
    /// <summary>
    /// The SQL Server stand-in (bin/SqlServerStandIn.exe) on a free loopback port, serving a fresh
    /// test business database, for the tests of one class.
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        /// <summary>
        /// The data class whose settings the Collect.GetSaleData calls in these tests select.
        /// </summary>
        public const int DataClass = 4;
        public readonly string ConnectionString;
        readonly string db = Path.Combine(Path.GetTempPath(), "sqlserver-" + Guid.NewGuid().ToString("N") + ".db");
        /// <summary>
        /// The child process serving the database; Dispose kills and releases it.
        /// </summary>
        readonly Process server;

        public SqlServerStandIn()
        {
            BusinessDb.Write(db);
            // Binding to port 0 makes the OS assign an unused port. The port is read and the
            // listener stopped so the child process can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(Path.GetDirectoryName(typeof(SqlServerStandIn).Assembly.Location), "SqlServerStandIn.exe");
            // The exe path and the database path are quoted so that paths containing spaces reach
            // the child as single arguments.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + db + "\"");
            psi.UseShellExecute = false;
            // Standard output is redirected so the first line the server writes can serve as its
            // ready signal.
            psi.RedirectStandardOutput = true;
            server = Process.Start(psi);
            var listening = server.StandardOutput.ReadLineAsync();
            // If no line arrives within 30 seconds, or the stream closes first (the result is then
            // null), the process is cleaned up and construction fails. Otherwise every test would
            // fail on connection errors.
            if (!listening.Wait(TimeSpan.FromSeconds(30)) || listening.Result == null)
            {
                Dispose();
                throw new InvalidOperationException("SqlServerStandIn did not start");
            }
            // The host and port are joined by a comma, the form SqlClient uses in Data Source; the
            // catalog and credentials are the ones the served database answers to.
            ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=business;User ID=sa;Password=sa";
        }

        public void Dispose()
        {
            // Kill is skipped if the server has already exited. WaitForExit then gives it up to 10
            // s, so the process has ended before its database file is deleted.
            if (!server.HasExited) server.Kill();
            server.WaitForExit(10000);
            server.Dispose();
            File.Delete(db);
        }
    }

    /// <summary>
    /// Collection through the SQL Server source (SQLServerDAL, DbHelperSQL, System.Data.SqlClient),
    /// the settings pointing at the stand-in.
    /// </summary>
    public class SqlServerCollectTests : IClassFixture<SqlServerStandIn>
    {
        const string Begin = "2024-01-01 00:00:00";
        const string End = "2024-01-31 23:59:59";

        public SqlServerCollectTests(SqlServerStandIn server)
        {
            // Settings are saved for both the default and data class 4, so Collector and Collect
            // both reach the same server.
            Confing.SetCnnCla("EvreVex.PhamCollect.SQLServerDAL");
            DBConnection.SaveConnectionString(server.ConnectionString);
            Confing.SetCnnCla("EvreVex.PhamCollect.SQLServerDAL", SqlServerStandIn.DataClass);
            DBConnection.SaveConnectionString(server.ConnectionString, SqlServerStandIn.DataClass);
        }

        [Fact]
        public void SalesOfADateRange()
        {
            Collector collector = new Collector();
            DataSet ds = collector.GetSaleData(Begin, End);
            Assert.Equal(new[] { "XS0001", "XS0002" }, Column(ds, "SALE_NO"));
            Assert.Equal(2, collector.SaleDataRow);
            // Beyond the sale numbers, the values must keep their types through the wire: a
            // Chinese name as a string and SALE_DATE as a DateTime, down to the minute.
            DataRow row = ds.Tables[0].Select("SALE_NO = 'XS0001'")[0];
            Assert.Equal("阿莫西林胶囊", row["PHAM_NAME"]);
            Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 0), row["SALE_DATE"]);
        }

        [Fact]
        public void InterfaceSqlTakesTheDateRange()
        {
            // BETWEEN is inclusive at both ends; with QTY > 6 only XS0001 passes.
            DataSet ds = new Collect().GetSaleData(
                "select SALE_NO, QTY from SALEVIEW where SALE_DATE between @BEGIN_DATE and @END_DATE and QTY > 6", Begin, End, SqlServerStandIn.DataClass);
            Assert.Equal(new[] { "XS0001" }, Column(ds, "SALE_NO"));
        }

        [Fact]
        public void SalesOfASubStore()
        {
            Collector collector = new Collector();
            Assert.Equal(new[] { "XS0002" }, Column(collector.GetSubSaleData(Begin, End, "02"), "SALE_NO"));
        }

        [Fact]
        public void BadSqlGivesTheServersError()
        {
            Exception ex = Assert.Throws<Exception>(() => new Collect().GetSaleData(
                "select * from NO_SUCH_VIEW where SALE_DATE between @BEGIN_DATE and @END_DATE", Begin, End, SqlServerStandIn.DataClass));
            // The error text of the database file behind the server must come through as the
            // message of a plain Exception.
            Assert.Contains("no such table: NO_SUCH_VIEW", ex.Message);
        }
    }
}
