/*
 * A 32 by 32 control showing only the P background image.
 */
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class ProductIcon : UserControl
    {
        public ProductIcon()
        {
            this.InitializeComponent();
        }
    }
}
