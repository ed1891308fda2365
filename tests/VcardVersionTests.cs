/*
 * Checks that the vCard panel writes its choices into the static Settings, restores them from a
 * saved XML node, and takes its texts from the module's resources. The tests share that static
 * state, so each one sets every value it asserts.
 */
using System.Xml;
using ExportModule.Classes;
using ExportModule.UserControls;
using Xunit;

namespace Security.Tests
{
    public class VcardVersionTests
    {
        [Fact]
        public void ChoosingAVersionAndMergeWritesTheSettings()
        {
            using (VcardVersion panel = new VcardVersion())
            {
                panel.rdbv3.Checked = true;
                // The radio buttons exclude each other, so checking v4 after v3 leaves only
                // Vcard4_0 true.
                panel.rdbv4.Checked = true;
                Assert.True(Settings.DefalutVcardSettings.Vcard4_0);
                Assert.False(Settings.DefalutVcardSettings.Vcard3_0);
                Assert.False(Settings.DefalutVcardSettings.Vcard2_1);

                panel.sysChkMergeVcard.Checked = true;
                Assert.True(Settings.GeneralSettings.m_ExportInToSingleVcard);
                // Unchecking is checked too, showing the setting follows the box both ways.
                panel.sysChkMergeVcard.Checked = false;
                Assert.False(Settings.GeneralSettings.m_ExportInToSingleVcard);
            }
        }

        [Fact]
        public void SavedNodeRestoresTheControlsAndSettings()
        {
            XmlDocument document = new XmlDocument();
            // Each option is a child of Options with a value attribute.
            document.LoadXml("<VcardVersion><Options><V2 value='false'/><V3 value='true'/><V4 value='false'/><Merge value='true'/></Options></VcardVersion>");

            // The node constructor sets both the controls and the static Settings.
            using (VcardVersion panel = new VcardVersion(document.DocumentElement))
            {
                Assert.True(panel.rdbv3.Checked);
                Assert.False(panel.rdbv2.Checked);
                Assert.True(panel.sysChkMergeVcard.Checked);
                Assert.True(Settings.DefalutVcardSettings.Vcard3_0);
                Assert.False(Settings.DefalutVcardSettings.Vcard2_1);
                Assert.False(Settings.DefalutVcardSettings.Vcard4_0);
                Assert.True(Settings.GeneralSettings.m_ExportInToSingleVcard);
            }
        }

        [Fact]
        public void TextsComeFromTheModuleResources()
        {
            using (VcardVersion panel = new VcardVersion())
            {
                // Exact English text, so this expects the resources in their default language.
                Assert.Equal("vCard 2.1   (Suitable for Mobile & Desktop application)", panel.rdbv2.Text);
                Assert.Equal("Settings saved successfully.", Commons.Message.SETTING_SAVED_SUCCESSFULLY);
            }
        }
    }
}
