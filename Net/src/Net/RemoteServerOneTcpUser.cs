using System;
using System.Net.Sockets;
using System.Text;

namespace Net
{
    public delegate void RemoteRemoveMeDelagte(RemoteServerOneTcpUser TcpUser);
    /// <summary>
    /// TCPSocket連線的用戶端
    /// </summary>
    public class RemoteServerOneTcpUser
    {
        Socket MySocket;

        RemoteReceiveDataDelagte RemoteReceiveDataHandler;
        RemoteRemoveMeDelagte RemoteRemoveMeHandler;

        public event RemoteReceiveDataDelagte RemoteReceiveDataEvent
        {
            add { RemoteReceiveDataHandler += value; }
            remove { RemoteReceiveDataHandler -= value; }
        }

        public event RemoteRemoveMeDelagte RemoteRemoveMeEvent
        {
            add { RemoteRemoveMeHandler += value; }
            remove { RemoteRemoveMeHandler -= value; }
        }

        byte[] ByteData = new byte[1024];
        String RootPath = ""; 



        public static bool RemoteServerRestart = false;
        public static bool NetClientCon = false;
        /// <MS>
        /// 功能：Client 函示初始化
        /// 方式：宣告溝通所使用的變數
        /// 輸入：
        /// 輸出：
        /// </MS>
        public RemoteServerOneTcpUser(Socket InSocket)
        {
            MySocket = InSocket;
            //第一個傳進OnReceive Function的參數是要用來接收資料的byte陣列
            //第二個參數是要存進去Byte陣列的起始位置
            //第三個傳進去的是要存Byte陣列的大小
            //OnReceive是接收完後會執行的Function

            MySocket.BeginReceive(ByteData, 0, ByteData.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), ByteData);
        }
        /// <MS>
        /// 功能：Server接收遠端Client所傳送過來的資料
        /// 方式：接收完成後交由RemoteReceiveDataEvent處理，並繼續接收
        /// 輸入：ar：異步傳輸到Server端的資料
        /// 輸出：
        /// </MS>
        private void OnReceive(System.IAsyncResult ar)
        {
            try
            {
                //一樣，在此要先解封從另外一端送過來的資料，結束異步傳輸等待異步執行事項，表示異步傳輸已完成。
                // Waits while the server that accepted this socket is still attaching its handlers.
                lock (MySocket) { }
                // A receive of zero bytes means the other side has closed the connection.
                if (MySocket.EndReceive(ar) == 0)
                    throw new SocketException((int)SocketError.ConnectionReset);
                //若Receive有資料，就會被recieveEvent，交給ReceiveHundle程式分析。 
                // Handlers get the array this receive filled, carried in its state, even if the
                // field has been replaced since.
                RemoteReceiveDataHandler(this, (byte[])ar.AsyncState);

                // A new buffer for each receive keeps the array passed to handlers from being
                // overwritten.
                ByteData = new byte[1024];
                MySocket.BeginReceive(ByteData, 0, ByteData.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), ByteData);
            }
            catch (Exception Exc)
            {
                //若Receive中有異常狀況發生，就會刪除此Remote連線。
                Console.WriteLine(Exc.Message);
                // Any receive error removes this client from RemoteServer's list and closes its socket.
                RemoteRemoveMeHandler(this);
                MySocket.Close();
            }
        }
        /// <MS>
        /// 功能：送出前準備
        /// 方式：將ComData轉成ASCII碼的byte陣列後送出
        ///       在此函示採用非同步架構，便於寫入及讀取的彈性，將ar指向MySocket
        /// 輸出： 
        /// </MS>
        /// <param name="ComData"></param>
        public void Sned(string ComData)
        {
            //先將送出的字串轉成byte陣列，準備把資料寫入網路串流裡頭 
            byte[] t = Encoding.ASCII.GetBytes(ComData);
            //BeginSend是把資料送出的傳輸命令。 
            //需要有:byte陣列、offet索引值、資料長度、送至遠端裝置數據輸出旗標、異步回呼函式、回呼函數狀態資訊
            //beginSend僅是開始傳輸動作，並不表示已經完成。有誤會要注意。
            try
            {
                MySocket.BeginSend(t, 0, t.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnSend), MySocket);
            }
            catch (Exception Exc)
            {
                Console.Write(Exc.Message);
            }
        }
        /// <MS>
        /// 功能：送出後結束動作
        /// 方式：判斷無誤表示異步傳輸已結束。
        /// 輸入：
        ///       ar：異步函示，傳進來有關於Net建立溝通的參數
        /// 輸出：
        /// </MS>
        /// <param name="ar"></param>
        private void OnSend(IAsyncResult ar)
        {
            try
            {
                MySocket.EndSend(ar);
            }
            catch (Exception Exc)
            {
                Console.Write(Exc.Message);
                ByteData = new byte[1024];
            }
        }

        /// <summary>
        /// Expects one or more rows and column 0 holding "True" or other text; checks only rows 0
        /// to 4 and throws if there are fewer.
        /// </summary>
        public bool NoRemoteClient(string[,] TestRemote)
        {
            bool NoClient=false;

            for (int R = 0; R <5; R++)
            {
                if (TestRemote[R, 0] == "True")
                {
                    // True only when none of the first five rows is "True". Example: rows 0 to 3
                    // "False" and row 4 "True" gives false.
                    NoClient = false;
                    break;
                }
                else
                    NoClient = true;
            }
            return NoClient;
        }
    }
}
