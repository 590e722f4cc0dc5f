using System.Drawing;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// One drawn cell of a ListGrid: where it lies and what it shows; in-place editors carry it in
    /// their Tag.
    /// </summary>
    public class SubItemInfo
    {
        public Graphics Graphics;
        public Rectangle Rect;
        public int Row;
        public int Col;
        public string Text = "";
    }

    /// <summary>
    /// The marks of one cell, kept by the row's bound object and the column index.
    /// </summary>
    public class SubItemFlag
    {
        public object BindObject;
        public int ColumnIndex;
        public bool IsSymbol;
        public bool IsUpdate;
        public bool IsDelete;
    }

    public enum SortedListViewFormatType
    {
        Custom,
        Numeric,
        Date,
        String
    }

    /// <summary>
    /// The in-place editor of DateTime cells.
    /// </summary>
    public class TimePicker : System.Windows.Forms.DateTimePicker
    {
    }
}
