/*
 * Turns a ListView into an editable grid bound to plain objects. Apply builds the columns from
 * ColumnDataBinds, or from the public fields and properties of the first DataSource object, and
 * ApplyRow/ApplyCell fill each row by reading the bound members through reflection, keeping the
 * object in the item's Tag. WndProc passes custom-draw notifications to DoHeaderCustomDrawing and
 * DoListCustomDrawing, so the header and every cell are painted here. The cell painter also
 * applies pending flag or colour requests, which menu handlers and Set*Flag calls leave in
 * FlagPoint and NowFlagType, and places an editor control over the cell under lastMousePosition.
 * The editor handlers write values back through reflection, mark the cell in SubItemFlags and
 * re-read the row. Filter and mFilter_Click move rows between Items and ListViewItems, and
 * ConvertToExcel copies the visible rows into a workbook.
 */
namespace Milario.Controls.Vista {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Reflection;
	using System.Resources;

public partial class ListGrid : ListView
{
    /// <summary>
    /// Icon size in pixels. It sizes the check-box image list and is the step the painter moves
    /// right after each check box, item image or flag icon it draws.
    /// </summary>
    private const int IMAGE_WIDTH = 16;
	private const int TEXT_TO_ARROW_GAP = 15;
	private const int ARROW_WIDTH = 12;
	/// <summary>
	/// Byte size of the unmanaged text buffers. cchTextMax divides it by the system character size,
	/// so the buffer holds 1024 ANSI characters or 512 wide characters.
	/// </summary>
	private const int BUFFER_SIZE = 1024;

    #region 成员

    /// <summary>
    /// InitializeComponent must run before the fallback below, because it creates ilist. The header
    /// is set to Nonclickable and OnColumnClick is empty, so column clicks have no built-in effect.
    /// </summary>
    public ListGrid()
    {
        InitializeComponent();
        InitializeCheckBoxesImageList();
        
        // 响应header变化
        this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        this.View = View.Details;
        this.FullRowSelect = true;
        // The only place _ColumnDataBinds is assigned in this class. Later Apply calls add
        // auto-bound columns to this same instance.
        _ColumnDataBinds = new ColumnBinds(this);
        if (SmallImageList == null)
        {
            // ilist becomes the small image list only when none is set yet, so a list supplied
            // earlier is kept.
            SmallImageList = ilist;
        }
       
    }

    /// <summary>
    /// Colours used by the header and selected-cell painters: HoverColor1 for fills,
    /// HoverBorderColor for borders and the pressed look, TextColor for header text.
    /// </summary>
    Config.Color _ColorSetting = new Config.Color();
    internal Config.Color ColorSetting
    {
        get
        { return _ColorSetting; }
    }
    /// <summary>
    /// When false, OnMouseUp returns before it builds the right-click menu.
    /// </summary>
    bool _DisplayPopMenu = true;
    public bool DisplayPopMenu
    {
        get
        { return _DisplayPopMenu; }
        set
        { _DisplayPopMenu = value; }
    }
    #endregion

    #region Win32
    /// <summary>
    /// ANSI and wide variants are both declared because GetHeaderItemText and GetSubItemText pick
    /// one from Marshal.SystemDefaultCharSize.
    /// </summary>
    private const int HDM_GETITEMA = 0x1203;
    private const int HDM_HITTEST = 0x1206;
    private const int HDM_GETITEMRECT = 0x1207;
    private const int HDM_GETITEMW = 0x120B;
    private const uint HDI_TEXT = 0x0002;
    private const uint HHT_ONDIVIDER = 0x0004;
    private const int LVM_GETITEMTEXTA = 0x102D;
    private const int LVM_GETSUBITEMRECT = 0x1038;
    private const int LVM_GETITEMTEXTW = 0x1073;
    private const uint LVIF_TEXT = 0x0001;
    private const int CDRF_DODEFAULT = 0x0;
    private const int CDRF_SKIPDEFAULT = 0x4;
    private const int CDRF_NOTIFYITEMDRAW = 0x20;
    /// <summary>
    /// CDRF_NOTIFYSUBITEMDRAW has the same value as CDRF_NOTIFYITEMDRAW in the Win32 headers. The
    /// list view tells the two apart by the draw stage it is answering.
    /// </summary>
    private const int CDRF_NOTIFYSUBITEMDRAW = 0x20;
    private const int CDDS_PREPAINT = 0x1;
    private const int CDDS_ITEMPREPAINT = 0x10001;
    private const int CDDS_SUBITEM = 0x20000;
    private const int WM_ERASEBKGND = 0x14;
    private const int WM_NOTIFY = 0x4E;
    /// <summary>
    /// WM_NOTIFY plus the 0x2000 reflection offset. WinForms reflects the list view's own
    /// notifications back to it in this form, while the header child's notifications arrive as
    /// plain WM_NOTIFY.
    /// </summary>
    private const int WM_REFLECT_NOTIFY = 0x204E;
    /// <summary>
    /// Notification codes are negative and are compared with NMHDR.code after marshalling.
    /// </summary>
    private const int NM_CUSTOMDRAW = -12;
    private const int HDN_BEGINTRACKW = -326;
    private const int HDN_ENDTRACKW = -327;
    private const int LVN_GETDISPINFOW = -177;
    #endregion

    #region Header Drawing
    // Header
    IntPtr hHeader = IntPtr.Zero;
    /// <summary>
    /// Subclass of the native header window, attached in OnHandleCreated.
    /// </summary>
    private HeaderHook headerHook;
    /// <summary>
    /// -1 means no header item is pressed. DoHeaderCustomDrawing resets it to -1 right after it
    /// draws the pressed look, so that look lasts for one paint.
    /// </summary>
    int pressedHeaderItem = -1;
    /// <summary>
    /// True between HDN_BEGINTRACKW and HDN_ENDTRACKW, that is, while a column divider is dragged.
    /// While it is true the header painter draws no pressed look.
    /// </summary>
    private bool tracking;
    internal bool Tracking
    {
        get { return tracking; }
        set { tracking = value; }
    }
    /// <summary>
    /// Last left-click point in client coordinates, or the point Control_KeyDown moved to. The cell
    /// whose text rect contains it gets the editor control on its next custom draw.
    /// </summary>
    protected System.Drawing.Point lastMousePosition = new Point(0, 0);
    internal System.Drawing.Point LastMousePosition
    {
        get { return lastMousePosition; }
        set { lastMousePosition = value; }
    }

    internal int PressedHeaderItem
    {
        get { return pressedHeaderItem; }
        set { pressedHeaderItem = value; }
    }

    /// <summary>
    /// Sends HDM_HITTEST to the header with LastMousePosition. The flags are compared for equality,
    /// so a result with HHT_ONDIVIDER and another bit set counts as not on a divider.
    /// </summary>
    protected bool IsCursorOnDivider()
    {
        HD_HITTESTINFO hht = new HD_HITTESTINFO();
        hht.pt.x = LastMousePosition.X;
        hht.pt.y = LastMousePosition.Y;
        User32.SendMessage( hHeader, HDM_HITTEST, 0, ref hht );
        return hht.flags == HHT_ONDIVIDER;
    }
    /// <summary>
    /// Allocates an unmanaged buffer, lets the header fill it through HDITEM, copies the string out
    /// and frees the buffer. Only the ANSI branch trims the result.
    /// </summary>
    protected string GetHeaderItemText( int index )
    {
        HDITEM hdi = new HDITEM();
        hdi.mask = HDI_TEXT;
        hdi.cchTextMax = BUFFER_SIZE / Marshal.SystemDefaultCharSize;
        hdi.pszText = Marshal.AllocHGlobal(BUFFER_SIZE);
        string text = string.Empty;
        if (Marshal.SystemDefaultCharSize == 1)
        {
            User32.SendMessage(hHeader, HDM_GETITEMA, index, ref hdi);
            text = Marshal.PtrToStringAnsi(hdi.pszText).Trim();
        }
        else
        {
            User32.SendMessage(hHeader, HDM_GETITEMW, index, ref hdi);
            text = Marshal.PtrToStringAuto(hdi.pszText);
        }
        Marshal.FreeHGlobal(hdi.pszText);
        return text;
    }
    /// <summary>
    /// The header returns the item's bounds as a RECT in header client coordinates, which is turned
    /// into a Rectangle. For example left 60 and right 140 give X 60 and Width 80.
    /// </summary>
    public Rectangle GetHeaderItemRect( int index )
    {
        RECT rc = new RECT();
        User32.SendMessage( hHeader, HDM_GETITEMRECT, index, ref rc );
        return new Rectangle(rc.left, rc.top, rc.right-rc.left, rc.bottom - rc.top);
    }

    /// <summary>
    /// Client area of the header window. Filter compares its width with the control's width to
    /// place its menu.
    /// </summary>
    private Rectangle GetHeaderCtrlRect()
    {
        RECT rc = new RECT();
        User32.GetClientRect( hHeader, ref rc );
        return new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
    }
    /// <summary>
    /// Paints one header item by hand: a ScrollBar-coloured base, then either the pressed fill or
    /// the normal fill with a border, then the text. The result CDRF_SKIPDEFAULT stops the native
    /// header from drawing over it.
    /// </summary>
    private void DoHeaderCustomDrawing(ref Message m)
    {
         
        NMCUSTOMDRAW nmcdHeader = (NMCUSTOMDRAW)m.GetLParam(typeof(NMCUSTOMDRAW));
        Graphics g = Graphics.FromHdc( nmcdHeader.hdc );

        Rectangle rc = GetHeaderItemRect( nmcdHeader.dwItemSpec );

            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.SystemColors.ScrollBar), rc.Left, rc.Top, rc.Width, rc.Height);
            // The pressed look needs all three conditions, so pressing a divider or dragging a
            // column keeps the normal look.
            if (nmcdHeader.dwItemSpec == PressedHeaderItem && !IsCursorOnDivider() && !Tracking)
            {
                PressedHeaderItem = -1;
                // Shrinks the rect by one pixel on every side. A 100x24 item at (0,0) becomes
                // 98x22 at (1,1), so a one-pixel rim of the base colour stays visible.
                rc.Inflate(-1, -1);
                g.FillRectangle(new System.Drawing.SolidBrush(ColorSetting.HoverBorderColor), rc.Left, rc.Top, rc.Width, rc.Height);
            }
            else
            {
                try
                {
                    // The fill stops one pixel short of the right edge. The border lines cover
                    // top, bottom and left, and the right side shows the base colour.
                    g.FillRectangle(new System.Drawing.SolidBrush(ColorSetting.HoverColor1), rc.Left, rc.Top, rc.Width - 1, rc.Height);
                    Pen p2 = new Pen(new System.Drawing.SolidBrush(ColorSetting.HoverBorderColor), 1);
                    g.DrawLine(p2, rc.Left, rc.Top, rc.Right - 1, rc.Top);
                    g.DrawLine(p2, rc.Right - 1, rc.Bottom - 1, rc.Left, rc.Bottom - 1);
                    g.DrawLine(p2, rc.Left, rc.Bottom - 1, rc.Left, rc.Top);
                }
                catch { }
            }
           
