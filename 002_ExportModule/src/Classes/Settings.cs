namespace ExportModule.Classes
{
    /// <summary>
    /// Export options shared by the module's panels; each panel writes its choices here.
    /// </summary>
    public static class Settings
    {
        public static class XMLDoc
        {
            /// <summary>
            /// Name of the attribute that holds a saved setting's value.
            /// </summary>
            public const string m_strAttribValue = "value";
        }

        public static class GeneralSettings
        {
            public static bool m_ExportInToSingleVcard;
        }

        /// <summary>
        /// The vCard version to write; 2.1 until a panel chooses another, as the panel shows.
        /// </summary>
        public static class DefalutVcardSettings
        {
            public static bool Vcard2_1 = true;
            public static bool Vcard3_0;
            public static bool Vcard4_0;
        }
    }
}
