/*
 * Shows a notice that slides left from a point on the main form and then settles into a container
 * panel. ShowInformation builds and places it, the Load handler copies message, time and level
 * into the child controls, and each timer tick moves it until it reaches the container. The
 * header's expand button folds it to a strip and back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class Information : UserControl
    {
        public Information()
        {
            InitializeComponent();
        }

        public static void ShowInformation(Form AMainForm, Panel AContainer, String ATime, String AMessage, InformationLevel ALevel, Point ALocation)
        {
            // Returns without showing anything if either host is missing, since the tick handler
            // later reads MainContainer.
            if (AMainForm == null || AContainer == null)
                return;
            Information info = new Information();
            info.MainForm = AMainForm;
            info.MainContainer = AContainer;
            info.Message = AMessage;
            info.Level = ALevel;
            info.Time = ATime;
            info.Left = ALocation.X;
            info.Top = ALocation.Y;
            info.MainForm.Controls.Add(info);
            info.BringToFront();
            info.Show();
        }


        private Form MainForm = null;
        private Panel MainContainer = null;
        private String Message = "";
        private String Time = "";
        private InformationLevel Level = InformationLevel.Normal;
        private Int32 offset = 1;
        private Boolean expanded = true;
        private int initHeight = 0;

        private void Information_Load(object sender, EventArgs e)
        {
            if (Level == InformationLevel.Importance)
            {
                pnlMain.ColorSetting.BorderColor = Color.Pink;
                pnlMain.ColorSetting.HeaderColor = Color.MistyRose;
            }
            lblInfo.Text = Message;
            pnlMain.Caption = Time;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The first tick comes after the designer's 1000 ms, then every 10 ms; steps grow 1,
            // 2, ... 19 pixels (190 in all), then stay at 20.
            timer1.Interval = 10;
            this.Left -= offset;
            if (offset < 20)
                offset += 1;
            if (this.Left < MainContainer.Right)
            {
                MainContainer.Controls.Add(this);
                this.Dock = DockStyle.Top;
                timer1.Stop();
            }
        }

        private void pnlMain_ClickExpand(object sender, EventArgs e)
        {
            if (expanded)
            {
                initHeight = this.Height;
                // 20 equals the panel's top padding, leaving only the header.
                this.Height = 20;
                expanded = false;
            }
            else
            {
                this.Height = initHeight;
                expanded = true;
            }
        }
    }
}
