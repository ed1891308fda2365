using System.Windows.Forms;

namespace GalneVan.Tools.SysCheckBox
{
    /// <summary>
    /// The suite's check box; it adds nothing to the framework's CheckBox.
    /// </summary>
    public class SysCheckBox : CheckBox
    {
    }
}
