using System.Windows.Forms;

namespace UserInterface
{
    /// <summary>
    /// The countdown window shown before the computer shuts down; Form1 creates one for each
    /// shutdown case.
    /// </summary>
    public class ShutdownForm : Form
    {
    }
}
