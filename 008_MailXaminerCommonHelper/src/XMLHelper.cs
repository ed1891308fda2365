namespace MailXaminerCommonHelper
{
    #region NameSpaces
    using TORTEZA.MailExaminerCommon;
    using System;
    using System.Xml.Linq;
    #endregion

    /// <summary>
    /// Defining class 'XMLHelper'.
    /// </summary>
    public class XMLHelper
    {
        #region Variable declared
        /// <summary>
        /// Declaring Class name
        /// </summary>
        private const string CLASS_NAME = "XMLHelper";

        /// <summary>
        /// Declaring Logger.ExceptionLogger objFormat. for catching exceptions.
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLHelper"/> class.
        /// </summary>
        public XMLHelper()
        {
            m_objLogFile = new Logger.ExceptionLogger("MailXaminerSettings");
        }

        /// <summary>
        /// Reads the configurable settings file.
        /// </summary>
        /// <param name="p_XMLFilePath">The P_ XML file path.</param>
        public XDocument ReadXMLFile(string p_XMLFilePath)
        {
            string StrMethodName = "ReadConfigurableSettingsFile";
            XDocument xmlDoc = null;
            try
            {
                // A missing file is thrown into the catch below, so it is logged and the method
                // returns null instead of propagating the exception.
                if (!System.IO.File.Exists(p_XMLFilePath))
                {
                    throw new Exception("Unable to find  xml file at location:'" + p_XMLFilePath + "'");
                }

                FileProtection fileprotection = new FileProtection();
                string decryptedfileData = fileprotection.DecryptXMLFile(p_XMLFilePath);
                // Null or empty decrypted text leaves the result null with no log entry; malformed
                // XML throws from Parse and is logged.
                if (!String.IsNullOrEmpty(decryptedfileData))
                {
                    xmlDoc = XDocument.Parse(decryptedfileData);
                }
            }
            catch (Exception et)
            {
                m_objLogFile.LogError(CLASS_NAME, StrMethodName + "Writing in xml File", et);
            }
            // Null means the file was missing, empty after decryption or unreadable; callers must
            // check before use.
            return xmlDoc;
        }

    }
}
