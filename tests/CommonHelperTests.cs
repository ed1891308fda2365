/*
 * Runs the header parsers against a sample header file kept beside the test assembly. It also
 * checks the column lists read from the settings file, including what happens when that file is
 * missing.
 */
using System.Collections.Generic;
using System.IO;
using Logger;
using MailXaminerCommonHelper;
using MailXaminerCommonUtility;
using Xunit;

namespace Security.Tests
{
    public class CommonHelperTests
    {
        /// <summary>
        /// Read once and shared by every test in the class.
        /// </summary>
        private static readonly string Header = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(CommonHelperTests).Assembly.Location), "Data", "header.txt"));

        [Fact]
        public void GetIPGivesOneHopPerReceivedPairOldestFirst()
        {
            List<EmailIPDetails> hops = new Methods().GetIP(Header);

            // Each hop's destination is the next hop's source, and times rise by one second,
            // showing the oldest relay comes first.
            Assert.Equal(2, hops.Count);
            Assert.Equal("198.51.100.7", hops[0].SourceIP);
            Assert.Equal("192.0.2.20", hops[0].DestinationIP);
            Assert.Equal("TUE, 04 JUN 2013 10:15:31 +0000", hops[0].Time);
            Assert.Equal("192.0.2.20", hops[1].SourceIP);
            Assert.Equal("10.0.0.3", hops[1].DestinationIP);
            Assert.Equal("TUE, 04 JUN 2013 10:15:32 +0000", hops[1].Time);
            // An empty header gives null, while a Received line without addresses gives an empty
            // list.
            Assert.Null(new Methods().GetIP(""));
            Assert.Empty(new MessageHeaderParser().GetIP("Received: by mailhost", out string domain));
        }

        [Fact]
        public void GetEmailHeaderKeepsFieldsFoundBeforeTheLastLine()
        {
            HeaderDetails details = new MessageHeaderParser(new ExceptionLogger("tests")).GetEmailHeader(Header);

            // Field values keep their leading ": ". Date is lower-cased and has no prefix, and an
            // absent Cc is an empty string, not null.
            Assert.Equal(": <1234@example.com>", details.MessageID);
            Assert.Equal(": <bob@example.com>", details.ReturnPath);
            Assert.Equal(": alice <alice@example.org>", details.To);
            Assert.Equal(": quarterly figures", details.Subject);
            Assert.Equal("tue, 04 jun 2013 10:15:29 +0000", details.Date);
            Assert.Equal(": examplemailer 1.0", details.XMailer);
            // DestinationIp holds a host name here, not an address.
            Assert.Equal("mail.example.org", details.DestinationIp);
            Assert.Equal(string.Empty, details.Cc);
        }

        [Fact]
        public void DisplayListsHoldTheTrueKeysAndAMissingFileGivesNone()
        {
            Methods methods = new Methods();
            Assert.Equal(new[] { "From", "To", "Subject", "SentDate" }, methods.GetSelectedPropertiesList());
            Assert.Equal(new[] { "Subject", "Location", "StartTime", "Organizer" }, methods.GetSelectedCalendarPropertiesList());
            Assert.Equal(new[] { "FileName", "ModifiedDate" }, methods.GetSelectedDocumentPropertiesList());

            string settings = Path.Combine(Path.GetDirectoryName(typeof(Methods).Assembly.Location), "CommonFiles", "Settings", "ConfigurableSettings.xml");
            // The settings file is moved aside to test the missing-file case. The finally block
            // moves it back so later tests still find it.
            File.Move(settings, settings + ".away");
            try
            {
                Assert.Empty(methods.GetSelectedPropertiesList());
                // A missing file gives null from ReadXMLFile, and so an empty list above.
                Assert.Null(methods.ReadXMLFile(settings));
            }
            finally
            {
                File.Move(settings + ".away", settings);
            }
        }
    }
}
