using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Net
{
	/// <summary>
	/// Raised with the client that received the bytes and the whole 1024-byte receive buffer, not
	/// just the bytes that arrived.
	/// </summary>
	public delegate void ReceiveDataDelagte(SocketServerOneTcpUser TcpUser, byte[] Data);
	/// <summary>
	/// TCPSocket Server
	/// </summary>
	public class SocketServer
	{
		ReceiveDataDelagte ReceiveDataHandler;
		/// <summary>設定服務Port號碼</summary>
		private int MyPort = 8001;
		/// <summary>本機端網路位址</summary>
		private string IPAddrStr = "127.0.0.1";
		/// <summary>陣列，宣告使用者</summary>
		List<SocketServerOneTcpUser> AllUser = new List<SocketServerOneTcpUser>();
		/// <summary>宣告Socket伺服端</summary>
		System.Net.Sockets.Socket ServerSocket;

		/// <summary>
		/// Explicit add/remove so handlers combine on the private delegate; ReceiveDataHandler is
		/// null until someone subscribes.
		/// </summary>
		public event ReceiveDataDelagte ReceiveDataEvent
		{
			add { ReceiveDataHandler += value; }
			remove { ReceiveDataHandler -= value; }
		}

        /// <MS>
        /// 功能：TCPSocket Server 函示初始化
        /// 方式：宣告溝通所使用的變數
        /// 輸入：
        /// 輸出：
        /// </MS>
        public SocketServer()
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
				// Binds to loopback only, so only processes on this machine can reach port 8001.
				IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(IPAddrStr), MyPort);
				
				ServerSocket.Bind(ipEnd);
				// Up to 128 pending connections may queue before EndAccept picks them up.
				ServerSocket.Listen(128);
				// Only one accept is pending at a time; OnAccept starts the next one.
				ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
			}
			catch ( SocketException )
			{
				// Returns false when binding fails, for example when the port is already taken.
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
					SocketServerOneTcpUser TempUser = new SocketServerOneTcpUser(AcceptedSocket);
					// Each client's data goes up through WinSockReceiveEvent to this server's
					// subscribers.
					TempUser.ReceiveDataEvent += new ReceiveDataDelagte(WinSockReceiveEvent);
					TempUser.RemoveMeEvent += new RemoveMeDelagte(TempUser_RemoveMeEvent);
					// Accepts, removals and sends run on different threads, so each takes the list's lock.
					lock (AllUser)
						AllUser.Add(TempUser);
				}
				
				// Starting the next accept after the list add means the next client arrives after
				// this one is already listed.
				ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
                // The static flag is shared by every client of every server instance and goes true
                // on any accept.
                SocketServerOneTcpUser.ConnectCorrect = true;
                Console.Write("User Connected.");
			}
			catch ( Exception Exc )
			{
				ShowLog(Exc.Message);
				// A client that fails does not end the accepting; only a closed server socket does.
				if (!(Exc is ObjectDisposedException))
					ServerSocket.BeginAccept(new AsyncCallback(OnAccept), null);
			}
		}
		private void TempUser_RemoveMeEvent(SocketServerOneTcpUser TcpUser)
		{
			// The flag stays true while one or more clients remain in the list.
			lock (AllUser)
			{
				AllUser.Remove(TcpUser);
				if (AllUser.Count == 0)
				{
					SocketServerOneTcpUser.ConnectCorrect = false;
				}
			}
		}
		
		private void ShowLog(string Msg)
		{
		}

        private void WinSockReceiveEvent(SocketServerOneTcpUser TcpUser, byte[] Data)
        {
            // Throws if nothing has subscribed to ReceiveDataEvent; the throw lands in the
            // client's receive catch, which removes that client.
            ReceiveDataHandler(TcpUser, Data);
        }
        /// <MS>
        /// 功能：Server發送內容給Client
        /// 方式：由所監聽到的Client端，將資料傳送至Client端，若不成功，顯示連線斷開
        /// 輸入：欲傳送的內容
        /// 輸出：
        /// </MS>
        public void ServerSendCommand(string Command)
		{
			// Sends are begun one after another; completion of each comes later in OnSend.
			lock (AllUser)
				foreach ( SocketServerOneTcpUser TempUser in AllUser )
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
            // Returns only the first address the host resolves to, and throws if the list is
            // empty.
            return Addr[0].ToString();
        }
    }
}
