/*
 * Runs the shared parts from a console host. It parses the header file named by the first argument
 * into relay hops and header fields, and prints the column lists the parts read from their
 * settings. It builds a sign-in configuration from the optional second argument. It then shows a
 * window with the vCard panel and two toolbars. Application.Run blocks until that window closes,
 * so the vCard choices printed last are whatever the panel left in the static Settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ExportModule.Classes;
using ExportModule.UserControls;
using GalneVan.Widgets.BriroNex.Contacts;
using MailXaminerCommonHelper;
using MailXaminerCommonUtility;
using PrinoVex.Cloud.Authenticator;
using SelriVel.UI.MailPreview.Common;
using SysPreviewControls.UserControls.Journal;

namespace Example
{
    /// <summary>
    /// The host's part: reads a header file and an e-mail address from the command line, prints
    /// what the parts make of them, and shows the vCard panel beside two borderless toolbars.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The parts log through log4net; the host sends it to the console.
            log4net.Config.BasicConfigurator.Configure();
            // The first argument is required: with none, args[0] throws before anything is
            // printed.
            string header = File.ReadAllText(args[0]);
            // A missing second argument becomes an empty string, which SetUserEmailAddress
            // rejects, so the catch below prints a message instead of a domain.
            string address = args.Length > 1 ? args[1] : string.Empty;

            Methods methods = new Methods();
            // GetIP returns null for an empty header, so the fallback list makes the loop print
            // nothing rather than fail.
            List<EmailIPDetails> hops = methods.GetIP(header) ?? new List<EmailIPDetails>();
            foreach (EmailIPDetails hop in hops)
                Console.WriteLine("Hop: {0} -> {1} at {2}", hop.SourceIP, hop.DestinationIP, hop.Time);

            HeaderDetails fields = new MessageHeaderParser(new Logger.ExceptionLogger("Example")).GetEmailHeader(header);
            // Every public property of HeaderDetails is read by reflection, so a field added there
            // is printed without changing this loop; empty fields are skipped.
            foreach (PropertyInfo field in typeof(HeaderDetails).GetProperties())
                if (!string.IsNullOrEmpty((string)field.GetValue(fields)))
                    Console.WriteLine("{0}: {1}", field.Name, ((string)field.GetValue(fields)).TrimStart(':', ' '));

            // These lists come from ConfigurableSettings.xml; when that file is missing they are
            // empty and print nothing after the colon.
            Console.WriteLine("Mail columns: " + string.Join(", ", methods.GetSelectedPropertiesList()));
            Console.WriteLine("Calendar columns: " + string.Join(", ", methods.GetSelectedCalendarPropertiesList()));
            Console.WriteLine("Document columns: " + string.Join(", ", methods.GetSelectedDocumentPropertiesList()));

            try
            {
                AuthConfig config = new AuthConfig().SetClientID("example-client").SetScopes(new List<string> { "User.Read" }).SetUserEmailAddress(address, true).Build();
                Console.WriteLine("Sign-in domain: " + config.DomainName);
            }
            catch (ArgumentNullException ex)
            {
                // Reached for an empty address or one ending in '@', where the domain would be
                // empty.
                Console.WriteLine(ex.Message);
            }

            // Set before any preview control is built.
            ResourceFileLanguageSetter.SelectedLanguage = Commons.Strings.AppLanguage;
            Console.WriteLine("Preview language: " + ResourceFileLanguageSetter.SelectedLanguage);

            Form form = new Form { Text = "Security example", ClientSize = new System.Drawing.Size(740, 200) };
            // Added first, the Fill panel is docked last and takes only the space the two
            // top-docked toolbars leave.
            form.Controls.Add(new VcardVersion { Dock = DockStyle.Fill });
            form.Controls.Add(Toolbar(new MySystemRenderer(), "Journal"));
            form.Controls.Add(Toolbar(new MySR(), "Contacts"));
            Application.Run(form);

            // Printed after the window closes, so it shows the panel's final choices.
            Console.WriteLine("vCard 2.1: {0}, 3.0: {1}, 4.0: {2}, merge into one file: {3}",
                Settings.DefalutVcardSettings.Vcard2_1, Settings.DefalutVcardSettings.Vcard3_0,
                Settings.DefalutVcardSettings.Vcard4_0, Settings.GeneralSettings.m_ExportInToSingleVcard);
        }

        /// <summary>
        /// Builds an identical three-button strip for each renderer; only the first button carries
        /// the name.
        /// </summary>
        static ToolStrip Toolbar(ToolStripRenderer renderer, string name)
        {
            ToolStrip toolbar = new ToolStrip { Renderer = renderer };
            toolbar.Items.AddRange(new ToolStripItem[] { new ToolStripButton(name + ": New"), new ToolStripButton("Open"), new ToolStripButton("Delete") });
            return toolbar;
        }
    }
}
