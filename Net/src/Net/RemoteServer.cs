using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Net
{
    public delegate void RemoteReceiveDataDelagte(RemoteServerOneTcpUser TcpUser, byte[] Data);
    /// <summary>
    /// TCPSocket Server
    /// </summary>
    public class RemoteServer
    {
        /// <summary>
        /// Unlike SocketServer, this listens on every interface at port 8002.
        /// </summary>
        private int MyPort = 8002;
        System.Net.Sockets.Socket ServerSocket;
        List<RemoteServerOneTcpUser> AllUser = new List<RemoteServerOneTcpUser>();

        RemoteReceiveDataDelagte RemoteReceiveDataHandler;

        public event RemoteReceiveDataDelagte RemoteReceiveDataEvent
        {
            add { RemoteReceiveDataHandler += value; }
            remove { RemoteReceiveDataHandler -= value; }
        }

        /// <MS>
        /// 功能：TCPSocket Server 函示初始化
        /// 方式：宣告溝通所使用的變數
        /// 輸入：
        /// 輸出：
        /// </MS>
        public RemoteServer()
        {
        }
        /// <MS>
        /// 功能：啟動伺服端程式
        /// 方式：初始化伺服端，開啟服務Port，準確連線
        /// 輸入：
        /// 輸出：成功or失敗的布林變數值
        /// </MS>
        public bool StartService()
        {
            try
            {
                ServerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, MyPort);

                ServerSocket.Bind(ipEnd);
                ServerSocket.Listen(128);
                // Only one accept is pending at a time; OnAccept starts the next one.
                ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
            }
            catch (SocketException)
            {
                return false;
            }
            return true;
        }
        /// <MS>
        /// 功能：伺服端關閉連線
        /// 方式：關閉監聽的Socket，不再接受新的連線
        /// 輸入：
        /// 輸出：
        /// </MS>
        public void StopService()
        {
            ServerSocket.Close();
        }

        void OnAccept(IAsyncResult ar)
        {
            try
            {
                Socket AcceptedSocket = ServerSocket.EndAccept(ar);

                // The client's receive waits for this lock, so data or a close that arrives at once
                // finds the client's handlers attached and the client listed.
                lock (AcceptedSocket)
                {
                    RemoteServerOneTcpUser TempUser = new RemoteServerOneTcpUser(AcceptedSocket);
                    TempUser.RemoteReceiveDataEvent += new RemoteReceiveDataDelagte(RemoteWinSockReceiveEvent);
                    TempUser.RemoteRemoveMeEvent += new RemoteRemoveMeDelagte(TempUser_RemoteRemoveMeEvent);
                    // Accepts, removals and sends run on different threads, so each takes the list's lock.
                    lock (AllUser)
                        AllUser.Add(TempUser);
                }

                ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
                // Static flag for remote clients, set on any accept and cleared only when the list
                // empties.
                RemoteServerOneTcpUser.NetClientCon = true;
                Console.Write("User Connected.");
            }
            catch (Exception Exc)
            {
                ShowLog(Exc.Message);
                // A client that fails does not end the accepting; only a closed server socket does.
                if (!(Exc is ObjectDisposedException))
                    ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
            }
        }
        private void TempUser_RemoteRemoveMeEvent(RemoteServerOneTcpUser TcpUser)
        {
            lock (AllUser)
            {
                AllUser.Remove(TcpUser);
                if (AllUser.Count == 0)
                {
                    RemoteServerOneTcpUser.NetClientCon = false;
                }
            }
        }

        private void ShowLog(string Msg)
        {
        }

        private void RemoteWinSockReceiveEvent(RemoteServerOneTcpUser TcpUser, byte[] Data)
        {
            // Throws if nothing has subscribed; the client's receive catch then drops that client.
            RemoteReceiveDataHandler(TcpUser, Data);
        }


        /// <MS>
        /// 功能：Server發送內容給Client
        /// 方式：由所監聽到的Client端，將資料傳送至Client端，若不成功，顯示連線斷開
        /// 輸入：欲傳送的內容
        /// 輸出：
        /// </MS>
        public void ServerSendCommand(string Command)
        {
            // A client whose send fails is skipped; RemoteServerOneTcpUser.Sned catches the error.
            lock (AllUser)
                foreach (RemoteServerOneTcpUser TempUser in AllUser)
                {
                    TempUser.Sned(Command);
                }
        }
        /// <MS>
        /// 功能：取得伺服區端的主機名稱
        /// 方式：
        /// 輸入：
        /// 輸出：伺服端的主機名稱
        /// </MS>
        public String GetLocalHostname()
        {
            return Dns.GetHostName();
        }
        /// <MS>
        /// 功能：取得伺服端的本機端IP位址
        /// 方式：
        /// 輸入：
        /// 輸出：伺服端的本機端IP位址
        /// </MS>
        public String GetLocalIP()
        {
            IPAddress[] Addr = Dns.GetHostByName(Dns.GetHostName()).AddressList;
            return Addr[0].ToString();
        }
    }
}
