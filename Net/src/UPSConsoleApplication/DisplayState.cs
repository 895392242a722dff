namespace UPSConsoleApplication
{
	/// <MC>
	/// XML Comment: Define Display State Of Monitoring.
	/// </MC>
    enum DisplayState
    {
        /// <MComponent Code: 0100H>
        /// Send states instructions to RS232
        SendStates = 0,
        /// <MComponent Code: 0200H>
        /// Send alarms instructions to RS232 
        SendAlarm,
        /// <MComponent Code: 0400H>
        /// Send first measurements information instructions to RS232 
        SendMeasurements1,
        /// <MComponent Code: 0800H >
        /// Send second measurements information instructions to RS232
        SendMeasurements2,
        /// <MComponent Code: 1000H >
        /// Send configuration information instructions to RS232
        SendConfiguration,
        /// <MComponent Code: 2000H>
        /// Set-up commands information instructions to RS232
        SetCommand,
        /// <MComponent Code: 4000H >
        /// write-down commands information instructions to RS232
        WriteCommand,
        /// <MComponent Code: 8000H >
        /// Clear UPS instructions to RS232
        ClearData,
        /// <MComponent Code: 10 000H >
        /// Q1:錯誤訊息
        Q1,
        /// <MComponent Code: 20 000H >
        /// Q2:錯誤訊息
        I,
        /// <MComponent Code: 40 000H >
        /// Q3:錯誤訊息
        F
    }
}
