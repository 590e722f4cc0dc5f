/*
 * Declares the user32 entry points and the structures laid out to match the native header and
 * list-view types they go with. The SendMessage overloads differ only in the structure passed by
 * reference as lParam, so the window's reply is written back into it; HDM_HITTEST does this.
 * Sequential layout keeps field order and sizes in step with the native declarations, so no field
 * may be reordered, added or removed.
 */
using System;
using System.Runtime.InteropServices;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// The user32 calls ListGrid makes on its list and header windows.
    /// </summary>
    internal static class User32
    {
        /// <summary>
        /// CharSet.Auto binds the wide-character SendMessageW on NT-based Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref HD_HITTESTINFO lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref HDITEM lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref LVITEM lParam);

        /// <summary>
        /// Fills the RECT with the client area in client coordinates, so left and top come back as
        /// 0.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Returns the child window with the given control ID, or IntPtr.Zero if there is none.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// These are edges, not a size: the width is right - left.
        /// </summary>
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HD_HITTESTINFO
    {
        /// <summary>
        /// pt is the input, in the header's client coordinates; HDM_HITTEST writes its results into
        /// flags and iItem.
        /// </summary>
        public POINT pt;
        public uint flags;
        public int iItem;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HDITEM
    {
        public uint mask;
        public int cxy;
        public IntPtr pszText;
        public IntPtr hbm;
        public int cchTextMax;
        public int fmt;
        public IntPtr lParam;
        public int iImage;
        public int iOrder;
        public uint type;
        public IntPtr pvFilter;
        public uint state;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NMHDR
    {
        public IntPtr hwndFrom;
        public IntPtr idFrom;
        public int code;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NMCUSTOMDRAW
    {
        public NMHDR hdr;
        public int dwDrawStage;
        public IntPtr hdc;
        public RECT rc;
        /// <summary>
        /// Being an IntPtr, this field has pointer size in both 32- and 64-bit processes, which
        /// keeps every field after it at its native offset.
        /// </summary>
        private IntPtr itemSpec;
        public uint uItemState;
        public IntPtr lItemlParam;

        /// <summary>
        /// The item's index; Windows declares it DWORD_PTR.
        /// </summary>
        public int dwItemSpec
        {
            // Goes through ToInt64 before narrowing, because IntPtr's own int conversion throws on
            // 64-bit when the value does not fit.
            get { return (int)itemSpec.ToInt64(); }
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NMLVCUSTOMDRAW
    {
        /// <summary>
        /// The common part comes first, so a pointer to this structure can also be read as an
        /// NMCUSTOMDRAW.
        /// </summary>
        public NMCUSTOMDRAW nmcd;
        public uint clrText;
        public uint clrTextBk;
        public int iSubItem;
        public uint dwItemType;
        public uint clrFace;
        public int iIconEffect;
        public int iIconPhase;
        public int iPartId;
        public int iStateId;
        public RECT rcText;
        public uint uAlign;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct LVITEM
    {
        public uint mask;
        public int iItem;
        public int iSubItem;
        public uint state;
        public uint stateMask;
        public IntPtr pszText;
        public int cchTextMax;
        public int iImage;
        public IntPtr lParam;
        public int iIndent;
        public int iGroupId;
        public uint cColumns;
        public IntPtr puColumns;
        public IntPtr piColFmt;
        public int iGroup;
    }
}
