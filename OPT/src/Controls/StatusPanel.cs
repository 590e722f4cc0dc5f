/*
 * Shows the green machine's step-3 state in pnlMain. GreenMachine events swap the panel's image
 * among setup, Ready, Runing and NotReady. The p21 product icon is visible only between the start
 * and end of step-3 production, and clicking the panel asks GreenMachine to start step 3.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    /// <summary>
    /// 三成品区
    /// </summary>
    public class StatusPanel : UserControl
    {
        private Milario.Controls.Vista.Panel pnlMain;
        private Product2Icon p21;
        private System.ComponentModel.IContainer components = null;

        public StatusPanel()
        {
            InitializeComponent();
            
            pnlMain.ColorSetting.HeaderColor = Color.Honeydew;
            pnlMain.ColorSetting.BorderColor = Color.GreenYellow;

            // The handlers stay hooked to the GreenMachine singleton for this control's lifetime;
            // each only changes pnlMain's image or p21's visibility.
            GreenMachine.Instance.BeginStep3Setup += new EventHandler(Instance_BeginStep3Setup);
            GreenMachine.Instance.AfterStep3Setup += new EventHandler(Instance_AfterStep3Setup);
            GreenMachine.Instance.BeginStep1Setup += new EventHandler(Instance_BeginStep1Setup);
            GreenMachine.Instance.BeginStep3Produce += new EventHandler(Instance_BeginStep3Produce);
            GreenMachine.Instance.AfterStep3Produced += new EventHandler(Instance_AfterStep3Produced);
        }

        void Instance_AfterStep3Produced(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Ready;
            p21.Visible = false;
        }

        void Instance_BeginStep3Produce(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Runing;
            p21.Visible = true;
        }

        /// <summary>
        /// Step-1 setup is the only event here that shows NotReady, the same image the designer
        /// sets at start.
        /// </summary>
        void Instance_BeginStep1Setup(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.NotReady;
        }

        void Instance_AfterStep3Setup(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.Ready;
        }

        void Instance_BeginStep3Setup(object sender, EventArgs e)
        {
            pnlMain.Image = Properties.Resources.setup;
        }

        private void pnlMain_Click(object sender, EventArgs e)
        {
            // Clicks are ignored unless manual mode is on and the game is not paused.
            if (Tools.IsManual && !Tools.IsPaused)
                GreenMachine.Instance.StartStep3();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPanel));
            this.pnlMain = new Milario.Controls.Vista.Panel();
            this.p21 = new Product2Icon();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(120, 211, 211, 211);
            this.pnlMain.Caption = "D";
            this.pnlMain.Controls.Add(this.p21);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.HasExpandButton = false;
            this.pnlMain.Image = Properties.Resources.NotReady;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.pnlMain.Size = new System.Drawing.Size(113, 70);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.Text = "D";
            this.pnlMain.Click += new System.EventHandler(this.pnlMain_Click);
            // 
            // p21
            // 
            this.p21.BackColor = System.Drawing.Color.Transparent;
            this.p21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("p21.BackgroundImage")));
            this.p21.Location = new System.Drawing.Point(36, 26);
            this.p21.Name = "p21";
            this.p21.Size = new System.Drawing.Size(32, 32);
            this.p21.TabIndex = 1;
            this.p21.Visible = false;
            // 
            // StatusPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "StatusPanel";
            this.Size = new System.Drawing.Size(113, 70);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
