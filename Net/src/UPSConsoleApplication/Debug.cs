using System;
using System.IO;


namespace UPSConsoleApplication
{
    class Debug
    {
        public void WriteBug(string Bug)
        {
            FileStream stream;
            StreamWriter stemp;
            // OpenOrCreate keeps the old content, and the seek to the end makes each call append.
            stream = new FileStream(@"C:\Bug.txt", FileMode.OpenOrCreate, FileAccess.Write);
            stemp = new StreamWriter(stream);
            stemp.BaseStream.Seek(0, System.IO.SeekOrigin.End);
            // WriteLine adds its own newline after the "\n", so each entry ends with a blank line.
            stemp.WriteLine(Bug + DateTime.Now.ToString() + "\n");
            stemp.Flush();
            stemp.Close();
            stream.Close();

        }
    }
}
