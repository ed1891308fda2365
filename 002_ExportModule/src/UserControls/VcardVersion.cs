/*
 * Lets the user pick a vCard version and whether contacts are merged into one vCard, writing each
 * choice into shared static settings through event handlers. Both constructors build the controls
 * first and then load captions through the shared resource manager. The XML constructor also
 * restores the four checked states in between. Assigning those states can raise the same handlers,
 * so restoring updates the settings too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ExportModule.Classes;
using static ExportModule.Classes.Commons;
using ExportModule.UserControls;
using SYSLocalLibrary;

namespace ExportModule.UserControls
{
    public class VcardVersion : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox grbPageFormat;
        internal RadioButton rdbv4;
        internal RadioButton rdbv2;
        internal RadioButton rdbv3;
        private GroupBox groupBox1;
        public GalneVan.Tools.SysCheckBox.SysCheckBox sysChkMergeVcard;
        /// <summary>
        /// These are write-only caption setters, which the resource loader uses to apply localized
        /// text.
        /// </summary>
        internal string grbPageFormatText { set { grbPageFormat.Text = value; } }
        internal string rdbv4Text { set { rdbv4.Text = value; } }
        internal string rdbv2Text { set { rdbv2.Text = value; } }
        internal string rdbv3Text { set { rdbv3.Text = value; } }
        internal string groupBox1Text { set { groupBox1.Text = value; } }
        internal string sysChkMergeVcardText { set { this.sysChkMergeVcard.Text = value; } }
        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because the caption setters write to the controls it
        /// creates.
        /// </summary>
        public VcardVersion()
        {
            components = null;
            InitializeComponent();

            InitializeControlLableFromResourseFile();
        }
        /// <summary>
        /// Restores the selected vCard version and merge option from the saved settings node.
        /// </summary>
        /// <param name="xmlNode"></param>
        public VcardVersion(XmlNode xmlNode)
        {

            components = null;
            InitializeComponent();
            // The first child of xmlNode must hold, in order, the v2.1, v3.0, v4.0 and merge
            // entries, each with the attribute named by Settings.XMLDoc.m_strAttribValue.
            // Convert.ToBoolean accepts only true or false text, in any case.
            rdbv2.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
            rdbv3.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
            rdbv4.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value);

            sysChkMergeVcard.Checked = Convert.ToBoolean(xmlNode.ChildNodes[0].ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
            InitializeControlLableFromResourseFile();



        }
        private void sysChkMergeVcard_CheckedChanged(object sender, EventArgs e)
        {

            if (sysChkMergeVcard.Checked)
            {
                Settings.GeneralSettings.m_ExportInToSingleVcard = true;
            }
            else
            {
                Settings.GeneralSettings.m_ExportInToSingleVcard = false;
            }
        }
        #endregion

        #region Initialize Function
        private void InitializeControlLableFromResourseFile()
        {
            // Creates the shared resource manager on first use, which Commons.Message lookups rely
            // on as well. Here the base name works out to ExportModule.UserControls.ExportModule,
            // read from ExportOptionView's assembly.
            if (ClassObjects.ResourceStrManager == null)
                ClassObjects.ResourceStrManager = new ClassResourceManager(this.GetType().Namespace + ".ExportModule", typeof(ExportOptionView).Assembly);

            // A failed lookup is ignored; captions set before it keep their new text, and the rest
            // keep their designer defaults.
            try
            {
                grbPageFormatText = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_GRBPAGEFORMAT", Strings.AppLanguage);
                rdbv4Text = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_RDBV4", Strings.AppLanguage);
                rdbv2Text = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_RDBV2", Strings.AppLanguage);
                rdbv3Text = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_RDBV3", Strings.AppLanguage);
                groupBox1Text = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_GROUPBOX1", Strings.AppLanguage);
                sysChkMergeVcardText = ClassObjects.ResourceStrManager.GetString("VCARDVERSION_SYSCHKMERGEVCARD", Strings.AppLanguage);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Each radio handler sets its own version flag and clears the other two, so exactly one
        /// flag is true after it runs.
        /// </summary>
        private void rdbv3_CheckedChanged(object sender, EventArgs e)
        {
            Settings.DefalutVcardSettings.Vcard3_0 = true;
            Settings.DefalutVcardSettings.Vcard2_1 = false;
            Settings.DefalutVcardSettings.Vcard4_0 = false;
        }

        private void rdbv2_CheckedChanged(object sender, EventArgs e)
        {
            Settings.DefalutVcardSettings.Vcard2_1 = true;
            Settings.DefalutVcardSettings.Vcard3_0 = false;
            Settings.DefalutVcardSettings.Vcard4_0 = false;
        }

        private void rdbv4_CheckedChanged(object sender, EventArgs e)
        {

            Settings.DefalutVcardSettings.Vcard4_0 = true;
            Settings.DefalutVcardSettings.Vcard2_1 = false;
            Settings.DefalutVcardSettings.Vcard3_0 = false;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call releases the container, and only if one exists;
            // base.Dispose releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grbPageFormat = new System.Windows.Forms.GroupBox();
            this.rdbv4 = new System.Windows.Forms.RadioButton();
            this.rdbv2 = new System.Windows.Forms.RadioButton();
            this.rdbv3 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.sysChkMergeVcard = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            grbPageFormat.SuspendLayout();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbPageFormat
            // 
            this.grbPageFormat.Controls.Add(this.rdbv4);
            this.grbPageFormat.Controls.Add(this.rdbv2);
            this.grbPageFormat.Controls.Add(this.rdbv3);
            this.grbPageFormat.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbPageFormat.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grbPageFormat.Location = new System.Drawing.Point(13, 16);
            this.grbPageFormat.Name = "grbPageFormat";
            this.grbPageFormat.Size = new System.Drawing.Size(380, 102);
            this.grbPageFormat.TabIndex = 11;
            this.grbPageFormat.TabStop = false;
            this.grbPageFormat.Text = "vCard Version";
            // 
            // rdbv4
            // 
            this.rdbv4.AutoSize = true;
            this.rdbv4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rdbv4.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rdbv4.Location = new System.Drawing.Point(41, 66);
            this.rdbv4.Name = "rdbv4";
            this.rdbv4.Size = new System.Drawing.Size(215, 17);
            this.rdbv4.TabIndex = 2;
            this.rdbv4.Text = "vCard 4.0   (Suitable for Cloud Server)";
            this.rdbv4.UseVisualStyleBackColor = true;
            this.rdbv4.CheckedChanged += new System.EventHandler(this.rdbv4_CheckedChanged);
            // 
            // rdbv2
            // 
            this.rdbv2.AutoSize = true;
            this.rdbv2.Checked = true;
            this.rdbv2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rdbv2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rdbv2.Location = new System.Drawing.Point(41, 20);
            this.rdbv2.Name = "rdbv2";
            this.rdbv2.Size = new System.Drawing.Size(296, 17);
            this.rdbv2.TabIndex = 1;
            this.rdbv2.TabStop = true;
            this.rdbv2.Text = "vCard 2.1   (Suitable for Mobile & Desktop application)";
            this.rdbv2.UseVisualStyleBackColor = true;
            this.rdbv2.CheckedChanged += new System.EventHandler(this.rdbv2_CheckedChanged);
            // 
            // rdbv3
            // 
            this.rdbv3.AutoSize = true;
            this.rdbv3.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.rdbv3.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rdbv3.Location = new System.Drawing.Point(41, 43);
            this.rdbv3.Name = "rdbv3";
            this.rdbv3.Size = new System.Drawing.Size(229, 17);
            this.rdbv3.TabIndex = 0;
            this.rdbv3.Text = "vCard 3.0   (Suitable for Webmail Server)";
            this.rdbv3.UseVisualStyleBackColor = true;
            this.rdbv3.CheckedChanged += new System.EventHandler(this.rdbv3_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sysChkMergeVcard);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(405, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(290, 100);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Merge vCard";
            // 
            // sysChkMergeVcard
            // 
            this.sysChkMergeVcard.AutoSize = true;
            this.sysChkMergeVcard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysChkMergeVcard.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysChkMergeVcard.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysChkMergeVcard.Location = new System.Drawing.Point(30, 42);
            this.sysChkMergeVcard.Name = "sysChkMergeVcard";
            this.sysChkMergeVcard.Size = new System.Drawing.Size(194, 17);
            this.sysChkMergeVcard.TabIndex = 9;
            this.sysChkMergeVcard.Text = "Merge Contacts into single vCard";
            this.sysChkMergeVcard.UseVisualStyleBackColor = true;
            this.sysChkMergeVcard.CheckedChanged += new System.EventHandler(this.sysChkMergeVcard_CheckedChanged);
            // 
            // VcardVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grbPageFormat);
            this.Name = "VcardVersion";
            this.Size = new System.Drawing.Size(698, 132);
            grbPageFormat.ResumeLayout(false);
            grbPageFormat.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }


}
