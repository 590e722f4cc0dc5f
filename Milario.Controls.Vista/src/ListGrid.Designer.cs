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
            this.iFlag = new System.Windows.Forms.ImageList(this.components);
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ilist
            // 
            this.ilist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilist.ImageStream")));
            this.ilist.TransparentColor = System.Drawing.Color.Transparent;
            this.ilist.Images.SetKeyName(0, "control.JPG");
            // 
            // iFlag
            // 
            this.iFlag.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iFlag.ImageStream")));
            this.iFlag.TransparentColor = System.Drawing.Color.Transparent;
            this.iFlag.Images.SetKeyName(0, "flag.png");
            this.iFlag.Images.SetKeyName(1, "update.png");
            this.iFlag.Images.SetKeyName(2, "delete.png");
            this.iFlag.Images.SetKeyName(3, "refresh.png");
            this.iFlag.Images.SetKeyName(4, "color.png");
            // 
            // saveFile
            // 
            this.saveFile.DefaultExt = "xls";
            this.saveFile.Filter = "Excel (*.xls)|*.xls";
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.Color.White;
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(220, 48);
            this.pnlInfo.Visible = false;
            this.pnlInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInfo_Paint);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Name = "lblInfo";
            // 
            // ListGrid
            // 
            this.Click += new System.EventHandler(this.ListGrid_Click);
            this.ResumeLayout(false);

        }
    }
}
