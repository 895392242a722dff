using System;
using System.IO;
using System.Windows.Forms;

namespace UserInterface
{
    static class Program
    {
        /// <summary>
        /// Loads the language strings and opens the event log.
        /// </summary>
        [STAThread]
        static void Main()
        {
            LoadWords();
            Application.Run(new EventLogForm());
        }

        /// <summary>
        /// English.txt holds one string a line; its first line is Form1.words[0].
        /// </summary>
        internal static void LoadWords()
        {
            File.ReadAllLines(Application.StartupPath + "\\English.txt").CopyTo(Form1.words, 0);
        }
    }
}
