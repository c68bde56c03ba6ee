using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using StandIn;

namespace Talvivia.Tests
{
    /// <summary>
    /// Starts the stand-in server (stubs/Server) once per test run on a free 127.0.0.1 port and
    /// points the program's "ServerUrl" setting at it. Use StandInServerFixture.Server in a test.
    /// </summary>
    public static class StandInServerFixture
    {
        private static StandInServer server;

        public static StandInServer Server
        {
            get
            {
                lock (typeof(StandInServerFixture))
                {
                    if (server == null)
                    {
                        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                        probe.Start();
                        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                        probe.Stop();
                        server = new StandInServer(port, Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "StartData.xml"));
                        server.Start();
                        // The loaded appSettings are read-only; the program reads them on every call.
                        NameValueCollection settings = ConfigurationManager.AppSettings;
                        typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false, null);
                        settings.Set("ServerUrl", server.BaseUrl);
                    }
                    return server;
                }
            }
        }
    }
}
