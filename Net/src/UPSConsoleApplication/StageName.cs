namespace UPSConsoleApplication
{
	 /// <MC>
	///  Object:	Define Class Stage name
	///  XML Comment: Record the process's works in order to ensure the communication state.
	/// </MC>
	public enum StageName
	{
        /// <MComponent Code: 01>
        /// 是否與UPS溝通已建立。
		TestCon=0,

        /// <MComponent Code: 02>
        /// 是否有傳送byte
        SendByte = 1,
        /// <MComponent Code: 03>
        /// 是否有接收byte
		ReceiveByte = 2,
        /// <MComponent Code: 04>
        /// 是否經由驅控類別的command發送
        ControlCommand = 3,
        /// <MComponent Code: 05>
        /// 是否經由整合類別的command比較
		CheckCommand = 4
	}
}
