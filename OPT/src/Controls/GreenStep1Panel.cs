/*
 * Shows the state of GreenMachine's step 1 on a small panel by swapping the header image as the
 * machine's setup and produce events fire. The product icon is visible only between the start and
 * the end of producing. Clicking the panel asks the machine to start step 1, but only in manual
 * mode while not paused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class GreenStep1Panel : UserControl
    {
        public GreenStep1Panel()
        {
            this.InitializeComponent();
            this.pnlMain.ColorSetting.HeaderColor = Color.Honeydew;
            this.pnlMain.ColorSetting.BorderColor = Color.GreenYellow;
            // The handlers are attached to the singleton, so GreenMachine.Instance keeps this
            // control referenced while the handlers stay attached.
            GreenMachine.Instance.BeginStep1Setup += new EventHandler(Instance_BeginStep1Setup);
            GreenMachine.Instance.AfterStep1Setup += new EventHandler(Instance_AfterStep1Setup);
            // A step 3 setup start sets this panel back to NotReady; only a later AfterStep1Setup
            // shows Ready again.
            GreenMachine.Instance.BeginStep3Setup += new EventHandler(Instance_BeginStep3Setup);
            GreenMachine.Instance.BeginStep1Produce += new EventHandler(Instance_BeginStep1Produce);
            GreenMachine.Instance.AfterStep1Produced += new EventHandler(Instance_AfterStep1Produced);
        }

        private void Instance_AfterStep1Produced(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
            this.p21.Visible = false;
        }

        private void Instance_BeginStep1Produce(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Runing;
            // The icon stays visible until AfterStep1Produced hides it.
            this.p21.Visible = true;
        }

        private void Instance_BeginStep3Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.NotReady;
        }

        private void Instance_AfterStep1Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.Ready;
        }

        private void Instance_BeginStep1Setup(object sender, EventArgs e)
        {
            this.pnlMain.Image = Properties.Resources.setup;
        }

        private void pnlMain_Click(object sender, EventArgs e)
        {
            // Clicks are ignored in automatic mode and while paused.
            if(Tools.IsManual && !Tools.IsPaused) GreenMachine.Instance.StartStep1();
            }
    }
}
