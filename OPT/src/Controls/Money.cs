/*
 * Draws a cash-over-time strip chart. Go is called repeatedly, and on every tenth call it plots a
 * one-pixel red dot at the current shifted time and cash level, then moves the lblBall marker onto
 * it. Setup events from the three machines drop coloured 8-pixel squares with time labels onto
 * their own rows. Each week's end, and game over, adds a red wage bar with a cash label. Controls
 * added after construction are tracked in AddedControls, so Reset can remove and dispose them and
 * return the chart to its start state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace OPT.Controls
{
    /// <summary>
    /// 图表工具
    /// </summary>
    public class Money : UserControl
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblCash;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblBall;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every control added to this chart after the ControlAdded subscription, whatever added
        /// it; Reset empties it.
        /// </summary>
        ArrayList AddedControls = new ArrayList();
        public Money()
        {
            InitializeComponent();
            //事件
            PinkMachine.Instance.BeginP1Setup += new EventHandler(Instance_BeginP1Setup);
            PinkMachine.Instance.BeginP2Setup += new EventHandler(Instance_BeginP2Setup);

            GreenMachine.Instance.BeginStep1Setup += new EventHandler(Instance_BeginStep1Setup);
            GreenMachine.Instance.BeginStep3Setup += new EventHandler(Instance_BeginStep3Setup);

            YellowMachine.Instance.BeginSetup += new EventHandler(Instance_BeginSetup);

            //订阅一周事件
            TimeControl.Instance.GameOver += new EventHandler(Instance_OneWeekPassed);
            // Together with the GameOver subscription above, this runs the same handler at game
            // over as at each week's end, so a wage bar is drawn either way.
            TimeControl.Instance.OneWeekPassed += new EventHandler(Instance_OneWeekPassed);
            // Must stay after InitializeComponent: subscribing earlier would put the designer's
            // border lines, row lines, labels and lblBall into AddedControls, and Reset would then
            // remove and dispose them.
            this.ControlAdded += new ControlEventHandler(Money_ControlAdded);
            Reset();
        }

        void Instance_OneWeekPassed(object sender, EventArgs e)
        {

            Panel p = new Panel();
            p.Width = p.Height = 1;
            // A scale of $60 per pixel: wages of 2500 give a bar 42 px tall, drawn from the cash
            // level before wages were paid.
            p.Height = Convert.ToInt32(Tools.Salary / 60);
            p.BackColor = Color.Red;
            // Top is the cash level before wages, and the bar's height reaches down to about
            // Height - Money/60, the level after wages, so the bar spans the drop.
            p.Top = this.Height - Convert.ToInt32((Account.Money + Tools.Salary) / 60);
            // X is the shifted time stored by the last Go call, so the bar lines up with the dot
            // plotted at that time.
            p.Left = X / 10;
            this.Controls.Add(p);
            p.BringToFront();


            //金额标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 2;
            l.Top = p.Top - 1;
            l.Text = '$' + Convert.ToString(Account.Money + Tools.Salary);
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }
        private void Money_ControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                AddedControls.Add(e.Control);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Yellow machine setup: a DimGray square at Top 21, centred on the gold row line at y 25.
        /// </summary>
        void Instance_BeginSetup(object sender, EventArgs e)
        {
            Panel p = new Panel();
            p.BackColor = Color.DimGray;
            p.Size = new Size(8, 8);
            // Subtracting 4 centres the 8-pixel square on the time position; with X = 2500 the
            // square spans Left 246 to 254.
            p.Left = X / 10 - 4;
            p.Top = 21;
            this.Controls.Add(p);
            p.BringToFront();
            //时间标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 9;
            l.Top = p.Top - 1;
            l.Text = TimeControl.Instance.GetBrifTime();
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }

        /// <summary>
        /// Green machine step-3 setup: a GreenYellow square on the green row (Top 11, line at y
        /// 15); step-1 setup below uses the same row in Violet.
        /// </summary>
        void Instance_BeginStep3Setup(object sender, EventArgs e)
        {
            Panel p = new Panel();
            p.BackColor = Color.GreenYellow;
            p.Size = new Size(8, 8);
            p.Left = X / 10 - 4;
            p.Top = 11;
            this.Controls.Add(p);
            p.BringToFront();
            //时间标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 9;
            l.Top = p.Top - 1;
            l.Text = TimeControl.Instance.GetBrifTime();
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }

        void Instance_BeginStep1Setup(object sender, EventArgs e)
        {
            Panel p = new Panel();
            p.BackColor = Color.Violet;
            p.Size = new Size(8, 8);
            p.Left = X / 10 - 4;
            p.Top = 11;
            this.Controls.Add(p);
            p.BringToFront();
            //时间标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 9;
            l.Top = p.Top - 1;
            l.Text = TimeControl.Instance.GetBrifTime();
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }

        /// <summary>
        /// Pink machine P2 setup: a Blue square on the pink row (Top 1, line at y 5); P1 setup
        /// below shares the row in DarkOrange.
        /// </summary>
        void Instance_BeginP2Setup(object sender, EventArgs e)
        {
            Panel p = new Panel();
            p.BackColor = Color.Blue;
            p.Size = new Size(8, 8);
            p.Left = X / 10 - 4;
            p.Top = 1;
            this.Controls.Add(p);
            p.BringToFront();
            //时间标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 9;
            l.Top = p.Top - 1;
            l.Text = TimeControl.Instance.GetBrifTime();
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }

        void Instance_BeginP1Setup(object sender, EventArgs e)
        {
            Panel p = new Panel();
            p.BackColor = Color.DarkOrange;
            p.Size = new Size(8, 8);
            p.Left = X / 10 - 4;
            p.Top = 1;
            this.Controls.Add(p);
            p.BringToFront();
            //时间标注
            Label l = new Label();
            l.Font = new Font("Arial", 7f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            l.ForeColor = Color.Gray;
            l.Left = p.Left + 9;
            l.Top = p.Top - 1;
            l.Text = TimeControl.Instance.GetBrifTime();
            l.AutoSize = true;
            this.Controls.Add(l);
            l.BringToFront();
        }
        /// <summary>
        /// Counts Go calls since the last plotted dot; Reset sets it to 0.
        /// </summary>
        int Step = 0;
        /// <summary>
        /// Last ShiftedTime seen by Go; every plotted item's Left comes from X / 10, so 100 puts
        /// items at Left 10 until Go runs.
        /// </summary>
        int X = 100;
        public void Go()
        {
            Go(false);
        }

        public void Go(bool AEnd)
        {
            lblBall.BringToFront();
            Step++;

            // X is refreshed on every call, including the nine that return early, so setup markers
            // drawn between dots still use the current time.
            X = TimeControl.Instance.ShiftedTime;
            if (Step < 10)
                return;
            Step = 0;
            Panel p = new Panel();
            p.Width = p.Height = 1;
            p.BackColor = Color.Red;
            // Cash of 1500 at a Height of 52 gives Top 27; more cash plots higher, and cash above
            // 3120 gives a negative Top.
            p.Top = this.Height - System.Convert.ToInt32(Account.Money / 60);
            p.Left = X / 10;
            // The 16-pixel ball is offset by 8 so it is centred on the dot.
            lblBall.Left = p.Left - 8;
            lblBall.Top = p.Top - 8;
            this.Controls.Add(p);
            p.BringToFront();


            if (AEnd)
            {
                lblCash.Text = "Current Cash: $" + Account.Money.ToString("F2");
                lblCash.Left = lblBall.Left + 17;
                // The text goes beside the ball unless the ball is within 16 pixels of the bottom;
                // with Height 52, a ball Top of 36 or more pins the text at Top 42.
                if (lblBall.Top < this.Height - 16)
                {
                    lblCash.Top = lblBall.Top - 1;
                }
                else
                    lblCash.Top = this.Height - 10;
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Only controls added after construction are in AddedControls, so the designer lines and
            // labels stay.
            foreach (Control c in AddedControls)
            {
                this.Controls.Remove(c);
                c.Dispose();
            }
            AddedControls.Clear();
            // Restores the designer's readout position (3, 35) and shows the start cash from
            // Tools.
            lblCash.Text = "Start Cash: $" + Tools.BeginCash.ToString("F2");
            lblCash.Left = 3;
            lblCash.Top = 35;
            X = 100;
            Step = 0;
            lblBall.Left = 1;
            lblBall.Top = 18;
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblCash = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblBall = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Wheat;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(606, 1);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Wheat;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 51);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Wheat;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(1, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(605, 1);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Wheat;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(605, 1);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 50);
            this.panel4.TabIndex = 3;
            // 
            // lblCash
            // 
            this.lblCash.AutoSize = true;
            this.lblCash.Font = new System.Drawing.Font("Arial", 7F);
            this.lblCash.ForeColor = System.Drawing.Color.Gray;
            this.lblCash.Location = new System.Drawing.Point(3, 35);
            this.lblCash.Name = "lblCash";
            this.lblCash.Size = new System.Drawing.Size(88, 13);
            this.lblCash.TabIndex = 5;
            this.lblCash.Text = "Start Cash:$1500";
            this.lblCash.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(231, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "1 week";
            // 
            // lblBall
            // 
            this.lblBall.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBall.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblBall.Image = Properties.Resources.Runing;
            this.lblBall.Location = new System.Drawing.Point(1, 18);
            this.lblBall.Name = "lblBall";
            this.lblBall.Size = new System.Drawing.Size(16, 16);
            this.lblBall.TabIndex = 7;
            this.lblBall.Text = "$";
            this.lblBall.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Pink;
            this.panel5.Location = new System.Drawing.Point(2, 5);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(606, 1);
            this.panel5.TabIndex = 8;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Green;
            this.panel6.Location = new System.Drawing.Point(1, 15);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(606, 1);
            this.panel6.TabIndex = 9;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Gold;
            this.panel7.Location = new System.Drawing.Point(1, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(606, 1);
            this.panel7.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 7F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(534, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Pink Machine";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 7F);
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(525, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Green Machine";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 7F);
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Location = new System.Drawing.Point(522, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Yellow Machine";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // Money
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblBall);
            this.Controls.Add(this.lblCash);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Money";
            this.Size = new System.Drawing.Size(606, 52);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
