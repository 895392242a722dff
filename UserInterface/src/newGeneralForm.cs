using System.Windows.Forms;

namespace UserInterface
{
    /// <summary>
    /// The general settings form. Its language index picks the fonts of the other forms: 10
    /// Arial, 11 and the rest 新細明體. The language file that ships is English.
    /// </summary>
    public class newGeneralForm : Form
    {
        public static int LanguageInd = 10;
    }
}
