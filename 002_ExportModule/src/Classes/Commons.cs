using System.Resources;
using System.Windows.Forms;
using SYSLocalLibrary;

namespace ExportModule.Classes
{
    /// <summary>
    /// Shared static holders for the resource manager, the language code and localized message
    /// texts.
    /// </summary>
    public class Commons
    {
        #region Class for all the class objects

        /// <summary>
        /// This class contain the references for all required class
        /// </summary>
        public class ClassObjects
        {
            /// <summary>
            /// It contains all the resource string from the relevant resource file
            /// </summary>
            public static ClassResourceManager ResourceStrManager;
        }

        #endregion

        #region Class for all Strings

        /// <summary>
        /// This class contains all the strings used across the application.
        /// </summary>
        public class Strings

        {
            /// <summary>
            /// Gets or Sets the application Language settings
            /// </summary>
            public static string AppLanguage ="en-US";
        }

        #endregion

        #region Class for Messages

        /// <summary>
        /// This class contains all the messages used across the application. 
        /// It retrieves those strings from our custom Resource Manager
        /// </summary>
        internal class Message
        {
            #region ColorNote 

            /// <summary>
            /// Each message property looks up its key in the current AppLanguage on every read, so
            /// a language change applies to later reads; it throws if ResourceStrManager has not
            /// been created yet.
            /// </summary>
            internal static string PAPERPREFERENCE_COLORNOTELABLE1
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("PAPERPREFERENCE_COLORNOTELABLE1", Strings.AppLanguage);
                }
            }

            #endregion

            #region MessageBox message

            /// <summary>
            /// Invalid Setting used for creating data.Message Box 
            /// </summary>
            internal static string MESSAGE_M_STRINVALIDSETTINGS
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("MESSAGE_M_STRINVALIDSETTINGS", Strings.AppLanguage);
                }
            }

            /// <summary>
            /// Messages in the application
            /// </summary>
            internal static string SETTING_SAVED_SUCCESSFULLY
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("SETTING_SAVED_SUCCESSFULLY", Strings.AppLanguage);
                }
            }

            /// <summary>
            /// This message is shown while building data for the report.Message Box
            /// </summary>
            internal static string MESSAGE_M_GENERATECSV
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("MESSAGE_M_GENERATECSV", Strings.AppLanguage);
                }
            }

            internal static string MESSAGE_M_SELECTFOLDERFOREXPORT
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("MESSAGE_M_SELECTFOLDERFOREXPORT", Strings.AppLanguage);
                }
            }
            #endregion

            #region MessageBox message

            /// <summary>
            /// DuplicateDate
            /// </summary>
            internal static string DUPLICATEDATE
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("DUPLICATEDATE", Strings.AppLanguage);
                }
            }

            /// <summary>
            /// Date should not be in past
            /// </summary>
            internal static string DATEVALID_SELECTEDDATESHOULDGREATERTHANCURRENT
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("DATEVALID_SELECTEDDATESHOULDGREATERTHANCURRENT", Strings.AppLanguage);
                }
            }

            /// <summary>
            /// Same lookup pattern: the key matches the property name.
            /// </summary>
            internal static string DATEVALID_SELECTEDDATESHOULDGREATERTHANENDDATE
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("DATEVALID_SELECTEDDATESHOULDGREATERTHANENDDATE", Strings.AppLanguage);
                }
            }

            internal static string DATEVALID_STARTDATESHOULDNOTGREATERCURRENTDATE
            {
                get
                {
                    return ClassObjects.ResourceStrManager.GetString("DATEVALID_STARTDATESHOULDNOTGREATERCURRENTDATE", Strings.AppLanguage);
                }
            }

            #endregion
        }
        #endregion
    }
}
