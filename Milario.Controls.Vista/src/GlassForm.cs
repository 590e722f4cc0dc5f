using System.Windows.Forms;

namespace Milario.Controls.Vista
{
    /// <summary>
    /// The dialog a ListGrid shows a nested grid in. Its resources also hold the check box images
    /// (chkList.ImageStream: unchecked, checked) that ListGrid draws Boolean cells with.
    /// </summary>
    public class GlassForm : Form
    {
        public GlassForm()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(480, 240);
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
        }
    }
}
