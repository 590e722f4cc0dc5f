/*
 * Builds a form whose client area is filled by a captioned Milario Panel with its own header and
 * border colours. The panel is in turn filled by a ListGrid that shows grid lines and is bound to
 * three Part objects. Application.Run then keeps the form up until it is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Milario.Controls.Vista;

namespace MilarioExample
{
    /// <summary>
    /// A short example of the library: a ListGrid bound to a few objects inside a Panel.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Row type for the grid: Name and Count are public fields while Made and Ready are
        /// auto-properties, and the constructor sets all four.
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

        [STAThread]
        static void Main()
        {
            // Called before any control is created, as visual styles reach only controls made
            // after this call.
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "Milario.Controls.Vista";
            form.ClientSize = new Size(420, 200);

            Milario.Controls.Vista.Panel panel = new Milario.Controls.Vista.Panel();
            panel.Caption = "Parts";
            panel.Padding = new Padding(2, 20, 2, 2);
            panel.Dock = DockStyle.Fill;
            panel.ColorSetting.HeaderColor = Color.Honeydew;
            panel.ColorSetting.BorderColor = Color.GreenYellow;
            form.Controls.Add(panel);

            ListGrid grid = new ListGrid();
            grid.Dock = DockStyle.Fill;
            grid.GridLines = true;
            grid.DataSource = new object[]
            {
                new Part("P1", 33, new DateTime(2010, 5, 3), true),
                new Part("P2", 21, new DateTime(2010, 5, 4), false),
                new Part("P", 12, new DateTime(2010, 5, 5, 14, 30, 0), true)
            };
            grid.Apply();
            panel.Controls.Add(grid);

            Application.Run(form);
        }
    }
}
