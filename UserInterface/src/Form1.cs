/*
 * Sets the starting values of Form1's static fields once, before any Form1 instance or static
 * member is used, creating the shutdown forms up front.
 */
namespace UserInterface
{
    using System.ServiceProcess;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class Form1 : Form
    {
        static Form1()
        {
            envokeShutdown = false;
            // MachineName starts as four empty strings rather than nulls, so every slot can be
            // read as text.
            MachineName = new string[] { "", "", "", "" };
            ListViewSelectIndex = 0;
            LanIndex = 0;
            acpiCheck = false;
            execCheck = false;
            acpiSwitch = false;
            HiberateSwitch = false;
            LogSwitch = true;
            AbnormalSwitch = true;
            UPSControl = true;
            OSControl = true;
            OutputControl = false;
            // Both flag arrays start with every element false.
            abnormalFlg = new bool[4];
            cancelFlg = new bool[3];
            // All 400 entries of words stay null until filled.
            words = new string[400];
            Form1IsHide = false;
            // Each of the four ShutdownForm fields gets its own object rather than sharing one.
            Shutdown = new ShutdownForm();
            ShutdownPF = new ShutdownForm();
            ShutdownBatL = new ShutdownForm();
            ShutdownBatCL = new ShutdownForm();
            UPSShutdown = new ShutdownUPSForm();
            C_switch = false;
            C_percent = 40;
            C_minute = 99;
        }
    }
}
