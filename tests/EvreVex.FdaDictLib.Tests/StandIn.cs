/*
 * Collection fixture that starts FdaServices.exe from the test output directory as a child process
 * on a free loopback port. It treats the first line on the process's standard output as the ready
 * signal. It then points GolbalService at that address with a test token and online status, and
 * downloads the dictionaries once. Dispose kills the process if it is still running and waits up
 * to five seconds for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EvreVex.BaseLib;
using EvreVex.FdaDictLib;
using Xunit;

namespace EvreVex.FdaDictLib.Tests
{
    /// <summary>
    /// Starts stubs/FdaServices on a free loopback port, points GolbalService at it and loads the
    /// dictionaries online once. The proxies are cached per process, so every test shares it.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Process _server;

        public StandIn()
        {
            // Port 0 makes the OS choose an unused port; the listener is stopped again so that the
            // server can bind to that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "FdaServices.exe");
            // Under Mono the executable is run through the mono command with its path quoted;
            // elsewhere it is started directly, and the port is the last argument in both cases.
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            _server = Process.Start(psi);
            var firstLine = _server.StandardOutput.ReadLineAsync();
            // Either 30 seconds without a line or a null line, meaning the output closed, stops
            // the server and fails the fixture.
            if (!firstLine.Wait(TimeSpan.FromSeconds(30)) || firstLine.Result == null)
            {
                Dispose();
                throw new InvalidOperationException("FdaServices did not start");
            }

            GolbalService gs = GolbalService.GetGolbalService();
            gs.PubWebServiceURL = "http://127.0.0.1:" + port;
            gs.Token = "test";
            gs.OnlineStatus = true;
            // Runs only after the address and online flag are set, so the download is served by
            // the local server.
            LocalDict.NewDictDownLoad();
        }

        public void Dispose()
        {
            if (!_server.HasExited)
            {
                _server.Kill();
                _server.WaitForExit(5000);
            }
            _server.Dispose();
        }
    }

    [CollectionDefinition("FdaServices")]
    public class FdaServicesCollection : ICollectionFixture<StandIn>
    {
    }
}
