/*
 * Renders a 120×60 panel into bitmaps, once with an empty caption and once with a caption. Sampled
 * pixels are checked for the header image, the header color and the blue frame. The two renders
 * are compared over the caption area to show text was drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class PanelTests
{
    [Fact]
    public void Panel_DrawsHeaderImageCaptionAndFrame_OverATransparentBackColor()
    {
        Milario.Controls.Vista.Panel panel = new Milario.Controls.Vista.Panel();
        panel.Size = new Size(120, 60);
        panel.Padding = new Padding(2, 20, 2, 2);
        // The back color is semi-transparent. The body pixel at (60,40) must not come out as the
        // header color.
        panel.BackColor = Color.FromArgb(120, 211, 211, 211);
        panel.ColorSetting.HeaderColor = Color.Honeydew;
        panel.ColorSetting.BorderColor = Color.Blue;
        Bitmap image = new Bitmap(16, 16);
        using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Red);
        panel.Image = image;
        panel.Caption = "";
        Bitmap empty = new Bitmap(120, 60);
        panel.DrawToBitmap(empty, new Rectangle(0, 0, 120, 60));
        panel.Caption = "Machine A";
        Bitmap shot = new Bitmap(120, 60);
        panel.DrawToBitmap(shot, new Rectangle(0, 0, 120, 60));

        // (10,10) lies inside the 16×16 image. (100,5) lies in the header band above Padding.Top
        // 20. (0,40) is on the left frame, and (60,20) is on the line at the header's lower edge.
        Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(10, 10).ToArgb());
        Assert.Equal(Color.Honeydew.ToArgb(), shot.GetPixel(100, 5).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(0, 40).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(60, 20).ToArgb());
        Assert.NotEqual(Color.Honeydew.ToArgb(), shot.GetPixel(60, 40).ToArgb());
        // Only the caption differs between the two renders, so any changed pixel right of the
        // image, at x 24–99 and y 2–17, shows the caption was drawn.
        bool captionDrawn = false;
        for (int x = 24; x < 100; x++)
            for (int y = 2; y < 18; y++)
                captionDrawn |= shot.GetPixel(x, y) != empty.GetPixel(x, y);
        Assert.True(captionDrawn);
    }
}
