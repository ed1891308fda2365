/*
 * Checks that the two custom toolbar renderers draw no border, by comparing the bottom rows of a
 * rendered strip against its background.
 */
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.Contacts;
using SysPreviewControls.UserControls.Journal;
using Xunit;

namespace Security.Tests
{
    public class RendererTests
    {
        /// <summary>
        /// Counts pixels in the strip's bottom two rows that differ from the background.
        /// </summary>
        private static int BorderPixels(ToolStripRenderer renderer)
        {
            using (ToolStrip strip = new ToolStrip { Renderer = renderer, Size = new Size(200, 30) })
            using (Bitmap bitmap = new Bitmap(200, 30))
            {
                strip.Items.Add("One");
                // The control must exist before DrawToBitmap can paint it.
                strip.CreateControl();
                strip.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 30));
                // The system renderer draws its border as lines along the bottom two rows.
                int background = bitmap.GetPixel(150, 15).ToArgb();
                int count = 0;
                for (int x = 0; x < 200; x++)
                    for (int y = 28; y < 30; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() != background)
                            count++;
                return count;
            }
        }

        [Fact]
        public void BorderlessRenderersDrawNoBorderWhereTheSystemRendererDoes()
        {
            // The stock renderer must give a nonzero count, which shows the measurement can detect
            // a border at all.
            Assert.True(BorderPixels(new ToolStripSystemRenderer()) > 0);
            Assert.Equal(0, BorderPixels(new MySR()));
            Assert.Equal(0, BorderPixels(new MySystemRenderer()));
        }
    }
}
