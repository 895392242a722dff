namespace UserInterface
{
    using System.Windows.Forms;

    /// <summary>
    /// The shared state of the program, set in Form1's static constructor and read by the other
    /// forms (EventLogForm reads its captions from words).
    /// </summary>
    public partial class Form1 : Form
    {
        public static bool envokeShutdown;
        public static string[] MachineName;
        public static int ListViewSelectIndex;
        public static int LanIndex;
        public static bool acpiCheck;
        public static bool execCheck;
        public static bool acpiSwitch;
        public static bool HiberateSwitch;
        public static bool LogSwitch;
        public static bool AbnormalSwitch;
        public static bool UPSControl;
        public static bool OSControl;
        public static bool OutputControl;
        public static bool[] abnormalFlg;
        public static bool[] cancelFlg;
        /// <summary>The language strings, by index.</summary>
        public static string[] words;
        public static bool Form1IsHide;
        public static ShutdownForm Shutdown;
        public static ShutdownForm ShutdownPF;
        public static ShutdownForm ShutdownBatL;
        public static ShutdownForm ShutdownBatCL;
        public static ShutdownUPSForm UPSShutdown;
        public static bool C_switch;
        public static int C_percent;
        public static int C_minute;
    }
}
