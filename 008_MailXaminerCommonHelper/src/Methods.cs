/*
 * Gives the rest of the program two services: lists of display property keys read from a settings
 * XML file, and relay hops taken from a mail header. The constructor builds the settings path from
 * the folder of the executing assembly and hands one logger to a shared MessageHeaderParser. Each
 * list method reads the file afresh and keeps the keys of Property elements marked true under a
 * MailItem, CalendarItem or DocumentItem node. GetIP runs the parser's GetIP and then GetData.
 * Errors are logged and never rethrown, so callers see null or partial results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Logger;
using MailXaminerCommonUtility;

namespace MailXaminerCommonHelper
{
    public class Methods
    {
        #region GLOBAL VARIABLES

        //class name for logging purpose
        private const string CLASS_NAME = "Methods";

        //comnfigurable settings file path
        private ExceptionLogger m_objLogFile;
        private string m_Config_File_Path = null;
        MessageHeaderParser m_messageHeaderParser = null;
        #endregion GLOBAL VARIABLES

        #region CONSTRUCTOR

        public Methods()
        {
            m_objLogFile = new Logger.ExceptionLogger("MailXaminerCommonHelper");
            // Backslash separators make this a Windows-style path under the assembly's folder; the
            // file is not read here but on each call to a list method.
            m_Config_File_Path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\CommonFiles\Settings\ConfigurableSettings.xml";
            m_messageHeaderParser = new MessageHeaderParser(m_objLogFile);
        }

        #endregion

        #region METHODS

        #region XML READER METHODS
        /// <summary>
        /// To Read XML File
        /// </summary>
        /// <param name="p_XMLFilePath"></param>
        /// <returns></returns>
        public XDocument ReadXMLFile(string p_XMLFilePath)
        {
            // Any exception from XMLHelper is logged and null is returned.
            string methodName = "ReadConfigurableSettingsFile";
            XDocument xmlDoc = null;
            try
            {
                XMLHelper objXMLHelper = new XMLHelper();
                xmlDoc = objXMLHelper.ReadXMLFile(p_XMLFilePath);
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, objExcep);
            }
            return xmlDoc;
        }       
        
        /// <summary>
        /// Get the list of properties to be dispalyed from the config file
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelectedPropertiesList()
        {
            string methodName = "GetSelectedPropertiesList";
            System.Xml.Linq.XDocument xmlDoc = null;
            List<string> PropertyColumnList = new List<string>();

            try
            {
                XMLHelper objXMLHelper = new XMLHelper();
                //Read the configurable settings file
                xmlDoc = objXMLHelper.ReadXMLFile(m_Config_File_Path);
                // Descendants matches at any depth, not just direct children. The Where filter
                // runs lazily inside the foreach, so a missing value attribute, or text that
                // Convert.ToBoolean cannot read (anything other than a case-insensitive "true" or
                // "false"), throws there, outside the inner try; the outer catch then returns the
                // keys gathered so far.
                IEnumerable<XElement> properties = xmlDoc.Descendants("AppSettings").Descendants("CustomAppSettingsGroup").Descendants("MD5genericAppSettings").Descendants("MailItem").Descendants("Property").Where(el => Convert.ToBoolean(el.Attribute("value").Value) == true);
                foreach (System.Xml.Linq.XElement ele in properties)
                {
                    try
                    {
                        // A Property without a key attribute is logged and skipped, and the rest
                        // are still read.
                        PropertyColumnList.Add(ele.Attribute("key").Value);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, methodName + "for each mail property", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
                // The list is never null; it is empty when the file cannot be read.
                return PropertyColumnList;
            }
            return PropertyColumnList;
        }


        /// <summary>
        /// Get the list of properties to be dispalyed from the config file
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelectedCalendarPropertiesList()
        {
            string methodName = "GetSelectedPropertiesList";
            System.Xml.Linq.XDocument xmlDoc = null;
            List<string> PropertyColumnList = new List<string>();

            try
            {
                XMLHelper objXMLHelper = new XMLHelper();
                //Read the configurable settings file
                xmlDoc = objXMLHelper.ReadXMLFile(m_Config_File_Path);
                // Same query and failure rules as the mail list, under CalendarItem.
                IEnumerable<XElement> properties = xmlDoc.Descendants("AppSettings").Descendants("CustomAppSettingsGroup").Descendants("MD5genericAppSettings").Descendants("CalendarItem").Descendants("Property").Where(el => Convert.ToBoolean(el.Attribute("value").Value) == true);
                foreach (System.Xml.Linq.XElement ele in properties)
                {
                    try
                    {
                        PropertyColumnList.Add(ele.Attribute("key").Value);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, methodName + "for each Document property", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
                return PropertyColumnList;
            }
            return PropertyColumnList;
        }

        /// <summary>
        /// Get the list of properties to be dispalyed from the config file
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelectedDocumentPropertiesList()
        {
            string methodName = "GetSelectedPropertiesList";
            System.Xml.Linq.XDocument xmlDoc = null;
            List<string> PropertyColumnList = new List<string>();

            try
            {
                XMLHelper objXMLHelper = new XMLHelper();
                //Read the configurable settings file
                xmlDoc = objXMLHelper.ReadXMLFile(m_Config_File_Path);
                // Same again, under DocumentItem.
                IEnumerable<XElement> properties = xmlDoc.Descendants("AppSettings").Descendants("CustomAppSettingsGroup").Descendants("MD5genericAppSettings").Descendants("DocumentItem").Descendants("Property").Where(el => Convert.ToBoolean(el.Attribute("value").Value) == true);
                foreach (System.Xml.Linq.XElement ele in properties)
                {
                    try
                    {
                        PropertyColumnList.Add(ele.Attribute("key").Value);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, methodName + "for each Document property", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
                return PropertyColumnList;
            }
            return PropertyColumnList;
        }

        #endregion XML READER METHODS
        /// <summary>
        /// Returns null when the header yields no hops or the parser throws. Otherwise it returns
        /// one EmailIPDetails per pair of neighbouring entries, or a single one for a lone entry,
        /// ordered from the bottom of the header upward.
        /// </summary>
        public List<EmailIPDetails> GetIP(string p_EMLHeader)
        {
            ArrayList arrIPAddresses = null;
            string EmailDestinationDomainName;
            List<EmailIPDetails> arrHopDetails = null;

            try
            {
                arrIPAddresses = m_messageHeaderParser.GetIP(p_EMLHeader, out EmailDestinationDomainName);
                m_messageHeaderParser.GetData(arrIPAddresses, EmailDestinationDomainName, out arrHopDetails);
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetIP ", ex);
            }
            return arrHopDetails;
        }
        #endregion

    }
}
