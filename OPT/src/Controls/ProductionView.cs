/*
 * Displays the yellow machine's state: the constructor subscribes to the YellowMachine singleton's
 * setup and production events, and each handler swaps the header image and shows or hides the
 * product icons and arrow. Clicking the panel starts the machine by hand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class ProductionView : UserControl
    {
        public ProductionView()
        {
            InitializeComponent();
            pnlMain.ColorSetting.HeaderColor = Color.LightYellow;
            pnlMain.ColorSetting.BorderColor = Color.Khaki;

            YellowMachine.Instance.BeginSetup += new EventHandler(Instance_BeginSetup);
            YellowMachine.Instance.AfterSetup += new EventHandler(Instance_AfterSetup);
            YellowMachine.Instance.BeginProduce += new EventHandler(Instance_BeginProduce);
            YellowMachine.Instance.AfterProduced += new EventHandler(Instance_AfterProduced);
        }

        void Instance_AfterProduced(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Ready;
            lblArrow.Visible = productIcon.Visible = productPicture.Visible = product2Icon.Visible = false;
        }

        void Instance_BeginProduce(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Runing;
            // The icons and arrow are visible only between BeginProduce and AfterProduced;
            // BeginSetup also hides them.
            lblArrow.Visible = productIcon.Visible = productPicture.Visible = product2Icon.Visible = true;
        }

        void Instance_AfterSetup(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Ready;
        }

        void Instance_BeginSetup(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.setup;
            lblArrow.Visible = productIcon.Visible = productPicture.Visible = product2Icon.Visible = false;
        }

        private void pnlMain_Click(object sender, EventArgs e)
        {
            // Acts only in manual mode and when not paused; otherwise the click is ignored.
            if (Tools.IsManual && !Tools.IsPaused)
                YellowMachine.Instance.Start();
        }
    }
}
