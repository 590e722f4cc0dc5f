namespace Milario.Controls.Vista
{
    /// <summary>
    /// Colour settings shared by the library's controls.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// ListGrid draws its header and selection with the hover colours and TextColor; Panel draws
        /// its header band with HeaderColor and its frame with BorderColor.
        /// </summary>
        public class Color
        {
            public System.Drawing.Color HoverColor1 = System.Drawing.Color.FromArgb(229, 243, 251);
            public System.Drawing.Color HoverBorderColor = System.Drawing.Color.FromArgb(112, 192, 231);
            public System.Drawing.Color TextColor = System.Drawing.Color.Black;
            public System.Drawing.Color HeaderColor = System.Drawing.Color.WhiteSmoke;
            public System.Drawing.Color BorderColor = System.Drawing.Color.Silver;
        }
    }
}
