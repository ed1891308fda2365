/*
 * Passes a static SelectedLanguage straight through to ResourceMapper.SelectedLanguage, keeping no
 * state of its own.
 */
namespace SelriVel.UI.MailPreview.Common
{
    public class ResourceFileLanguageSetter
    {
        public static string SelectedLanguage
        {
            set { ResourceMapper.SelectedLanguage = value; }
            get { return ResourceMapper.SelectedLanguage; }
        }

    }
}
