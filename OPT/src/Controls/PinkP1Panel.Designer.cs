namespace OPT.Controls
{
    partial class PinkP1Panel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Milario.Controls.Vista.Panel pnlMain;
        private ProductPicture p11;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PinkP1Panel));
            this.pnlMain = new Milario.Controls.Vista.Panel();
            this.p11 = new OPT.Controls.ProductPicture();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.pnlMain.Caption = "A";
            this.pnlMain.Controls.Add(this.p11);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.HasExpandButton = false;
            this.pnlMain.Image = global::OPT.Properties.Resources.NotReady;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.pnlMain.Size = new System.Drawing.Size(113, 70);
            this.pnlMain.TabIndex = 0;
            this.pnlMain.Text = "A";
            this.pnlMain.Click += new System.EventHandler(this.pnlMain_Click);
            // 
            // p11
            // 
            this.p11.BackColor = System.Drawing.Color.Transparent;
            this.p11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("p11.BackgroundImage")));
            this.p11.Location = new System.Drawing.Point(36, 26);
            this.p11.Name = "p11";
            this.p11.Size = new System.Drawing.Size(32, 32);
            this.p11.TabIndex = 0;
            this.p11.Visible = false;
            // 
            // PinkP1Panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "PinkP1Panel";
            this.Size = new System.Drawing.Size(113, 70);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
