using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// Reads texts from an assembly's embedded resources in the language asked for.
    /// </summary>
    public class ClassResourceManager
    {
        private ResourceManager m_objResourceManager;

        public ClassResourceManager(string baseName, Assembly assembly)
        {
            m_objResourceManager = new ResourceManager(baseName, assembly);
        }

        /// <summary>
        /// Returns the key's text in the language's culture, or in the neutral resources where
        /// that culture has none.
        /// </summary>
        public string GetString(string key, string language)
        {
            return m_objResourceManager.GetString(key, CultureInfo.GetCultureInfo(language));
        }
    }
}
