using System.Drawing;

namespace Milario.Controls.Vista
{
    public static class TextUtil
    {
        /// <summary>
        /// The size the text takes in the font, rounded up to whole pixels.
        /// </summary>
        public static Size GetTextSize(Graphics g, string text, Font font)
        {
            return Size.Ceiling(g.MeasureString(text, font));
        }
    }
}
