/*
 * A user control that shows the end-of-game outcome. SetResult fills it in and shows it, and the
 * panel's expand button hides it again, so one instance can be shown and dismissed any number of
 * times.
 */
using System;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class Result : UserControl
    {
        public Result()
        {
            InitializeComponent();
            // This has to run after InitializeComponent, which creates panel1. The panel starts in
            // the Survivor colours.
            this.panel1.ColorSetting.HeaderColor = this.panel1.ColorSetting.BorderColor = System.Drawing.Color.SeaGreen;
        }

        public void SetResult(decimal AMoney)
        {
            // Exactly zero counts as Bankrupt. Example: 0 shows "$0.00" in DarkRed, and 12.5 shows
            // "$12.50" in SeaGreen. The decimal separator follows the current culture.
            if (AMoney > 0)
            {
                this.lblResult.Text = "Survivor";
                this.lblResult.ForeColor = System.Drawing.Color.SeaGreen;
                this.lblMoney.Text =  "$" + AMoney.ToString("F2");
                this.panel1.ColorSetting.BorderColor = System.Drawing.Color.SeaGreen;
                this.panel1.ColorSetting.HeaderColor = System.Drawing.Color.SeaGreen;
            }
            else
            {
                this.lblResult.Text = "Bankrupt";
                this.lblResult.ForeColor = System.Drawing.Color.DarkRed;
                this.lblMoney.Text = "$" + AMoney.ToString("F2");
                this.panel1.ColorSetting.BorderColor = System.Drawing.Color.DarkRed;
                this.panel1.ColorSetting.HeaderColor = System.Drawing.Color.DarkRed;
            }
            this.Visible = true;
            
        }

        private void panel1_ClickExpand(object sender, EventArgs e)
        {
            this.Visible = false;
        }

    }
}
