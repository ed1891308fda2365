/*
 * Turns a raw mail header into two results: the named fields of HeaderDetails and a hop list of
 * relay addresses with timestamps. getLines first unfolds tab-continued lines and splits the text
 * on newlines, and GetIP and GetEmailHeader then work on trimmed, lowercased lines. GetIP scans
 * Received and X-Received lines in header order, takes an IPv4-shaped address or else the host
 * text before "with", and joins following lines until one holds a known tag, so that the timestamp
 * can be found; each hop is stored as "address__time". GetData turns neighbouring entries of that
 * list into source, destination and time records. Errors are logged and swallowed at every level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Logger;
using MailXaminerCommonUtility;

namespace MailXaminerCommonHelper
{
    /// <summary>
    /// Keeps no state between calls apart from the tag list and logger set in the constructor, so
    /// one instance can parse many headers in turn.
    /// </summary>
    public class MessageHeaderParser
    {
        #region GLOBAL VARIABLES
        private const string CLASS_NAME = "MessageHeaderParser";

        // Email Tags from the eml file
        string[] EmailTags;
        /// <summary>
        /// Every catch block in the class writes here and then carries on, so failures show up only
        /// in the log and as empty, partial or null results.
        /// </summary>
        Logger.ExceptionLogger m_objLogFile;
        #endregion

        #region CONSTRUCTOR
        public MessageHeaderParser()
        {
            // ContainsEmailTag compares lowercased lines against these entries by substring, and
            // GetIP stops joining continuation lines at the first line that holds any of them.
            // Because matching is by substring, "to:" also stops at lines such as "delivered-to:"
            // or "reply-to:", and "received: by" also covers "x-received: by". Repeated entries
            // change nothing, since the first hit returns.
            EmailTags = new string[]{"received: by",
                "x-received: by",
                "received: from", 
                "Received-SPF:",
                "Authentication-Results:",
                "delivered-to:", 
                "return-path:", 
                "from:", 
                "to:",
                "Subject:", 
                "date:", 
                "cc:", 
                "bcc:", 
                "message-id:", 
                "MIME-Version:",
                "Content-Type:",
                "Content-Length:", 
                "X-Mailer:", 
                "Thread-Index:",
                "Content-Language:", 
                "Content-Transfer-Encoding:", 
                "Delivered-To:", 
                "Sent:", 
                "Posted By:",
             "X-Apparently-To:", 
             "X-YMailISG:", 
             "X-Originating-IP:",
             "Content-Transfer-Encoding:",
             "DKIM-Signature:"};
            // The parameterless constructor owns a logger named after this class.
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
        }
        /// <summary>
        /// Every catch block logs through the given logger; the parameterless constructor makes
        /// one of its own.
        /// </summary>
        public MessageHeaderParser(Logger.ExceptionLogger logger)
        {
            // Builds the same tag list as the parameterless constructor; GetIP joins lines the
            // same way for both only while the two lists match.
            EmailTags = new string[]{"received: by",
                "x-received: by",
                "received: from", 
                "Received-SPF:",
                "Authentication-Results:",
                "delivered-to:", 
                "return-path:", 
                "from:", 
                "to:",
                "Subject:", 
                "date:", 
                "cc:", 
                "bcc:", 
                "message-id:", 
                "MIME-Version:",
                "Content-Type:",
                "Content-Length:", 
                "X-Mailer:", 
                "Thread-Index:",
                "Content-Language:", 
                "Content-Transfer-Encoding:", 
                "Delivered-To:", 
                "Sent:", 
                "Posted By:",
             "X-Apparently-To:", 
             "X-YMailISG:", 
             "X-Originating-IP:",
             "Content-Transfer-Encoding:",
             "DKIM-Signature:"};
            // The caller's logger is used as it is, so this parser's errors land in the caller's
            // log.
            m_objLogFile = logger;
        }
        #endregion

        #region Methods

        #region IP RELATED METHODS
        //identify the IPs with timestamps in the header
        public ArrayList GetIP(string p_EMLHeader, out string DestinationDomainName)
        {
            // Holds strings of the form "address__time" in the order the headers appear, topmost
            // header first; GetData relies on that order and on the "__" separator to split each
            // entry.
            ArrayList list = new ArrayList();
            // Stays null unless a "received: from" block yields a "by host" match; GetData falls
            // back to it when a hop has no destination.
            DestinationDomainName = null;
            try
            {
                // A null header makes Trim throw, which the outer catch logs, so the method
                // returns an empty list with the domain name still null. Trimming also keeps a
                // '\n' from being the last character that getLines reads.
                string[] lines = getLines(p_EMLHeader.Trim());
                for (int lineCount = 0; lineCount < lines.Length; lineCount++)
                {
                    // A failure on one line is logged and the scan moves on to the next line,
                    // keeping the entries already added.
                    try
                    {
                        // receiving server info
                        string line = lines[lineCount].ToLower().Trim();
                        // These are substring tests, so the plain forms already cover their "x-"
                        // variants; both the colon and the '=' spellings are accepted.
                        if ((line.Contains("received: by".ToLower()) ||
                                line.Contains("x-received: by".ToLower()) ||
                                line.Contains("x-received=by".ToLower()) ||
                                    line.Contains("received=by".ToLower())))
                        {
                            MatchCollection matchIp = GetIPAddress(line);
                            string matchTime = string.Empty;
                            string p_sIp_Address = string.Empty;
                            // When the line holds several dotted-quad numbers, the first one is
                            // taken. GetIPAddress checks only for one to three digits per part,
                            // not for the 0-255 range.
                            if (matchIp.Count > 0)
                            {
                                //When multiple IP's are there first one is Recieving Mail Domain IP
                                p_sIp_Address = matchIp[0].Value;
                            }

                            // With no dotted quad, the host text between the prefix and "with" is
                            // used instead. If that also fails, continue skips the line, which
                            // also skips the "from" test below for this line, so no entry is
                            // added.
                            if (string.IsNullOrEmpty(p_sIp_Address))
                            {
                                // If Ip address is not found in the line means,
                                // there is no IP Address found in the given line.
                                // So Lets us try finding the IP from other names.
                                p_sIp_Address = GetIpAlternateName(line);
                                if (string.IsNullOrEmpty(p_sIp_Address))
                                {
                                    continue;
                                }
                            }

                            // Joins the header's continuation lines onto line one at a time,
                            // starting with the line itself when lineCount1 is 0, and stops at the
                            // first timestamp. The outer lineCount is not advanced, so each joined
                            // line is still visited later on its own, and line keeps the joined
                            // text for the "from" test below.
                            for (int lineCount1 = 0; lineCount + lineCount1 < lines.Length; lineCount1++)
                            {
                                if (lineCount1 > 0)
                                {
                                    // A line holding any known tag starts the next header, so
                                    // joining stops there and that header's timestamp is never
                                    // taken for this hop.
                                    if (ContainsEmailTag(lines[lineCount + lineCount1].ToLower().Trim()))
                                        break;
                                    else
                                        line += " " + lines[lineCount + lineCount1].ToLower().Trim();
                                }

                                //get Timestamp  
                                matchIp = GetTime(line);
                                // GetTime needs the full form "Ddd, DD Mon YYYY HH:MM:SS +ZZZZ"
                                // with a two-digit day, and its first match ends the join. A
                                // one-digit day or a missing zone does not match, and the text
                                // after ';' is kept instead.
                                if (matchIp.Count > 0)
                                {
                                    matchTime = matchIp[0].Value;
                                    break;
                                }
                                else
                                {
                                    // GetTheDateTime gives the trimmed text after the first ';',
                                    // or null, and the loop goes on joining. If no line ever
                                    // matches the pattern, the time comes from the whole joined
                                    // text at the end, and a null time yields the key "address__".
                                    matchTime = GetTheDateTime(line);
                                }
                            }
                            // An address and time pair that has already been added is not added
                            // again, so it keeps its first position; the same address with a
                            // different time is a separate entry.
                            if (!list.Contains(p_sIp_Address + "__" + matchTime))
                                list.Add(p_sIp_Address + "__" + matchTime);
                        }
                        // This is not an else: the test runs on line as the "by" block left it,
                        // including any joined text, so one header line can yield entries from
                        // both blocks.
                        if ((line.Contains("received: from".ToLower()) ||
                                line.Contains("x-received: from".ToLower()) ||
                                    line.Contains("x-received=from".ToLower()) ||
                                        line.Contains("received=from".ToLower())))
                        {
                            MatchCollection matchIp = GetIPAddress(line);
                            string matchTime = string.Empty;
                            string p_sIp_Address = string.Empty;
                            
                           if (matchIp.Count > 0)
                           {
                               p_sIp_Address = matchIp[0].Value;
                            }

                           // Same fallback and skip rule as for the "by" lines.
                           if (string.IsNullOrEmpty(p_sIp_Address))
                           {
                               p_sIp_Address = GetIpAlternateName(line);
                               if (string.IsNullOrEmpty(p_sIp_Address))
                               {
                                   continue;
                               }
                           }

                            // Same joining as above, except that on each pass the domain name is
                            // looked up before the timestamp check.
                            for (int lineCount1 = 0; lineCount + lineCount1 < lines.Length; lineCount1++)
                            {
                                if (lineCount1 > 0)
                                {
                                    if (ContainsEmailTag(lines[lineCount + lineCount1].ToLower().Trim()))
                                        break;
                                    else
                                        line += " " + lines[lineCount + lineCount1].ToLower().Trim();
                                }

                                // Only "from" lines supply the domain name; "x-received: from"
                                // passes because it contains "received: from".
                                if (line.Contains("received: from".ToLower())
                                    || line.Contains("received=from".ToLower()))
                                {
                                    matchIp = GetDestinaionDomain(line);
                                    // Only the first match is kept, so the domain comes from the
                                    // topmost "from" header; the leading "by" is cut off.
                                    if (matchIp.Count > 0 && string.IsNullOrEmpty(DestinationDomainName))
                                        DestinationDomainName = matchIp[0].Value.Substring(2).Trim();
                                }

                                //get Timestamp
                                matchIp = GetTime(line);
                                if (matchIp.Count > 0)
                                {
                                    matchTime = matchIp[0].Value;
                                    break;
                                }
                                else
                                {
                                    matchTime = GetTheDateTime(line);
                                }
                            }
                            if (!list.Contains(p_sIp_Address + "__" + matchTime))
                                list.Add(p_sIp_Address + "__" + matchTime);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, " GetIP ", ex);
                    }
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetIP ", ex);
            }

            p_EMLHeader = null;
            // The list is never null; it is empty when nothing matched or the header could not be
            // read.
            return list;
        }
        // To read the fields of each line in the EML header
        public HeaderDetails GetEmailHeader(string p_EMLHeader)
        {
            string methodName = "GetEmailHeader";

            // Created before the header is touched, so when Trim or the loop throws, the caller
            // gets an object whose properties are all null, because the copying at the end never
            // runs.
            HeaderDetails p_objHeaderDetails = null;
            string[] lines = null;
            //To
            string p_sTo = string.Empty;
            //Return-Path
            string p_sReturn_Path = string.Empty;
            //Message - ID
            string p_sMessage_ID = string.Empty;
            //destinaion ip address
            string p_sDestination_Ip = string.Empty;
            //X-Mailer
            string p_sX_Mailer = string.Empty;
            //Thread-Index
            string p_sThread_Index = string.Empty;
            //Content-Language
            string p_sContent_Language = string.Empty;
            // From
            string p_sFrom = string.Empty;
            //Subject
            string p_sSubject = string.Empty;
            // Received-SPF
            string p_sReceived_SPF = string.Empty;
            // Authentication-Results
            string p_sAuthentication_Results = string.Empty;
            // Delivered-To
            string p_sDelivered_To = string.Empty;
            //Date
            MatchCollection match = null;
            string p_sTime = string.Empty;
            //Cc
            string p_sCc = string.Empty;
            //Bcc
            string p_sBcc = string.Empty;
            //MIME-Version
            string p_sMIME_Version = string.Empty;
            //Content-Type
            string p_sContent_Type = string.Empty;
            // Content-Length
            string p_sContent_Length = string.Empty;
            //Content-Transfer-Encoding
            string p_sContent_Transfer_Encoding = string.Empty;
            //Sent
            string p_sSent = string.Empty;
            //Posted By
            string p_sPosted_By = string.Empty;
            //X-Apparently-To
            string p_sX_Apparently_To = string.Empty;
            //X-YMailISG
            string p_sX_YMailISG = string.Empty;
            //X-Originating-IP
            string p_sX_Originating_IP = string.Empty;
            //DKIM-Signature:
            string p_sDKIM_Signature = string.Empty;

            try
            {
                p_objHeaderDetails = new HeaderDetails();
                lines = getLines(p_EMLHeader.Trim());
                // Every test below runs on each line, and later lines overwrite earlier values, so
                // for a field that appears more than once the last line wins.
                foreach (string current in lines)
                {
                    string line = current.ToLower().Trim();

                    // Most fields match the lowercased name anywhere in the line, so one line can
                    // fill several fields; a line holding "sent" inside another word, such as
                    // "consent", also fills Sent.
                    if (line.Contains("Message-ID".ToLower()))
                        p_sMessage_ID = GetDataofField(line, "Message-ID");

                    if (line.Contains("Return-Path".ToLower()))
                        p_sReturn_Path = GetDataofField(line, "Return-Path");

                    // Runs the whole hop scan over the full header once per line and keeps only
                    // the out value, which is the host name after "by" found by GetIP, not an
                    // address. Every pass gives the same value, and it is null when no such host
                    // is found.
                    GetIP(p_EMLHeader, out p_sDestination_Ip);

                    if (line.Contains("X-Mailer".ToLower()))
                        p_sX_Mailer = GetDataofField(line, "X-Mailer");

                    if (line.Contains("Thread-Index".ToLower()))
                        p_sThread_Index = GetDataofField(line, "Thread-Index");

                    if (line.Contains("Content-Language".ToLower()))
                        p_sContent_Language = GetDataofField(line, "Content-Language");

                    // For To, From, Cc and Bcc only a line that starts with the name and its colon
                    // counts, so "delivered-to", "received: from" or a subject holding "to" does not.
                    if (line.StartsWith("To:".ToLower()))
                        p_sTo = GetDataofField(line, "To");

                    if (line.StartsWith("From:".ToLower()))
                        p_sFrom = GetDataofField(line, "From");

                    // GetDataofField keeps the colon and spaces, so "subject: hi" gives ": hi",
                    // and values stay lowercased.
                    if (line.Contains("Subject".ToLower()))
                        p_sSubject = GetDataofField(line, "Subject");

                    if (line.Contains("Received-SPF".ToLower()))
                        p_sReceived_SPF = GetDataofField(line, "Received-SPF");

                    if (line.Contains("Authentication-Results".ToLower()))
                        p_sAuthentication_Results = GetDataofField(line, "Authentication-Results");


                    if (line.Contains("Delivered-To".ToLower()))
                        p_sDelivered_To = GetDataofField(line, "Delivered-To");

                    // Date is the first timestamp-shaped match on a line holding "date"; a line
                    // whose text has no such match leaves the earlier value in place.
                    if (line.Contains("Date".ToLower()))
                    {
                        match = GetTime(line);
                        if (match.Count > 0)
                        {
                            p_sTime = match[0].Value;
                        }
                    }

                    if (line.StartsWith("Cc:".ToLower()))
                        p_sCc = GetDataofField(line, "Cc");

                    if (line.StartsWith("Bcc:".ToLower()))
                        p_sBcc = GetDataofField(line, "Bcc");

                    if (line.Contains("MIME-Version".ToLower()))
                        p_sMIME_Version = GetDataofField(line, "MIME-Version");

                    if (line.Contains("Content-Type".ToLower()))
                        p_sContent_Type = GetDataofField(line, "Content-Type");

                    if (line.Contains("Content-Length".ToLower()))
                        p_sContent_Length = GetDataofField(line, "Content-Length");

                    if (line.Contains("Content-Transfer-Encoding".ToLower()))
                        p_sContent_Transfer_Encoding = GetDataofField(line, "Content-Transfer-Encoding");

                    if (line.Contains("Sent".ToLower()))
                        p_sSent = GetDataofField(line, "Sent");

                    if (line.Contains("Posted By".ToLower()))
                        p_sPosted_By = GetDataofField(line, "Posted By");

                    if (line.Contains("X-Apparently-To".ToLower()))
                        p_sX_Apparently_To = GetDataofField(line, "X-Apparently-To");

                    if (line.Contains("X-YMailISG".ToLower()))
                        p_sX_YMailISG = GetDataofField(line, "X-YMailISG");

                    if (line.Contains("X-Originating-IP".ToLower()))
                        p_sX_Originating_IP = GetDataofField(line, "X-Originating-IP");

                    if (line.Contains("DKIM-Signature".ToLower()))
                        p_sDKIM_Signature = GetDataofField(line, "DKIM-Signature");
                }

                p_objHeaderDetails.To = p_sTo;
                p_objHeaderDetails.ReturnPath = p_sReturn_Path;
                p_objHeaderDetails.MessageID = p_sMessage_ID;
                p_objHeaderDetails.DestinationIp = p_sDestination_Ip;
                p_objHeaderDetails.XMailer = p_sX_Mailer;
                p_objHeaderDetails.ThreadIndex = p_sThread_Index;
                p_objHeaderDetails.ContentLanguage = p_sContent_Language;
                p_objHeaderDetails.From = p_sFrom;
                p_objHeaderDetails.Subject = p_sSubject;
                p_objHeaderDetails.ReceivedSPF = p_sReceived_SPF;
                p_objHeaderDetails.AuthenticationResults = p_sAuthentication_Results;
                p_objHeaderDetails.DeliveredTo = p_sDelivered_To;
                p_objHeaderDetails.Date = p_sTime;
                p_objHeaderDetails.Cc = p_sCc;
                p_objHeaderDetails.Bcc = p_sBcc;
                p_objHeaderDetails.MIMEVersion = p_sMIME_Version;
                p_objHeaderDetails.ContentType = p_sContent_Type;
                p_objHeaderDetails.ContentLength = p_sContent_Length;
                p_objHeaderDetails.ContentTransferEncoding = p_sContent_Transfer_Encoding;
                p_objHeaderDetails.Sent = p_sSent;
                p_objHeaderDetails.PostedBy = p_sPosted_By;
                p_objHeaderDetails.XApparentlyTo = p_sX_Apparently_To;
                p_objHeaderDetails.XYMailISG = p_sX_YMailISG;
                p_objHeaderDetails.XOriginatingIP = p_sX_Originating_IP;
                p_objHeaderDetails.DKIMSignature = p_sDKIM_Signature;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            return p_objHeaderDetails;
        }

        //Returns data of the particular field
        private string GetDataofField(string f_Line, string field)
        {
            string method = "GetDataofField";
            string data = string.Empty;
            try
            {
                // Finds the first occurrence of the lowercased name and returns everything after
                // it, untrimmed, so the colon stays: for "content-language: en-us" and
                // "Content-Language" it returns ": en-us". The line must already be lowercased, as
                // GetEmailHeader makes it; an absent name yields an empty string.
                if (f_Line.Contains(field.ToLower()))
                {
                    int start = f_Line.IndexOf(field.ToLower());
                    if (start >= 0)
                    {
                        data = f_Line.Substring(start + field.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, method, ex);
            }
            return data;
        }

        //This method is used to get the source and the destination ip along with time.
        internal void GetData(ArrayList p_IPList, string DestinationDomainName, out List<EmailIPDetails> emailHopDetails)
        {
            // Turns GetIP's list into hops by pairing each entry with the one above it. For the
            // list [A__t1, B__t2, C__t3] the loop runs with i = 2 and then 1, and yields C to B at
            // t2, then B to A at t1, so each time comes from the upper entry. A single entry gives
            // one record from that address to DestinationDomainName with its own time; an empty
            // list leaves emailHopDetails null. All values are uppercased.
            int IpCount = 0;

            string sSource = string.Empty;
            string sDestination = string.Empty;
            string time = string.Empty;
            string datetime = string.Empty;
            string[] arrTmp = null;
            EmailIPDetails emailIPDetails = null;
            emailHopDetails = null;
            try
            {
                IpCount = p_IPList.Count;
                if (IpCount != 0)
                {
                    emailHopDetails = new List<EmailIPDetails>();

                    if (IpCount != 1)
                    {
                        for (int i = IpCount - 1; i > 0; i--)
                        {
                            try
                            {
                                time = p_IPList[i].ToString();
                                // RemoveEmptyEntries drops the empty time in "address__", so only
                                // one part comes back; the Length check guards the read of the
                                // time.
                                arrTmp = time.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                sSource = arrTmp[0];

                                time = string.Empty;
                                arrTmp = null;
                                datetime = string.Empty;

                                time = p_IPList[i - 1].ToString();
                                arrTmp = time.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                sDestination = arrTmp[0];

                                if (arrTmp.Length > 1)
                                {
                                    datetime = arrTmp[1];
                                }
                                // Falls back to the domain name when the upper entry gives no
                                // address.
                                if (string.IsNullOrEmpty(sDestination))
                                {
                                    sDestination = DestinationDomainName;
                                }
                                emailIPDetails = new EmailIPDetails();

                                if (!String.IsNullOrEmpty(sSource))
                                {
                                    emailIPDetails.SourceIP = sSource.ToUpper();
                                }
                                if (!String.IsNullOrEmpty(sDestination))
                                {
                                    emailIPDetails.DestinationIP = sDestination.ToUpper();
                                }
                                if (!String.IsNullOrEmpty(datetime))
                                {
                                    emailIPDetails.Time = datetime.ToUpper();
                                }
                                emailHopDetails.Add(emailIPDetails);
                            }
                            catch (Exception ex)
                            {
                                // A bad pair is logged and skipped; later pairs are still added.
                                m_objLogFile.LogError(CLASS_NAME, " GetData ", ex);
                            }
                        }
                    }
                    else
                    {
                        time = p_IPList[0].ToString();
                        arrTmp = time.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        sSource = arrTmp[0];
                        if (arrTmp.Length > 1)
                        {
                            datetime = arrTmp[1];
                        }

                        // sDestination is still empty here, so a lone entry always takes
                        // DestinationDomainName as its destination; when that is null too,
                        // DestinationIP is left unset.
                        if (string.IsNullOrEmpty(sDestination))
                        {
                            sDestination = DestinationDomainName;
                        }

                        emailIPDetails = new EmailIPDetails();

                        if (!String.IsNullOrEmpty(sSource))
                        {
                            emailIPDetails.SourceIP = sSource.ToUpper();
                        }
                        if (!String.IsNullOrEmpty(sDestination))
                        {
                            emailIPDetails.DestinationIP = sDestination.ToUpper();
                        }
                        if (!String.IsNullOrEmpty(datetime))
                        {
                            emailIPDetails.Time = datetime.ToUpper();
                        }
                        emailHopDetails.Add(emailIPDetails);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " GetData ", ex);
            }

            p_IPList = null;
            DestinationDomainName = null;
            sSource = null;
            sDestination = null;
            time = null;
            datetime = null;
            arrTmp = null;
        }

        // To get the Time and Datetime pattern
        private MatchCollection GetTime(string data)
        {
            MatchCollection matches = null;
            try
            {
                // The letter ranges cover lowercased input. The pattern needs a comma after the
                // three-letter day name, a two-digit day, a four-digit year, HH:MM:SS, one space
                // and a signed four-digit zone. A new Regex is built on each call.
                Regex reg = new Regex(@"\b[A-Za-z]{3}\,\s\d{2}\s[a-z,A-Z]{3}\s\d{4}\s\d{2}\:\d{2}\:\d{2}\b [\-\+]{1}\d{4}\b");
                matches = reg.Matches(data);
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetTime ", ex);
            }
            return matches;

        }

        //pattern for by endingnumber.domain.com
        private MatchCollection GetDestinaionDomain(string data)
        {
            // The last label must be two or more letters, so "by" followed by a bare dotted quad
            // gives no match.
            MatchCollection matches = null;
            try
            {
                // Matches "by" and the whole host name after it, e.g. "by mx1.mail.example.org".
                Regex reg = new Regex(@"\b[bB]{1}[yY]{1}\s(?:[A-Za-z0-9\-]+\.)+[A-Za-z]{2,}\b");
                matches = reg.Matches(data);
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetDestinaionDomain ", ex);
            }
            return matches;
        }

        // to search mail line strings for email tags
        private bool ContainsEmailTag(string word)
        {
            bool result = false;
            try
            {
                // Null or empty lines count as holding no tag, so they never stop a join.
                if (string.IsNullOrEmpty(word))
                { return false; }

                string data = word.ToLower().Trim();
                for (int i = 0; i < EmailTags.Length; i++)
                {
                    if (data.Contains(EmailTags[i].ToLower().Trim()))
                        return true;
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " ContainsEmailTag ", ex);
            }
            return result;
        }

        // This function looks for alternate ways to find the ip.
        // Mainly he by address
        private string GetIpAlternateName(string f_Line)
        {
            int withindex = -1;
            string ipAddress = null;

            try
            {
                #region Implentation

                if (string.IsNullOrEmpty(f_Line))
                {
                    return null;
                }

                // Takes the text up to the character before the first "with", which is assumed to
                // be a space: "received: by relayhost with smtp" becomes "received: by relayhost"
                // and then "relayhost". With no "with", or with it at the start, Substring gets a
                // negative length and throws; the catch logs this and null comes back, so GetIP
                // skips the line.
                withindex = f_Line.IndexOf("with");
                ipAddress = f_Line.Substring(0, withindex - 1);

                // The x- forms are tested first because "received: by" is a substring of
                // "x-received: by", and removing the shorter form first would leave "x-" behind.
                // Only one prefix is removed, and anything else before "with", such as text in
                // parentheses, stays in the result.
                if (ipAddress.ToLower().Contains("x-received: by".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("x-received: by".ToLower(), "");
                else if (ipAddress.ToLower().Contains("x-received: from".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("x-received: from".ToLower(), "");
                else if (ipAddress.ToLower().Contains("received: by".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("received: by".ToLower(), "");
                else if (ipAddress.ToLower().Contains("received: from".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("received: from".ToLower(), "");
                else if (ipAddress.ToLower().Contains("x-received=from".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("x-received=from".ToLower(), "");
                else if (ipAddress.ToLower().Contains("received=from".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("received=from".ToLower(), "");
                else if (ipAddress.ToLower().Contains("x-received=by".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("x-received=by".ToLower(), "");
                else if (ipAddress.ToLower().Contains("received=by".ToLower()))
                    ipAddress = ipAddress.ToLower().Replace("received=by".ToLower(), "");
                ipAddress = ipAddress.Trim();

                #endregion

            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetIpAlternateName ", ex);
            }
            return ipAddress;
        }

        // to get the date_time from the eml header
        private string GetTheDateTime(string f_Line)
        {
            string dateTime = null;
            int index = -1;
            try
            {


                if (f_Line == null)
                {
                    return null;
                }
                // Returns the trimmed text after the first ';', so "id 42; rest" gives "rest";
                // with no ';' it returns null.
                if (f_Line.Contains(";"))
                {
                    index = f_Line.IndexOf(";");
                    dateTime = f_Line.Substring(index + 1);
                    dateTime = dateTime.Trim();
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetTheDateTime ", ex);
            }
            return dateTime;
        }

        // To get Ip_Address Pattern in Header
        private MatchCollection GetIPAddress(string p_EmailHeader)
        {
            MatchCollection matchIp = null;

            try
            {
                Regex reg = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");
                matchIp = reg.Matches(p_EmailHeader);
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " GetIPAddress ", ex);
            }
            return matchIp;
        }

        #endregion

        //to identify each line in the EML header
        private string[] getLines(string data)
        {
            ArrayList lines = new ArrayList();
            string[] arrLines = null;
            try
            {
                string[] separators = new string[]
                {
                    "\n"
                };
                string line = "";
                // Unfolds continued headers: a '\n' directly followed by a tab is turned into a
                // tab, so the continuation stays on the same line once the text is split on '\n'.
                // Lines continued with spaces are not joined. data[i + 1] is read after each '\n',
                // so a final '\n' throws and null is returned, which is why both callers pass
                // trimmed text.
                for (int i = 0; i < data.Length; i++)
                {
                    char c = data[i];
                    if (c == '\n' && data[i + 1] == '\t')
                        c = '\t';
                    line += c;
                }

                // Empty lines are dropped; a '\r' before a '\n' stays and is removed by the
                // callers' Trim.
                arrLines = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, " getLines ", ex);
            }
            return arrLines;
        }
        #endregion

    }
}
