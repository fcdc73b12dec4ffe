// Stand-in for the spreadsheet program's COM object model (namespace Excel), which can't be had
// here: only the members that Gy_BaseFun calls. A workbook keeps its cells in memory, and
// SaveCopyAs writes the first sheet to the file as tab-separated rows (UTF-8). The program itself
// runs in a process of its own, started with the application: a process that only waits until it
// is ended, whose id is the handle of the program's window (Hwnd; see stubs/user32).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        string Version { get; }
        int Hwnd { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks oBooks = new Workbooks();
        private readonly Process oProcess = Process.Start(new ProcessStartInfo("sleep", "infinity") { UseShellExecute = false });
        public Workbooks Workbooks { get { return oBooks; } }
        public string Version { get { return "12.0"; } }
        public int Hwnd { get { return oProcess.Id; } }
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly Worksheet oSheet = new Worksheet();
        public bool Saved;

        /// <summary>Sheets by their 1-based number, as the object model counts them.</summary>
        public Dictionary<int, Worksheet> Worksheets { get { return new Dictionary<int, Worksheet> { { 1, oSheet } }; } }

        public void SaveCopyAs(object Filename)
        {
            File.WriteAllText(Convert.ToString(Filename), oSheet.ToText(), Encoding.UTF8);
        }
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, string>> Values = new SortedDictionary<int, SortedDictionary<int, string>>();
        public Range Cells { get { return new Range(this); } }
        public Range Columns { get { return new Range(this); } }

        internal string ToText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (SortedDictionary<int, string> oRow in Values.Values)
            {
                int iLast = oRow.Keys.Max();
                for (int c = 1; c <= iLast; c++)
                {
                    string s;
                    if (c > 1) sb.Append('\t');
                    if (oRow.TryGetValue(c, out s)) sb.Append(s);
                }
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }

    public class Range
    {
        private readonly Worksheet oSheet;
        internal Range(Worksheet sheet) { oSheet = sheet; }

        public Range EntireColumn { get { return this; } }

        public object AutoFit() { return true; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                SortedDictionary<int, string> oRow;
                string s = null;
                if (oSheet.Values.TryGetValue(Convert.ToInt32(RowIndex), out oRow)) oRow.TryGetValue(Convert.ToInt32(ColumnIndex), out s);
                return s;
            }
            set
            {
                int r = Convert.ToInt32(RowIndex);
                if (!oSheet.Values.ContainsKey(r)) oSheet.Values[r] = new SortedDictionary<int, string>();
                // A leading apostrophe only marks the value as text; it is not part of the value.
                string s = Convert.ToString(value) ?? "";
                oSheet.Values[r][Convert.ToInt32(ColumnIndex)] = s.StartsWith("'") ? s.Substring(1) : s;
            }
        }
    }
}
