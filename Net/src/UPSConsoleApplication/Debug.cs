/*
 * Appends a message, followed by the current time, to a fixed text file on drive C, creating the
 * file if needed.
 */
using System;
using System.IO;


namespace UPSConsoleApplication
{
    class Debug
    {
        public void WriteBug(string Bug)
        {
            FileStream stream;
            StreamWriter writer;
            stream = new FileStream(@"C:\Bug.txt", FileMode.OpenOrCreate, FileAccess.Write);
            writer = new StreamWriter(stream);
            // OpenOrCreate starts writing at position 0, so without this seek new text would
            // overwrite earlier entries.
            writer.BaseStream.Seek(0, System.IO.SeekOrigin.End);
            writer.WriteLine(Bug + DateTime.Now.ToString() + "\n");
            writer.Flush();
            writer.Close();
            stream.Close();

        }
    }
}
