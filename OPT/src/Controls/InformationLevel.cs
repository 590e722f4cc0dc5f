/*
 * Two-value level, Normal or Importance; Normal is the default value, 0.
 */
using System.Windows.Forms;





namespace OPT.Controls

{
    public enum InformationLevel

    {

        Normal,

        Importance

    }

}
