/*
 * Holds string constants for email header field names, visible only inside this assembly because
 * the class and its members are internal. It has no state and no methods, and each value is a
 * compile-time constant that referencing code copies in as literal text.
 */
namespace MailXaminerCommonHelper
{
	internal static class MessageClass
	{
		/// <summary>
		/// Each received and x-received prefix is lowercase and comes in two forms, one with a
		/// colon and space and one with an equals sign, so text compared against them must use the
		/// same case and separator.
		/// </summary>
		internal const string RECIVED_BY = "received: by";

		internal const string RECIVED_BY2 = "received=by";

		internal const string X_RECIVED_BY = "x-received: by";

		internal const string X_RECIVED_BY2 = "x-received=by";

		internal const string RECIVED_FROM = "received: from";

		internal const string RECIVED_FROM2 = "received=from";

		internal const string X_RECIVED_FROM2 = "x-received=from";

		internal const string X_RECIVED_FROM = "x-received: from";

		internal const string WITH_TAG = "with";

		/// <summary>
		/// From here on the names use the usual mixed-case header spelling, unlike the lowercase
		/// prefixes above.
		/// </summary>
		internal const string RETURN_PATH = "Return-Path";

		internal const string MESSAGE_ID = "Message-ID";

		internal const string XMAILER = "X-Mailer";

		internal const string THREAD_INDEX = "Thread-Index";

		internal const string CONTENT_LANGUAGE = "Content-Language";

		internal const string TO = "To";

		internal const string FROM = "From";

		internal const string SUBJECT = "Subject";

		internal const string RECIVED_SPF = "Received-SPF";

		internal const string AUTHENTICATION_RESULTS = "Authentication-Results";

		internal const string DELIVERED_TO = "Delivered-To";

		internal const string DATE = "Date";

		internal const string CC = "Cc";

		internal const string BCC = "Bcc";

		internal const string MIME_VERSION = "MIME-Version";

		internal const string CONTENT_TYPE = "Content-Type";

		internal const string CONTENT_LENGTH = "Content-Length";

		internal const string CONTENT_TRANSFER_ENCODING = "Content-Transfer-Encoding";

		internal const string SENT = "Sent";

		internal const string POSTEDBY = "Posted By";

		internal const string X_APPARENTLY_TO = "X-Apparently-To";

		internal const string X_YMAILISG = "X-YMailISG";

		internal const string X_ORIGINATING_IP = "X-Originating-IP";

		internal const string DKIM_SIGNATURE = "DKIM-Signature";
	}
}
