using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Net;

namespace Example
{
    /// <summary>
    /// Shows the Net library as its callers use it: a RemoteClient talks to a RemoteServer on
    /// this machine. Usage: Example.exe "text to send"
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string message = args.Length > 0 ? args[0] : "Hello server";
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

            // The installer's part: config.co with the server's IP beside the program, and the
            // program's path under the Run key, in a registry folder of this example's own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            File.WriteAllLines(Path.Combine(folder, "config.co"), new[] { "127.0.0.1" });
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
                run.SetValue("UPSCAPO", folder.Replace('/', '\\') + "\\Example.exe");

            RemoteServer remoteServer = new RemoteServer();
            SocketServer socketServer = new SocketServer();
            Console.WriteLine("RemoteServer started: " + remoteServer.StartService());
            Console.WriteLine("SocketServer started: " + socketServer.StartService());
            Console.WriteLine("Host name: " + remoteServer.GetLocalHostname());
            Console.WriteLine("Local IP: " + remoteServer.GetLocalIP());

            AutoResetEvent received = new AutoResetEvent(false);
            remoteServer.RemoteReceiveDataEvent += (user, data) =>
            {
                Console.WriteLine("Server got: " + Encoding.ASCII.GetString(data).TrimEnd('\0'));
                received.Set();
            };

            RemoteClient client = new RemoteClient();
            Console.WriteLine("Client connected: " + client.Connect());
            client.ClientSendCommand(message);
            received.WaitOne(2000);

            remoteServer.ServerSendCommand("Server answers: " + message);
            Thread.Sleep(500);
            Console.WriteLine("Client got: " + RemoteClient.remoteClientData);

            client.DisConnect();
            remoteServer.StopService();
            socketServer.StopService();
        }
    }
}
