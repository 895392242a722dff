// Stand-in for Excel and its interop assembly, Microsoft.Office.Interop.Excel: Excel is a host
// program that can't be had here. It holds only the members that EventLogForm.ExportData calls;
// it keeps the cells that it is given, and SaveCopyAs writes them to the file, one row a line,
// cells separated by tabs. The formats that are set are kept and not written.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign
    {
        xlHAlignLeft = -4131
    }

    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>The cells of the workbook added last.</summary>
        public Range Cells
        {
            get { return Workbooks.Last.Cells; }
        }

        public Range get_Range(object cell1, object cell2)
        {
            return new Range(Cells.Values);
        }

        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        List<Workbook> books = new List<Workbook>();

        internal Workbook Last
        {
            get { return books[books.Count - 1]; }
        }

        public Workbook Add(object template)
        {
            books.Add(new Workbook());
            return Last;
        }

        /// <summary>Counts from 1.</summary>
        public Workbook this[int index]
        {
            get { return books[index - 1]; }
        }
    }

    public class Workbook
    {
        internal Range Cells = new Range(new SortedDictionary<int, SortedDictionary<int, object>>());

        public void SaveCopyAs(string filename)
        {
            SortedDictionary<int, SortedDictionary<int, object>> rows = Cells.Values;
            int last = rows.Count == 0 ? 0 : rows.Keys.Max();
            using (StreamWriter writer = new StreamWriter(filename))
                for (int row = 1; row <= last; row++)
                {
                    SortedDictionary<int, object> cells;
                    if (rows.TryGetValue(row, out cells))
                        writer.Write(string.Join("\t", Enumerable.Range(1, cells.Keys.Max()).Select(column => cells.ContainsKey(column) ? cells[column] : "")));
                    writer.WriteLine();
                }
        }
    }

    public class Range
    {
        internal SortedDictionary<int, SortedDictionary<int, object>> Values;

        internal Range(SortedDictionary<int, SortedDictionary<int, object>> values)
        {
            Values = values;
        }

        /// <summary>The cell at a row and a column, both counting from 1.</summary>
        public object this[int row, int column]
        {
            get
            {
                SortedDictionary<int, object> cells;
                object value;
                return Values.TryGetValue(row, out cells) && cells.TryGetValue(column, out value) ? value : null;
            }
            set
            {
                if (!Values.ContainsKey(row))
                    Values[row] = new SortedDictionary<int, object>();
                Values[row][column] = value;
            }
        }

        public Range EntireColumn
        {
            get { return this; }
        }

        public object MergeCells { get; set; }
        public object HorizontalAlignment { get; set; }
        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();

        public void AutoFit()
        {
        }
    }

    public class Font
    {
        public object FontStyle { get; set; }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }
}
