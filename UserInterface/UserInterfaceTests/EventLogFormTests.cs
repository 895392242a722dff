/*
 * Drives EventLogForm through its controls. The constructor writes a fresh AllEvent table to
 * Data.mdb. Each test opens the form, sets or clicks its check boxes, pickers and buttons, and
 * compares grid rows, captions and exported files with expected text. Row dates are offsets from
 * the first day of the current month, so the view at load shows the four ThisMonth rows, and the
 * two LastMonth rows appear only when that month is chosen. A timer closes each modal box within
 * about 50 ms and records it, so tests read their messages from Shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using UserInterface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UserInterfaceTests
{
    /// <summary>
    /// Opens the event log as Program does, on the shipped English.txt and config.co, with rows
    /// that each test writes into Data.mdb. The form's message boxes are closed by a timer, and
    /// their texts kept in Shown.
    /// </summary>
    public class EventLogFormTests : IDisposable
    {
        /// <summary>
        /// Midnight on the first day of the current month; the expected strings are built from it,
        /// so they follow the clock.
        /// </summary>
        static readonly DateTime ThisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        static readonly DateTime LastMonth = ThisMonth.AddMonths(-1);

        /// <summary>
        /// Each entry is "caption|text" of a closed box, in the order the boxes were closed.
        /// </summary>
        readonly List<string> Shown = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, and a modal box pumps messages, so it
        /// fires while the box is open.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 50 };
        EventLogForm form;

        public EventLogFormTests()
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Application.StartupPath, "Data.mdb")))
            {
                connection.Open();
                // All rows are deleted first, so each test starts from the same six rows whatever
                // earlier tests wrote.
                Insert(connection, "delete from AllEvent");
                // As the expected rows show, Machine1 and Machine2 appear as UPS 1 and UPS 2, and
                // event indexes 10, 1, 2 and 15 as Connect UPS, Power Failure, Battery Low and
                // Stop Testing.
                Insert(connection, ThisMonth.AddHours(8), "Machine1", 10);
                Insert(connection, ThisMonth.AddDays(1).AddHours(9).AddMinutes(15).AddSeconds(30), "Machine2", 1);
                Insert(connection, ThisMonth.AddDays(2).AddHours(22), "Machine1", 2);
                Insert(connection, ThisMonth.AddDays(3), "Machine1", 15);
                // These two rows lie outside the month shown at load; only picking LastMonth
                // brings them in.
                Insert(connection, LastMonth.AddDays(14).AddHours(12), "Machine1", 4);
                Insert(connection, LastMonth.AddDays(20), "Machine2", 7);
            }
            closer.Tick += (sender, e) =>
            {
                // ToList copies the list first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The text comes from the non-public msgbox_text field of the box's type; for
                    // a modal form without that field, GetField gives null and the next line
                    // throws.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Shown.Add(box.Text + "|" + text.GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
            // The form takes its captions from Form1.words, so the words must be loaded before any
            // test calls Open.
            Program.LoadWords();
        }

        static void Insert(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                foreach (object value in values)
                    command.Parameters.Add(new SqliteParameter { Value = value });
                command.ExecuteNonQuery();
            }
        }

        static void Insert(SqliteConnection connection, DateTime date, string machine, int eventIndex)
        {
            Insert(connection, "insert into AllEvent (Date, MachineName, EventIndex) values (?, ?, ?)", date, machine, eventIndex);
        }

        public void Dispose()
        {
            closer.Dispose();
            // Disposing closes the form's window, so it does not remain open into the next test.
            if (form != null)
                form.Dispose();
        }

        void Open()
        {
            form = new EventLogForm();
            form.Show();
        }

        internal T Find<T>(string name) where T : Control
        {
            // The search includes nested controls; [0] throws when no control has that name, which
            // fails the test.
            return (T)form.Controls.Find(name, true)[0];
        }

        internal void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        /// <summary>The shown rows, each as "time|machine|event", without the grid's new row.</summary>
        internal string[] Rows()
        {
            DataGridView grid = Find<DataGridView>("dataGridView2");
            // The grid's new row is skipped; string.Join turns null cell values into empty text.
            return grid.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                .Select(row => string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToArray();
        }

        static string Row(DateTime date, string machine, string eventName)
        {
            // Uses the format the grid is expected to show; for example, ThisMonth.AddHours(8)
            // gives day 01 at 08:00:00.
            return date.ToString("yyyy/MM/dd HH:mm:ss") + "|" + machine + "|" + eventName;
        }

        [Fact]
        public void LoadShowsThisMonthOfEveryMachineWithNames()
        {
            Open();

            Assert.Equal(new[]
            {
                Row(ThisMonth.AddHours(8), "UPS 1", "Connect UPS"),
                Row(ThisMonth.AddDays(1).AddHours(9).AddMinutes(15).AddSeconds(30), "UPS 2", "Power Failure"),
                Row(ThisMonth.AddDays(2).AddHours(22), "UPS 1", "Battery Low"),
                Row(ThisMonth.AddDays(3), "UPS 1", "Stop Testing"),
            }, Rows());
            Assert.Equal(new[] { "Time", "Machine Name", "Event" },
                Find<DataGridView>("dataGridView2").Columns.Cast<DataGridViewColumn>().Select(column => column.HeaderText));
            Assert.Equal("Event Log", form.Text);
            Assert.Equal(" UPS 1", Find<Label>("label2").Text);
            // Loading must show exactly one box, with an empty caption and the text "Data loaded
            // !".
            Assert.Equal(new[] { "|Data loaded !" }, Shown);
        }

        [Fact]
        public void SelectShowsMachine1OfTheChosenMonth()
        {
            Open();
            // Of the two LastMonth rows, only the Machine1 one on day 15 is expected; the Machine2
            // row on day 21 is left out.
            Find<DateTimePicker>("dateTimePicker2").Value = LastMonth;
            Click("button23");

            Assert.Equal(new[] { Row(LastMonth.AddDays(14).AddHours(12), "UPS 1", "UPS Failed / Battery disconnect") }, Rows());
        }

        [Fact]
        public void FilterKeepsMachine1RowsOfTheCheckedEvents()
        {
            Open();
            // With only checkBox7 set, the one Connect UPS row is kept.
            Find<CheckBox>("checkBox7").Checked = true;
            Click("button29");
            Assert.Equal(new[] { Row(ThisMonth.AddHours(8), "UPS 1", "Connect UPS") }, Rows());

            // Boxes combine: checkBox11 and checkBox2 together keep Battery Low and Stop Testing,
            // and the Machine2 Power Failure row never appears.
            Find<CheckBox>("checkBox7").Checked = false;
            Find<CheckBox>("checkBox11").Checked = true;
            Find<CheckBox>("checkBox2").Checked = true;
            Click("button29");
            Assert.Equal(new[]
            {
                Row(ThisMonth.AddDays(2).AddHours(22), "UPS 1", "Battery Low"),
                Row(ThisMonth.AddDays(3), "UPS 1", "Stop Testing"),
            }, Rows());
        }

        [Fact]
        public void SelectAllAndClearSetEveryFilterBox()
        {
            Open();
            // Only check boxes that sit directly in groupBox6 are counted, and there must be
            // twelve.
            CheckBox[] boxes = Find<GroupBox>("groupBox6").Controls.OfType<CheckBox>().ToArray();
            Assert.Equal(12, boxes.Length);

            Click("button30");
            Assert.All(boxes, box => Assert.True(box.Checked));
            Click("button28");
            Assert.All(boxes, box => Assert.False(box.Checked));
        }

        [Fact]
        public void LastAndFirstSelectTheEndRows()
        {
            Open();
            DataGridView grid = Find<DataGridView>("dataGridView2");

            // This month shows four rows, so the last one is index 3; the button must both select
            // it and move the current cell there.
            Click("button24");
            Assert.True(grid.Rows[3].Selected);
            Assert.Equal(3, grid.CurrentCell.RowIndex);
            Click("button25");
            Assert.True(grid.Rows[0].Selected);
            Assert.Equal(0, grid.CurrentCell.RowIndex);
        }

        [Fact]
        public void ChangeLanguageSetsCaptionsOnlyWhenAsked()
        {
            Open();
            // Form1.words is static, but the constructor reloads it for every test, so these
            // changes don't reach other tests.
            Form1.words[108] = "Alle";
            Form1.words[43] = "Ereignisse";

            // With false, the captions stay as they were even though the words have changed.
            form.ChangeLanguage(false);
            Assert.Equal("Select All", Find<Button>("button30").Text);
            form.ChangeLanguage(true);
            Assert.Equal("Alle", Find<Button>("button30").Text);
            Assert.Equal("Ereignisse", form.Text);
        }
        /// <summary>
        /// Does what button27_Click does once the save dialog is answered, on this thread.
        /// </summary>
        void RunExport(string file)
        {
            // The grid and the path are put into the form's non-public datagrid and fileName
            // fields before ExportData is invoked directly on this thread, with no save dialog.
            typeof(EventLogForm).GetField("datagrid", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Find<DataGridView>("dataGridView2"));
            typeof(EventLogForm).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
            // Reflection wraps any exception from ExportData in a TargetInvocationException.
            typeof(EventLogForm).GetMethod("ExportData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        string[] Export(string extension)
        {
            // The GUID name keeps each export apart, and the extension picks the .txt or .xls
            // output, as the two export tests show.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            RunExport(file);
            // The last closed box must name the written file, which shows the export finished
            // before the file is read.
            Assert.Contains("File:" + file, Shown.Last());
            return File.ReadAllLines(file);
        }

        [Fact]
        public void ExportWritesTextFile()
        {
            Open();
            Find<CheckBox>("checkBox11").Checked = true;
            Click("button29");

            // The .txt layout is two heading lines, two empty lines, a tab-padded column header,
            // then one line for each row.
            Assert.Equal(new[]
            {
                "Machine: UPS 1",
                "Date:" + ThisMonth.ToString("yyyy/MM"),
                "",
                "",
                "Data time\t\t\tMachine Name\t\tEvent\t\t",
                ThisMonth.AddDays(2).AddHours(22).ToString("yyyy/MM/dd HH:mm:ss") + "\t\tUPS 1\t\tBattery Low",
            }, Export(".txt"));
            Assert.StartsWith("|Export to text finished!", Shown.Last());
            // After a successful export the progress bar must stand at 100.
            Assert.Equal(100, Find<ProgressBar>("progressBar1").Value);

            // A file that can't be opened for writing is reported, and the buttons come back.
            Find<Button>("button27").Enabled = false;
            // The path is inside a folder that does not exist, so the file can't be created, and
            // the failure box must be the last one shown.
            RunExport(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "EventLog.txt"));
            Assert.Equal("|Export to text failed", Shown.Last());
            // button27 was disabled beforehand, so Enabled being true proves that the failure path
            // turns it back on.
            Assert.True(Find<Button>("button27").Enabled);
        }

        [Fact]
        public void ExportWritesExcelFileThroughExcel()
        {
            Open();
            Find<CheckBox>("checkBox11").Checked = true;
            Find<CheckBox>("checkBox2").Checked = true;
            Click("button29");

            // The .xls output has no empty lines and single tabs between cells, one line per sheet
            // row.
            Assert.Equal(new[]
            {
                "Machine: UPS 1",
                "Date:" + ThisMonth.ToString("yyyy/MM"),
                "Data time\tMachine Name\tEvent",
                ThisMonth.AddDays(2).AddHours(22).ToString("yyyy/MM/dd HH:mm:ss") + "\tUPS 1\tBattery Low",
                ThisMonth.AddDays(3).ToString("yyyy/MM/dd HH:mm:ss") + "\tUPS 1\tStop Testing",
            }, Export(".xls"));
            Assert.StartsWith("|Export to Excel finished!", Shown.Last());
        }

        [Fact]
        public void ExportOfNoRowsWarnsInstead()
        {
            Open();
            // Two months back has no rows, so the grid comes up empty.
            Find<DateTimePicker>("dateTimePicker2").Value = LastMonth.AddMonths(-1);
            Click("button23");
            Assert.Empty(Rows());

            // Clicking export on an empty grid must end with the warning box as the last message.
            Click("button27");
            Assert.Equal("Warning|No data to export!", Shown.Last());
        }
    }
}
