using System;
using System.Drawing;
using System.Windows.Forms;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// Subclasses the list's header window. A left press over the header records the position and
    /// the item under it; a release over that same item, not on a divider, opens the grid's sort and
    /// filter menu for it.
    /// </summary>
    internal class HeaderHook : NativeWindow
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int HDM_HITTEST = 0x1206;
        private const uint HHT_ONDIVIDER = 0x0004;

        private ListGrid grid;
        private int pressedItem = -1;

        public HeaderHook(ListGrid AGrid)
        {
            grid = AGrid;
        }

        private int HitTest(Point APoint, out uint AFlags)
        {
            HD_HITTESTINFO hht = new HD_HITTESTINFO();
            hht.pt.x = APoint.X;
            hht.pt.y = APoint.Y;
            User32.SendMessage(this.Handle, HDM_HITTEST, 0, ref hht);
            AFlags = hht.flags;
            return hht.iItem;
        }

        private static Point GetPoint(IntPtr lParam)
        {
            int value = (int)lParam.ToInt64();
            return new Point((short)(value & 0xFFFF), (short)((value >> 16) & 0xFFFF));
        }

        protected override void WndProc(ref Message m)
        {
            uint flags;
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                    grid.LastMousePosition = GetPoint(m.LParam);
                    pressedItem = HitTest(grid.LastMousePosition, out flags);
                    grid.PressedHeaderItem = pressedItem;
                    break;
                case WM_LBUTTONUP:
                    int item = HitTest(GetPoint(m.LParam), out flags);
                    base.WndProc(ref m);
                    if (item != -1 && item == pressedItem && flags != HHT_ONDIVIDER && grid.NeedFilter)
                    {
                        grid.Filter(item);
                    }
                    pressedItem = -1;
                    return;
            }
            base.WndProc(ref m);
        }
    }
}
