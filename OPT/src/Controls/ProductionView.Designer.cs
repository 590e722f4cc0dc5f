namespace OPT.Controls
{
    partial class ProductionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Milario.Controls.Vista.Panel pnlMain;
        private ProductIcon productIcon;
        private Product2Icon product2Icon;
        private ProductPicture productPicture;
        private System.Windows.Forms.Label lblArrow;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductionView));
            this.pnlMain = new Milario.Controls.Vista.Panel();
            this.lblArrow = new System.Windows.Forms.Label();
            this.product2Icon = new OPT.Controls.Product2Icon();
            this.productPicture = new OPT.Controls.ProductPicture();
            this.productIcon = new OPT.Controls.ProductIcon();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.pnlMain.Caption = "E";
            this.pnlMain.Controls.Add(this.lblArrow);
            this.pnlMain.Controls.Add(this.product2Icon);
            this.pnlMain.Controls.Add(this.productPicture);
            this.pnlMain.Controls.Add(this.productIcon);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.HasExpandButton = false;
            this.pnlMain.Image = global::OPT.Properties.Resources.NotReady;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            this.pnlMain.Size = new System.Drawing.Size(112, 194);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.Text = "E";
            this.pnlMain.Click += new System.EventHandler(this.pnlMain_Click);
            // 
            // lblArrow
            // 
            this.lblArrow.Image = global::OPT.Properties.Resources.Arrow;
            this.lblArrow.Location = new System.Drawing.Point(27, 114);
            this.lblArrow.Name = "lblArrow";
            this.lblArrow.Size = new System.Drawing.Size(50, 31);
            this.lblArrow.TabIndex = 4;
            this.lblArrow.Visible = false;
            // 
            // product2Icon
            // 
            this.product2Icon.BackColor = System.Drawing.Color.Transparent;
            this.product2Icon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("p21.BackgroundImage")));
            this.product2Icon.Location = new System.Drawing.Point(36, 73);
            this.product2Icon.Name = "p21";
            this.product2Icon.Size = new System.Drawing.Size(32, 32);
            this.product2Icon.TabIndex = 2;
            this.product2Icon.Visible = false;
            // 
            // productPicture
            // 
            this.productPicture.BackColor = System.Drawing.Color.Transparent;
            this.productPicture.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("p11.BackgroundImage")));
            this.productPicture.Location = new System.Drawing.Point(36, 30);
            this.productPicture.Name = "p11";
            this.productPicture.Size = new System.Drawing.Size(32, 32);
            this.productPicture.TabIndex = 1;
            this.productPicture.Visible = false;
            // 
            // productIcon
            // 
            this.productIcon.BackColor = System.Drawing.Color.Transparent;
            this.productIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("p1.BackgroundImage")));
            this.productIcon.Location = new System.Drawing.Point(36, 152);
            this.productIcon.Name = "p1";
            this.productIcon.Size = new System.Drawing.Size(32, 32);
            this.productIcon.TabIndex = 0;
            this.productIcon.Visible = false;
            // 
            // ProductionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "E";
            this.Size = new System.Drawing.Size(112, 194);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
