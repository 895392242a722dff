/*
 * Connects over TCP to port 8002 on a server whose IPv4 address is the first line of config.co,
 * and exchanges ASCII text with it. The folder holding config.co comes from a program path in a
 * registry Run entry. Connect closes the previous socket, starts a non-blocking connect on a new
 * one, and returns whether it is connected after 200 ms. ConnectCallBack finishes the connect and
 * starts the receive loop. OnReceive raises RemoteClientReceiveDataEvent, stores the text in
 * remoteClientData and re-arms itself, so ConState and the buffer are also written from callback
 * threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;
using Microsoft.Win32;


namespace Net
{
    /// <summary>
    /// Handlers get the client and the whole 1024-byte buffer; the received byte count is not
    /// passed, and bytes past the data are zero because each buffer is newly allocated.
    /// </summary>
    public delegate void RemoteClientReceiveDataDelagte( RemoteClient MySocket, byte[] Data);
    public class RemoteClient
    {
        /// <MC>
        /// 類別：public class RemoteClient
        /// 功能：連線至遠端Server，傳送及接收字串。
        /// 輸入：config.co內的Server IP
        /// 輸出：
        /// </MC>

        RemoteClientReceiveDataDelagte RemoteClientReceiveDataHandler;

        private string path = "";

        /// <summary>
        /// Lines of config.co; only the first, the server address, is used.
        /// </summary>
        string[] SetArray;
        /// <summary>
        /// Replaced on each Connect, so a reference taken before that call points at a closed
        /// socket.
        /// </summary>
        public Socket SocketObj = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private byte[] ByteData = new byte[1024];
        /// <summary>
        /// Written by Connect, by ConnectCallBack on a callback thread, by DisConnect and by a
        /// failed receive.
        /// </summary>
        public bool ConState = false;
        IPAddress IPAddr;
        IPEndPoint ConIPEndPoint;
        /// <summary>
        /// Same port number that RemoteServer listens on.
        /// </summary>
        private int MyPort = 8002;

        /// <summary>
        /// Static, so every RemoteClient instance writes this one field; it holds the last text
        /// received or the disconnect message.
        /// </summary>
        public static string remoteClientData = "";

        /// <MS>
        /// 功能：RemoteClient 函示初始化
        /// 方式：宣告溝通所使用的變數
        /// 輸入：
        /// 輸出：
        /// </MS>
        public RemoteClient()
        {

        }

        /// <MS>
        /// 功能：Client與Server端連線
        /// 方式：讀取config.co中的Server IP，以固定的Port號碼連線。
        /// 輸入：
        /// 輸出：布林值
        /// </MS>
        public bool Connect()
        {

            // SearchPath returns the folder without a trailing backslash, hence the separator
            // added next.
            path = SearchPath();
            path = path + "\\config.co";

            //Read co file
            SetArray = File.ReadAllLines(path);

            // A missing or unreadable config.co throws from the read above, which is outside this
            // try, so the exception reaches the caller.
            try
            {
                // Closes the socket from an earlier call, or on the first call the unconnected one
                // made by the field initializer.
                DisConnect();

                //取得server IP
                IPAddr = IPAddress.Parse(SetArray[0]);

                //在此初始化以後要使用的socket，參數一表示用IP
                //參數二表示連線型態是TCP
                //參數三告知使用TP型態
                ConIPEndPoint = new IPEndPoint(IPAddr, MyPort);
                // A closed socket cannot be connected again, so each attempt needs a new one.
                SocketObj = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                SocketObj.Blocking = false;

                //取得IP後告訴SocketObj，連線的對象在哪裡，然後真正開始連線
                //第二個參數是Callback Function，用來檢查是否連線成功
                //第三個則是把Client端的Socket物件傳出去，好讓Callback Function用來檢查
                SocketObj.BeginConnect(ConIPEndPoint, new AsyncCallback(ConnectCallBack), SocketObj);
                // Gives ConnectCallBack time to run; a connect not finished by then makes this
                // call return false, though the callback may still set ConState true afterwards.
                Thread.Sleep(200);
                ConState = SocketObj.Connected;
                return ConState;
            }
            catch
            {
                // Reached, for example, when the first line is not a valid IP address or config.co
                // is empty.
                return false;
            }
        }


        /// <MS>
        /// 功能：判斷連線Callback函式
        /// 方式：sockObj在connect時，會進入ConnectCallback，
        ///       並進入BeginReceive模式，來接收Server所傳送的字串。
        /// 輸入：IAsyncResult類別的Callback函式
        /// 輸出：
        /// </MS>
        private void ConnectCallBack(IAsyncResult ar)
        {
            try
            {
                // Throws when the connect was refused or failed; the empty catch then leaves
                // ConState false and no receive is started.
                SocketObj.EndConnect(ar);
                ConState = SocketObj.Connected;
                // State is null because OnReceive reads the ByteData field directly.
                SocketObj.BeginReceive(ByteData, 0, ByteData.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
            }
            catch
            {

            }
        }

        /// <MS>
        /// 功能：停止連線
        /// 方式：關閉Socket。
        /// 輸入：
        /// 輸出：成功or失敗的布林值
        /// </MS>
        public bool DisConnect()
        {
            try
            {
                // Cleared before Close so the flag is false even if Close throws.
                ConState = false;
                SocketObj.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <MS>
        /// 功能：對於Server 傳送字串，進入OnSend函式
        /// 方式：已連線時，先把string轉換成ASCII編碼的byte陣列，並把其內容丟出去給Server。
        /// 輸入：string類別，Client與Server端連線通訊的字串
        /// 輸出：
        /// </MS>
        public void ClientSendCommand(string ComData)
        {
			// When not connected, the command is dropped without any signal to the caller.
			if (SocketObj.Connected )
			{
                byte[] t = Encoding.ASCII.GetBytes(ComData);

                SocketObj.BeginSend(t, 0, t.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnSend), null);
			}
        }
        /// <MS>
        /// 功能：送出後結束動作，忽略傳送時發生的exception。
        /// 方式：EndSend()表示傳送回Callback字串過去成功。
        /// 輸入：IAsyncResult類別的字串，是否有成功傳送。
        /// 輸出：
        /// </MS>
        private void OnSend(IAsyncResult ar)
        {
            try
            {
                // Send errors, including those after the socket was closed, are ignored, so a
                // failed send leaves no trace.
                SocketObj.EndSend(ar);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <MS>
        /// 功能：接收Server傳送的資料
        /// 方式：交由RemoteClientReceiveDataEvent處理，再轉成ASCII字串存放到remoteClientData中，
        ///       連線中斷時設定remoteClientData為斷線訊息。
        /// 輸入：IAsyncResult類別的Callback函式
        /// 輸出：
        /// </MS>
        private void OnReceive(System.IAsyncResult ar)
        {
            try
            {
                // A receive of zero bytes means the other side has closed the connection.
                if (SocketObj.EndReceive(ar) == 0)
                    throw new SocketException((int)SocketError.ConnectionReset);
                // Handlers run on the receive callback thread, before the text is decoded and
                // before the next receive starts.
                if (RemoteClientReceiveDataHandler != null)
                    RemoteClientReceiveDataHandler(this, ByteData);
                // Text ends at the first zero byte, or covers all 1024 bytes when none is zero;
                // e.g. receiving "OK" fills bytes 0 and 1, byte 2 is zero, so i is 2 and the text
                // is "OK".
                int i = ByteData.Length;
                for (int k = 0; k < ByteData.Length; k++)
                {
                    if (ByteData[k] == 0x00)
                    {
                        i = k;
                        break;
                    }
                }
                remoteClientData = Encoding.ASCII.GetString(ByteData, 0, i);
               
                // A new array keeps the one handed to handlers from being overwritten by the next
                // receive.
                ByteData = new byte[1024];
                SocketObj.BeginReceive(ByteData, 0, ByteData.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), null);
            }
            catch (Exception)
            {
                // Also reached on a zero-byte receive; no new receive is started, so the loop ends
                // here.
                ConState = SocketObj.Connected;
                remoteClientData = "Remote Server Disconnect";
            }
        }

        /// <summary>
        /// Subscribers are combined into the private delegate that OnReceive calls.
        /// </summary>
        public event RemoteClientReceiveDataDelagte RemoteClientReceiveDataEvent
        {
            add { RemoteClientReceiveDataHandler += value; } //add,remove的部份的event可以把他當作function來看
            remove { RemoteClientReceiveDataHandler -= value; }
        }

        
        /// <summary>
        /// Reads a program path from a value under the local machine Run key and keeps the part
        /// before the last backslash; e.g. C:\A\b.exe gives C:\A.
        /// </summary>
        private string SearchPath()
        {
            String tempPath = "";
            string tempServerPath = "";//

            try
            {
                RegistryKey ks = Registry.LocalMachine.OpenSubKey("Software\\microsoft\\windows\\currentversion\\Run");

                tempServerPath = (string)ks.GetValue("UPSCAPO");
                ks.Close();

                int i = tempServerPath.LastIndexOf("\\");
                tempPath = tempServerPath.Substring(0, i);

                return tempPath;
            }
            catch
            {
                // Used when the key or value is missing, since the null access throws, or when the
                // value has no backslash, since LastIndexOf gives -1 and Substring throws.
                tempPath = @"C:\Program Files\UPSCAPO";
                return tempPath;
            }

        }
    }
}
