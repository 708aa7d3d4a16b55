// Stand-in for Microsoft SQL Server: listens on 127.0.0.1 at the port given, speaks the part of
// TDS 7.4 (no encryption) that System.Data.SqlClient uses to log in and run a SQL batch, and runs
// each batch on the SQLite file given, through Mono.Data.Sqlite.
// Usage: mono SqlServerStandIn.exe <port> <sqlite file>
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe <port> <sqlite file>");
                return 2;
            }
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0] + ", database " + args[1]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, args[1]).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
