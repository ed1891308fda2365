/*
 * Turns calendar XML stored inside the mail archive into appointment items, in two ways.
 * readCalendarProperties parses one calendar XML, builds a fresh AppointmentItem for each
 * appointment node, records each item's unique ID against its 1-based node position, and raises
 * eventCalendarFound. CreateCalendarOnDemand later re-reads the same byte range from FileName and
 * normalises the folder path. It then hands off to ReadCalendarPropertiesOnDemand, which uses the
 * stored position to pick one node and fill the caller's item, including its attachments. Both
 * paths fill item fields through addCalendartoPSTExec and, for recurring items, build readable
 * text with SetRecurrenceString and MapWeekDays.
 */
namespace TORTEZA.OLMReader
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime;
    using Logger;
    using TORTEZA.MailExaminerCommon;

    /// <summary>
    /// Zipfile class, used for reading the
    /// zipfile completely
    /// </summary>
    public partial class ZipFile
    {
        /// <summary>
        /// Creates the calendars on demand
        /// </summary>
        /// <param name="p_objZipEntry">object holding the object holding offset details</param>
        /// <param name="p_objAppointmentId">Holds the appointment id obj</param>
        /// <param name="p_objAppointment">holds a reference to the appointment object</param>
        /// <param name="p_objmode">holds the GetMessages mode</param>
        /// <param name="p_objGetParams">Holds the getParams object</param>
        private void CreateCalendarOnDemand(ZipFileObjectEntry p_objZipEntry, TORTEZA.SysMessagingItems.AppointmentID p_objAppointmentId, ref TORTEZA.SysMessagingItems.AppointmentItem p_objAppointment, Mode p_objmode, GetParams p_objGetParams)
        {
            string METHOD_NAME = "CreateCalendarOnDemand";
            FileStream objFileStream = null;
            string strCalendar = null;
            try
            {
                // Checked before the file is opened, so a stop request returns without touching
                // the archive and leaves the caller's appointment unchanged.
                if (m_bStopProcess)
                    return;
                // A new read-only stream is opened on each call rather than sharing one, and the
                // finally block closes it on every exit path, including the early returns.
                objFileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                // Reads only the bytes between the entry's start and end offsets, which hold this
                // calendar's XML text.
                strCalendar = readData(objFileStream, p_objZipEntry.m_objZipOffsetEntry.StartOffset, p_objZipEntry.m_objZipOffsetEntry.EndOffset);
                // Nothing usable was read, so the appointment is left as the caller passed it.
                if (string.IsNullOrEmpty(strCalendar))
                    return;
                // Rewrites every "]>" in the text as "]/>" before the XML is parsed.
                strCalendar = strCalendar.Replace("]>", "]/>");
                string strFolderPath = Path.GetDirectoryName(p_objZipEntry.m_objZipOffsetEntry.FileName);

                // Backslashes become forward slashes so that the two prefix checks below match
                // paths written with either separator.
                if (strFolderPath.Contains(@"\"))
                    strFolderPath = strFolderPath.Replace(@"\", @"/");
                // The path is lower-cased and the prefix is swapped for a space and then trimmed.
                // For example, "Local/Calendar" becomes "calendar". The result stays lower-case
                // from here on.
                if (strFolderPath.ToLower().StartsWith("local/"))
                    strFolderPath = strFolderPath.ToLower().Replace("local/", " ").Trim();
                // Handles the "accounts/" prefix the same way, so "Accounts/Work/Calendar" becomes
                // "work/calendar".
                if (strFolderPath.ToLower().StartsWith("accounts/"))
                    strFolderPath = strFolderPath.ToLower().Replace("accounts/", " ").Trim();
                // The ID is set here before the properties are read, so it is already present on
                // the item when ReadCalendarPropertiesOnDemand fills in the rest.
                p_objAppointment.Appointment_ID = p_objAppointmentId;
                this.ReadCalendarPropertiesOnDemand(strCalendar, p_objAppointmentId, ref p_objAppointment, p_objmode, strFolderPath, p_objZipEntry, p_objGetParams);

            }
            catch (Exception objExp)
            {
                // Any failure is logged and swallowed, so the caller receives the appointment in
                // whatever state it had reached.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Zipreader class -> CreateCalendars() : " + objExp.Message);
            }

            finally
            {
                if (objFileStream != null)
                    objFileStream.Close();
                objFileStream = null;
            }
        }

       /// <summary>
       /// reads all the calendar properties-possible for single calendar or multiple calendars
       /// </summary>
       /// <param name="p_objFolderID">Holds the folder id object</param>
       /// <param name="p_objIDList">Holds the unique id to position list</param>
       /// <param name="p_strFolderPath">Holds the folder path</param>
        private void readCalendarProperties(FileStream zipFile, string xmlData, TORTEZA.SysMessagingItems.FolderID p_objFolderID,ref Hashtable p_objIDList, string p_strFolderPath)
        {
            string METHOD_NAME = "readCalendarProperties";
            TORTEZA.SysMessagingItems.AppointmentID objAppointmentId = null;
            TORTEZA.SysMessagingItems.AppointmentItem objAppointmentItem = null;
            System.Xml.XmlDocument xmlParser = null;
            System.Xml.XmlNodeList xmlNodeList = null;
            try
            {
                xmlParser = new System.Xml.XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the calendar XML.
                xmlParser.XmlResolver = null;
                int iMessageCount;
                string strFolderName;
                try
                {
                    xmlParser.LoadXml(xmlData);
                }
                catch (Exception Exp)
                {
                    // A parse failure is only logged, and the method carries on to the node query
                    // instead of returning.
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Load Xml]", Exp);
                }
                // Each appointment element under the appointments root becomes one item, in
                // document order. That order is what the positions recorded below refer to.
                xmlNodeList = xmlParser.SelectNodes("appointments/appointment");
                iMessageCount = 0;
                strFolderName = p_strFolderPath;
                if (strFolderName.Contains("/"))
                    strFolderName = strFolderName.Replace("/", @"\");
                // Builds the display path from the mailbox name and the folder. For example,
                // mailbox "Box" with folder "calendar/work" gives "\\Box\calendar\work\".
                strFolderName = @"\\" + m_objMailbox.m_strMailboxName + @"\" + strFolderName + @"\";
                foreach (System.Xml.XmlNode objNode in xmlNodeList)
                {
                    try
                    {
                        // The stop flag is checked once per node, so a stop ends the loop after
                        // the current appointment but keeps the items already raised.
                        if (this.m_bStopProcess)
                        {
                            break;
                        }
                        System.Xml.XmlElement objElement = (System.Xml.XmlElement)objNode;
                        // The counter is 1-based and is incremented before any work that can fail,
                        // so positions keep matching node order even when one node throws.
                        iMessageCount++;
                        string strEntryFile = m_objCalendarXML.FileName + "_" + iMessageCount;
                        string sGuid = Guid.NewGuid().ToString();
                        // Each appointment gets a new random GUID as its item part, combined with
                        // the reader, mailbox and folder IDs.
                        objAppointmentId = new SysMessagingItems.AppointmentID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, p_objFolderID.m_strFolderID, sGuid);
                        sGuid = null;
                        objAppointmentItem = new SysMessagingItems.AppointmentItem();
                        objAppointmentItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Appointment;
                        objAppointmentItem.Appointment_ID = objAppointmentId;
                        objAppointmentItem.FolderPath = strFolderName;
                        ArrayList objAttachmentList = new ArrayList();
                        // Fills the item's properties from the XML element. The attachment names
                        // it collects are not used in this pass.
                        addCalendartoPSTExec(zipFile, objElement, ref objAppointmentItem, this.m_objScanParams.m_objMode, p_strFolderPath,ref objAttachmentList);
                        // SetRecurrenceString depends on the recurrence data that
                        // addCalendartoPSTExec has just filled in.
                        if (objAppointmentItem.IsRecurring)
                            SetRecurrenceString(ref objAppointmentItem);
                        objElement = null;
                        string UniqueID = objAppointmentId.GetUniqueID();
                        // Maps the unique ID to the node's 1-based position.
                        // ReadCalendarPropertiesOnDemand reads a position from the zip entry's
                        // m_objIdList and subtracts one, which matches this numbering.
                        // Hashtable.Add throws on a key that is already present; the per-node
                        // catch would then log the error and skip the event for that node.
                        p_objIDList.Add(UniqueID, iMessageCount);
                        strEntryFile = null;
                        // Subscribers get each fully built item as soon as it is ready. When no
                        // handler is attached, the item is built and then dropped.
                        if (eventCalendarFound != null)
                            eventCalendarFound(objAppointmentItem);
                    }
                    catch (Exception Exp)
                    {
                        // Errors are caught per node, so one bad appointment is logged and the
                        // loop moves on to the next.
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Error at iterating calendars::]", Exp);
                    }

                }
                strFolderName = null;

            }
            catch (Exception Exp)
            {
                // Catches failures outside the per-node handling, such as building the folder
                // name, and logs them.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Error outside for loop] ::", Exp);
            }
            finally
            {
                objAppointmentId = null;
                objAppointmentItem = null;
                xmlParser = null;
                xmlNodeList = null;
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// Sets the recurring string for a recurring appointment
        /// </summary>
        /// <param name="p_objAppointmentItem">appointment to set the recurrence string on</param>
        private void SetRecurrenceString(ref TORTEZA.SysMessagingItems.AppointmentItem p_objAppointmentItem)
        {
            const string METHOD_NAME = "readCalendarProperties";
            TORTEZA.SysMessagingItems.Recurrence objRecurrenceObject = null;
            string RecurrenceString = null;
            DateTime StartDate;
            DateTime EndDate;
            TORTEZA.SysMessagingItems.Daily DailyRecurrence = null;
            TORTEZA.SysMessagingItems.Weekly WeeklyRecurrence = null;
            TORTEZA.SysMessagingItems.Monthly MonthlyRecurrence = null;
            TORTEZA.SysMessagingItems.Yearly YearlyRecurrence = null;
            string sTime = null;
            
            try
            {
                // Only recurring items get text. A non-recurring item keeps its RecurrenceString
                // untouched, because the assignment below sits inside this check.
                if (p_objAppointmentItem.IsRecurring)
                {
                    // Formats the time span once for every pattern, for example "9:00 AM to 10:00
                    // AM". The format follows the current culture's short time pattern.
                    sTime = p_objAppointmentItem.Start.ToShortTimeString() + " to " + p_objAppointmentItem.End.ToShortTimeString();
                    objRecurrenceObject = p_objAppointmentItem.RecurrenceObject;
                    if (objRecurrenceObject != null)
                    {
                        StartDate = objRecurrenceObject.RecurrenceStartDate;
                        // The pattern enum is matched by its lower-cased name, which leaves four
                        // cases: daily, weekly, monthly and yearly. Any other pattern leaves the
                        // text null.
                        string sType = objRecurrenceObject.RecurrencePattern.ToString();
                        if (sType.ToLower().Equals("daily"))
                        {
                            DailyRecurrence = objRecurrenceObject.DailyRecurrence;
                            // Each pattern branches on NoEndDate. RecurrenceEndDate is read only
                            // when an end date exists, and the text then gains an "until" part.
                            if (DailyRecurrence.NoEndDate)
                            {
                                // A weekday rule ignores the interval. Otherwise an interval above
                                // 1 puts the number in the text, and 1 or less gives the "day"
                                // wording.
                                if(DailyRecurrence.EveryWeekDay)
                                {
                                    RecurrenceString = "Occurs every weekday effective " + StartDate.ToShortDateString() + " from " + sTime ;
                                }
                                else
                                {
                                    int iDailyInterval = DailyRecurrence.Interval;
                                    if (iDailyInterval > 1)
                                        RecurrenceString = "Occurs everey " + iDailyInterval.ToString() + "days effective " + StartDate.ToShortDateString() + " from " + sTime;
                                    else
                                        RecurrenceString = "Occurs everey day effective " + StartDate.ToShortDateString() + " from "  + sTime;
                                }

                            }
                            else
                            {
                                // Same wording as the open-ended case, with the end date inserted
                                // before the time span.
                                EndDate = objRecurrenceObject.RecurrenceEndDate;
                                if (DailyRecurrence.EveryWeekDay)
                                {
                                    RecurrenceString = "Occurs every weekday effective " + StartDate.ToShortDateString() + " until " + EndDate.ToShortDateString()  + " from " + sTime;
                                }
                                else
                                {
                                    int iDailyInterval = DailyRecurrence.Interval;
                                    if (iDailyInterval > 1)
                                        RecurrenceString = "Occurs everey " + iDailyInterval.ToString() + "days effective " + StartDate.ToShortDateString() + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                    else
                                        RecurrenceString = "Occurs everey day effective " + StartDate.ToShortDateString() + " until "  + EndDate.ToShortDateString() + " from " + sTime;
                                }

                            }
                        }
                        else if (sType.ToLower().Equals("weekly"))
                        {
                            WeeklyRecurrence = objRecurrenceObject.WeeklyRecurrence;
                            int iWeekInterval = WeeklyRecurrence.Interval;
                            // WeekDays arrives as semicolon-separated day numbers and is rewritten
                            // in place into names by MapWeekDays.
                            string WeekDays = WeeklyRecurrence.WeekDays;
                            MapWeekDays(ref WeekDays);
                            if (WeeklyRecurrence.NoEndDate)
                            {
                                // For example, interval 2 with WeekDays "1;3" gives "Occurs every
                                // 2 weeks on Monday,Wednesday effective <start> from <time span>".
                                // Interval 1 drops the count and reads "Occurs every
                                // Monday,Wednesday ...".
                                if (iWeekInterval > 1)
                                    RecurrenceString = "Occurs every " + iWeekInterval.ToString() + " weeks on " + WeekDays + " effective " + StartDate.ToShortDateString()  + " from " + sTime;
                                else
                                    RecurrenceString = "Occurs every " + WeekDays + " effective " + StartDate.ToShortDateString() + " from "  + sTime;
                            }
                            else
                            {
                                EndDate = objRecurrenceObject.RecurrenceEndDate;
                                if (iWeekInterval > 1)
                                    RecurrenceString = "Occurs every " + iWeekInterval.ToString() + " weeks on " + WeekDays + " effective " + StartDate.ToShortDateString()  + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                else
                                    RecurrenceString = "Occurs every " + WeekDays + " effective " + StartDate.ToShortDateString() + " until "  + EndDate.ToShortDateString() + " from " + sTime;
                            }
                        }
                        else if (sType.ToLower().Equals("monthly"))
                        {
                            // Monthly text is built only for the DayOfTheMonth and
                            // RelativeToTheMonth subtypes. Any other subtype leaves the text null.
                            MonthlyRecurrence = objRecurrenceObject.MonthlyRecurrence;
                            SysMessagingItems.RecSubType enumRecSubType = MonthlyRecurrence.RecSubType;
                            int iMonthInterval = MonthlyRecurrence.Interval;
                            if (MonthlyRecurrence.NoEndDate)
                            {
                                if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.DayOfTheMonth)
                                {
                                    // For example, day 15 every 2 months gives "Occurs day 15 of
                                    // every 2 months effective ...". The interval is always
                                    // printed, even when it is 1.
                                    RecurrenceString = "Occurs day " + MonthlyRecurrence.DayOfMonth + " of every " + iMonthInterval.ToString() + " months effective " + StartDate.ToShortDateString()  + " from " + sTime;
                                }
                                else if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.RelativeToTheMonth)
                                {
                                    // The relative form puts RepeatforUnit in place of the day
                                    // number.
                                    RecurrenceString = "Occurs the " + MonthlyRecurrence.RepeatforUnit + " of every " + iMonthInterval.ToString() + " months effective " + StartDate.ToShortDateString() + " from " + sTime;
                                }
                            }
                            else
                            {
                                EndDate = objRecurrenceObject.RecurrenceEndDate;
                                if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.DayOfTheMonth)
                                {
                                    RecurrenceString = "Occurs day " + MonthlyRecurrence.DayOfMonth + " of every " + iMonthInterval.ToString() + " months effective " + StartDate.ToShortDateString()  + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                }
                                else if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.RelativeToTheMonth)
                                {
                                    RecurrenceString = "Occurs the " + MonthlyRecurrence.RepeatforUnit + " of every " + iMonthInterval.ToString() + " months effective " + StartDate.ToShortDateString()  + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                }
                            }
                        }
                        else if (sType.ToLower().Equals("yearly"))
                        {
                            YearlyRecurrence = objRecurrenceObject.YearlyRecurrence;
                            SysMessagingItems.RecSubType enumRecSubType = YearlyRecurrence.RecSubType;

                            // Yearly has a DayOfTheMonth form, built from the month and day. Every
                            // other subtype takes the relative form, built from RepeatforUnit, the
                            // weekday and the month.
                            if (YearlyRecurrence.NoEndDate)
                            {
                                if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.DayOfTheMonth)
                                {
                                    RecurrenceString = "Occurs every " + YearlyRecurrence.MonthOfYearEnum.ToString() + " " + YearlyRecurrence.DayOfMonth + " effective " + StartDate.ToShortDateString()  + " from " + sTime;
                                }
                                else
                                {
                                    RecurrenceString = "Occurs the " + YearlyRecurrence.RepeatforUnit + " " + YearlyRecurrence.WeekDaysEnum.ToString() +
                                        " of " + YearlyRecurrence.MonthOfYearEnum.ToString() + " effective " + StartDate.ToShortDateString()  + " from " + sTime;
                                }
                            }
                            else
                            {
                                EndDate = objRecurrenceObject.RecurrenceEndDate;
                                if (enumRecSubType == TORTEZA.SysMessagingItems.RecSubType.DayOfTheMonth)
                                {
                                    RecurrenceString = "Occurs every " + YearlyRecurrence.MonthOfYearEnum.ToString() + " " + YearlyRecurrence.DayOfMonth + " effective " + StartDate.ToShortDateString()  + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                }
                                else
                                {
                                    RecurrenceString = "Occurs the " + YearlyRecurrence.RepeatforUnit + " " + YearlyRecurrence.WeekDaysEnum.ToString() +
                                        " of " + YearlyRecurrence.MonthOfYearEnum.ToString() + " effective " + StartDate.ToShortDateString() + " until " + EndDate.ToShortDateString() + " from " + sTime;
                                }
                            }
                        }
                    }
                    // Assigned even when no branch matched or the recurrence object is null. In
                    // that case the item's text becomes null.
                    p_objAppointmentItem.RecurrenceString = RecurrenceString;
                }
            }
            catch (Exception Exp)
            {
                // Errors are logged under the method-name constant set at the top of this method.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Exp);
            }
            finally
            {
                objRecurrenceObject = null;
                RecurrenceString = null;
                DailyRecurrence = null;
                WeeklyRecurrence = null;
                MonthlyRecurrence = null;
                YearlyRecurrence = null;
                sTime = null;
            }
        }

        /// <summary>
        /// Maps the weekdays into sunday, monday
        /// </summary>
        /// <param name="p_weekDays">reference type to the mapped week days</param>

        private void MapWeekDays(ref string p_weekDays)
        {
            const string METHOD_NAME = "MapWeekDays";
            string[] weekDays=null;
            string sStrippedString = string.Empty;
            try
            {
                // A null input throws on Trim. The catch logs it and leaves the reference as null.
                p_weekDays = p_weekDays.Trim();
                // Splits the day numbers on ';' only, so "1;3" yields the tokens "1" and "3".
                weekDays = p_weekDays.Split(";".ToCharArray());
                foreach (string weekday in weekDays)
                {
                    // Tokens "0" to "6" map to Sunday through Saturday. Any other token adds no
                    // name but still gets a comma below.
                    if (weekday.Equals("0"))
                        sStrippedString += "Sunday";
                    else if (weekday.Equals("1"))
                        sStrippedString += "Monday";
                    else if (weekday.Equals("2"))
                        sStrippedString += "Tuesday";
                    else if (weekday.Equals("3"))
                        sStrippedString += "Wednesday";
                    else if (weekday.Equals("4"))
                        sStrippedString += "Thursday";
                    else if (weekday.Equals("5"))
                        sStrippedString += "Friday";
                    else if (weekday.Equals("6"))
                        sStrippedString += "Saturday";
                    // A comma follows every token, including the last one, and the trim below
                    // removes the extra commas at the ends.
                    sStrippedString += ",";
                }
                // Trim removes commas only at the two ends. For example, "1;3" builds
                // "Monday,Wednesday," and ends as "Monday,Wednesday", while an empty input builds
                // "," and ends as "".
                sStrippedString = sStrippedString.Trim(",".ToCharArray());
                p_weekDays = sStrippedString;
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Exp);
            }
        }

        /// <summary>
        /// Reads all the calendar properties on demand
        /// </summary>
        /// <param name="p_objID">Holds the AppointmentId object</param>
        /// <param name="p_objAppointment">Holds the AppointmentItem object</param>
        /// <param name="p_objMode">holds the get mode</param>
        /// <param name="p_strFolderPath">Holds the folder path</param>
        /// <param name="p_oZipEntry">Holds the zip entry object</param>
        /// <param name="p_objGetParams">holds the GetParams object</param>
        private void ReadCalendarPropertiesOnDemand(string xmlData, TORTEZA.SysMessagingItems.AppointmentID p_objID, ref TORTEZA.SysMessagingItems.AppointmentItem p_objAppointment, Mode p_objMode, string p_strFolderPath,ZipFileObjectEntry p_oZipEntry,GetParams p_objGetParams)
        {
            const string METHOD_NAME = "ReadCalendarPropertiesOnDemand";
            System.Xml.XmlDocument xmlParser = null;
            System.Xml.XmlNodeList xmlNodeList = null;
            // The attachment list is replaced before the try block. Every exit path, including a
            // stop or an error, therefore leaves the caller's item with a fresh list and no
            // earlier attachments.
            p_objAppointment.Attachments = new ArrayList();
            try
            {
                if (m_bStopProcess)
                    return;
                xmlParser = new System.Xml.XmlDocument();
                xmlParser.XmlResolver = null;
                string strFolderName;
                try
                {
                    // As in readCalendarProperties, a load failure is logged and the method still
                    // runs the node query.
                    xmlParser.LoadXml(xmlData);
                }
                catch (Exception Exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Read Xml]", Exp);
                }
                xmlNodeList = xmlParser.SelectNodes("appointments/appointment");
                strFolderName = p_strFolderPath;
                if (strFolderName.Contains("/"))
                    strFolderName = strFolderName.Replace("/", @"\");
                // The display path is built the same way as in readCalendarProperties: a "\\"
                // prefix, then the mailbox name and the folder with backslashes, ending in a
                // backslash.
                strFolderName = @"\\" + m_objMailbox.m_strMailboxName + @"\" + strFolderName + @"\";
                try
                {
                    string sUniqueId = p_objID.GetUniqueID();
                    // Looks up the 1-based position recorded for this ID in the entry's
                    // m_objIdList. An ID that is missing from the list fails the cast, and the
                    // inner catch logs it.
                    int iLoc = (int)p_oZipEntry.m_objIdList[sUniqueId];
                    sUniqueId = null;
                    // Subtracts one to turn the stored 1-based position into the node list's
                    // zero-based index.
                    System.Xml.XmlNode objNode = xmlNodeList[iLoc-1];
                    System.Xml.XmlElement objElement = (System.Xml.XmlElement)objNode;               
                    p_objAppointment.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Appointment;
                    FileStream zipFile = null;
                    ArrayList objAttachmentList = new ArrayList();
                    // Fills the caller's item from the chosen element and collects the attachment
                    // file names the appointment refers to.
                    addCalendartoPSTExec(zipFile, objElement, ref p_objAppointment, p_objMode, p_strFolderPath,ref objAttachmentList);
                    AttachmentEntry oEntry = null;
                    TORTEZA.SysMessagingItems.Attachment Attachment = null;
                    FileStream attachedFileStream = null;
                    char[] invalid = null;
                    
                    // Each collected name is looked up separately, so a failure for one attachment
                    // is logged and the loop moves on to the next name.
                    foreach (string sFileName in objAttachmentList)
                    {
                        try
                        {
                            SysReader2Helper.PrinoVexDictEnum<string, AttachmentEntry> objDictEnum = m_objAttachmentsList.GetEnumerator();
                            // Resets the enumerator so the search runs over the whole attachment
                            // table for each name. The table is scanned in order until the first
                            // match.
                            objDictEnum.Reset();
                            while (objDictEnum.MoveNext())
                            {
                                oEntry = ((KeyValuePair<string, AttachmentEntry>)objDictEnum.Current).Value;
                                // Matches by the archive file name recorded in the attachment's
                                // offset entry.
                                if (oEntry.m_objOffsetEntry.FileName.Equals(sFileName))
                                {
                                    Attachment = new SysMessagingItems.Attachment();
                                    // Loads the attachment's content using the caller's GetParams,
                                    // then gives it the ID stored with the table entry.
                                    ReadAttachment(oEntry, ref Attachment,p_objGetParams);
                                    Attachment.Attachment_ID = oEntry.m_objId;
                                    p_objAppointment.Attachments.Add(Attachment);

                                    string strAttchFileName = null;
                                    try
                                      {
                                        // Only Copy mode with loaded content goes on to write the
                                        // attachment under m_sPathToSave.
                                        if (p_objMode.Equals(Mode.Copy) && Attachment.AsArray != null)
                                        {
                                            strAttchFileName = m_sPathToSave;
                                            string sTemp = oEntry.m_strFileName;
                                            invalid = System.IO.Path.GetInvalidFileNameChars();
                                            // Replaces every character that is not allowed in a
                                            // file name with '_'. For example, "a:b.txt" becomes
                                            // "a_b.txt".
                                            foreach (char sChar in invalid)
                                            {
                                                sTemp = sTemp.Replace(sChar, '_');
                                            }
                                            strAttchFileName = strAttchFileName + @"\" + sTemp;
                                            attachedFileStream = new FileStream(strAttchFileName, System.IO.FileMode.Create);
                                            attachedFileStream.Write(Attachment.AsArray, 0, Attachment.AsArray.Length);
                                            attachedFileStream.Close();
                                            try
                                            {
                                                File.Delete(strAttchFileName);
                                            }
                                            catch (Exception) { File.Delete(strAttchFileName); }
                                            sTemp = null;
                                        }
                                    }
                                    catch (Exception Exp)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Adding attachment ]" + strAttchFileName, Exp);
                                    }
                                    strAttchFileName = null;
                                    // Stops at the first matching entry, so each name adds at most
                                    // one attachment.
                                    break;
                                }
                            }
                        }
                        catch (Exception Exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", Exp);
                        }
                        finally
                        {
                            attachedFileStream = null;
                            oEntry = null;
                        }
                    }
                    // Recurrence text is built after the attachment loop, using the data
                    // addCalendartoPSTExec filled in.
                    if (p_objAppointment.IsRecurring)
                        SetRecurrenceString(ref p_objAppointment);
                    // The folder path is set only here, so an error earlier in this block leaves
                    // the item without it.
                    p_objAppointment.FolderPath = strFolderName;                    
                    strFolderName = null;
                }
                catch (Exception Exp)
                {
                    // Logs failures in node selection or property filling. The caller's item keeps
                    // whatever fields were already set.
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Exp);
                }

            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[Error outside for loop ::]", Exp);
            }
            finally
            {
                xmlParser = null;
                xmlNodeList = null;
            }
        }
    }
}
