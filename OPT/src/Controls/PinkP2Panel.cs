/*
 * Mirrors the P1 panel for P2 on the pink machine: the header image follows the P2 setup and
 * produce events, and the P2 icon is shown only while a P2 is in production. The start of P1 setup
 * marks this panel NotReady, because the machine then leaves P2. A click in manual, unpaused mode
 * starts P2 setup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class PinkP2Panel : UserControl
    {
        public PinkP2Panel()
        {
            this.InitializeComponent();
            this.pnlMain.ColorSetting.HeaderColor = Color.MistyRose;
            this.pnlMain.ColorSetting.BorderColor = Color.Pink;

            PinkMachine.Instance.BeginP2Setup += new EventHandler(Instance_BeginP2Setup);
            PinkMachine.Instance.AfterP2Setup += new EventHandler(Instance_AfterP2Setup);
            // Any P1 setup takes the shared machine away from P2.
            PinkMachine.Instance.BeginP1Setup += new EventHandler(Instance_BeginP1Setup);
            PinkMachine.Instance.BeginP2Produce += new EventHandler(Instance_BeginP2Produce);
            PinkMachine.Instance.AfterP2Produced += new EventHandler(Instance_AfterP2Produced);
        }

        private void Instance_AfterP2Produced(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
            this.p21.Visible = false;
        }

        private void Instance_BeginP2Produce(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Runing;
            this.p21.Visible = true;
        }

        private void Instance_BeginP1Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.NotReady;
        }

        private void Instance_AfterP2Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
        }
        private void Instance_BeginP2Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.setup;
        }

        private void pnlMain_Click(object sender, EventArgs e)
        {
            // StartP2 zeroes the P2 count and begins a PinkP2SetupTime setup.
            if (Tools.IsManual && !Tools.IsPaused) PinkMachine.Instance.StartP2();
        }
    }
}
