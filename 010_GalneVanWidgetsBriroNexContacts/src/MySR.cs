/*
 * Draws tool strips in the system style without a border.
 */
#region

using System.Windows.Forms;

#endregion

namespace GalneVan.Widgets.BriroNex.Contacts
{
    public class MySR : ToolStripSystemRenderer
    {
        public MySR()
        {
        }

        /// <summary>
        /// Empty body skips the base class border drawing.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
