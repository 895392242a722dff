/*
 * Checks that two WriteBug calls, each on a new Debug object, add to C:\Bug.txt rather than
 * overwrite it. It runs inside a new temporary folder and puts the process's current directory
 * back afterwards.
 */
using System;
using System.IO;
using UPSConsoleApplication;
using Xunit;

namespace NetTests
{
    public class DebugTests
    {
        [Fact]
        public void WriteBugAppendsEachEntryWithItsTime()
        {
            // Under Mono the drive of C:\Bug.txt is a folder "C:" in the current directory.
            string before = Environment.CurrentDirectory;
            // A GUID in the folder name gives each run an empty folder, so the four-line count
            // can't include entries from an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "DebugTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "C:"));
            Environment.CurrentDirectory = folder;
            try
            {
                new Debug().WriteBug("first ");
                new Debug().WriteBug("second ");
                string[] lines = File.ReadAllLines(@"C:\Bug.txt");

                Assert.Equal(4, lines.Length);
                Assert.StartsWith("first ", lines[0]);
                Assert.StartsWith("second ", lines[2]);
                // The result is not used: Parse throws if the text after the message is not a date
                // and time, and that fails the test.
                DateTime.Parse(lines[2].Substring("second ".Length));
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }
    }
}
