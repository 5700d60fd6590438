/*
 * Starts the Backend Server on a loopback port and points MOBILE_SERVICE_URL and DEEZER_API_URL at
 * it, so both HTTP client stubs reach this one server. Scores reads the Score table back over
 * plain HTTP for assertions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Backend;
using Newtonsoft.Json.Linq;

namespace Bridenex.Tests
{
    /// <summary>The backend stand-in on a free loopback port, with the settings pointing at it.</summary>
    public sealed class BackendFixture : IDisposable
    {
        public BackendFixture()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped at once so that Server
            // can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Server("127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("MOBILE_SERVICE_URL", Server.Address);
            Environment.SetEnvironmentVariable("DEEZER_API_URL", Server.Address);
        }

        public Server Server { get; }

        public List<JObject> Scores()
        {
            using (var http = new HttpClient())
                return JArray.Parse(http.GetStringAsync(Server.Address + "tables/Score").Result).ToObject<List<JObject>>();
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
