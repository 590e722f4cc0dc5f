namespace OPT
{
    partial class FmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picBanner = new System.Windows.Forms.PictureBox();
            this.pinkP1Panel = new OPT.Controls.PinkP1Panel();
            this.greenStep1Panel = new OPT.Controls.GreenStep1Panel();
            this.pinkP2Panel = new OPT.Controls.PinkP2Panel();
            this.statusPanel = new OPT.Controls.StatusPanel();
            this.productionView = new OPT.Controls.ProductionView();
            this.money = new OPT.Controls.Money();
            this.result = new OPT.Controls.Result();
            this.pnlInformation = new Milario.Controls.Vista.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.rbManual = new System.Windows.Forms.RadioButton();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.nudSpeed = new System.Windows.Forms.NumericUpDown();
            this.lblP1 = new System.Windows.Forms.Label();
            this.nudP1 = new System.Windows.Forms.NumericUpDown();
            this.lblP2 = new System.Windows.Forms.Label();
            this.nudP2 = new System.Windows.Forms.NumericUpDown();
            this.lblServer = new System.Windows.Forms.Label();
            this.cmbServer = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP2)).BeginInit();
            this.SuspendLayout();
            // 
            // picBanner
            // 
            this.picBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.picBanner.Image = global::OPT.Properties.Resources.Banner1;
            this.picBanner.Location = new System.Drawing.Point(0, 0);
            this.picBanner.Name = "picBanner";
            this.picBanner.Size = new System.Drawing.Size(800, 60);
            this.picBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBanner.TabIndex = 0;
            this.picBanner.TabStop = false;
            // 
            // pinkP1Panel
            // 
            this.pinkP1Panel.Location = new System.Drawing.Point(260, 72);
            this.pinkP1Panel.Name = "pinkP1Panel";
            this.pinkP1Panel.Size = new System.Drawing.Size(113, 70);
            this.pinkP1Panel.TabIndex = 1;
            // 
            // greenStep1Panel
            // 
            this.greenStep1Panel.Location = new System.Drawing.Point(20, 196);
            this.greenStep1Panel.Name = "greenStep1Panel";
            this.greenStep1Panel.Size = new System.Drawing.Size(113, 70);
            this.greenStep1Panel.TabIndex = 2;
            // 
            // pinkP2Panel
            // 
            this.pinkP2Panel.Location = new System.Drawing.Point(140, 196);
            this.pinkP2Panel.Name = "pinkP2Panel";
            this.pinkP2Panel.Size = new System.Drawing.Size(113, 70);
            this.pinkP2Panel.TabIndex = 3;
            // 
            // statusPanel
            // 
            this.statusPanel.Location = new System.Drawing.Point(260, 196);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(113, 70);
            this.statusPanel.TabIndex = 4;
            // 
            // productionView
            // 
            this.productionView.Location = new System.Drawing.Point(380, 72);
            this.productionView.Name = "productionView";
            this.productionView.Size = new System.Drawing.Size(112, 194);
            this.productionView.TabIndex = 5;
            // 
            // money
            // 
            this.money.Location = new System.Drawing.Point(10, 280);
            this.money.Name = "money";
            this.money.Size = new System.Drawing.Size(606, 52);
            this.money.TabIndex = 6;
            // 
            // result
            // 
            this.result.Location = new System.Drawing.Point(160, 96);
            this.result.Name = "result";
            this.result.Size = new System.Drawing.Size(171, 142);
            this.result.TabIndex = 7;
            this.result.Visible = false;
            // 
            // pnlInformation
            // 
            this.pnlInformation.AutoScroll = true;
            this.pnlInformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.pnlInformation.Caption = "Information";
            this.pnlInformation.HasExpandButton = false;
            this.pnlInformation.Image = null;
            this.pnlInformation.Location = new System.Drawing.Point(505, 72);
            this.pnlInformation.Name = "pnlInformation";
            this.pnlInformation.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.pnlInformation.Size = new System.Drawing.Size(170, 200);
            this.pnlInformation.TabIndex = 8;
            this.pnlInformation.Text = "Information";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.Location = new System.Drawing.Point(10, 342);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(160, 15);
            this.lblTime.TabIndex = 9;
            this.lblTime.Text = "0 Days 0 Hours 0 Minutes";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(10, 366);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 25);
            this.btnStart.TabIndex = 10;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnPause
            // 
            this.btnPause.Location = new System.Drawing.Point(90, 366);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(75, 25);
            this.btnPause.TabIndex = 11;
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(170, 366);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.TabIndex = 12;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.Checked = true;
            this.rbAuto.Location = new System.Drawing.Point(260, 370);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(50, 17);
            this.rbAuto.TabIndex = 13;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "Auto";
            this.rbAuto.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            // 
            // rbManual
            // 
            this.rbManual.AutoSize = true;
            this.rbManual.Location = new System.Drawing.Point(320, 370);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(65, 17);
            this.rbManual.TabIndex = 14;
            this.rbManual.Text = "Manual";
            this.rbManual.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Location = new System.Drawing.Point(400, 371);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(65, 13);
            this.lblSpeed.TabIndex = 15;
            this.lblSpeed.Text = "Speed (ms)";
            // 
            // nudSpeed
            // 
            this.nudSpeed.Location = new System.Drawing.Point(475, 368);
            this.nudSpeed.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.nudSpeed.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSpeed.Name = "nudSpeed";
            this.nudSpeed.Size = new System.Drawing.Size(65, 20);
            this.nudSpeed.TabIndex = 16;
            this.nudSpeed.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudSpeed.ValueChanged += new System.EventHandler(this.nudSpeed_ValueChanged);
            // 
            // lblP1
            // 
            this.lblP1.AutoSize = true;
            this.lblP1.Location = new System.Drawing.Point(10, 405);
            this.lblP1.Name = "lblP1";
            this.lblP1.Size = new System.Drawing.Size(65, 13);
            this.lblP1.TabIndex = 17;
            this.lblP1.Text = "P1 material";
            // 
            // nudP1
            // 
            this.nudP1.Location = new System.Drawing.Point(85, 402);
            this.nudP1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudP1.Name = "nudP1";
            this.nudP1.Size = new System.Drawing.Size(65, 20);
            this.nudP1.TabIndex = 18;
            this.nudP1.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudP1.ValueChanged += new System.EventHandler(this.nudP1_ValueChanged);
            // 
            // lblP2
            // 
            this.lblP2.AutoSize = true;
            this.lblP2.Location = new System.Drawing.Point(170, 405);
            this.lblP2.Name = "lblP2";
            this.lblP2.Size = new System.Drawing.Size(65, 13);
            this.lblP2.TabIndex = 19;
            this.lblP2.Text = "P2 material";
            // 
            // nudP2
            // 
            this.nudP2.Location = new System.Drawing.Point(245, 402);
            this.nudP2.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudP2.Name = "nudP2";
            this.nudP2.Size = new System.Drawing.Size(65, 20);
            this.nudP2.TabIndex = 20;
            this.nudP2.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudP2.ValueChanged += new System.EventHandler(this.nudP2_ValueChanged);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(400, 405);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(38, 13);
            this.lblServer.TabIndex = 21;
            this.lblServer.Text = "Server";
            // 
            // cmbServer
            // 
            this.cmbServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServer.Location = new System.Drawing.Point(475, 401);
            this.cmbServer.Name = "cmbServer";
            this.cmbServer.Size = new System.Drawing.Size(140, 21);
            this.cmbServer.TabIndex = 22;
            this.cmbServer.SelectedIndexChanged += new System.EventHandler(this.cmbServer_SelectedIndexChanged);
            // 
            // FmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 440);
            this.Controls.Add(this.result);
            this.Controls.Add(this.pnlInformation);
            this.Controls.Add(this.pinkP1Panel);
            this.Controls.Add(this.greenStep1Panel);
            this.Controls.Add(this.pinkP2Panel);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.productionView);
            this.Controls.Add(this.money);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.rbAuto);
            this.Controls.Add(this.rbManual);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.nudSpeed);
            this.Controls.Add(this.lblP1);
            this.Controls.Add(this.nudP1);
            this.Controls.Add(this.lblP2);
            this.Controls.Add(this.nudP2);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.cmbServer);
            this.Controls.Add(this.picBanner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OPT";
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudP2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picBanner;
        private OPT.Controls.PinkP1Panel pinkP1Panel;
        private OPT.Controls.GreenStep1Panel greenStep1Panel;
        private OPT.Controls.PinkP2Panel pinkP2Panel;
        private OPT.Controls.StatusPanel statusPanel;
        private OPT.Controls.ProductionView productionView;
        private OPT.Controls.Money money;
        private OPT.Controls.Result result;
        private Milario.Controls.Vista.Panel pnlInformation;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.RadioButton rbAuto;
        private System.Windows.Forms.RadioButton rbManual;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.NumericUpDown nudSpeed;
        private System.Windows.Forms.Label lblP1;
        private System.Windows.Forms.NumericUpDown nudP1;
        private System.Windows.Forms.Label lblP2;
        private System.Windows.Forms.NumericUpDown nudP2;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.ComboBox cmbServer;
    }
}
