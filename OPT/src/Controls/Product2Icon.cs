/*
 * A 32 by 32 control showing only the P2 background image.
 */
using System.Windows.Forms;

namespace OPT.Controls
{
    public partial class Product2Icon : UserControl
    {
        public Product2Icon()
        {
            this.InitializeComponent();
        }
    }
}
