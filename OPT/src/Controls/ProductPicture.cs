using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    /// <summary>
    /// 零件
    /// </summary>
    public class ProductPicture : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public ProductPicture()
        {
            // A 32x32 tile that shows only the p1 resource image.
            InitializeComponent();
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
            this.SuspendLayout();
            // 
            // ProductPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.p1;
            this.Name = "ProductPicture";
            this.Size = new System.Drawing.Size(32, 32);
            this.ResumeLayout(false);
        }
    }
}
