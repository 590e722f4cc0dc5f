// Stand-in for the Excel interop that ListGrid.ConvertToExcel calls. Excel is a host program this
// machine lacks and no registry here serves its interop, so this keeps only the members ListGrid
// uses: SaveAs writes the cells that were set to the named file, a line a row, cells tab-separated.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Excel
{
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public interface Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();
        public Workbooks Workbooks { get { return workbooks; } }
        public bool Visible { get; set; }
        public void Quit() { workbooks.Close(); }
    }

    public class Workbooks
    {
        private readonly List<_Workbook> books = new List<_Workbook>();

        public _Workbook Add(object Template)
        {
            _Workbook book = new _Workbook();
            books.Add(book);
            return book;
        }

        public void Close() { books.Clear(); }
    }

    public class _Workbook
    {
        private readonly Sheets sheets = new Sheets();
        public Sheets Sheets { get { return sheets; } }

        /// <summary>
        /// Excel's SaveAs writes the workbook in the format FileFormat names and applies the
        /// passwords given; this stub ignores every argument but Filename and always writes plain
        /// text.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            StringBuilder text = new StringBuilder();
            foreach (_Worksheet sheet in sheets.Items)
                sheet.Cells.Write(text);
            File.WriteAllText(Filename.ToString(), text.ToString());
        }
    }

    public class Sheets
    {
        internal readonly List<_Worksheet> Items = new List<_Worksheet>();

        /// <summary>
        /// Ignores all four arguments and appends one sheet; Excel places new sheets by Before or
        /// After, otherwise before the active sheet, and adds Count sheets.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            _Worksheet sheet = new _Worksheet();
            Items.Add(sheet);
            return sheet;
        }
    }

    public class _Worksheet
    {
        private readonly Range cells = new Range(null, 0, 0);
        public Range Cells { get { return cells; } }
    }

    /// <summary>
    /// The sheet's Cells range hands out one Range a cell; its Value2 is kept by row and column.
    /// </summary>
    public class Range
    {
        private readonly Dictionary<long, object> values;
        private readonly int row;
        private readonly int column;

        internal Range(Dictionary<long, object> AValues, int ARow, int AColumn)
        {
            values = AValues ?? new Dictionary<long, object>();
            row = ARow;
            column = AColumn;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(values, System.Convert.ToInt32(RowIndex), System.Convert.ToInt32(ColumnIndex)); }
        }

        public object Value2
        {
            get
            {
                object value;
                return values.TryGetValue(Key(row, column), out value) ? value : null;
            }
            set { values[Key(row, column)] = value; }
        }

        private static long Key(int ARow, int AColumn)
        {
            return ((long)ARow << 32) | (uint)AColumn;
        }

        internal void Write(StringBuilder AText)
        {
            int rows = 0, columns = 0;
            foreach (long key in values.Keys)
            {
                rows = System.Math.Max(rows, (int)(key >> 32));
                columns = System.Math.Max(columns, (int)(key & 0xFFFFFFFF));
            }
            for (int r = 1; r <= rows; r++)
            {
                for (int c = 1; c <= columns; c++)
                {
                    object value;
                    if (c > 1) AText.Append('\t');
                    if (values.TryGetValue(Key(r, c), out value) && value != null) AText.Append(value);
                }
                AText.AppendLine();
            }
        }
    }
}
