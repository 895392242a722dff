/*
 * Tests SocketServer on its fixed port 8001 with plain TcpClient peers. It also holds helpers that
 * RemoteTests uses: WaitFor polls a condition, Read takes one reply, and SendWhileClientsConnect
 * sends from a second thread while clients connect. Parallel tests are turned off for the whole
 * assembly. The servers use fixed ports and static state such as Getsb and ConnectCorrect, so two
 * tests running at once would clash.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetTests
{
    public class SocketServerTests
    {
        /// <summary>
        /// Polls every 50 ms up to 100 times, about 5 seconds. It returns whether or not the
        /// condition came true, so each call is followed by an assert on the same condition.
        /// </summary>
        internal static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
        }

        internal static string Read(TcpClient client)
        {
            byte[] buffer = new byte[1024];
            // The 5-second timeout makes a missing reply throw instead of hanging. A single Read
            // returns whatever has arrived, so a short reply such as "S" is expected in one call.
            client.ReceiveTimeout = 5000;
            int count = client.GetStream().Read(buffer, 0, buffer.Length);
            return Encoding.ASCII.GetString(buffer, 0, count);
        }

        /// <summary>
        /// Sends over and over on another thread while 50 clients connect to the port, then closes
        /// them; returns what the sending threw, or null.
        /// </summary>
        internal static Exception SendWhileClientsConnect(int port, Action send)
        {
            Exception error = null;
            // connected is checked with a zero timeout, so the loop never blocks and sends again
            // until all 50 clients have connected.
            ManualResetEvent connected = new ManualResetEvent(false);
            Thread sender = new Thread(() =>
            {
                try
                {
                    while (!connected.WaitOne(0))
                        send();
                }
                catch (Exception e)
                {
                    // The first exception ends the loop and is kept for the caller.
                    error = e;
                }
            });
            List<TcpClient> clients = new List<TcpClient>();
            sender.Start();
            for (int i = 0; i < 50; i++)
                clients.Add(new TcpClient("127.0.0.1", port));
            connected.Set();
            // The sender is joined before the clients close, so every send happened while those
            // clients were connecting or open.
            sender.Join();
            clients.ForEach(client => client.Close());
            return error;
        }

        [Fact]
        public void ClientTextArrivesAndServerSendsToEveryClient()
        {
            SocketServer server = new SocketServer();
            string received = null;
            server.ReceiveDataEvent += (user, data) => received = Encoding.ASCII.GetString(data).TrimEnd('\0');
            Assert.True(server.StartService());
            try
            {
                using (TcpClient first = new TcpClient("127.0.0.1", 8001))
                using (TcpClient second = new TcpClient("127.0.0.1", 8001))
                {
                    first.GetStream().Write(Encoding.ASCII.GetBytes("Q1"), 0, 2);
                    WaitFor(() => received != null);
                    Assert.Equal("Q1", received);
                    // Getsb and ConnectCorrect are static, so they reflect the latest text and
                    // state of any server's client.
                    Assert.Equal("Q1", SocketServerOneTcpUser.Getsb);
                    Assert.True(SocketServerOneTcpUser.ConnectCorrect);
                    // Once the second client's text is in, the server has taken that client too.
                    second.GetStream().Write(Encoding.ASCII.GetBytes("Q2"), 0, 2);
                    // received is already non-null from the first client, so this waits for the
                    // second client's own text.
                    WaitFor(() => received == "Q2");
                    Assert.Equal("Q2", SocketServerOneTcpUser.Getsb);

                    // One call must reach both clients; either Read throws after its 5-second
                    // timeout if its client got nothing.
                    server.ServerSendCommand("S");
                    Assert.Equal("S", Read(first));
                    Assert.Equal("S", Read(second));
                }
                // The sends race with 50 connections arriving on 8001, and none of them may throw.
                Assert.Null(SendWhileClientsConnect(8001, () => server.ServerSendCommand("S")));
            }
            finally
            {
                server.StopService();
            }
        }

        [Fact]
        public void ConnectCorrectFallsOnlyWhenTheLastClientLeaves()
        {
            SocketServer server = new SocketServer();
            int received = 0;
            server.ReceiveDataEvent += (user, data) => received++;
            Assert.True(server.StartService());
            try
            {
                TcpClient first = new TcpClient("127.0.0.1", 8001);
                TcpClient second = new TcpClient("127.0.0.1", 8001);
                // Each client sends one byte, A and B, so that received reaching 2 shows that the
                // server has taken both clients.
                first.GetStream().WriteByte(65);
                second.GetStream().WriteByte(66);
                WaitFor(() => received == 2);
                Assert.True(SocketServerOneTcpUser.ConnectCorrect);

                first.Close();
                // A fixed 300 ms pause gives the server time to see the first close;
                // ConnectCorrect must stay true while the second client remains.
                Thread.Sleep(300);
                Assert.True(SocketServerOneTcpUser.ConnectCorrect);

                second.Close();
                WaitFor(() => !SocketServerOneTcpUser.ConnectCorrect);
                Assert.False(SocketServerOneTcpUser.ConnectCorrect);
            }
            finally
            {
                server.StopService();
            }
        }

        [Fact]
        public void TakenPortFailsAndStoppedPortBindsAgain()
        {
            SocketServer server = new SocketServer();
            Assert.True(server.StartService());
            // A second server on the same port must report failure by returning false, not by
            // throwing.
            Assert.False(new SocketServer().StartService());

            server.StopService();
            // After StopService nothing listens on 8001, so the connection is refused with
            // SocketException.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 8001));

            SocketServer again = new SocketServer();
            // The port can be bound again right after the stop.
            Assert.True(again.StartService());
            again.StopService();
        }
    }
}
