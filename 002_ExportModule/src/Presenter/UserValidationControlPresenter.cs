/*
 * Checks a user's mailbox credentials for the current export target and is meant to run as a
 * callback that receives a ValidateUserParam. A constructor places the credentials in the Exchange
 * or Office 365 slot. ValidateUser then picks its branch from ExportOptionView.ExpAs and writes
 * results into the shared Settings.GeneralSettings state. Its finally block records the outcome on
 * the parameter and sets m_objDone, so a waiting thread can continue.
 */
using System;


using static ExportModule.Classes.Commons;
using ExportModule.Interface.ControlView;
using SysMessagingItems.ExchLogicalLayer;
using TORTEZA.ADExchangeManager;
using TORTEZA.Core.Constants;
using ADExchangeManager;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using ExportModule.UserControls;
using Log4NetLibrary;
using MailExaminerCommonLibrary;
using SYSLocalLibrary;

namespace ExportModule.Presenter
{
    internal class UserValidationControlPresenter
    {
        /// <summary>
        /// This field is static, so every presenter shares one logger and each constructor replaces
        /// it.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        public ExchangeUserCredentials m_objExchangeUserCredentials;
        public ExchangeUserCredentials m_objO365UserCredentials;
        private ExchangeUserCredentials m_objExchUserCredentials;
        private Settings.ExportAs exportAs;
        private ADOperations f_ADOperations;
        public string emailAddress;
        public UserValidationControlPresenter(ExchangeUserCredentials m_objExchangeUserCredentials)
        {
            f_ADOperations = new ADOperations();
            emailAddress = string.Empty;
            this.m_objExchangeUserCredentials = m_objExchangeUserCredentials;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }

        /// <summary>
        /// The credentials go in the Exchange slot only for EXCHANGE; any other target stores them
        /// as the Office 365 credentials.
        /// </summary>
        public UserValidationControlPresenter(ExchangeUserCredentials m_objExchUserCredentials, Settings.ExportAs exportAs)
        {
            f_ADOperations = new ADOperations();
            emailAddress = string.Empty;
            if (exportAs == Settings.ExportAs.EXCHANGE)
                m_objExchangeUserCredentials = m_objExchUserCredentials;
            else
                m_objO365UserCredentials = m_objExchUserCredentials;
            this.exportAs = exportAs;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }

        /// <summary>
        /// It takes an object so it can serve as a thread or thread-pool callback; a
        /// non-ValidateUserParam argument throws at the cast before the try, so m_objDone is not
        /// signalled.
        /// </summary>
        public void ValidateUser(object p_objParam)
        {
            bool isValidCredentials = false;
            string strExchangeUserAdmin = "";
            ValidateUserParam objValidateUserparam = (ValidateUserParam)p_objParam;
            if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                strExchangeUserAdmin = m_objExchangeUserCredentials.SamAccountName;
            else if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
            {
                // If the Office 365 credentials object is missing, the exception is swallowed and
                // the account name stays empty.
                try
                {
                    strExchangeUserAdmin = m_objO365UserCredentials.SamAccountName;
                }
                catch (Exception)
                { }

            }
            try
            {
                if (ExportOptionView.ExpAs == Settings.ExportAs.EXCHANGE)
                {
                    string expUser = m_objExchangeUserCredentials.UserAdmin.UserName;
                    // A non-empty SMTP address is copied into the mailbox table row given by
                    // m_RowIndex; an empty one leaves the row unchanged.
                    if (!string.IsNullOrEmpty(m_objExchangeUserCredentials.UserSMTPAdd))
                        Settings.GeneralSettings.m_dtMailboxInfo.Rows[objValidateUserparam.m_RowIndex]["User SMTP Address"] = m_objExchangeUserCredentials.UserSMTPAdd;
                    m_objExchangeUserCredentials.UserAdmin.UserName = expUser;
                }
                else if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                {
                    // Validates the account name with the admin user name and password, using the
                    // global impersonation setting; the token info read next becomes emailAddress.
                    isValidCredentials = f_ADOperations.ValidateOffice365EmailID(strExchangeUserAdmin, m_objO365UserCredentials.UserAdmin.UserName, m_objO365UserCredentials.UserAdmin.Password, Settings.GeneralSettings.m_UseImpersonationO365);
                    emailAddress = f_ADOperations.GetTokenInfo();
                    if (ExportOptionView.ExpAs == Settings.ExportAs.Office365)
                    {
                        // Only the first valid credentials are published globally; later valid
                        // ones don't replace an already stored object.
                        if (isValidCredentials && Settings.GeneralSettings.m_objO365UserCredentials == null)
                        {
                            Settings.GeneralSettings.m_objO365UserCredentials = m_objO365UserCredentials;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogDebug("UserValidationControlPresenter", "ValidateUser", exp);
            }
            finally
            {
                // The finally block runs even after an exception, so the global flag, the result
                // and the signal always reflect this call; an exception before validation returns
                // leaves the result false.
                Settings.GeneralSettings.m_bIsMailboxNameInvalid = !isValidCredentials;

                objValidateUserparam.m_blResult = isValidCredentials;
                if(objValidateUserparam.m_objDone != null)           
                  objValidateUserparam.m_objDone.Set();
            }
        }
    }
}
