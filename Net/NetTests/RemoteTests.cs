/*
 * Tests RemoteServer and RemoteClient over loopback TCP: a text round trip between them, the
 * client's reaction to a server that closes or is absent, and
 * RemoteServerOneTcpUser.NoRemoteClient on a grid of strings. The static constructor writes
 * config.co and a registry of the test's own before any test creates a client. WaitFor, taken from
 * SocketServerTests, polls the static flags and handler results that the network threads set.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;
using Net;
using Xunit;
using static NetTests.SocketServerTests;

namespace NetTests
{
    public class RemoteTests
    {
        /// <summary>
        /// Does what an installer does: config.co with the server's IP in a folder of the test's
        /// own, and that folder's program path under the Run key of a registry of its own.
        /// </summary>
        static RemoteTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "NetTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            File.WriteAllLines(Path.Combine(folder, "config.co"), new[] { "127.0.0.1" });
            // Slashes become backslashes so that the stored path has Windows separators whatever
            // the platform's own separator is.
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
                run.SetValue("UPSCAPO", folder.Replace('/', '\\') + "\\UPSCAPO.exe");
        }

        [Fact]
        public void ClientAndServerExchangeText()
        {
            RemoteServer server = new RemoteServer();
            string atServer = null;
            string atClient = null;
            // TrimEnd('\0') drops trailing zero bytes, so the comparison holds whether the handler
            // gets only the received bytes or a zero-padded buffer.
            server.RemoteReceiveDataEvent += (user, data) => atServer = Encoding.ASCII.GetString(data).TrimEnd('\0');
            Assert.True(server.StartService());
            try
            {
                RemoteClient client = new RemoteClient();
                client.RemoteClientReceiveDataEvent += (socket, data) => atClient = Encoding.ASCII.GetString(data).TrimEnd('\0');
                Assert.True(client.Connect());
                // NetClientCon is set on the server's thread, so it is polled for up to about 5
                // seconds (100 × 50 ms) before the assert.
                WaitFor(() => RemoteServerOneTcpUser.NetClientCon);
                Assert.True(RemoteServerOneTcpUser.NetClientCon);

                client.ClientSendCommand("Status?");
                WaitFor(() => atServer != null);
                Assert.Equal("Status?", atServer);

                server.ServerSendCommand("OK");
                WaitFor(() => atClient != null);
                Assert.Equal("OK", atClient);
                // remoteClientData is static, so it holds the last text of any RemoteClient; here
                // it must equal what the handler got.
                Assert.Equal("OK", RemoteClient.remoteClientData);

                Assert.True(client.DisConnect());
                WaitFor(() => !RemoteServerOneTcpUser.NetClientCon);
                Assert.False(RemoteServerOneTcpUser.NetClientCon);
                // With the client gone, ServerSendCommand is called over and over while 50 new
                // clients connect to 8002, and none of those calls may throw.
                Assert.Null(SendWhileClientsConnect(8002, () => server.ServerSendCommand("S")));
            }
            finally
            {
                server.StopService();
            }
        }

        [Fact]
        public void ClientReportsTheServerGoneAndFailsWithNoServer()
        {
            // A plain listener on port 8002 takes the server's place, so the test controls when
            // the server end closes.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 8002);
            listener.Start();
            RemoteClient client = new RemoteClient();
            Assert.True(client.Connect());
            // Accepting and closing at once ends the connection, and the client is expected to
            // report this by setting remoteClientData to the disconnect text.
            listener.AcceptSocket().Close();
            listener.Stop();
            WaitFor(() => RemoteClient.remoteClientData == "Remote Server Disconnect");
            Assert.Equal("Remote Server Disconnect", RemoteClient.remoteClientData);

            // The listener is stopped, so nothing listens on 8002, and Connect must return false
            // rather than throw.
            Assert.False(new RemoteClient().Connect());
        }

        [Fact]
        public void NoRemoteClientLooksAtColumnZeroOfTheFirstFiveRows()
        {
            // Port 0 lets the system pick a free port; only a connected socket is needed to build
            // a RemoteServerOneTcpUser.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient peer = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            RemoteServerOneTcpUser user = new RemoteServerOneTcpUser(listener.AcceptSocket());
            user.RemoteRemoveMeEvent += removed => { };
            string[,] rows = new string[6, 2];
            for (int r = 0; r < 6; r++)
                rows[r, 0] = "False";

            // Row 5 and column 1 of row 4 are True, yet the answer is still true: only column 0 of
            // rows 0 to 4 counts.
            rows[5, 0] = "True";
            rows[4, 1] = "True";
            Assert.True(user.NoRemoteClient(rows));

            // Column 0 of row 4 becoming True turns the answer to false.
            rows[4, 0] = "True";
            Assert.False(user.NoRemoteClient(rows));
            peer.Close();
            listener.Stop();
        }
    }
}
