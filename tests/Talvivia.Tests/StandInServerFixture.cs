/*
 * Starts one StandInServer for the whole test process, the first time Server is read, and then
 * writes the server's BaseUrl into the process's configuration file as the "ServerUrl" appSetting.
 * The getter picks a free loopback port, starts the server with the StartData.xml beside the
 * server's assembly, and only then writes the setting. Later reads return the same instance. The
 * lock on the type makes concurrent first reads start just one server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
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
                        // Binding port 0 makes the system choose a free port, which is read back
                        // and then released so the server can take it.
                        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                        probe.Start();
                        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                        probe.Stop();
                        server = new StandInServer(port, Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "StartData.xml"));
                        server.Start();
                        PointSettingAt(server.BaseUrl);
                    }
                    return server;
                }
            }
        }

        /// <summary>Writes "ServerUrl" into this process's configuration file, where the program reads it.</summary>
        private static void PointSettingAt(string url)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XmlDocument config = new XmlDocument();
            if (File.Exists(file))
                config.Load(file);
            else
                config.LoadXml("<configuration />");
            // An existing appSettings element and ServerUrl entry are reused, and each is created
            // only when missing, so the file keeps a single ServerUrl key.
            XmlElement settings = (XmlElement)config.DocumentElement.SelectSingleNode("appSettings")
                ?? (XmlElement)config.DocumentElement.AppendChild(config.CreateElement("appSettings"));
            XmlElement setting = (XmlElement)settings.SelectSingleNode("add[@key='ServerUrl']")
                ?? (XmlElement)settings.AppendChild(config.CreateElement("add"));
            setting.SetAttribute("key", "ServerUrl");
            setting.SetAttribute("value", url);
            config.Save(file);
        }
    }
}
