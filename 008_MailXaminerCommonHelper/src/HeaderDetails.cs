/*
 * Holds the values GetEmailHeader pulls from a raw mail header, one string property per field,
 * lowercased as the parser read them; the object is filled in one pass after every header line has
 * been read.
 */
namespace MailXaminerCommonHelper
{
   /// <summary>
   /// The header fields the parser found, each as the text that follows the field name; empty
   /// where the header has no such field.
   /// </summary>
   public class HeaderDetails
    {
        #region PROPERTIES

        /// <summary>
        /// Filled only from a line that starts with "to:"; the value keeps the colon and leading
        /// space, so "to: x" gives ": x".
        /// </summary>
        public string To { get; set; }

        public string ReturnPath { get; set; }

        public string MessageID { get; set; }

        /// <summary>
        /// Holds the host name that follows "by" in the first "received: from" header, not text
        /// after a field name; empty or null when there is none.
        /// </summary>
        public string DestinationIp { get; set; }

        public string XMailer { get; set; }

        public string ThreadIndex { get; set; }

        public string ContentLanguage { get; set; }

        public string From { get; set; }

        public string Subject { get; set; }

        public string ReceivedSPF { get; set; }

        public string AuthenticationResults { get; set; }

        public string DeliveredTo { get; set; }

        public string Date { get; set; }

        public string Cc { get; set; }

        public string Bcc { get; set; }

        public string MIMEVersion { get; set; }

        public string ContentType { get; set; }

        public string ContentLength { get; set; }

        public string ContentTransferEncoding { get; set; }

        public string Sent { get; set; }

        public string PostedBy { get; set; }

        public string XApparentlyTo { get; set; }

        public string XYMailISG { get; set; }

        public string XOriginatingIP { get; set; }

        public string DKIMSignature { get; set; }

        #endregion
    }
}
