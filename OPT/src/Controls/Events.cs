/*
 * An empty user control: InitializeComponent creates only a components container and sets
 * font-based scaling, and Dispose releases that container when disposing before calling the base
 * Dispose.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OPT.Controls
{
    /// <summary>
    /// 目标历史记录
    /// </summary>
    public class Events : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public Events()
        {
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
