namespace Milario.Controls.Vista
{
    partial class ListGrid
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

       /// <summary>
       /// 设计器支持所需的方法 - 不要
       /// 使用代码编辑器修改此方法的内容。
       /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListGrid));
            this.ilist = new System.Windows.Forms.ImageList(this.components);
            this.colorPicker = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // ilist
            // 
            this.ilist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilist.ImageStream")));
            this.ilist.TransparentColor = System.Drawing.Color.Transparent;
            this.ilist.Images.SetKeyName(0, "control.JPG");
            // 
            // ListGrid
            // 
            this.Click += new System.EventHandler(this.ListGrid_Click);
            this.ResumeLayout(false);

        }
    }
}
