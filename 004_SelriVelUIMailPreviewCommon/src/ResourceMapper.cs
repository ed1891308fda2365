namespace SelriVel.UI.MailPreview.Common
{
    /// <summary>
    /// Holds the language code that the mail preview resources are read in.
    /// </summary>
    public class ResourceMapper
    {
        public static string SelectedLanguage { get; set; }
    }
}
