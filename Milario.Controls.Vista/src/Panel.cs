/*
 * Draws a panel whose header band is as tall as Padding.Top, so docked children start below it.
 * Setting Caption or Image repaints the panel, and layout keeps the expand button at the band's
 * right edge, centred vertically. Painting leaves room for that button only while HasExpandButton
 * is set. Colours come from the panel's own Config.Color object, which callers change through
 * ColorSetting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// A panel with a header band as tall as Padding.Top that shows Image and Caption, framed in
    /// ColorSetting.BorderColor. The header's expand button raises ClickExpand; a click anywhere
    /// else is the panel's plain Click.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        private String _Caption = "";
        private Image _Image = null;
        private bool _HasExpandButton = false;
        private Config.Color _ColorSetting = new Config.Color();
        private Button btnExpand = new Button();

        public event EventHandler ClickExpand;

        public Panel()
        {
            // ResizeRedraw repaints the whole panel on each resize, because the frame and the band
            // both follow Width.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            btnExpand.FlatStyle = FlatStyle.Flat;
            btnExpand.FlatAppearance.BorderSize = 0;
            btnExpand.Text = "-";
            btnExpand.Size = new Size(16, 16);
            btnExpand.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Stays hidden until HasExpandButton is set true.
            btnExpand.Visible = false;
            btnExpand.Click += new EventHandler(btnExpand_Click);
            this.Controls.Add(btnExpand);
        }

        public String Caption
        {
            get { return _Caption; }
            set { _Caption = value; this.Invalidate(); }
        }

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; this.Invalidate(); }
        }

        public bool HasExpandButton
        {
            get { return _HasExpandButton; }
            set { _HasExpandButton = value; btnExpand.Visible = value; }
        }

        /// <summary>
        /// Has no setter: colours are changed through fields on the returned object, and they show
        /// up on the next paint.
        /// </summary>
        public Config.Color ColorSetting
        {
            get { return _ColorSetting; }
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            OnClickExpand(e);
        }

        protected virtual void OnClickExpand(EventArgs e)
        {
            if (ClickExpand != null) ClickExpand(this, e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Example: Width 170 and Padding.Top 20 put the 16-pixel button at x = 170 - 16 - 3 =
            // 151 and y = (20 - 16) / 2 = 2. Math.Max holds y at 0 when the band is shorter than
            // the button.
            btnExpand.Location = new Point(this.Width - btnExpand.Width - 3, Math.Max(0, (this.Padding.Top - btnExpand.Height) / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int header = this.Padding.Top;
            using (SolidBrush brush = new SolidBrush(ColorSetting.HeaderColor))
            {
                g.FillRectangle(brush, 0, 0, this.Width, header);
            }
            int left = 4;
            // The image is a square with side header - 4, placed at (4, 2). With Padding.Top 20 it
            // is 16 by 16 and the caption then starts at x = 4 + 20 = 24. A band of 4 pixels or
            // less gets no image.
            if (Image != null && header > 4)
            {
                g.DrawImage(Image, new Rectangle(left, 2, header - 4, header - 4));
                left += header;
            }
            // While the button shows, the caption box stops its width plus 4 pixels short of the
            // right edge, and a long caption ends in an ellipsis.
            Rectangle rcText = new Rectangle(left, 0, this.Width - left - (HasExpandButton ? btnExpand.Width + 4 : 0), header);
            TextRenderer.DrawText(g, Caption, this.Font, rcText, ColorSetting.TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            using (Pen pen = new Pen(ColorSetting.BorderColor))
            {
                // Width - 1 and Height - 1 keep the one-pixel frame inside the client area, and
                // the second line separates the band from the body.
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                g.DrawLine(pen, 0, header, this.Width - 1, header);
            }
        }
    }
}
