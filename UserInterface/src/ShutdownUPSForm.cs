using System.Windows.Forms;

namespace UserInterface
{
    /// <summary>
    /// The countdown window shown before the UPS shuts down; Form1 creates it.
    /// </summary>
    public class ShutdownUPSForm : Form
    {
    }
}