            string text = this.GetHeaderItemText( nmcdHeader.dwItemSpec );
            Size sz = TextUtil.GetTextSize( g, text, this.Font );
            int textLeftMargin = 4;
            // Centres the text vertically: a 24-pixel item with 14-pixel text puts it 5 pixels
            // below the top.
            Point ptText = new Point( rc.Left + textLeftMargin, rc.Top + ( rc.Height - sz.Height )/2 );
            int textRightMargin = 8;
            // The text rect starts 2 pixels right of ptText and loses 12 pixels of width to the
            // margins, and DrawString keeps the text within it.
            Rectangle rcText = new Rectangle( ptText.X + 2, ptText.Y, rc.Width - textLeftMargin - textRightMargin, rc.Height );

            g.DrawString( text, Font, new System.Drawing.SolidBrush( ColorSetting.TextColor ), rcText );
            g.Dispose();

        m.Result = (IntPtr)CDRF_SKIPDEFAULT;
    }
    /// <summary>
    /// Handles NM_CUSTOMDRAW sent as WM_NOTIFY. The hwndFrom check drops notifications from any
    /// other child window. CDDS_PREPAINT asks for per-item notifications, and CDDS_ITEMPREPAINT
    /// paints the item. The bool it returns is not read by WndProc.
    /// </summary>
    private bool NotifyHeaderCustomDraw(ref System.Windows.Forms.Message m)
        {
            m.Result = (IntPtr)CDRF_DODEFAULT;
            NMCUSTOMDRAW nmcd = (NMCUSTOMDRAW)m.GetLParam(typeof(NMCUSTOMDRAW));
            if (nmcd.hdr.hwndFrom != hHeader)
                return false;

            switch ( nmcd.dwDrawStage )
            {
                case CDDS_PREPAINT:
                    m.Result = (IntPtr)CDRF_NOTIFYITEMDRAW;
                    break;
                case CDDS_ITEMPREPAINT:
                    DoHeaderCustomDrawing(ref m);
                    break;
            }
            return false;
        }

    /// <summary>
    /// Runs the list view's three-stage custom-draw protocol. Prepaint asks for item notifications,
    /// item prepaint asks for subitem notifications, and the combined item-and-subitem stage paints
    /// one cell. Any other stage keeps CDRF_DODEFAULT.
    /// </summary>
    private bool NotifyListCustomDraw(ref System.Windows.Forms.Message m)
        {
            m.Result = (IntPtr)CDRF_DODEFAULT;
            NMCUSTOMDRAW nmcd = (NMCUSTOMDRAW)m.GetLParam(typeof(NMCUSTOMDRAW));
            if (nmcd.hdr.hwndFrom != this.Handle)
                return false;

            switch( nmcd.dwDrawStage ) {
                case CDDS_PREPAINT:
                    m.Result = (IntPtr)CDRF_NOTIFYITEMDRAW;
                    break;
                case CDDS_ITEMPREPAINT:
                    m.Result = (IntPtr)CDRF_NOTIFYSUBITEMDRAW;
                    break;
                case CDDS_ITEMPREPAINT | CDDS_SUBITEM:
                    DoListCustomDrawing(ref m);
                    break;
            }
            return false;
        }
    #endregion

    #region Custom Drawing
    /// <summary>
    /// Check-box images. The painter draws index 1 for checked or "TRUE" and index 0 for unchecked
    /// or "FALSE".
    /// </summary>
    private System.Windows.Forms.ImageList checkBoxesImageList;

    /// <summary>
    /// Reads a cell's text from the native control with the same allocate, fill, copy and free
    /// pattern as GetHeaderItemText. The row goes in both wParam and iItem, and the column in
    /// iSubItem. Any exception gives an empty string.
    /// </summary>
    protected string GetSubItemText( int row, int col )
        {
            try
            {
                LVITEM lvi = new LVITEM();
                lvi.iItem = row;
                lvi.mask = LVIF_TEXT;
                lvi.iSubItem = col;
                lvi.cchTextMax = BUFFER_SIZE / Marshal.SystemDefaultCharSize;
                lvi.pszText = Marshal.AllocHGlobal(BUFFER_SIZE);
                string text = string.Empty;
                if (Marshal.SystemDefaultCharSize == 1)
                {
                    User32.SendMessage(this.Handle, LVM_GETITEMTEXTA, row, ref lvi);
                    text = Marshal.PtrToStringAnsi(lvi.pszText);
                }
                else
                {
                    User32.SendMessage(this.Handle, LVM_GETITEMTEXTW, row, ref lvi);
                    text = Marshal.PtrToStringAuto(lvi.pszText);
                }
                Marshal.FreeHGlobal(lvi.pszText);
                return text;
            }
            catch
            { return ""; }
        }
    /// <summary>
    /// For subitem 0 the list view reports the whole row's bounds. The width is therefore cut to
    /// end where column 1 begins. With columns at 0 and 80 and a 400-pixel row, the width becomes
    /// 80. With one column the rect is returned unchanged.
    /// </summary>
    private Rectangle AdjustFirstItemRect(Rectangle rc)
        {
            if (Columns.Count > 1)
            {
                // Row 0 is used only to find where column 1 starts, which is the same x for every
                // row.
                Rectangle r = this.GetSubItemRect(0, 1);
                return new Rectangle(rc.Left, rc.Top, r.Left - rc.Left, rc.Height);
            }
            return rc;
        }
    /// <summary>
    /// LVM_GETSUBITEMRECT takes its input in the RECT itself: top carries the subitem index and
    /// left carries the bounds flag, 0 for the full bounds. The reply is in list client
    /// coordinates.
    /// </summary>
    protected Rectangle GetSubItemRect( int row, int col )
        {
            RECT rcSubItem = new RECT();
            rcSubItem.top = col;
            rcSubItem.left = 0;
            User32.SendMessage(this.Handle, LVM_GETSUBITEMRECT, row, ref rcSubItem);
            return new Rectangle(rcSubItem.left, rcSubItem.top, rcSubItem.right - rcSubItem.left, rcSubItem.bottom - rcSubItem.top);
        }

     protected bool IsRowSelected( int row )
        {
            return this.Items[row].Selected;
        }

    /// <summary>
    /// The check-box images come from GlassForm's resource set, not ListGrid's, under the key
    /// "chkList.ImageStream".
    /// </summary>
    private void InitializeCheckBoxesImageList()
        {
            checkBoxesImageList = new System.Windows.Forms.ImageList();
            checkBoxesImageList.ImageSize = new Size(IMAGE_WIDTH, IMAGE_WIDTH);
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GlassForm));
            checkBoxesImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("chkList.ImageStream");
        }
    #endregion

    /// <summary>
    /// Paints one cell and then, as a side effect of painting, applies a pending flag or colour
    /// request aimed at the cell and places the in-cell editor. It returns a SubItemInfo with the
    /// cell's text rect, row and column. If anything throws before the result is set, the catch
    /// returns what was gathered and m.Result keeps CDRF_DODEFAULT, so the native control draws
    /// that cell.
    /// </summary>
    protected virtual SubItemInfo DoListCustomDrawing(ref System.Windows.Forms.Message m)
    {
        NMLVCUSTOMDRAW nmcd = (NMLVCUSTOMDRAW)m.GetLParam(typeof(NMLVCUSTOMDRAW));
        int row = nmcd.nmcd.dwItemSpec;
        int col = nmcd.iSubItem;
        SubItemInfo lvii = new SubItemInfo();
        ListViewItem item = this.Items[row];
        
        Rectangle rcBounds = GetSubItemRect( row, col );
        try
        {
            Graphics g = Graphics.FromHdc(nmcd.nmcd.hdc);
            lvii.Graphics = g;
            // A selected cell is filled one pixel in from each edge. The height drops by 3 instead
            // of 2 when GridLines is on, so the grid line under the cell stays visible. For a
            // 100x20 cell with grid lines the fill is 98x17 at (+1,+1).
            if (IsRowSelected(row))
            {
                 int n = 2;
                 if (this.GridLines) { n = 3; }
                 g.FillRectangle(new System.Drawing.SolidBrush(ColorSetting.HoverColor1), rcBounds.Left+1, rcBounds.Top+1, rcBounds.Width-2, rcBounds.Height - n);
                 if (col == 0)
                 {
                     int n2 = 1;
                     if (this.GridLines) { n2 = 2; }
                     g.DrawRectangle(new Pen(ColorSetting.HoverColor1), rcBounds.Left + 1, rcBounds.Top, rcBounds.Width - 2, rcBounds.Height - n2);
                 }
            }
            else
            {
                // Column 0 is trimmed here so the background fill does not spread over the other
                // columns. The trim below the fill then runs on a rect that is already narrowed and
                // leaves it unchanged.
                if (col == 0) { rcBounds = AdjustFirstItemRect(rcBounds); }
              // A subitem back colour equal to the Window system colour counts as not set and the
              // row's BackColor fills the cell. Any other value, including Color.Empty, is used as
              // it is.
              if (Items[row].SubItems[col].BackColor == Color.FromKnownColor(KnownColor.Window))
                { g.FillRectangle(new System.Drawing.SolidBrush(Items[row].BackColor), rcBounds); }
                else
                { g.FillRectangle(new System.Drawing.SolidBrush(Items[row].SubItems[col].BackColor), rcBounds); }
            }
            // Column 0 is narrowed to its own column for text, images and the editor rect. For a
            // selected row this is the first time the rect is narrowed.
            if (col == 0)
            {
                rcBounds = AdjustFirstItemRect(rcBounds);
            }
            // The text is read back from the native control rather than from item.SubItems.
            string text = GetSubItemText(row, col);
            Size sz = TextUtil.GetTextSize( g, text, this.Font );
            int textLeftMargin = 4;
            Point ptText = new Point( rcBounds.Left + textLeftMargin, rcBounds.Top + ( rcBounds.Height - sz.Height )/2 );
            // With check boxes, column 0 draws the check image, then the item image next to it.
            // Each image moves the text 16 pixels right and narrows the rect by 16. A column 0
            // starting at X 0 with both images puts the text at X 36.
            if (CheckBoxes && col == 0)
            {
                int state = 0;
                if (item.Checked)
                {
                    state = 1;
                }
                g.DrawImage(checkBoxesImageList.Images[state], rcBounds.Left + textLeftMargin, rcBounds.Top);
                ptText.X += IMAGE_WIDTH;
                rcBounds.Width = rcBounds.Width - IMAGE_WIDTH;

                if (item.ImageIndex != -1 && item.ImageList != null)
                {
                    ImageList il = item.ImageList;
                    Image img = il.Images[item.ImageIndex];
                    if (img != null)
                    {
                        g.DrawImage(img, rcBounds.Left + textLeftMargin + IMAGE_WIDTH, rcBounds.Top);
                        ptText.X += IMAGE_WIDTH;
                        rcBounds.Width = rcBounds.Width - IMAGE_WIDTH;
                    }
                }
            }
            else if (col == 0 && !CheckBoxes && item.ImageIndex != -1 && item.ImageList != null)
            {
                System.Windows.Forms.ImageList il = item.ImageList;
                Image img = il.Images[item.ImageIndex];
                if (img != null)
                {
                    g.DrawImage(img, rcBounds.Left + textLeftMargin, rcBounds.Top);
                    ptText.X += IMAGE_WIDTH;
                    rcBounds.Width = rcBounds.Width - IMAGE_WIDTH;
                }
            }

            // Text area: one pixel right of the text point, 4 pixels narrower and 2 pixels shorter
            // than the cell rect.
            Rectangle r = new Rectangle( ptText.X + 1, ptText.Y, rcBounds.Width - 4, rcBounds.Height - 2);
            int inc = 0;

            // Flags are matched to the row by reference to its Tag object and by column, so they
            // stay on the same data after sorting or filtering. Icons are drawn in the order
            // symbol, update, delete, and each adds 16 to inc. Symbol plus delete gives inc 32.
            // Only the first matching entry is used.
            foreach (SubItemFlag item_flag in this.SubItemFlags)
            {
                if (item_flag.BindObject == this.Items[row].Tag && item_flag.ColumnIndex == col)
                {
                    if (item_flag.IsSymbol)
                    {
                        g.DrawImage(iFlag.Images[0], r.X + inc, r.Y - 2);
                        inc = inc + IMAGE_WIDTH;
                    }
                    if (item_flag.IsUpdate)
                    {
                        g.DrawImage(iFlag.Images[1], r.X + inc, r.Y - 2);
                        inc = inc + IMAGE_WIDTH;
                    }
                    if (item_flag.IsDelete)
                    {
                        g.DrawImage(iFlag.Images[2], r.X + inc, r.Y - 2);
                        inc = inc + IMAGE_WIDTH;
                    }
                    break;
                }
            }
       
            // Text is drawn only if width is left after the flag icons. A 40-pixel text area with
            // three flags (inc 48) shows icons only.
            if (r.Width > inc)
            {
                Rectangle r2 = new Rectangle(r.X + inc, r.Y, r.Width - inc, r.Height);
            
                // Any cell text that reads true or false, ignoring case and surrounding spaces, is
                // drawn as a check-box image instead of text. ApplyCell writes Boolean members as
                // "True"/"False", so they appear this way.
                if (text.Trim().ToUpper() == "TRUE")
                {
                    g.DrawImage(checkBoxesImageList.Images[1], r2.Left, r2.Top);
                }
                else if (text.Trim().ToUpper() == "FALSE")
                {
                    g.DrawImage(checkBoxesImageList.Images[0], r2.Left, r2.Top);
                }
                else
                {
                    // Builds the visible text one character at a time and stops once the measured
                    // width reaches r2.Width - 20, appending "..". The character that crossed the
                    // limit is kept. With r2.Width 60 the cut comes at the first prefix 40 pixels
                    // or wider, and text that never reaches it is drawn whole with no dots.
                    string str = "";
                    for (int i = 0; i < text.Length; i++)
                    {
                        str = str + text.Substring(i, 1);
                        if (g.MeasureString(str, Font).Width >= r2.Width - 20)
                        {
                            str = str + "..";
                            break;
                        }
                    }
                    lvii.Text = str;
                   // A subitem fore colour equal to WindowText counts as not set and the item's
                   // ForeColor is used.
                   if( item.SubItems[col].ForeColor==Color.FromKnownColor(KnownColor.WindowText))
                   {
                       g.DrawString(str, Font, new SolidBrush(item.ForeColor), r2);
                   }
                   else
                   {
                        g.DrawString(str, Font, new SolidBrush(item.SubItems[col].ForeColor), r2);
                   }
                }
            }
            g.Dispose();

            Marshal.StructureToPtr(nmcd, m.LParam, true);
            // Skipping the default stops the native list view from painting over the cell drawn
            // here.
            m.Result = (IntPtr)CDRF_SKIPDEFAULT;

            // The cell's hit rect begins 2 pixels up and left of the text point, so in column 0 it
            // begins after any check box or item image. Flag requests and editor placement both
            // test points against this rect.
            lvii.Rect = new Rectangle( ptText.X - 2, ptText.Y - 2, rcBounds.Width - 1, rcBounds.Height );
            lvii.Row = row;
            lvii.Col = col;
            // The row's bound object, or null when the item was added with a null Tag.
            Object obj = Items[lvii.Row].Tag;

            // A pending request from a menu click or a Set*Flag call is applied only by the cell
            // whose rect contains FlagPoint, and only when that cell repaints.
            if (lvii.Rect.Contains(FlagPoint) && NowFlagType != 0)
            {
                // A type 4 request sets the subitem's back colour, clears the request and returns
                // before the editor logic. The new colour shows on the cell's next paint.
                if (NowFlagType == 4)
                {
                    //change back color
                    Items[lvii.Row].SubItems[lvii.Col].BackColor = NowCellColor;
                    NowFlagType = 0;
                    return lvii;
                }
                try
                {

                    // Looks up or creates the flag entry for this object and column, with the same
                    // reference-equality lookup as SetUpdateFlag(object, int).
                    SubItemFlag tmpFlag = null;
                    foreach (SubItemFlag f in this.SubItemFlags)
                    {
                        if (f.BindObject == obj && f.ColumnIndex == lvii.Col)
                        {
                            tmpFlag = f;
                            break;
                        }
                    }
                    if (tmpFlag == null)
                    {
                        tmpFlag = new SubItemFlag();
                        tmpFlag.BindObject = obj;
                        tmpFlag.ColumnIndex = lvii.Col;
                        SubItemFlags.Add(tmpFlag);
                    }
                    // Types 1 and 2 toggle here. Type 3, set by SetUpdateFlag(int, int), marks
                    // the entry as updated.
                    if (NowFlagType == 1)
                    {
                        tmpFlag.IsSymbol = !tmpFlag.IsSymbol;
                    }
                    if (NowFlagType == 2)
                    {
                        tmpFlag.IsDelete = !tmpFlag.IsDelete;
                    }
                    if (NowFlagType == 3)
                    {
                        tmpFlag.IsUpdate = true;
                    }
                
                            // Repaints the cell so its new flag icons show. The finally clause
                            // below clears NowFlagType even on an exception, so each request is
                            // applied at most once.
                            this.Invalidate(lvii.Rect);
                            return lvii;
                
                }
                finally
                {
                    NowFlagType = 0;
                }
            }
            // Only the cell under the last click or keyboard move gets an editor. Every other cell
            // has been painted and returns here.
            if (lvii.Rect.Contains(lastMousePosition))
            {
                // LastControl is the grid's first child. If it already edits this cell it is kept,
                // so repeated repaints do not recreate it. Otherwise it is disposed and every
                // child is removed. The empty catch covers a first child whose Tag is not a
                // SubItemInfo.
                if (LastControl != null)
                {
                    //是否在同一位置
                    try
                    {
                        SubItemInfo itmInfo = (SubItemInfo)LastControl.Tag;
                        if (itmInfo.Row == lvii.Row && itmInfo.Col == lvii.Col)
                        {
                            return lvii;
                        }
                        else
                        {
                            LastControl.Dispose();
                            this.Controls.Clear();
                            LastControl = null;

                        }
                    }
                    catch { }
                }

                // Rows without a bound object get no editor.
                if (obj != null)
                {
                   
                    ColumnBind colbind = ColumnDataBinds[lvii.Col];
                    // Invoke returns the string "?????" when the member cannot be read. Such a
                    // cell is treated as a string and gets a text box.
                    Object obj_member_value = Invoke(obj, colbind.DisplayMember);

                    // A MoreButton column always gets a "…" button that raises MoreButtonClick.
                    // This check comes before the Enabled check and the value-type checks.
                    if (colbind.MoreButton)
                    {
                        Button Btn = new Button();
                        Btn.Text = "…";
                        // Every button editor is 20 pixels wide, as tall as the cell rect and
                        // placed flush with its right edge.
                        Btn.Size = new Size(20, lvii.Rect.Height);
                        Btn.Location = new Point(lvii.Rect.Right - 20, lvii.Rect.Y);
                        Btn.Click += new EventHandler(btnMore_Click);
                        Btn.KeyDown +=new KeyEventHandler(Control_KeyDown);
                        Btn.Tag = lvii;
                        LastControl = Btn;
                        this.Controls.Add(Btn);
                        Btn.Focus();
                        return lvii;

                    }

                    // Value types and strings are edited in the cell. Any other object, or a null
                    // member value, gets a "…" button that opens btn_Click.
                    if (obj_member_value is System.ValueType || obj_member_value is System.String)
                    {
                        // A disabled column gets no editor, but a click on it still removes the
                        // previous one.
                        if (!colbind.Enabled)
                        {
                            return lvii;
                        }
                        ListGrid.RelateData t_Relate = colbind.RelateData;
                        
                        // Without lookup data, the member's type chooses the editor: bool gets a
                        // check box, DateTime a date picker, anything else a text box.
                        if (t_Relate == null || t_Relate.Data == null)
                        {
                            if (obj_member_value is System.Boolean)
                            {
                                CheckBox t_CheckBox = new CheckBox();
                                t_CheckBox.Tag = lvii;
                                t_CheckBox.Text = "";
                                t_CheckBox.Checked = (bool)obj_member_value;
                                t_CheckBox.KeyDown += new KeyEventHandler(Control_KeyDown);
                                t_CheckBox.Click += new EventHandler(chk_CheckedChanged);
                                // A 13x13 check box placed 4 pixels right and 2 pixels down inside
                                // the cell rect. Its Click event is what writes the value back.
                                t_CheckBox.Location = new Point(lvii.Rect.X + 4, lvii.Rect.Y + 2);
                                t_CheckBox.Width = 13;
                                t_CheckBox.Height = 13;
                                LastControl = t_CheckBox;
                                this.Controls.Add(t_CheckBox);
                                t_CheckBox.Focus();
                            }
                            else if (obj_member_value is System.DateTime)
                            {
                                TimePicker t_Timepicker = new TimePicker();
                                t_Timepicker.Format = DateTimePickerFormat.Custom;
                                DateTime tmp_t = (DateTime)obj_member_value;
                                // A value whose time part is exactly midnight is edited as a date
                                // only. Any other time shows hours, minutes and seconds too.
                                if (tmp_t.Date == tmp_t)
                                {
                                    t_Timepicker.CustomFormat = "yyyy-MM-dd";
                                }
                                else
                                {
                                    t_Timepicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";

                                }
                                t_Timepicker.Font = new Font("Arial", 5.8F);
                                t_Timepicker.Tag = lvii;
                                t_Timepicker.Text = "";
                                t_Timepicker.Value = tmp_t;
                                t_Timepicker.KeyDown += new KeyEventHandler(Control_KeyDown);
                                t_Timepicker.ValueChanged += new EventHandler(picker_ValueChanged);
                                t_Timepicker.Location = new Point(lvii.Rect.X, lvii.Rect.Y);
                                t_Timepicker.Width = lvii.Rect.Width;
                                t_Timepicker.Height = lvii.Rect.Height;
                                LastControl = t_Timepicker;
                                this.Controls.Add(t_Timepicker);
                                t_Timepicker.Focus();
                            }
                            else
                            {
                                TextBox t_Text = new TextBox();
                                t_Text.Tag = lvii;
                                t_Text.Text = this.Items[lvii.Row].SubItems[lvii.Col].Text.Trim();
                                t_Text.Width = lvii.Rect.Width;
                                // Multiline lets Height be set to the row height. A single-line
                                // TextBox takes its height from its font.
                                t_Text.Multiline = true;
                                t_Text.Height = lvii.Rect.Height;
                                t_Text.Location = new Point(lvii.Rect.X, lvii.Rect.Y);
                                t_Text.KeyDown += new KeyEventHandler(Control_KeyDown);
                                t_Text.Leave += new EventHandler(textbox_Leave);
                                LastControl = t_Text;
                                this.Controls.Add(t_Text);
                                t_Text.Focus();
                                // The whole text is selected, so typing replaces the old value.
                                t_Text.SelectAll();
                            }
                        }
                        else
                        {

                            // With lookup data, a "…" button opens the choice menu built by
                            // btnRelate_Click.
                            Button t_RelateButton = new Button();
                            t_RelateButton.Text = "…";
                            t_RelateButton.Size = new Size(20, lvii.Rect.Height);
                            t_RelateButton.Location = new Point(lvii.Rect.Right - 20, lvii.Rect.Y);
                            t_RelateButton.KeyDown += new KeyEventHandler(Control_KeyDown);
                            t_RelateButton.Click += new EventHandler(btnRelate_Click);
                            t_RelateButton.Tag = lvii;
                            LastControl = t_RelateButton;
                            this.Controls.Add(t_RelateButton);
                            t_RelateButton.Focus();
                        }
                    }
                    else
                    {
                        Button t_Btn = new Button();
                        t_Btn.Text = "…";
                        t_Btn.Size = new Size(20, lvii.Rect.Height);
                        t_Btn.Location = new Point(lvii.Rect.Right - 20, lvii.Rect.Y);
                        t_Btn.KeyDown += new KeyEventHandler(Control_KeyDown);
                        t_Btn.Click += new EventHandler(btn_Click);
                        t_Btn.Tag = lvii;
                        LastControl = t_Btn;
                        this.Controls.Add(t_Btn);
                        t_Btn.Focus();
                    }

                }
            }
            return lvii;
        }
        catch
        {
            return lvii;
        }
    }
    /// <summary>
    /// base.WndProc runs first, so any m.Result set by the Notify methods replaces the base result.
    /// The header's custom draw comes as WM_NOTIFY because the header is a child window. The list's
    /// own custom draw comes back reflected as WM_REFLECT_NOTIFY. WM_ERASEBKGND and
    /// LVN_GETDISPINFOW get only the base handling.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message message)
    {
        base.WndProc(ref message);
        switch (message.Msg)
        {
            case WM_ERASEBKGND:
                break;

            case WM_NOTIFY:
                NMHDR nmhdr = (NMHDR)message.GetLParam(typeof(NMHDR));
                switch (nmhdr.code)
                {
                    case NM_CUSTOMDRAW:
                        NotifyHeaderCustomDraw(ref message);
                        break;
                    // Header drag notifications switch Tracking on and off around a column resize.
                    case HDN_BEGINTRACKW:
                        this.Tracking = true;
                        break;
                    case HDN_ENDTRACKW:
                        this.Tracking = false;
                        break;
                }
                break;

            case WM_REFLECT_NOTIFY:
                NMHDR nmhdrList = (NMHDR)message.GetLParam(typeof(NMHDR));
                switch (nmhdrList.code)
                {
                    case LVN_GETDISPINFOW:
                        break;
                    case NM_CUSTOMDRAW:
                        NotifyListCustomDraw(ref message);
                        break;
                }
                break;
        }
    }
    #region 标志

    /// <summary>
    /// FlagPoint is a client point that marks the target cell of a pending request. NowFlagType
    /// holds the request: 0 none, 1 toggle symbol, 2 toggle delete, 3 set update, 4 apply
    /// NowCellColor.
    /// </summary>
    protected Point FlagPoint = new Point(0, 0);
    /// <summary>
    /// SubItemFlag entries keyed by bound object reference and column. The lookups in this class
    /// add a new entry only when none matches.
    /// </summary>
    protected ArrayList SubItemFlags = new ArrayList();
    /// <summary>
    /// Marks the cell but does not change any flag here. It stores a point 2 pixels inside the cell
    /// and invalidates a 5x5 area there, and the painter applies the toggle when that cell
    /// repaints. Another Set* call before the paint overwrites the request.
    /// </summary>
    public void SetNormalFlag(int ARow, int ACol)
    {
        Rectangle r = this.GetSubItemRect(ARow, ACol);
        FlagPoint = new Point(r.X + 2, r.Y + 2);
        NowFlagType = 1;
        this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
    }
    public void SetDeleteFlag(int ARow, int ACol)
    {
        Rectangle r = this.GetSubItemRect(ARow, ACol);
        FlagPoint = new Point(r.X + 2, r.Y + 2);
        NowFlagType = 2;
        this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
    }
    /// <summary>
    /// Same deferred scheme as SetNormalFlag. Type 3 sets IsUpdate to true and never clears it.
    /// </summary>
    public void SetUpdateFlag(int ARow, int ACol)
    {
        Rectangle r = this.GetSubItemRect(ARow, ACol);
        FlagPoint = new Point(r.X + 2, r.Y + 2);
        NowFlagType = 3;
        this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
    }
    protected int NowFlagType = 0;
    #endregion
    #region 自定义单元格

    #region 事件声明
    public delegate void AfterSelectCellHandle(Object ARowObject, Object ABindObject, MouseEventArgs e, int ARow, int ACol);
    /// <summary>
    /// Raised by btn_Click. While any handler is attached, it replaces the built-in browse dialog.
    /// </summary>
    public event ObjectButtonHandle ObjectButtonClick;
    public delegate void ObjectButtonHandle(Object ARowObject, Object ABindObject, int ARow, int ACol);
    #endregion

    #region 隐藏字段
    private ColumnBinds _ColumnDataBinds;
    /// <summary>
    /// Array of bound objects. RefreshData rebuilds it from the Tags of the visible items.
    /// </summary>
    private Object[] _DataSource = null;
    ImageList ilist;
    #endregion

    #region 系统函数
    private System.Windows.Forms.ColorDialog colorPicker;

    #endregion

        #region 交互函数
    /// <summary>
    /// The relation button whose menu is open. mRelate_Click reads the cell info from its Tag.
    /// </summary>
    Button TmpButton = null;
    /// <summary>
    /// Ctrl+arrow moves the edit point 5 pixels past the editor's edge and repaints a 2x2 area
    /// there, so the neighbouring cell opens its editor on its next paint. Right stops at the last
    /// header item's right edge, Left at the first item's left edge, Up at the header's bottom and
    /// Down at the last row's bottom. An editor at Left 80 with Width 60 moves right to X 145.
    /// </summary>
    private void Control_KeyDown(object sender, KeyEventArgs e)
    {
        System.Windows.Forms.Control t_control = (System.Windows.Forms.Control)sender;
        if (e.Control)
        {
            if (e.KeyCode == Keys.Right)
            {
                Rectangle rLast = GetHeaderItemRect(Columns.Count - 1);
                if (rLast.Right < t_control.Left + t_control.Width + 5)
                {
                    return;
                }
                lastMousePosition = new Point(t_control.Left + t_control.Width + 5, lastMousePosition.Y);
                this.Invalidate(new Rectangle(lastMousePosition, new Size(2, 2)));
            }
            if (e.KeyCode == Keys.Left)
            {
                Rectangle rFirst = GetHeaderItemRect(0);
                if (rFirst.Left > t_control.Left - 5)
                {
                    return;
                }
                lastMousePosition = new Point(t_control.Left - 5, lastMousePosition.Y);
                this.Invalidate(new Rectangle(lastMousePosition, new Size(2, 2)));
            }
            if (e.KeyCode == Keys.Up)
            {
                Rectangle rHeader = GetHeaderItemRect(Columns.Count - 1);
                if (rHeader.Bottom > t_control.Top - 5)
                {
                    return;
                }
                lastMousePosition = new Point(lastMousePosition.X, t_control.Top - 5);
                this.Invalidate(new Rectangle(lastMousePosition, new Size(2, 2)));
            }
            if (e.KeyCode == Keys.Down)
            {
                if (GetSubItemRect(Items.Count - 1, 0).Bottom < t_control.Bottom + 5)
                {
                    return;
                }
                lastMousePosition = new Point(lastMousePosition.X, t_control.Bottom + 5);
                this.Invalidate(new Rectangle(lastMousePosition, new Size(2, 2)));
            }
        }
        // Enter commits a text box through textbox_Leave, and hides the editor.
        if (e.KeyCode == Keys.Return)
        {
            if (sender is TextBox)
                textbox_Leave(sender, null);
            t_control.Visible = false;
        }
    }
    /// <summary>
    /// Wired to Click. It writes the box's state only when it differs from the member's current
    /// value. A field is looked up first, case-insensitive and public or non-public, and a property
    /// second. Then the cell is flagged as updated and re-read. Any exception is shown in a message
    /// box.
    /// </summary>
    private void chk_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            CheckBox t_CheckBox = (CheckBox)sender;
            SubItemInfo lvii = (SubItemInfo)t_CheckBox.Tag;
            Object obj = this.Items[lvii.Row].Tag;
            ColumnBind colbind = ColumnDataBinds[lvii.Col];
            Object objValue = Invoke(obj, colbind.DisplayMember);
            if ((bool)objValue != t_CheckBox.Checked)
            {
                // If a field and a property both match the name, the field is the one written.
                System.Reflection.FieldInfo t_fieldInfo = obj.GetType().GetField(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.SetField);
                if (t_fieldInfo == null)
                {
                    System.Reflection.PropertyInfo t_Property = obj.GetType().GetProperty(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.GetProperty);
                    if (t_Property != null)
                    {
                        t_Property.SetValue(obj, t_CheckBox.Checked, null);
                        this.SetUpdateFlag(obj, lvii.Col);
                        this.ApplyCell(Items[lvii.Row], lvii.Col);
                    }
                }
                else
                {
                    t_fieldInfo.SetValue(obj, t_CheckBox.Checked);
                    this.SetUpdateFlag(obj, lvii.Col);
                    this.ApplyCell(Items[lvii.Row], lvii.Col);
                }
            }
        }
        catch (System.Exception ex)
        { MessageBox.Show(ex.Message); }
    }

    /// <summary>
    /// Also called by Control_KeyDown on Enter. Trimmed text is compared with the member's current
    /// string form, so spaces alone change nothing.
    /// </summary>
    private void textbox_Leave(object sender, EventArgs e)
    {
        try
        {
            TextBox t_TextBox = (TextBox)sender;
            SubItemInfo lvii = (SubItemInfo)t_TextBox.Tag;

            Object objItem = this.Items[lvii.Row].Tag;
            ColumnBind colbind = ColumnDataBinds[lvii.Col];
            Object objValue = Invoke(objItem, colbind.DisplayMember);
            if (objValue.ToString().Trim() != t_TextBox.Text.Trim())
            {
                System.Reflection.FieldInfo t_fieldInfo = objItem.GetType().GetField(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.SetField);
                if (t_fieldInfo == null)
                {
                    System.Reflection.PropertyInfo t_Property = objItem.GetType().GetProperty(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.GetProperty);
                    if (t_Property != null)
                    {

                        // Convert.ChangeType turns the text into the member's type. "12" becomes
                        // 12 for an Int32 member, while "abc" throws, the message box shows the
                        // error and the member keeps its old value.
                        Object obj = Convert.ChangeType(t_TextBox.Text.Trim(), t_Property.PropertyType);
                        t_Property.SetValue(objItem, obj, null);
                        SetUpdateFlag(objItem, lvii.Col);
                        ApplyCell(Items[lvii.Row], lvii.Col);
                    }
                }
                else
                {
                    Object obj = Convert.ChangeType(t_TextBox.Text.Trim(), t_fieldInfo.FieldType);
                    t_fieldInfo.SetValue(objItem, obj);
                    SetUpdateFlag(objItem, lvii.Col);
                    ApplyCell(Items[lvii.Row], lvii.Col);
                }
                // ApplyRow re-reads every column of the row, so other columns computed from the
                // changed member show their new values.
                ApplyRow(Items[lvii.Row]);
            }
        }
        catch (System.Exception ex)
        { MessageBox.Show(ex.Message); }

    }

    private void btnRelate_Click(object sender, EventArgs e)
    {
        // The button is kept in TmpButton because mRelate_Click gets only the menu item and needs
        // the cell info stored on the button's Tag.
        TmpButton = (Button)sender;
        SubItemInfo lvii = (SubItemInfo)TmpButton.Tag;
        Object obj = this.Items[lvii.Row].Tag;
        ColumnBind colbind = ColumnDataBinds[lvii.Col];

        ListGrid.RelateData t_relate = colbind.RelateData;

        System.Windows.Forms.ContextMenuStrip dropdown = new ContextMenuStrip();
        ToolStripMenuItem menu = null;
        // Each menu entry shows the related object's DisplayMember, and its Tag holds the
        // ValueMember that mRelate_Click writes back.
        foreach (Object t_obj in t_relate.Data)
        {
            menu = new ToolStripMenuItem(this.Invoke(t_obj, colbind.RelateData.DisplayMember).ToString(), null);
            menu.Tag = Invoke(t_obj, colbind.RelateData.ValueMember);
            menu.Click += new EventHandler(mRelate_Click);
            dropdown.Items.Add(menu);
        }

        // The menu opens just below the cell's rect.
        dropdown.Show(this, new Point(lvii.Rect.X, lvii.Rect.Bottom));

    }

    /// <summary>
    /// Writes the chosen menu item's Tag, the ValueMember value, into the bound member with no
    /// conversion. The check compares trimmed strings, so choosing the current value does nothing.
    /// </summary>
    private void mRelate_Click(object sender, EventArgs e)
    {
        try
        {
            SubItemInfo lvii = (SubItemInfo)this.TmpButton.Tag;

            Object objItem = this.Items[lvii.Row].Tag;
            ColumnBind colbind = this.ColumnDataBinds[lvii.Col];
            Object objValue = Invoke(objItem, colbind.DisplayMember);
            if (objValue.ToString().Trim() != ((ToolStripMenuItem)sender).Tag.ToString().Trim())
            {
                System.Reflection.FieldInfo t_fieldInfo = objItem.GetType().GetField(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.SetField);
                if (t_fieldInfo == null)
                {
                    System.Reflection.PropertyInfo t_Property = objItem.GetType().GetProperty(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.GetProperty);
                    if (t_Property != null)
                    {
                        t_Property.SetValue(objItem, ((ToolStripMenuItem)sender).Tag, null);
                        SetUpdateFlag(objItem, lvii.Col);
                        ApplyCell(Items[lvii.Row], lvii.Col);

                    }
                }
                else
                {
                    t_fieldInfo.SetValue(objItem, ((ToolStripMenuItem)sender).Tag);
                    SetUpdateFlag(objItem, lvii.Col);
                    ApplyCell(Items[lvii.Row], lvii.Col);
                }
                ApplyRow(Items[lvii.Row]);
            }
        }
        catch (System.Exception ex)
        { MessageBox.Show(ex.Message); }
    }

    /// <summary>
    /// Opens the member value of a non-scalar cell. With an ObjectButtonClick handler attached,
    /// only the event is raised. Otherwise a modal GlassForm shows a new ListGrid with no column
    /// binds, which Apply auto-binds from the value's public fields and properties.
    /// </summary>
    private void btn_Click(object sender, EventArgs e)
    {
        Button t_control = (Button)sender;
        SubItemInfo lvii = (SubItemInfo)t_control.Tag;
        Object objRow = this.Items[lvii.Row].Tag;
        ColumnBind colbind = ColumnDataBinds[lvii.Col];
        Object objValue = Invoke(objRow, colbind.DisplayMember);

        if (ObjectButtonClick != null)
        {
            ObjectButtonClick(objRow, objValue, lvii.Row, lvii.Col);
            return;
        }

        GlassForm form = new GlassForm();

        form.Text = "信息浏览";
        ListGrid t_ListGrid = new ListGrid();
        form.Controls.Add(t_ListGrid);
        t_ListGrid.Dock = DockStyle.Fill;
        t_ListGrid.GridLines = true;

        if (objValue is System.Array)
        {
            // Array.CopyTo boxes value-type elements, so an int array of two elements becomes an
            // object array of two boxed ints, one row each.
            Object[] t_Values = new Object[((System.Array)objValue).Length];
            ((System.Array)objValue).CopyTo(t_Values, 0);
            t_ListGrid.DataSource = t_Values;

        }
        else
        {
            t_ListGrid.DataSource = new object[] { objValue };
        }
        t_ListGrid.Apply();

        form.ShowDialog();
        form.Dispose();
        // The row is re-read after the dialog closes, since the objects shown in the dialog may
        // have been edited there.
        this.ApplyRow(Items[lvii.Row]);
    }

    /// <summary>
    /// Finds or creates the flag entry for this object and column, matching by reference, and sets
    /// IsUpdate at once. Unlike the row/column overload it does not repaint.
    /// </summary>
    public void SetUpdateFlag( object ABindObj, int ACol )
    {
        SubItemFlag f=null;
        foreach (SubItemFlag item in SubItemFlags)
        {
            if (item.BindObject == ABindObj && item.ColumnIndex==ACol)
            {
                f = item;
                break;
            }
        }
        if (f == null)
        {
            f = new SubItemFlag();
            f.BindObject = ABindObj;
            f.ColumnIndex = ACol;
            SubItemFlags.Add(f);
        }
        f.IsUpdate = true;

    }
    /// <summary>
    /// The menu item's Tag holds the right-click point, which becomes the target of a deferred type
    /// 1 request.
    /// </summary>
    private void mFlag_Click(object sender, EventArgs e)
    {
        FlagPoint = (Point)(((ToolStripMenuItem)sender).Tag);
        NowFlagType = 1;
        this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
    }

    private void mDelete_Click(object sender, EventArgs e)
    {
        FlagPoint = (Point)(((ToolStripMenuItem)sender).Tag);
        NowFlagType = 2;
        this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
    }

    /// <summary>
    /// Does nothing without a MoreButtonClick handler. A column with an empty DisplayMember passes
    /// null as the member value.
    /// </summary>
    private void btnMore_Click( Object sender, EventArgs e )
    {
        if (MoreButtonClick != null)
        {
            Button Btn = (Button)sender;
            SubItemInfo lvii = (SubItemInfo)Btn.Tag;
            Object obj = this.Items[lvii.Row].Tag;
            ColumnBind colbind = ColumnDataBinds[lvii.Col];
            object member_Value=null;
            if (colbind.DisplayMember.Trim() != "")
            {
                member_Value = Invoke(obj, colbind.DisplayMember);
            }
             MoreButtonClick(obj, member_Value, lvii.Row, lvii.Col);
        }
    }
    public event ObjectButtonHandle MoreButtonClick;
    /// <summary>
    /// AfterAddRow is raised by AddRow, and AfterRemoveRow by both RemoveRow overloads.
    /// </summary>
    public delegate void RowHandle(object AObj, ListViewItem ARow);
    public event RowHandle AfterAddRow;
    public event RowHandle AfterRemoveRow;

        /// <summary>
        /// Runs on every value change. Equal ToString forms skip the write. The DateTime is written
        /// directly with no conversion, to a field first or else a property.
        /// </summary>
        private void picker_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                TimePicker t_picker = (TimePicker)sender;
                SubItemInfo lvii = (SubItemInfo)t_picker.Tag;
                Object objItem = this.Items[lvii.Row].Tag;
                ColumnBind colbind = ColumnDataBinds[lvii.Col];
                Object objValue = Invoke(objItem, colbind.DisplayMember);
                if (objValue.ToString().Trim() != t_picker.Value.ToString().Trim())
                {
                    System.Reflection.FieldInfo t_fieldInfo = objItem.GetType().GetField(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.SetField);
                    if (t_fieldInfo == null)
                    {
                        System.Reflection.PropertyInfo t_Property = objItem.GetType().GetProperty(colbind.DisplayMember, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.GetProperty);
                        if (t_Property != null)
                        {
                            t_Property.SetValue(objItem, t_picker.Value, null);
                            SetUpdateFlag(objItem, lvii.Col);
                            ApplyCell(Items[lvii.Row], lvii.Col);
                        }
                    }
                    else
                    {
                        t_fieldInfo.SetValue(objItem, t_picker.Value);
                        SetUpdateFlag(objItem, lvii.Col);
                        ApplyCell(Items[lvii.Row], lvii.Col);
                    }

                    ApplyRow(Items[lvii.Row]);
                }
            }
            catch (System.Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        private void mSetRowColor_Click(object sender, EventArgs e)
        {
            Point lp = (Point)(((ToolStripMenuItem)sender).Tag);
            ListViewItem li = this.GetItemAt(lp.X, lp.Y);
            if (li != null)
            {
                colorPicker.ShowDialog();
                li.BackColor = colorPicker.Color;
            }
         }
        /// <summary>
        /// Colour the next type 4 request applies to its cell. Each colour choice from the menu
        /// replaces it.
        /// </summary>
        Color NowCellColor = Color.FromKnownColor(KnownColor.Window);
        /// <summary>
        /// Only an OK from the colour dialog queues the request. Cancel leaves FlagPoint changed
        /// but NowFlagType as it was.
        /// </summary>
        private void mSetCellColor_Click(object sender, EventArgs e)
        {
            this.FlagPoint = (Point)(((ToolStripMenuItem)sender).Tag);
            if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                NowCellColor = colorPicker.Color;
                this.NowFlagType = 4;
                this.Invalidate(new Rectangle(FlagPoint.X, FlagPoint.Y, 5, 5));
            }
            
        }
        /// <summary>
        /// Re-reads the row under the right-click point. A click on empty space does nothing.
        /// </summary>
        private void mRefresh_Click(object sender, EventArgs e)
        {
            Point lp = (Point)(((ToolStripMenuItem)sender).Tag);
            ListViewItem li = this.GetItemAt(lp.X, lp.Y);
            if (li != null)
            {
                ApplyRow(li);
            }
         }

        /// <summary>
        /// Removes the editor, then switches the sort direction. A new column with no previous sort
        /// first gets Descending so the switch below makes its first sort Ascending. Clicking the
        /// same column again reverses it. The comparer is applied once and removed, and Sorting
        /// goes back to None.
        /// </summary>
        private void mSort_Click(object sender, EventArgs e)
        {
            this.Controls.Clear();
            int columnIndex = (int)(((ToolStripMenuItem)sender).Tag);
            if (columnIndex != this.sortColumn)
            {
                sortColumn = columnIndex;
                if (this.sortOrder == System.Windows.Forms.SortOrder.None)
                { this.sortOrder = System.Windows.Forms.SortOrder.Descending; }
            }
            if (this.sortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                this.Sorting = System.Windows.Forms.SortOrder.Descending;
                this.sortOrder = System.Windows.Forms.SortOrder.Descending;
            }
            else
            {
                this.Sorting = System.Windows.Forms.SortOrder.Ascending;
                this.sortOrder = System.Windows.Forms.SortOrder.Ascending;
            }
            //set the sorter
            this.ListViewItemSorter = new ListViewItemComparer(columnIndex, this.Sorting);
            //order!!
            this.Sort();
            this.ListViewItemSorter = null;
            Sorting = SortOrder.None;
        }
        /// <summary>
        /// Draws three nested one-pixel frames, Gainsboro, Gray, Gainsboro. On the 220x48 panel the
        /// outer frame is 219x47 and the inner one 215x43.
        /// </summary>
        private void pnlInfo_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(Pens.Gainsboro, 0, 0, pnlInfo.Width-1, pnlInfo.Height - 1);
            e.Graphics.DrawRectangle(Pens.Gray, 1, 1, pnlInfo.Width -3, pnlInfo.Height - 3);
            e.Graphics.DrawRectangle(Pens.Gainsboro, 2, 2, pnlInfo.Width - 5, pnlInfo.Height - 5);

        }

        #endregion
        #region 功能函数

        /// <summary>
        /// Column index, stored as a string such as "2", mapped to a SortedListViewFormatType.
        /// </summary>
        private Hashtable ColumnDateTypes = new Hashtable();

        /// <summary>
        /// Columns[AIndex] throws for an index outside the columns. An existing entry is removed
        /// first because Hashtable.Add throws on a duplicate key.
        /// </summary>
        public void SetColumnDateType( int AIndex, SortedListViewFormatType AType )
        {
            if (this.Columns[AIndex]!=null)
            { 
                Object t_Date = ColumnDateTypes[AIndex.ToString()];
                if (t_Date != null)
                {
                    ColumnDateTypes.Remove(AIndex.ToString());
                }
                ColumnDateTypes.Add(AIndex.ToString(), AType);
            }
        }

        /// <summary>
        /// A column with no entry reports Custom, which SetValueType treats as not yet typed.
        /// </summary>
        public SortedListViewFormatType GetColumnDateType(int AIndex)
        {
            Object t_Date = ColumnDateTypes[AIndex.ToString()];
            if (t_Date != null)
            {
                return (SortedListViewFormatType)t_Date;
            }
            return SortedListViewFormatType.Custom;
        }

        #region OME Automation
        private System.Windows.Forms.SaveFileDialog saveFile;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblInfo;
        /// <summary>
        /// Rows hidden by mFilter_Click. ListAll puts them back at the end of Items, not at their
        /// old positions, and empties the list.
        /// </summary>
        private ArrayList ListViewItems = new ArrayList();
        public void ListAll()
        {
            foreach (ListViewItem t_row in this.ListViewItems)
	        {
                this.Items.Add(t_row);
	        }
            this.ListViewItems.Clear();
        }
        /// <summary>
        /// Cancelling the dialog or leaving the name blank exports nothing.
        /// </summary>
        public void ConvertToExcel()
        {
            if (this.saveFile.ShowDialog() != DialogResult.OK)
            { return; }
            string FileName = this.saveFile.FileName;
            if (FileName.Trim() == "")
            { return; }
            ConvertToExcel(FileName);
        }
        /// <summary>
        /// Exports every visible row: column headers in sheet row 1 and each item's trimmed subitem
        /// texts from row 2, with 1-based cell indices. A cell that throws is skipped. A progress
        /// panel is shown over the grid, and the finally clause hides it whether the export
        /// succeeds or not.
        /// </summary>
        public void ConvertToExcel(string AFileName)
        {
            try
            {
              try
              {
                // The panel is given this control's parent, so Left and Top of this grid serve as
                // its coordinates.
                pnlInfo.Parent = this.Parent;
                pnlInfo.Visible = true;
                 if (pnlInfo.Controls.Count == 0)
                 {
                     this.lblInfo.Location = new Point(8, IMAGE_WIDTH);
                     pnlInfo.Controls.Add(lblInfo);
                      
                  }
                   // Centres the panel over the grid. A grid at Left 10 with Width 400 puts the
                   // 220-pixel panel at X 100.
                   pnlInfo.Location = new Point(this.Left + this.Width / 2 - pnlInfo.Width / 2, this.Top + this.Height / 2 - pnlInfo.Height / 2);
                   pnlInfo.BringToFront();
                   Excel.Application t_app = new Excel.ApplicationClass();
                   if (t_app == null)
                   {
                       MessageBox.Show("Excel不能被启动，请确认是否安装OFFICE");
                       return;
                   }
                   Excel._Workbook t_WorkBook = t_app.Workbooks.Add(Type.Missing);
                   Excel._Worksheet workSheet = (Excel._Worksheet)t_WorkBook.Sheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
                   //应用数据
                   if (this.Items.Count == 0)
                   {
                       // With no items, Excel is quit before anything is written.
                       MessageBox.Show("没有可转换的数据");
                       t_app.Quit();
                       return;
                   }

                   Excel.Range Title;
                   for (int i = 0; i < Columns.Count; i++)
                   {
                       Title = (Excel.Range)workSheet.Cells[1, i + 1];
                       Title.Value2 = Columns[i].Text.Trim();
                   }
                   for (int iRow = 0; iRow < this.Items.Count; iRow++)
                   {
                       // DoEvents lets the label repaint between rows while the export runs on the
                       // UI thread.
                       System.Windows.Forms.Application.DoEvents();
                       lblInfo.Text = "正在导出数据第" + Convert.ToString(iRow + 1) + "行";
                       System.Windows.Forms.Application.DoEvents();
                       for (int iCol = 0; iCol < Columns.Count; iCol++)
                       {
                           try
                           {
                               Title = (Excel.Range)workSheet.Cells[iRow + 2, iCol + 1];
                               Title.Value2 = this.Items[iRow].SubItems[iCol].Text.Trim();
                           }
                           catch
                           { }
                       }
                   }
                   // Saves to the given path with exclusive access mode and defaults for every
                   // other argument.
                   t_WorkBook.SaveAs(AFileName, Type.Missing,
       Type.Missing, Type.Missing, Type.Missing,
       Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive,
       Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                   System.Windows.Forms.Application.DoEvents();
                   t_app.Workbooks.Close();
                   t_app.Quit();
                   t_app.Visible = false;
              }
              finally
              {
                  pnlInfo.Parent = null;
                  pnlInfo.Visible = false;
              }
            }
            catch (Exception ex)
            {
                MessageBox.Show("转换EXCEL失败:"+ex.Message);
            }

        }

        #endregion

        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            try
            {
                // Control ID 0 is the list view's header child. Subclassing it lets HeaderHook
                // track presses and the mouse on the header.
                hHeader = User32.GetDlgItem(this.Handle, 0);

                headerHook = new HeaderHook(this);
                headerHook.AssignHandle(hHeader);
            }
            catch { }
        }

        /// <summary>
        /// A click that leaves no item focused removes all child controls, editors included.
        /// base.OnClick then raises Click, and ListGrid_Click finds no editor in that case.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.FocusedItem == null)
            {
                this.Controls.Clear();
            }
            base.OnClick(e);
        }
        /// <summary>
        /// Wired to Click in the designer. It gives focus back to the current editor.
        /// </summary>
        private void ListGrid_Click(object sender, EventArgs e)
        {
            if (LastControl != null)
            {
                LastControl.Focus();
            }
        }
        /// <summary>
        /// Reads a member by name as a method, property or field, public instance only and
        /// case-sensitive. Any failure, including a null object, returns the string "?????", which
        /// callers handle as an ordinary string value.
        /// </summary>
        private Object Invoke(object AObj, String AMember)
        {
            try
            {
                return AObj.GetType().InvokeMember(AMember,
                 BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod |
                 BindingFlags.GetProperty | BindingFlags.GetField, null, AObj, null);
            }
            catch
            {
                return "?????";
            }

        }

        /// <summary>
        /// Writes a public instance property or field by name with AArgs as the value. Exceptions
        /// are not caught here.
        /// </summary>
        private Object Invoke(object AObj, String AMember, Object[] AArgs)
        {
            return AObj.GetType().InvokeMember(AMember,
               BindingFlags.Public | BindingFlags.Instance |
               BindingFlags.SetProperty | BindingFlags.SetField, null, AObj, AArgs);
        }


        #region 窗体附属菜单&事件
        /// <summary>
        /// A left press records the point and repaints a 5x5 area there. The custom draw of the
        /// cell under it then creates that cell's editor.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                lastMousePosition = new Point(e.X, e.Y);
                this.Invalidate(new Rectangle(e.X, e.Y, 5, 5));
           }
        }

        /// <summary>
        /// A right click builds a new menu each time. Every entry's Tag holds the click point,
        /// which the handlers turn into FlagPoint or a row lookup.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                if (DisplayPopMenu == false)
                {
                    return;
                }
                Point p = new Point(e.X, e.Y);
                System.Windows.Forms.ContextMenuStrip pop_menu = new ContextMenuStrip();
                ToolStripMenuItem refreshmenu = new ToolStripMenuItem("刷新", this.iFlag.Images[3]);
                refreshmenu.Click += new EventHandler(mRefresh_Click);
                refreshmenu.Tag = p;
                pop_menu.Items.Add(refreshmenu);

                ToolStripMenuItem menu = new ToolStripMenuItem("设置或取消一般标识", this.iFlag.Images[0]);
                menu.Click += new EventHandler(mFlag_Click);
                menu.Tag = p;
                pop_menu.Items.Add(menu);

                ToolStripMenuItem menu2 = new ToolStripMenuItem("设置或取消删除标识", this.iFlag.Images[2]);
                menu2.Click += new EventHandler(mDelete_Click);
                menu2.Tag = p;
                pop_menu.Items.Add(menu2);

                ToolStripMenuItem menu3 = new ToolStripMenuItem("设置背景色", this.iFlag.Images[4]);
                menu3.Tag = p;
                menu3.Click += new EventHandler(mSetCellColor_Click);
                pop_menu.Items.Add(menu3);

                pop_menu.Show(this, p);
            }
        }
        #endregion

        #endregion
        #region 类
        #region 绑定类
        /// <summary>
        /// Lookup list for a column. ApplyCell finds the Data object whose ValueMember matches the
        /// bound value as a trimmed string and shows its DisplayMember. A bound 2 and a Data object
        /// with ValueMember "2" and DisplayMember "B" show "B".
        /// </summary>
        public class RelateData
        {
            public RelateData() { }
            public RelateData(Object[] AData)
            { _Data = AData; }
            private object[] _Data = null;
            public object[] Data
            {
                get { return _Data; }
                set { _Data = value; }
            }
            private String _ValueMember = "";
            public String ValueMember
            {
                get { return _ValueMember; }
                set { _ValueMember = value; }
            }
            private String _DisplayMember = "";
            public String DisplayMember
            {
                get { return _DisplayMember; }
                set { _DisplayMember = value; }
            }
        }
        /// <summary>
        /// Ordered column binds. Position i binds list view column i. Clone copies the ArrayList
        /// shallowly, so both collections share the same ColumnBind objects.
        /// </summary>
        public class ColumnBinds
        {
            ListGrid _ListGrid = null;
            ArrayList Columns = new ArrayList();
            public ColumnBinds(ListGrid AListGrid)
            { _ListGrid = AListGrid; }

            public int Add(ColumnBind ABind)
            {
                return Columns.Add(ABind);
            }
            public void Insert(int AIndex, ColumnBind ABind)
            { Columns.Insert(AIndex, ABind); }
            public void Remove(ColumnBind ABind)
            { Columns.Remove(ABind); }
            public void RemoveAt(int AIndex)
            { Columns.RemoveAt(AIndex); }
            public ColumnBinds Clone()
            {
                ColumnBinds t_Cols = new ColumnBinds(this.ListGrid);
                t_Cols.Columns = (ArrayList)Columns.Clone();
                return t_Cols;
            }
            public ColumnBinds Clone(ListGrid AGrid)
            {
                ColumnBinds t_Cols = new ColumnBinds(AGrid);
                t_Cols.Columns = (ArrayList)Columns.Clone();
                return t_Cols;
            }
            /// <summary>
            /// ArrayList indexing throws for an index out of range, so only a null entry reaches
            /// ApplyCell's null branch.
            /// </summary>
            public ColumnBind this[int AColumn]
            {
                get
                {
                    return (ColumnBind)Columns[AColumn];
                }
            }
            public int ColumnCount
            {
                get
                { return Columns.Count; }
            }
            public void Clear()
            { Columns.Clear(); }
            public ListGrid ListGrid
            {
                get { return _ListGrid; }
            }
        }
            /// <summary>
            /// Per-column settings. The defaults are Enabled, no More button, Color.Empty colours,
            /// width 60 and empty names.
            /// </summary>
            public class ColumnBind
            {
                private bool _Enabled = true;
                private bool _MoreButton = false;
                private System.Drawing.Color _BackColor = System.Drawing.Color.Empty;
                private System.Drawing.Color _ForeColor = System.Drawing.Color.Empty;
                private int _ColumnWidth = 60;
                private String _ColumnName = "";
                private String _DisplayMember = "";
                private ListGrid.RelateData _RelateData = null;
                public bool Enabled
                {
                    get { return _Enabled; }
                    set { _Enabled = value; }
                }
                public bool MoreButton
                {
                    set { _MoreButton = value; }
                    get { return _MoreButton; }
                }
                public System.Drawing.Color BackColor
                {
                    set { _BackColor = value; }
                    get
                    {
                        return _BackColor;

                    }
                }
                public System.Drawing.Color ForeColor
                {
                    set { _ForeColor = value; }
                    get
                    {
                        return _ForeColor;
                    }
                }
                public int ColumnWidth
                {
                    set { _ColumnWidth = value; }
                    get
                    {
                        return _ColumnWidth;
                    }
                }
                public String CloumnName
                {
                    set { _ColumnName = value; }
                    get { return _ColumnName; }
                }

                public String DisplayMember
                {
                    set { _DisplayMember = value; }
                    get
                    {
                        return _DisplayMember;
                    }
                }
                public ListGrid.RelateData RelateData
                {
                    set { _RelateData = value; }
                    get { return _RelateData; }
                }
            }
            #endregion
        #endregion
        #region 赋值
    public ListGrid.ColumnBinds ColumnDataBinds
        {
            get { return _ColumnDataBinds; }
        }
    /// <summary>
    /// The grid's first child control, which is the active editor. Setting it removes the current
    /// first child before adding the new value.
    /// </summary>
    private System.Windows.Forms.Control LastControl
        {
            get
            {
                if (this.Controls.Count > 0)
                {
                    return this.Controls[0];
                }
                return null;
            }
            set
            {
                if (this.Controls.Count > 0)
                {
                    this.Controls.RemoveAt(0);
                }
                this.Controls.Add(value);
            }
        }
    public object[] DataSource
        {
            get{ return _DataSource;}
            // Assigning a data source also removes the current editor. Rows change only when Apply
            // runs.
            set{ _DataSource = value; LastControl = null; }
        }
     /// <summary>
     /// Left empty, so the ColumnClick event that the base implementation raises never fires.
     /// </summary>
     protected override void OnColumnClick(ColumnClickEventArgs e)
        {
        }

        /// <summary>
        /// Removes visible rows, filtered-out rows, flags and editors. Columns and column binds are
        /// kept.
        /// </summary>
        public virtual void ItemsClear()
        {
            this.Items.Clear();
            this.ListViewItems.Clear();
            this.SubItemFlags.Clear();
            this.Controls.Clear();
 
        }
        /// <summary>
        /// Rebuilds DataSource from the Tags of the visible items in their display order. Rows
        /// hidden by a filter are left out.
        /// </summary>
        public void RefreshData()
        {
            if (this.Items == null)
            { return; }
            _DataSource = new object[Items.Count];
            for (int i = 0; i < _DataSource.Length; i++)
            {
                _DataSource[i] = this.Items[i].Tag;
            }
 
        }
        /// <summary>
        /// ApplyRow creates, adds and fills the item before DataSource is rebuilt and AfterAddRow
        /// fires.
        /// </summary>
        public ListViewItem AddRow(Object AObj)
        {
            ListViewItem t_item = this.ApplyRow(AObj);
            this.RefreshData();
            if (AfterAddRow != null)
            { AfterAddRow(AObj, t_item); }

            return t_item;
        }
        /// <summary>
        /// Removes the first item whose Tag is the same object reference. If none matches,
        /// AfterRemoveRow is still raised with a null item.
        /// </summary>
        public void RemoveRow(Object AObj)
        {
            ListViewItem AItem = null;
            foreach (ListViewItem item in this.Items)
            {
                if (item.Tag == AObj)
                {
                    AItem = item;
                    item.Remove();
                    break;
                }
            }
            this.RefreshData();
            this.Controls.Clear();
            if (AfterRemoveRow!=null)
            {
                AfterRemoveRow(AObj, AItem);
            }
        }
        /// <summary>
        /// An index past the end returns quietly. A negative index throws from the Items indexer.
        /// </summary>
        public void RemoveRow(int ARow)
        {
            if (ARow > this.Items.Count - 1)
            { return; }
            ListViewItem t_item = this.Items[ARow];
            t_item.Remove();
            this.RefreshData();
            this.Controls.Clear();
            if (AfterRemoveRow != null)
            {
                AfterRemoveRow(t_item.Tag, t_item);
            }
        }
        #endregion

        /// <summary>
        /// Returns null when the cell has no flag entry.
        /// </summary>
        public SubItemFlag GetSubItemFlag( int ARow, int ACol )
        {
            
            Object obj = this.Items[ARow].Tag;
            SubItemFlag f = null;
            foreach (SubItemFlag t_f in this.SubItemFlags)
            {
                if (t_f.BindObject == obj && t_f.ColumnIndex == ACol)
                {
                    f = t_f;
                    break;
                }
 
 
            }
            return f;
        
        }

        /// <summary>
        /// Rebuilds the grid from scratch: clears items and columns, auto-binds if there are no
        /// binds, adds one header per bind and one row per DataSource object. Exceptions after the
        /// clear go to a message box.
        /// </summary>
        public void Apply()
        {
            #region init
            try
            {
                this.Clear();
                this.ListViewItems.Clear();
                // Clear() removes both the columns and the items, and the rows a filter hid go
                // with them. Controls.Remove is called after LastControl has been cleared.
                if (this.LastControl != null)
                {
                    this.LastControl = null;
                    this.Controls.Remove(this.LastControl);

                }
            }
            catch { }
            #endregion
            try
            {
                #region Autobind
                // Auto-binding reads only the first object's type. Public fields come first with
                // LightYellow, then public properties with AliceBlue. The binds stay, so later
                // Apply calls reuse them. An empty DataSource array makes this lookup throw.
                if (this.ColumnDataBinds == null || this.ColumnDataBinds.ColumnCount == 0)
                {
                    if (this.DataSource == null) { return; }
                    Object obj = this.DataSource[0];
                    System.Reflection.FieldInfo[] fields = obj.GetType().GetFields(
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
                    ColumnBind Bind;

                    if (fields != null)
                    { foreach (System.Reflection.FieldInfo field in fields)
                    {

                        Bind = new ColumnBind();
                        Bind.CloumnName = field.Name.Trim();
                        Bind.DisplayMember = field.Name;
                        Bind.BackColor = System.Drawing.Color.LightYellow;
                        this.ColumnDataBinds.Add(Bind);
                         
                    } }
                    System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties(
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                    if (properties != null)
                    {
                        foreach (System.Reflection.PropertyInfo property in properties)
                        {
                            Bind = new ColumnBind();
                            Bind.CloumnName = property.Name.Trim();
                            Bind.DisplayMember = property.Name;
                            Bind.BackColor = System.Drawing.Color.AliceBlue;
                            this.ColumnDataBinds.Add(Bind);
                        }
                    }
                }
                #endregion
                #region Header
                for (int i = 0; i < this.ColumnDataBinds.ColumnCount; i++)
                {
                    ColumnBind t_ColumnBind = this.ColumnDataBinds[i];
                    System.Windows.Forms.ColumnHeader ItemColumn = new ColumnHeader();
                    ItemColumn.Width = t_ColumnBind.ColumnWidth;
                    ItemColumn.Text = t_ColumnBind.CloumnName.Trim();
                    this.Columns.Add(ItemColumn);
                } 
                #endregion
                #region Rows
                // With a null DataSource the columns stay in place and no rows are added.
                if (this._DataSource == null) { return; }
                foreach (Object obj in this._DataSource)
                {
                    ApplyRow(obj);
                }
                #endregion
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Takes either a ListViewItem to refresh or a data object to wrap in a new item. An
        /// existing item keeps its Tag but loses all subitems after the first, so colours set
        /// through the menu are replaced by the bind colours.
        /// </summary>
        public ListViewItem ApplyRow( Object obj )
        {
            ListViewItem t_item=null;
            if (obj is ListViewItem)
            {
                #region ExistItem
                t_item = (ListViewItem)obj;
                //reset item,solution for "IsDelete"
                while (t_item.SubItems.Count > 1)
                {
                    t_item.SubItems.RemoveAt(t_item.SubItems.Count - 1);
                }
            #endregion
            }
            else
            {
                #region New Item
                t_item = new ListViewItem();
                t_item.Tag = obj;
            #endregion
       }
            #region 基础

               t_item.SubItems[0].BackColor = this.ColumnDataBinds[0].BackColor;
               t_item.SubItems[0].ForeColor = this.ColumnDataBinds[0].ForeColor;
                // Adds ColumnCount - 1 subitems so the item has one per bind. Without any bind,
                // indexing bind 0 throws.
                for (int i = 0; i < this.ColumnDataBinds.ColumnCount-1; i++)
                {
                    t_item.SubItems.Add("");
                    t_item.SubItems[i +1].BackColor = this.ColumnDataBinds[i +1].BackColor;
                    t_item.SubItems[i +1].ForeColor = this.ColumnDataBinds[i +1].ForeColor;
                }
              
                // The item is added only if it is not already listed, so refreshing a visible item
                // does not duplicate it.
                if (!this.Items.Contains(t_item))
                {
                    this.Items.Add(t_item);
                }
                for (int iCol = 0; iCol < this.ColumnDataBinds.ColumnCount; iCol++)
                {


                    this.ApplyCell(t_item, iCol);
                }
            #endregion
            return t_item;
        }
        /// <summary>
        /// The first value written to a column fixes its format type. Int16, Int32, Int64, decimal,
        /// double and float give Numeric, DateTime gives Date, and anything else, Boolean included,
        /// gives String. Later values do not change it.
        /// </summary>
        private void SetValueType(Object AObj, int ACol)
        {
            if (GetColumnDateType(ACol) != SortedListViewFormatType.Custom)
            {
                return;
            }
            else
            { 
                if(AObj is Int16||
                AObj is Int32||
                AObj is Int64|| 
                AObj is decimal||
                AObj is double||
                AObj is float)
                { SetColumnDateType(ACol, SortedListViewFormatType.Numeric); return; }

                if (AObj is DateTime)
                { SetColumnDateType(ACol, SortedListViewFormatType.Date); return; }
                SetColumnDateType(ACol, SortedListViewFormatType.String);
                
            }
        }
        /// <summary>
        /// Writes one cell's text from the bound member. An empty DisplayMember or a null value
        /// leaves the text as it was, which on a freshly rebuilt subitem is empty. Scalars go
        /// through the lookup data, if any, or are formatted by type. Any other object shows "……".
        /// </summary>
        public void ApplyCell(ListViewItem item, int i)
        {
            ColumnBind Bind = this.ColumnDataBinds[i];
            if (Bind == null)
            {
                item.SubItems[i].Text = "---";
                return;
            }
            Object objItem = item.Tag;
            if (Bind.DisplayMember.Trim() == "") { return; }
            Object objValue = Invoke(objItem, Bind.DisplayMember);
                if (objValue == null)
                {
                    return;
                }
                if (objValue is System.ValueType || objValue is System.String)
                {
                    if (Bind.RelateData != null && Bind.RelateData.Data != null)
                    {
                        foreach (Object t_obj in Bind.RelateData.Data)
                        {
                            Object t_objValue = Invoke(t_obj, Bind.RelateData.ValueMember);
                            // Both sides are compared as trimmed strings, so a bound int 2 matches
                            // a ValueMember string "2". With no match the return below leaves the
                            // cell text unchanged.
                            if (t_objValue.ToString().Trim() == objValue.ToString().Trim())
                            {
                                Object t_objValue2 = Invoke(t_obj, Bind.RelateData.DisplayMember);
                                this.SetValueType(t_objValue2, i);
                                item.SubItems[i].Text = t_objValue2.ToString();
                                return;
                            }
                        }
                        return;
                    }
                    else
                    {
                        if (objValue is Boolean)
                        {
                            Boolean vchk;
                            vchk = Convert.ToBoolean(objValue);
                            if (vchk == true)
                            {
                                item.SubItems[i].Text = "True";
                            }
                            else
                            {
                                item.SubItems[i].Text = "False";
                            }
                            this.SetValueType(vchk, i);
                        }
                        else if(objValue is DateTime)
                        {
                            DateTime t_dt = (DateTime)objValue;
                            // A midnight time shows the short date only. Any other time uses the
                            // full ToString form.
                            if (t_dt == t_dt.Date)
                            { item.SubItems[i].Text = t_dt.ToShortDateString(); }
                            else
                            { item.SubItems[i].Text = t_dt.ToString(); }

                            this.SetValueType(t_dt, i);

                        }
                        else
                        {
                            item.SubItems[i].Text = objValue.ToString();
                            this.SetValueType(objValue, i);
                        }
                        return;
                    }
                }
                item.SubItems[i].Text = "……";

        }
        private bool _NeedFilter = true;
        public bool NeedFilter
        {
            get { return _NeedFilter; }
            set { _NeedFilter = value; }
        }
        /// <summary>
        /// Shows a sort and filter menu under header item AIndex. If the filter has hidden every
        /// row, it restores them all instead and shows nothing. The filter choices are the distinct
        /// trimmed texts of that column among the visible rows, ordered by SortedList.
        /// </summary>
        internal void Filter(int AIndex)
        {
            if (this.Items.Count == 0 && this.ListViewItems.Count > 0)
            {
                this.ListAll();
                return;
            }
            if (this.Items.Count == 0)
            {
                return;
            }
            System.Windows.Forms.ContextMenuStrip dropdown = new ContextMenuStrip();
            SortedList t_list = new SortedList();
            bool HasAdd = true;
            // HasAdd is false while a filter has hidden rows. Only then is the "(全部)" entry added
            // to restore them.
            if (this.ListViewItems.Count > 0)
            { HasAdd = false; }
            foreach (ListViewItem item in this.Items)
            {
                String s1 = item.SubItems[AIndex].Text.Trim();
                if (!t_list.Contains(s1))
                {
                    t_list.Add(s1,s1);
                }
            }
            ToolStripMenuItem menu;
            if (this.Items.Count > 0)
            {
                 menu = new ToolStripMenuItem("排序", null);
                 menu.Tag = AIndex;
                 menu.Click += new EventHandler(mSort_Click);
                 dropdown.Items.Add(menu);
            }
            if (this.Items.Count > 0 || this.ListViewItems.Count > 0)
            {
                ToolStripMenuItem t_FilterMenu=new ToolStripMenuItem("筛选",null);
                dropdown.Items.Add(t_FilterMenu);
                menu = null;
                if (!HasAdd)
                {
                    menu = new ToolStripMenuItem("(全部)", null);
                    menu.Tag = "#---#";
                    menu.Click += new EventHandler(mFilter_Click);
                    t_FilterMenu.DropDownItems.Add(menu);
                }
                for( int i = 0; i < t_list.Count; i++)
                {
                    menu = new ToolStripMenuItem(t_list.GetByIndex(i).ToString(), null);
                    // The menu item's Tag holds the value and the column index joined by '|', and
                    // mFilter_Click splits it. A value that itself contains '|' splits in the wrong
                    // place.
                    menu.Tag = t_list.GetByIndex(i).ToString() + "|" + AIndex.ToString();
                    menu.Click += new EventHandler(mFilter_Click);
                    t_FilterMenu.DropDownItems.Add(menu);

                }
            }
 
            Rectangle r1 = this.GetHeaderItemRect(AIndex);
            r1 = this.AdjustFirstItemRect(r1);
            Rectangle r2 = this.GetHeaderCtrlRect();
            if (dropdown.Items.Count > 0)
            {
                // The x offset subtracts the amount by which the header's client width exceeds the
                // control's width. A 420-pixel header over a 400-pixel grid moves the menu 20
                // pixels left.
                dropdown.Show(this, new Point(r1.Left - (r2.Width - this.Width), r1.Top + r1.Height));
            }
       }
        /// <summary>
        /// Removes the editor first. "#---#" restores every hidden row. Any other choice moves the
        /// visible rows whose column text differs into ListViewItems, so repeated filters narrow
        /// the rows further.
        /// </summary>
        private void mFilter_Click(object sender, EventArgs e)
        {
            this.Controls.Clear();
            if (((ToolStripMenuItem)sender).Tag.ToString().Trim() == "#---#")
            {
                foreach (ListViewItem t_row in this.ListViewItems)
                {
                    this.Items.Add(t_row);
                }
                this.ListViewItems.Clear();
                return;
            }
            else
            {
                string[] s = ((ToolStripMenuItem)sender).Tag.ToString().Split('|');
                if (this.Items.Count == 0) { return; }
                int j = Convert.ToInt32(s[1]);
                foreach (ListViewItem t_item in this.Items)
                {
                    // Rows are compared by the trimmed text of the chosen column, the same form
                    // Filter listed in the menu.
                    if (t_item.SubItems[j].Text.Trim() != s[0].Trim())
                    {
                        if (t_item.Selected)
                        {
                            t_item.Selected = false;
                        }
                        t_item.Remove();
                        this.ListViewItems.Add(t_item);
                    }
                }
                this.EnsureVisible(0);
            }
        }
        #region Overloaded
        /// <summary>
        /// Only calls the base method. All cell and header painting goes through custom draw in
        /// WndProc.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        #endregion
        #endregion

        /// <summary>
        /// Flag images. Indices 0, 1 and 2 are drawn for IsSymbol, IsUpdate and IsDelete, and 3 and
        /// 4 serve as icons in the right-click menu.
        /// </summary>
        protected ImageList iFlag;
        /// <summary>
        /// Kept apart from Sorting, because mSort_Click sets Sorting back to None after each sort.
        /// sortColumn -1 means no column sorted yet.
        /// </summary>
        private SortOrder sortOrder;
        private int sortColumn = -1;
    }

}
