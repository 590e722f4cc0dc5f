/*
 * Shows the pink machine's P1 state on a panel, changing the header image on the machine's P1
 * setup and produce events. Because the pink machine runs only one product type at a time, the
 * start of P2 setup marks this panel NotReady, and so does the end of the game. The product
 * picture is shown only while a P1 is being produced. A click starts P1 setup when the mode is
 * manual and the clock is not paused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class PinkP1Panel : UserControl
    {
        public PinkP1Panel()
        {
            this.InitializeComponent();
            this.pnlMain.ColorSetting.HeaderColor = Color.MistyRose;
            this.pnlMain.ColorSetting.BorderColor = Color.Pink;

            PinkMachine.Instance.BeginP1Setup += new EventHandler(Instance_BeginP1Setup);
            PinkMachine.Instance.AfterP1Setup += new EventHandler(Instance_AfterP1Setup);
            // Switching the machine to P2 takes it away from P1, so P1 is no longer ready.
            PinkMachine.Instance.BeginP2Setup += new EventHandler(Instance_BeginP2Setup);
            PinkMachine.Instance.BeginP1Produce += new EventHandler(Instance_BeginP1Produce);
            PinkMachine.Instance.AfterP1Produced += new EventHandler(Instance_AfterP1Produced);
            // GameOver comes from the clock rather than the machine, so this panel also listens to
            // TimeControl.
            TimeControl.Instance.GameOver += new EventHandler(Instance_GameOver);
        }

        private void Instance_GameOver(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.NotReady;
        }

        private void Instance_BeginP2Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.NotReady;
        }

        private void Instance_AfterP1Produced(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
            this.p11.Visible = false;
        }

        private void Instance_BeginP1Produce(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Runing;
            // Hidden again by AfterP1Produced.
            this.p11.Visible = true;
        }

        private void Instance_AfterP1Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
        }

        private void Instance_BeginP1Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.setup;
        }

        private void pnlMain_Click(object sender, EventArgs e)
        {
            // StartP1 stops production, zeroes the P1 count and begins a fresh PinkP1SetupTime
            // setup.
            if(Tools.IsManual && !Tools.IsPaused) PinkMachine.Instance.StartP1();
        }
    }
}
