// Stand-in for the Jet OLE DB provider of System.Data.OleDb, which Mono does not implement and
// which can't be had here. It holds only what EventLogForm calls and hands the work on to SQLite
// through Mono.Data.Sqlite: the Data Source of the connection string is an SQLite file.
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Connection;
        string file;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(FormatFunction));
        }

        public OleDbConnection(string connectionString)
        {
            file = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value.Replace('\\', '/');
            Connection = new SqliteConnection("Data Source=" + file);
        }

        /// <summary>
        /// Throws when the database file is missing, as Jet does; SQLite would make a new one.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(file))
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    /// <summary>
    /// Its command's ? parameters bind in the order they are added, as with OLE DB.
    /// </summary>
    public class OleDbDataAdapter
    {
        SqliteDataAdapter adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            adapter = new SqliteDataAdapter(selectCommandText, selectConnection.Connection);
        }

        public SqliteCommand SelectCommand
        {
            get { return adapter.SelectCommand; }
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return adapter.Fill(dataSet, srcTable);
        }

        public void Dispose()
        {
            adapter.Dispose();
        }
    }

    /// <summary>
    /// Access's Format(date, pattern) for date patterns: yyyy, mm (the month, or the minutes right
    /// after hh:), dd, hh (0 to 23) and ss; / is the date separator of the current culture, as in
    /// Access. Example: Format(Date, 'yyyy/mm') gives 2026/12.
    /// </summary>
    [SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
    class FormatFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string pattern = Regex.Replace((string)args[1], "(?<!hh:)mm", "MM").Replace("hh", "HH");
            return Convert.ToDateTime(args[0], CultureInfo.InvariantCulture).ToString(pattern, CultureInfo.CurrentCulture);
        }
    }
}
