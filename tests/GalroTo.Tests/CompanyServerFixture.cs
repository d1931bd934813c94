using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using GalroTo.Helpers;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace GalroTo.Tests
{
    /// <summary>
    /// The company server stand-in, started in the test process on a free loopback port, working on
    /// a copy of its shipped data file; the app's settings point at it.
    /// </summary>
    public class CompanyServerFixture : IDisposable
    {
        readonly WebApplication app;
        public readonly string DataFile = Path.Combine(Path.GetTempPath(), "galroto-server-" + Guid.NewGuid().ToString("N") + ".json");
        public readonly int Port = FreePort();

        public CompanyServerFixture()
        {
            app = CompanyServer.Program.Build(DataFile, Port);
            app.StartAsync().Wait();
            PointAppAtServer();
        }

        public void PointAppAtServer()
        {
            Settings.HTTPProtocol = "http://";
            Settings.CompanyServiceIP = "127.0.0.1";
            Settings.Port = Port.ToString();
        }

        /// <summary>
        /// Puts the shipped data back, as the server has it on its first start.
        /// </summary>
        public void Reset()
        {
            File.Copy(CompanyServer.Program.ShippedData, DataFile, true);
        }

        /// <summary>
        /// Changes the data file as the office does while the server runs.
        /// </summary>
        public void Edit(Action<JsonNode> change)
        {
            var data = JsonNode.Parse(File.ReadAllText(DataFile));
            change(data);
            File.WriteAllText(DataFile, data.ToJsonString());
        }

        public JsonNode Data
        {
            get { return JsonNode.Parse(File.ReadAllText(DataFile)); }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
            File.Delete(DataFile);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<CompanyServerFixture>
    {
    }
}
