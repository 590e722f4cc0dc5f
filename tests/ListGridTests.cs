/*
 * Tests drive ListGrid through its public members and, by reflection, through its private menu and
 * button handlers. The Grid helper creates the window handle, sets a data source and calls Apply,
 * so each test starts from a filled grid. Column reads one column's texts in row order. Menu
 * invokes a private click handler with a ToolStripMenuItem whose Tag carries what that handler
 * reads: a filter string or a column index. CloseDialogs lets tests call code that opens modal
 * windows by closing those windows from a timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Milario.Controls.Vista;
using Xunit;
using Timer = System.Windows.Forms.Timer;

public class ListGridTests
{
    /// <summary>
    /// Fields come before properties here, and the first test expects the columns in that order:
    /// Name, Count, Made, Ready.
    /// </summary>
    public class Part
    {
        public string Name;
        public int Count;
        public Part(string AName, int ACount, DateTime AMade, bool AReady)
        {
            Name = AName;
            Count = ACount;
            Made = AMade;
            Ready = AReady;
        }
        public DateTime Made { get; set; }
        public bool Ready { get; set; }
    }

    public class State
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// Each member targets one cell case: StateId is looked up in related data, Lines is a
    /// non-value shown as dots, and Note stays null and shows empty.
    /// </summary>
    public class Order
    {
        public int StateId;
        public int[] Lines = { 1, 2 };
        public string Note;
    }

    /// <summary>
    /// Reading Handle creates the native window before the data source is set and applied.
    /// </summary>
    static ListGrid Grid(params object[] rows)
    {
        ListGrid grid = new ListGrid();
        IntPtr handle = grid.Handle;
        grid.DataSource = rows;
        grid.Apply();
        return grid;
    }

    static List<string> Column(ListGrid grid, int col)
    {
        List<string> texts = new List<string>();
        foreach (ListViewItem item in grid.Items)
            texts.Add(item.SubItems[col].Text);
        return texts;
    }

    /// <summary>
    /// The handler name must match a private instance method on ListGrid that takes (sender,
    /// EventArgs).
    /// </summary>
    static void Menu(ListGrid grid, string handler, object tag)
    {
        ToolStripMenuItem menu = new ToolStripMenuItem("menu");
        menu.Tag = tag;
        typeof(ListGrid).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { menu, EventArgs.Empty });
    }

    /// <summary>
    /// Two rows share the name P2 for the filter test. The counts 2, 10, 1 sort numerically as 1,
    /// 2, 10, which differs from the text order 1, 10, 2.
    /// </summary>
    static Part[] Parts()
    {
        return new Part[]
        {
            new Part("P2", 2, new DateTime(2010, 5, 3), true),
            new Part("P1", 10, new DateTime(2010, 5, 4, 14, 30, 0), false),
            new Part("P2", 1, new DateTime(2010, 5, 1), true)
        };
    }

    [Fact]
    public void Apply_BuildsColumnsFromFieldsThenProperties_AndOneRowPerObject()
    {
        Part[] parts = Parts();
        ListGrid grid = Grid(parts);

        Assert.Equal(new[] { "Name", "Count", "Made", "Ready" }, new[] { grid.Columns[0].Text, grid.Columns[1].Text, grid.Columns[2].Text, grid.Columns[3].Text });
        Assert.Equal(3, grid.Items.Count);
        Assert.Same(parts[1], grid.Items[1].Tag);
        // Row 1's date has a time of day and is expected in full ToString form, while row 0's
        // midnight date is expected as a short date.
        Assert.Equal(new[] { "P1", "10", new DateTime(2010, 5, 4, 14, 30, 0).ToString(), "False" },
            new[] { grid.Items[1].SubItems[0].Text, grid.Items[1].SubItems[1].Text, grid.Items[1].SubItems[2].Text, grid.Items[1].SubItems[3].Text });
        Assert.Equal(new DateTime(2010, 5, 3).ToShortDateString(), grid.Items[0].SubItems[2].Text);
        Assert.Equal("True", grid.Items[0].SubItems[3].Text);
    }

    [Fact]
    public void ApplyCell_ShowsRelatedValueByItsDisplayMember_AndDotsForNonValues()
    {
        ListGrid grid = new ListGrid();
        ListGrid.ColumnBind state = new ListGrid.ColumnBind();
        state.CloumnName = "State";
        state.DisplayMember = "StateId";
        state.RelateData = new ListGrid.RelateData(new object[] { new State { Id = 1, Title = "Ready" }, new State { Id = 2, Title = "Running" } });
        state.RelateData.ValueMember = "Id";
        state.RelateData.DisplayMember = "Title";
        grid.ColumnDataBinds.Add(state);
        ListGrid.ColumnBind lines = new ListGrid.ColumnBind();
        lines.DisplayMember = "Lines";
        grid.ColumnDataBinds.Add(lines);
        ListGrid.ColumnBind note = new ListGrid.ColumnBind();
        note.DisplayMember = "Note";
        grid.ColumnDataBinds.Add(note);
        grid.DataSource = new object[] { new Order { StateId = 2 }, new Order { StateId = 7 } };
        grid.Apply();

        // StateId 2 matches the State with Id 2, so its Title "Running" shows. StateId 7 matches
        // nothing and gives an empty cell. The Lines array shows dots, and the null Note shows
        // empty.
        Assert.Equal(new[] { "Running", "……", "" }, new[] { grid.Items[0].SubItems[0].Text, grid.Items[0].SubItems[1].Text, grid.Items[0].SubItems[2].Text });
        Assert.Equal("", grid.Items[1].SubItems[0].Text);
    }

    [Fact]
    public void AddRow_RemoveRow_RaiseEvents_AndKeepDataSourceInStep()
    {
        Part[] parts = Parts();
        ListGrid grid = Grid(parts);
        List<string> events = new List<string>();
        grid.AfterAddRow += delegate(object obj, ListViewItem row) { events.Add("add " + ((Part)obj).Name + " " + row.Text); };
        grid.AfterRemoveRow += delegate(object obj, ListViewItem row) { events.Add("remove " + ((Part)obj).Name + " " + row.Text); };

        Part added = new Part("P", 5, DateTime.Today, false);
        grid.AddRow(added);
        Assert.Equal(new object[] { parts[0], parts[1], parts[2], added }, grid.DataSource);

        // Removing parts[1] by object leaves [P2, P2, added], and removing row 0 leaves [P2 with
        // count 1, added]. Index 5 is past the end, so that call changes nothing and raises no
        // event.
        grid.RemoveRow(parts[1]);
        grid.RemoveRow(0);
        grid.RemoveRow(5);
        Assert.Equal(new object[] { parts[2], added }, grid.DataSource);
        // Row.Text equals the Name because Name is the first column.
        Assert.Equal(new[] { "add P P", "remove P1 P1", "remove P2 P2" }, events);

        grid.ItemsClear();
        Assert.Empty(grid.Items);
    }

    [Fact]
    public void FilterMenu_KeepsMatchingRows_AndAllOrListAllBringsTheOthersBack()
    {
        ListGrid grid = Grid(Parts());

        // The tag has the form "text|column". "P2|0" keeps rows whose column 0 is P2, then "1|1"
        // narrows those rows to Count 1. "#---#" shows every row again.
        Menu(grid, "mFilter_Click", "P2|0");
        Assert.Equal(new[] { "P2", "P2" }, Column(grid, 0));
        Menu(grid, "mFilter_Click", "1|1");
        Assert.Equal(new[] { "1" }, Column(grid, 1));

        Menu(grid, "mFilter_Click", "#---#");
        Assert.Equal(3, grid.Items.Count);

        Menu(grid, "mFilter_Click", "P1|0");
        grid.ListAll();
        Assert.Equal(new[] { "P1", "P2", "P2" }, Column(grid, 0));

        // After a new data source is applied, ListAll shows only the new row; rows hidden under
        // the old data do not come back.
        Menu(grid, "mFilter_Click", "P1|0");
        grid.DataSource = new object[] { new Part("P", 5, DateTime.Today, false) };
        grid.Apply();
        grid.ListAll();
        Assert.Equal(new[] { "P" }, Column(grid, 0));
    }

    [Fact]
    public void SortMenu_SortsByTheColumnsType_AndReversesOnTheNextPick()
    {
        ListGrid grid = Grid(Parts());

        // The tag is an int column index: the first pick sorts Count ascending as numbers and the
        // second pick reverses it.
        Menu(grid, "mSort_Click", 1);
        Assert.Equal(new[] { "1", "2", "10" }, Column(grid, 1));
        Menu(grid, "mSort_Click", 1);
        Assert.Equal(new[] { "10", "2", "1" }, Column(grid, 1));

        // Sorting column 2 must put the earlier date first even though it is given second.
        ListGrid dated = Grid(new Part("P", 1, new DateTime(2011, 1, 20), true), new Part("P", 1, new DateTime(2010, 12, 1), true));
        Menu(dated, "mSort_Click", 2);
        Assert.Equal(new DateTime(2010, 12, 1), ((Part)dated.Items[0].Tag).Made);
    }

    /// <summary>
    /// Exposes the protected OnMouseUp and the SubItemFlags collection so the test can reach them.
    /// </summary>
    class RightClickGrid : ListGrid
    {
        public void RightClick() { OnMouseUp(new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)); }
        public int FlagCount { get { return SubItemFlags.Count; } }
    }

    [Fact]
    public void UpdateFlag_FollowsTheRowsObject_AndTheRightClickMenuOpens()
    {
        Part[] parts = Parts();
        RightClickGrid grid = new RightClickGrid();
        grid.DataSource = parts;
        grid.Apply();

        // Setting the same flag twice keeps one entry. The flag follows parts[1], which sits at
        // row 1 and moves to row 0 after row 0 is removed.
        grid.SetUpdateFlag(parts[1], 2);
        grid.SetUpdateFlag(parts[1], 2);
        Assert.Equal(1, grid.FlagCount);
        Assert.True(grid.GetSubItemFlag(1, 2).IsUpdate);
        Assert.Null(grid.GetSubItemFlag(1, 1));
        Assert.Null(grid.GetSubItemFlag(0, 2));
        grid.RemoveRow(0);
        Assert.True(grid.GetSubItemFlag(0, 2).IsUpdate);

        // The right click only has to complete without throwing.
        grid.RightClick();
    }

    /// <summary>
    /// Runs AAction while a timer closes every open window, each one handed first to AOnDialog.
    /// </summary>
    static void CloseDialogs(Action AAction, Action<Form> AOnDialog)
    {
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            // The list is copied because closing a form changes Application.OpenForms while the
            // loop is still enumerating it.
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                AOnDialog(form);
                form.Close();
            }
        };
        timer.Start();
        // The timer is disposed in finally so it stops ticking even if the action throws.
        try { AAction(); }
        finally { timer.Dispose(); }
    }

    [Fact]
    public void ObjectButton_OpensTheViewerOnAnArrayOfValues()
    {
        ListGrid grid = Grid(new Order());
        Button button = new Button();
        // Order's columns are StateId, Lines, Note, so Row 0, Col 1 points at the Lines array.
        button.Tag = new SubItemInfo { Row = 0, Col = 1 };
        List<object> shown = new List<object>();

        CloseDialogs(() => typeof(ListGrid).GetMethod("btn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { button, EventArgs.Empty }),
            delegate(Form form) { if (form is GlassForm) shown.AddRange(((ListGrid)form.Controls[0]).DataSource); });

        Assert.Equal(new object[] { 1, 2 }, shown);
    }

    [Fact]
    public void ConvertToExcel_WritesTheHeaderRowThenEachRowsTexts()
    {
        ListGrid grid = Grid(Parts());
        string file = Path.GetTempFileName();

        grid.ConvertToExcel(file);

        string[] lines = File.ReadAllLines(file);
        // One header line followed by three data rows, all tab-separated.
        Assert.Equal(4, lines.Length);
        Assert.Equal("Name\tCount\tMade\tReady", lines[0]);
        Assert.Equal("P2\t1\t" + new DateTime(2010, 5, 1).ToShortDateString() + "\tTrue", lines[3]);

        // A marker text is written and the private save dialog is pointed at the file. The
        // parameterless ConvertToExcel then opens that dialog, and the timer closes it without
        // confirming. The file is expected to keep the marker.
        File.WriteAllText(file, "earlier");
        ((SaveFileDialog)typeof(ListGrid).GetField("saveFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).FileName = file;
        CloseDialogs(grid.ConvertToExcel, delegate(Form form) { });
        Assert.Equal("earlier", File.ReadAllText(file));
        File.Delete(file);
    }
}
