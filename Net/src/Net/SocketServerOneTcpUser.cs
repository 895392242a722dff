using System;
using System.Net.Sockets;
using System.Text;   

namespace Net
{
	public delegate void RemoveMeDelagte(SocketServerOneTcpUser TcpUser);
	/// <summary>
	/// TCPSocket連線的用戶端
	/// </summary>
    public class SocketServerOneTcpUser
    {
        /// <summary>
        /// Fixed 1024-byte receive buffer; a longer message arrives across several callbacks.
        /// </summary>
        byte[] ByteData = new byte[1024];
        Socket MySocket;
        /// <summary>
        /// Static, so the last message from any client of this type overwrites it.
        /// </summary>
        public static string  Getsb;
        public static bool ConnectCorrect;

        ReceiveDataDelagte ReceiveDataHandler;
        RemoveMeDelagte RemoveMeHandler;

        public event ReceiveDataDelagte ReceiveDataEvent
        {
            add { ReceiveDataHandler += value; }
            remove { ReceiveDataHandler -= value; }
        }

        public event RemoveMeDelagte RemoveMeEvent
        {
            add { RemoveMeHandler += value; }
            remove { RemoveMeHandler -= value; }
        }
        /// <MS>
        /// 功能：遠端網路溝通初始化
        /// 方式：
        /// 輸入：
        /// 輸出：
        /// </MS>
        public SocketServerOneTcpUser(Socket InSocket)
        {
            MySocket = InSocket;
            //第一個傳進OnReceive Function的參數是要用來接收資料的byte陣列
            //第二個參數是要存進去Byte陣列的起始位置
            //第三個傳進去的是要存Byte陣列的大小
            //OnReceive是接收完後會執行的Function

            MySocket.BeginReceive(ByteData, 0, ByteData.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), MySocket);
        }
        /// <MS>
        /// 功能：Server接收Client所傳送過來的資料
        /// 方式：接收完成後交由ReceiveDataEvent處理，
        ///       再轉成ASCII碼后存放到Getsb的字串中，並繼續接收
        /// 輸入：ar：異步傳輸到Server端的資料
        /// 輸出：
        /// </MS>
        private void OnReceive(System.IAsyncResult ar)
        {
            try
            {
                //一樣，在此要先解封從另外一端送過來的資料
                //告訴Socket說:「我不寄資料出去了，來接收資料吧!」

                // Waits while the server that accepted this socket is still attaching its handlers.
                lock (MySocket) { }
                // A receive of zero bytes means the other side has closed the connection.
                if (MySocket.EndReceive(ar) == 0)
                    throw new SocketException((int)SocketError.ConnectionReset);

                // Handlers get the full buffer; the bytes after the received count stay zero
                // because the buffer is new for each receive.
                ReceiveDataHandler(this, ByteData);

                // The text ends at the first zero byte or at 1024. Example: "Q1" then zeros gives
                // i = 2.
                int i = ByteData.Length;
                for (int k = 0; k < ByteData.Length; k++)
                {
                    if (ByteData[k] == 0x00)
                    {
                        i = k;
                        break;
                    }
                }

                Getsb = Encoding.ASCII.GetString( ByteData, 0, i);

                // A new array is handed to the next receive, so a handler that kept the old one
                // still sees its data unchanged.
                ByteData = new byte[1024];
                MySocket.BeginReceive(ByteData, 0, ByteData.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), MySocket);
            }
            catch ( Exception Exc )
            {
                Console.WriteLine( Exc.Message );
                // Any receive error, including a closed socket, removes this client from its
                // server and closes its socket.
                RemoveMeHandler(this);
                MySocket.Close();
            }
        }
        /// <MS>
        /// 功能：發布命令給Client要求動作
        /// 方式：將字串轉成ASCII碼後以非同步方式送出，失敗時將ConnectCorrect設為false
        /// 輸入：字串，由使用者輸入的字串會自動尋求系統轉換型態
        /// 輸出：
        /// </MS>
        /// <param name="ComData"></param>
        public void Sned(string ComData)
        {
	
            // ASCII turns each non-ASCII character into '?'.
            byte[] t = Encoding.ASCII.GetBytes(ComData);

            try
            {
                MySocket.BeginSend(t, 0, t.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnSend), MySocket);
            }
            catch
            {
                // Only a failure to start the send clears the flag; a failure at completion is
                // logged in OnSend.
                ConnectCorrect = false;
            }

        }
        /// <MS>
        /// 功能：送出後結束動作
        /// 方式：結束非同步傳送，失敗時顯示錯誤訊息
        /// 輸入：在此函示採用非同步架構，便於寫入及讀取的彈性，將ar指向MySocket
        /// 輸出： 
        /// </MS>
        /// <param name="ar"></param>
        private void OnSend(IAsyncResult ar)
        {
            try
            {
                MySocket.EndSend(ar);
            }
            catch ( Exception Exc )
            {
                Console.Write( Exc.Message );
            }
        }

        public static bool UIRestart=false;

    }
}
