/*
 * Settings dialog that copies the process-wide client configuration from ConfigurationController,
 * a SystemConfig instance and the current license into tabbed controls, and writes them back when
 * saved. The constructor fills the controls with loadConfiguration, then runs
 * setReadWriteForFields, which enables a group only when the admin unlock flag is set and the
 * license grants that feature, and only after that attaches the check handlers that save at once.
 * saveConfiguration writes the client settings first, then the system settings, then parses and
 * stores the license key. Notification templates are kept as tagged strings that loading splits
 * with regular expressions and saving rebuilds with string.Format. Database cleanup runs on a
 * BackgroundWorker after two confirmations.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Joaqs.UI;
using DevExpress.XtraEditors;
using torraLia;
using System.Text.RegularExpressions;
using evmeRo;
using TestCtrl.panels;

namespace TestCtrl
{
	public class configForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Bound to printDialog1 when a printer is chosen, so the dialog has a document whose
        /// PrinterSettings it can fill in.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Label label6;
        private InputTextBox hostColumn1;
        private InputTextBox hostColumn2;
        private System.Windows.Forms.Label label7;
        private Joaqs.UI.XpButton saveButton;
        private Joaqs.UI.InputTextBox licenseKey;
		/// <summary>
		/// Parent form. setReadWriteForFields ends by calling the parent's method of the same name,
		/// so this must be assigned before that method first runs.
		/// </summary>
		private TestCtrl.Form1 mainForm;
        private belraTro.talleRelComboBox locationDD;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label LocationLB;
        private System.Windows.Forms.Label label8;
        private XpCheckBox showhostinfoCHK;
        private System.Windows.Forms.Label licenseErrorLB;
        private System.Windows.Forms.Label lb_language;
        private belraTro.talleRelComboBox dd_language;
        private Joaqs.UI.XpCheckBox capitalizeNameCB;
        private Joaqs.UI.XpCheckBox capitalizeCompanyCB;
        private System.Windows.Forms.Label capitalizeNameLB;
		private System.Windows.Forms.Label capitalizeCompanyLB;
        private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label preregistrationListLB;
        private Joaqs.UI.XpCheckBox showAllPreregCHK;
        private System.Windows.Forms.Label label5;
        private Joaqs.UI.XpCheckBox showoninfoCB;
        private System.Windows.Forms.Label label16;
        private Joaqs.UI.InputTextBox badgecolumn1;
        private XpButton unlockBT;
        private XpButton lockBT;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private XpCheckBox scannerCB;
        private System.Windows.Forms.Label label2;
        private InputTextBox updateFrequence;
        private System.Windows.Forms.Label label4;
        private SimpleButton checkEmail;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private SimpleButton choosePrinter;
        private InputTextBox printerTextbox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private XpCheckBox printpreviewChk;
        private System.Windows.Forms.Label label9;
        private XpCheckBox bookingintegrationCHK;
        private InputTextBox SMTPSenderFld;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private InputTextBox SMTPServerFld;
        private InputTextBox SMTPPortFld;
        private System.Windows.Forms.Label label14;
        private DevExpress.XtraEditors.CheckEdit EmailNotificationChkYes;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel panel1;
        private SimpleButton SMSTest;
        private DevExpress.XtraEditors.CheckEdit SMSNotificationChkYes;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label xmlPath;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private InputTextBox emailSubject;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label44;
        private InputTextBox SMSBody;
        private InputTextBox emailBody;
        private System.Windows.Forms.Label label47;
        private InputTextBox SMSSender;
        private System.Windows.Forms.Label label48;
        private InputTextBox SMSTestPhone;
        private Joaqs.UI.XpButton closeBT;
        private System.Windows.Forms.Label activateEmailLBL;
        private System.Windows.Forms.Label activateSMSLBL;
        private DevExpress.XtraTab.XtraTabPage Database;
        private System.Windows.Forms.Label label50;
        private DevExpress.XtraEditors.SimpleButton cleanupBT;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label dbtypeLB;
        private System.Windows.Forms.Label databasepathLB;
        private System.Windows.Forms.Label databasenameLB;
        private System.Windows.Forms.Label serverLB;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label57;
        private InputTextBox safetyTB;
        private System.Windows.Forms.Label label55;
        private XpCheckBox safetyCB;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label58;
        private System.ComponentModel.BackgroundWorker cleanDBWorker;
        private belraTro.talleRelComboBox guestcategoryDD;
        private System.Windows.Forms.Label label17;
		/// <summary>
		/// Second settings store, separate from clientConfig. It holds the SMTP settings, the
		/// tagged e-mail and SMS templates, the custom badge field name and the safety settings,
		/// and it is persisted only by its own saveConfiguration call.
		/// </summary>
		private SystemConfig sysConfig;
		/// <summary>
		/// Cleanup cutoff, copied from the date picker on the UI thread before the worker starts,
		/// so that DoWork never has to read a control from the background thread.
		/// </summary>
		private DateTime cleandatabaseDate;
        private System.Windows.Forms.DateTimePicker cleanDate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label56;
        private XpCheckBox enableCustomPrintCHB;
        private System.Windows.Forms.Panel panel15;
        private XpCheckBox quickcheckinCHB;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Runs in a fixed order: the designer builds the controls, the settings are loaded into
        /// them, the parent is stored, field access is applied, and the change handlers are
        /// attached last.
        /// </summary>
        public configForm(TestCtrl.Form1 parent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			

			// Created before loading because loadConfiguration and the e-mail and SMS loaders read
			// the custom field name, safety values and templates from it.
			sysConfig = new torraLia.SystemConfig();
			mainForm = parent;
			// load configuration to fields
			loadConfiguration();
			
            // Runs after loading, so any Checked value it sets (booking integration, scanner)
            // replaces the loaded value. It needs mainForm, which is set just above.
            setReadWriteForFields();

			// Attached only after loading, so setting Checked during load does not set off a full
			// saveConfiguration.
			this.showhostinfoCHK.CheckStateChanged += new EventHandler(showhostinfoCHK_CheckStateChanged);
			this.printpreviewChk.CheckStateChanged += new EventHandler(printpreviewChk_CheckedChanged);

		}
        /// <summary>
        /// Copies every stored value into its control. The whole body sits in one try block: an
        /// exception shows its message and skips every step after the failing one. The badge field
        /// name outside the block is still written.
        /// </summary>
        private void loadConfiguration()
		{
            try
            {
                this.printerTextbox.Text = torraLia.ConfigurationController.clientConfig.Printer;
                this.printpreviewChk.Checked = torraLia.ConfigurationController.clientConfig.PreviewPrint;
                this.updateFrequence.Text = torraLia.ConfigurationController.clientConfig.DataUpdateFrequency.ToString();
                populateLocationDropDown();
                // The value member is location_id, so the stored id is matched by its string form;
                // an id not in the list leaves the selection unset.
                this.locationDD.SelectedValue = torraLia.ConfigurationController.clientConfig.ReceptionLocationId.ToString();
                populateGuestCategoryDropDown();
                // The category list includes the added "All" row with id -1, so a stored value of
                // -1 selects "All".
                this.guestcategoryDD.SelectedValue = sysConfig.RequiredSafetyGuestCategory.ToString();
                this.bookingintegrationCHK.Checked = torraLia.ConfigurationController.clientConfig.UsingTalleRelBooking;
                this.showhostinfoCHK.Checked = torraLia.ConfigurationController.clientConfig.ShowHostInfoOnInregistration;
                this.showoninfoCB.Checked = torraLia.ConfigurationController.clientConfig.ShowOnInfoSystem;
                this.hostColumn1.Text = torraLia.ConfigurationController.clientConfig.HostColumn1;
                this.hostColumn2.Text = torraLia.ConfigurationController.clientConfig.HostColumn2;
                this.badgecolumn1.Text = sysConfig.CustomFieldName;
                this.enableCustomPrintCHB.Checked = torraLia.ConfigurationController.clientConfig.PrintCustomLabel;
                // The badge text box is editable only while printing of the custom label is turned
                // on; setReadWriteForFields below then also applies the license and the unlock
                // flag.
                this.badgecolumn1.Enabled = torraLia.ConfigurationController.clientConfig.PrintCustomLabel;

                // Without the advanced check-in feature the box is shown unchecked whatever is
                // stored.
                if (!torraLia.ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_ADVANCEDCHECKIN))
                {
                    quickcheckinCHB.Checked = false;
                }
                else
                {
                    quickcheckinCHB.Checked = torraLia.ConfigurationController.clientConfig.QuickCheckInEnabled;
                }
                
				this.capitalizeNameCB.Checked = ConfigurationController.clientConfig.AutoCapitalizeName;
				this.capitalizeCompanyCB.Checked = ConfigurationController.clientConfig.AutoCapitalizeCompany;
                //Email configuration
                loadEmailConfiguration();
                //SMS Configuration
                loadSMSConfiguration();
                // Populate the language dropdown
                buildLanguageDropDown();
                // xmlpath
                try
                {
                    // Only the path label depends on this call, so its failure is swallowed here
                    // rather than aborting the rest of the load.
                    xmlPath.Text = torraLia.ConfigurationController.getFileName();
                }
                catch (Exception) { }

                // license key
                this.licenseKey.Text = torraLia.ConfigurationController.clientConfig.LicenseKey;
                // An invalid license is reported before an expired one. A valid license whose
                // ExpireDate is already past gets the expiry message, and a valid, current license
                // leaves the label as the designer set it.
                if (!torraLia.ConfigurationController.license.IsValid)
                {
                    this.licenseErrorLB.Visible = true;
                    this.licenseErrorLB.Text = CTools.getTranslation("msg_license_notvalid");
                }
                else if (ConfigurationController.license.ExpireDate < DateTime.Now)
                {
                    this.licenseErrorLB.Visible = true;
                    this.licenseErrorLB.Text = CTools.getTranslation("msg_license_expired");
                }
                //Display Pre-registration
                try
                {
                    if (ConfigurationController.clientConfig.ShowAllPreRegistrations)
                    {
                        this.showAllPreregCHK.Checked = true;
                    }
                    else
                    {
                        this.showAllPreregCHK.Checked = false;
                    }
                }
                catch { }

                //Database maintenance
                this.badgecolumn1.Text = sysConfig.CustomFieldName;
                
                // Only the literal "MSSQL" counts as a server database and greys out the file path
                // label. Any other value is treated as a local database file, and the server and
                // database name labels are greyed out instead. All three labels are still filled
                // below.
                if (torraLia.ConfigurationController.clientConfig.DBType == "MSSQL")
                {
                    this.dbtypeLB.Text = "MSQL Server";
                    this.databasepathLB.Enabled = false;
                }
                else
                {
                    this.dbtypeLB.Text = "talleRel database file";
                    this.serverLB.Enabled = false;
                    this.databasenameLB.Enabled = false;
                }

                // A stored interval of -1 means verification is off. Any value of 0 or above ticks
                // the box and shows the number, e.g. 30 shows as "30" with the box checked.
                if (sysConfig.GuestVerificationInterval > -1)
                {
                    safetyCB.Checked = true;
                    safetyTB.Text = sysConfig.GuestVerificationInterval.ToString();
                    safetyTB.Enabled = true;
                }
                else
                {
                    safetyCB.Checked = false;
                    safetyTB.Enabled = false;
                }
                this.serverLB.Text = torraLia.ConfigurationController.clientConfig.DBConnection;
                this.databasenameLB.Text = torraLia.ConfigurationController.clientConfig.Databasename;
                this.databasepathLB.Text = torraLia.ConfigurationController.clientConfig.DBFilePath;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Outside the try block, so the badge field name is shown even when an earlier step
            // threw.
            this.badgecolumn1.Text = sysConfig.CustomFieldName;
		}


        /// <summary>
        /// Loads the SMS checkbox and splits the stored SMS template into sender and message boxes,
        /// after locking the SMS fields when the license lacks the SMS feature.
        /// </summary>
        private void loadSMSConfiguration()
        {
            // license
            if (!torraLia.ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_SMS))
            {
                this.SMSNotificationChkYes.Visible = false;
                this.SMSSender.ReadOnly = true;
                this.SMSTest.Visible = false;
                this.SMSBody.ReadOnly = true;
                this.SMSTestPhone.ReadOnly = true;

                this.SMSSender.Text = "Requires talleRel Visitor Enterprise license";
                this.SMSBody.Text = "Requires talleRel Visitor Enterprise license";
                // Turned off in memory before the checkbox is loaded from it below, so the box
                // starts unchecked on an unlicensed client.
                torraLia.ConfigurationController.clientConfig.AutoSMSNotification = false;
            }

            // SMS settings
            try
            {
                // The handler is detached while Checked is set from the stored value, so loading a
                // true value does not show the purchase prompt or open a browser. The finally
                // block reattaches it even if reading the config throws, leaving exactly one
                // subscription.
                this.SMSNotificationChkYes.CheckedChanged -= new System.EventHandler(this.SMSNotificationChkYes_CheckedChanged);
                this.SMSNotificationChkYes.Checked = torraLia.ConfigurationController.clientConfig.AutoSMSNotification;
            }
            catch (Exception) { }
            finally
            {
                this.SMSNotificationChkYes.CheckedChanged += new System.EventHandler(this.SMSNotificationChkYes_CheckedChanged);
            }
            try
            {
                // Square brackets open character classes, so the opening tags are escaped; the
                // match is case-insensitive and greedy. For
                // "[sender]Desk[/sender][message]Hi[/message]" group 1 is "Hi". By default "."
                // does not match a line break, so a message containing one does not match.
                Regex regex = new Regex(@"\[message](.*)\[\/message]", RegexOptions.IgnoreCase);
                Match match = regex.Match(sysConfig.HostNotificationSMSTemplate);

                // When nothing matches, Groups[1] is an empty string, so the box is cleared rather
                // than left unchanged. A null template makes Match throw, which the empty catch
                // absorbs.
                SMSBody.Text = match.Groups[1].ToString();

                regex = new Regex(@"\[sender](.*)\[\/sender]", RegexOptions.IgnoreCase);
                match = regex.Match(sysConfig.HostNotificationSMSTemplate);

                SMSSender.Text = match.Groups[1].ToString();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the notification checkbox, the SMTP sender, server and port, and the subject and
        /// body parsed from the stored e-mail template.
        /// </summary>
        private void loadEmailConfiguration()
        {
            // license
            if (!torraLia.ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_EMAIL_NOTIFICATION))
            {
                // Without the e-mail feature, notification is forced off in memory. The SMTP
                // fields and the templates below are still loaded, so a save keeps them.
                torraLia.ConfigurationController.clientConfig.AutoEmailNotification = false;
            }
            else
            {
                this.EmailNotificationChkYes.Checked = torraLia.ConfigurationController.clientConfig.AutoEmailNotification;
            }
            this.SMTPSenderFld.Text = sysConfig.EmailSender;
            this.SMTPServerFld.Text = sysConfig.EMailServer;

            // A port of 0 or below shows as an empty box. Saving an empty box fails conversion and
            // stores -1, so an unset port keeps coming back as blank.
            if (sysConfig.EmailServerPort > 0)
                this.SMTPPortFld.Text = sysConfig.EmailServerPort.ToString();
            else
                this.SMTPPortFld.Text = "";

            

            try
            {
                // Same tag format that saveConfiguration writes. For
                // "[subject]Visitor[/subject][message]Arrived[/message]" the subject is "Visitor"
                // and the body "Arrived"; a missing tag yields an empty box.
                Regex regex = new Regex(@"\[message](.*)\[\/message]", RegexOptions.IgnoreCase);
                Match match = regex.Match(sysConfig.HostNotificationEmailTemplate);

                emailBody.Text = match.Groups[1].ToString();

                regex = new Regex(@"\[subject](.*)\[\/subject]", RegexOptions.IgnoreCase);
                match = regex.Match(sysConfig.HostNotificationEmailTemplate);

                emailSubject.Text = match.Groups[1].ToString();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Applies edit rights. aFieldsEnabled is the admin unlock flag, and each licensed group is
        /// enabled only when that flag is set and its license feature is present. Public so it can
        /// be run again after the lock state changes; it ends by refreshing the parent form too.
        /// </summary>
        public void setReadWriteForFields()
        {
            this.showAllPreregCHK.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
            this.hostColumn1.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
            this.hostColumn2.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
            this.licenseKey.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
			
            #region notification

            // Starts from the unlock flag and is cleared when the license lacks e-mail
            // notification, so every e-mail control below shares one enabled state.
            bool clientConfigFeatureNotifyEnabled = ConfigurationController.clientConfig.aFieldsEnabled;

            if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_EMAIL_NOTIFICATION))
                clientConfigFeatureNotifyEnabled = false;

            this.EmailNotificationChkYes.Enabled = clientConfigFeatureNotifyEnabled;
            this.checkEmail.Enabled = clientConfigFeatureNotifyEnabled;
            this.emailBody.Enabled = clientConfigFeatureNotifyEnabled;
            this.emailSubject.Enabled = clientConfigFeatureNotifyEnabled;
            this.SMTPSenderFld.Enabled = clientConfigFeatureNotifyEnabled;
            this.SMTPServerFld.Enabled = clientConfigFeatureNotifyEnabled;
            this.SMTPPortFld.Enabled = clientConfigFeatureNotifyEnabled;
            #endregion

            // The same pattern is reused for advanced check-in and database cleanup: unlocked and
            // licensed, or disabled.
            bool enabled = ConfigurationController.clientConfig.aFieldsEnabled;
            if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_ADVANCEDCHECKIN))
                enabled = false;
            this.quickcheckinCHB.Enabled = enabled;

            enabled = ConfigurationController.clientConfig.aFieldsEnabled;
            if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_DATABASECLEANUP))
                enabled = false;
            this.cleanupBT.Enabled = enabled;

            #region sms
			
            bool clientConfigNofifySMS = ConfigurationController.clientConfig.aFieldsEnabled;

            if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_SMS))
                clientConfigNofifySMS = false;

            this.SMSNotificationChkYes.Enabled = clientConfigNofifySMS;
            this.SMSSender.Enabled = clientConfigNofifySMS;
            this.SMSTest.Enabled = clientConfigNofifySMS;
            this.SMSBody.Enabled = clientConfigNofifySMS;
            this.SMSTestPhone.Enabled = clientConfigNofifySMS;
            
            #endregion

            // ROM integration is gated like the others, but both Enabled and Checked take the
            // result, so the box is ticked exactly when it is editable.
            bool unlockROMS = ConfigurationController.clientConfig.aFieldsEnabled;

            if (!torraLia.ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_ROM_INTEGRATION))
            {
                unlockROMS = false;
            }
            this.bookingintegrationCHK.Enabled = unlockROMS;
            this.bookingintegrationCHK.Checked = unlockROMS;

            //Safety verification:
            bool unlockSafetyCHK = ConfigurationController.clientConfig.aFieldsEnabled;
            if (!torraLia.ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_SAFETY_MODULE))
            {
                unlockSafetyCHK = false;
            }
            this.safetyCB.Enabled = unlockSafetyCHK;
            this.safetyTB.Enabled = unlockSafetyCHK;
            this.guestcategoryDD.Enabled = unlockSafetyCHK;

            // Without the custom print template feature both controls are disabled. With it, the
            // checkbox follows the unlock flag, and the badge field opens only when the client is
            // unlocked and PrintCustomLabel is true.
            bool unlockbadgefield = ConfigurationController.clientConfig.aFieldsEnabled;
            if (!ConfigurationController.license.FeatureEnabled(CLicense.Feature.FEATURE_CUSTOMER_PRINTTEMPLATE))
            {
                this.badgecolumn1.Enabled = false;
                this.enableCustomPrintCHB.Enabled = false;
            }
            else
            {
                this.enableCustomPrintCHB.Enabled = unlockbadgefield;
                if(unlockbadgefield && ConfigurationController.clientConfig.PrintCustomLabel)
                    this.badgecolumn1.Enabled = true;
                else
                    this.badgecolumn1.Enabled = false;
            }
            // The scanner setting is loaded here rather than in loadConfiguration, so it is set
            // again each time edit rights are reapplied.
            this.scannerCB.Checked = ConfigurationController.clientConfig.ScannerEnabled;

            // Keeps the parent form's own editable fields in step with the same unlock flag.
            this.mainForm.setReadWriteForFields();
        }
		/// <summary>
		/// Rebuilds the language list with names in the current language. Only "da-DK" and "en-US"
		/// produce rows; any other stored code gives an empty table, and selecting it finds
		/// nothing.
		/// </summary>
		public void buildLanguageDropDown()
		{
            System.Data.DataSet dSet = new System.Data.DataSet();
            System.Data.DataTable table = new System.Data.DataTable();
            dSet.Tables.Add(table);
            table.Columns.Add("name");
            table.Columns.Add("code");
            string currentLanguage = ConfigurationController.clientConfig.aLanguage;
            // The same two codes are listed in both branches and only the display names change,
            // e.g. under "da-DK" English shows as "Engelsk".
            if (currentLanguage == "da-DK")
            {
                System.Data.DataRow row = null;
                row = table.NewRow();
                row["name"] = "Dansk";
                row["code"] = "da-DK";
                table.Rows.Add(row);

                row = table.NewRow();
                row["name"] = "Engelsk";
                row["code"] = "en-US";
                table.Rows.Add(row);
            }
            if (currentLanguage == "en-US")
            {
                System.Data.DataRow row = null;
                row = table.NewRow();
                row["name"] = "Danish";
                row["code"] = "da-DK";
                table.Rows.Add(row);

                row = table.NewRow();
                row["name"] = "English";
                row["code"] = "en-US";
                table.Rows.Add(row);
            }

            // DisplayMember and ValueMember are set after the data source, and the selection is
            // set last, once ValueMember lets it be matched against the "code" column.
            this.dd_language.DataSource = dSet.Tables[0];
			this.dd_language.DisplayMember = "name";
			this.dd_language.ValueMember = "code";
            this.dd_language.SelectedValue = currentLanguage;
            
		}

        /// <summary>
        /// Binds the guest category list from the domain data and adds an "All" choice that stands
        /// for every category.
        /// </summary>
        private void populateGuestCategoryDropDown()
        {
            torraLia.DomainDataController dh = new torraLia.DomainDataController();
            DataSet data = dh.getAllGuestCategoriesDataSet();
            DataRow newRow = data.Tables[0].NewRow();
            // The -1 id lets "All" round-trip through RequiredSafetyGuestCategory as a plain
            // integer. The row is added to the loaded table only, not written to the database.
            newRow["guestcategory_id"] = -1;
            newRow["name"] = "All";
            newRow["deleted"] = false;
            data.Tables[0].Rows.Add(newRow);
            this.guestcategoryDD.DataSource = data.Tables[0].DefaultView;
            this.guestcategoryDD.DisplayMember = "name";
            this.guestcategoryDD.ValueMember = "guestcategory_id";

        }
        /// <summary>
        /// Binds the reception location list by location_id, showing each location's name.
        /// </summary>
        private void populateLocationDropDown()
        {
            torraLia.DomainDataController dh = new torraLia.DomainDataController();
            System.Data.DataSet ds = dh.getAllLocations();
            this.locationDD.DataSource = ds.Tables[0].DefaultView;
            this.locationDD.DisplayMember = "name";
            this.locationDD.ValueMember = "location_id";
        }
     

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose; the base class always
			// runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(configForm));
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.label6 = new System.Windows.Forms.Label();
            this.hostColumn1 = new Joaqs.UI.InputTextBox();
            this.hostColumn2 = new Joaqs.UI.InputTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.saveButton = new Joaqs.UI.XpButton();
            this.LocationLB = new System.Windows.Forms.Label();
            this.licenseKey = new Joaqs.UI.InputTextBox();
            this.locationDD = new belraTro.talleRelComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.showhostinfoCHK = new Joaqs.UI.XpCheckBox();
            this.licenseErrorLB = new System.Windows.Forms.Label();
            this.dd_language = new belraTro.talleRelComboBox();
            this.lb_language = new System.Windows.Forms.Label();
            this.capitalizeNameCB = new Joaqs.UI.XpCheckBox();
            this.capitalizeCompanyCB = new Joaqs.UI.XpCheckBox();
            this.capitalizeNameLB = new System.Windows.Forms.Label();
            this.capitalizeCompanyLB = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.preregistrationListLB = new System.Windows.Forms.Label();
            this.showAllPreregCHK = new Joaqs.UI.XpCheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.showoninfoCB = new Joaqs.UI.XpCheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.badgecolumn1 = new Joaqs.UI.InputTextBox();
            this.unlockBT = new Joaqs.UI.XpButton();
            this.lockBT = new Joaqs.UI.XpButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.panel15 = new System.Windows.Forms.Panel();
            this.quickcheckinCHB = new Joaqs.UI.XpCheckBox();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.guestcategoryDD = new belraTro.talleRelComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.scannerCB = new Joaqs.UI.XpCheckBox();
            this.label58 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.safetyTB = new Joaqs.UI.InputTextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.safetyCB = new Joaqs.UI.XpCheckBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.label54 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.bookingintegrationCHK = new Joaqs.UI.XpCheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.updateFrequence = new Joaqs.UI.InputTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.label43 = new System.Windows.Forms.Label();
            this.xmlPath = new System.Windows.Forms.Label();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.choosePrinter = new DevExpress.XtraEditors.SimpleButton();
            this.printerTextbox = new Joaqs.UI.InputTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.printpreviewChk = new Joaqs.UI.XpCheckBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.label56 = new System.Windows.Forms.Label();
            this.enableCustomPrintCHB = new Joaqs.UI.XpCheckBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.activateSMSLBL = new System.Windows.Forms.Label();
            this.activateEmailLBL = new System.Windows.Forms.Label();
            this.SMSTestPhone = new Joaqs.UI.InputTextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.SMSSender = new Joaqs.UI.InputTextBox();
            this.emailBody = new Joaqs.UI.InputTextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.SMSBody = new Joaqs.UI.InputTextBox();
            this.emailSubject = new Joaqs.UI.InputTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label42 = new System.Windows.Forms.Label();
            this.SMSTest = new DevExpress.XtraEditors.SimpleButton();
            this.SMSNotificationChkYes = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.SMTPSenderFld = new Joaqs.UI.InputTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.SMTPServerFld = new Joaqs.UI.InputTextBox();
            this.SMTPPortFld = new Joaqs.UI.InputTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.EmailNotificationChkYes = new DevExpress.XtraEditors.CheckEdit();
            this.checkEmail = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.Database = new DevExpress.XtraTab.XtraTabPage();
            this.cleanDate = new System.Windows.Forms.DateTimePicker();
            this.dbtypeLB = new System.Windows.Forms.Label();
            this.databasepathLB = new System.Windows.Forms.Label();
            this.databasenameLB = new System.Windows.Forms.Label();
            this.serverLB = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.cleanupBT = new DevExpress.XtraEditors.SimpleButton();
            this.label49 = new System.Windows.Forms.Label();
            this.closeBT = new Joaqs.UI.XpButton();
            this.cleanDBWorker = new System.ComponentModel.BackgroundWorker();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMSNotificationChkYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailNotificationChkYes.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            this.Database.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // hostColumn1
            // 
            resources.ApplyResources(this.hostColumn1, "hostColumn1");
            this.hostColumn1.Name = "hostColumn1";
            // 
            // hostColumn2
            // 
            resources.ApplyResources(this.hostColumn2, "hostColumn2");
            this.hostColumn2.Name = "hostColumn2";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.Image = global::TestCtrl.Properties.Resources.disk;
            this.saveButton.Name = "saveButton";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // LocationLB
            // 
            resources.ApplyResources(this.LocationLB, "LocationLB");
            this.LocationLB.BackColor = System.Drawing.Color.Transparent;
            this.LocationLB.Name = "LocationLB";
            // 
            // licenseKey
            // 
            this.licenseKey.AllowPaste = true;
            resources.ApplyResources(this.licenseKey, "licenseKey");
            this.licenseKey.Name = "licenseKey";
            this.licenseKey.Leave += new System.EventHandler(this.licenseKey_Leave);
            // 
            // locationDD
            // 
            resources.ApplyResources(this.locationDD, "locationDD");
            this.locationDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationDD.Items.AddRange(new object[] {
            resources.GetString("locationDD.Items"),
            resources.GetString("locationDD.Items1"),
            resources.GetString("locationDD.Items2")});
            this.locationDD.Name = "locationDD";
            this.locationDD.ReadOnly = false;
            this.locationDD.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Name = "label8";
            // 
            // showhostinfoCHK
            // 
            resources.ApplyResources(this.showhostinfoCHK, "showhostinfoCHK");
            this.showhostinfoCHK.BackColor = System.Drawing.Color.Transparent;
            this.showhostinfoCHK.Name = "showhostinfoCHK";
            this.showhostinfoCHK.UseVisualStyleBackColor = false;
            // 
            // licenseErrorLB
            // 
            resources.ApplyResources(this.licenseErrorLB, "licenseErrorLB");
            this.licenseErrorLB.BackColor = System.Drawing.Color.Transparent;
            this.licenseErrorLB.ForeColor = System.Drawing.Color.Firebrick;
            this.licenseErrorLB.Name = "licenseErrorLB";
            // 
            // dd_language
            // 
            resources.ApplyResources(this.dd_language, "dd_language");
            this.dd_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dd_language.Items.AddRange(new object[] {
            resources.GetString("dd_language.Items"),
            resources.GetString("dd_language.Items1")});
            this.dd_language.Name = "dd_language";
            this.dd_language.ReadOnly = false;
            this.dd_language.TabStop = false;
            // 
            // lb_language
            // 
            resources.ApplyResources(this.lb_language, "lb_language");
            this.lb_language.BackColor = System.Drawing.Color.Transparent;
            this.lb_language.Name = "lb_language";
            // 
            // capitalizeNameCB
            // 
            resources.ApplyResources(this.capitalizeNameCB, "capitalizeNameCB");
            this.capitalizeNameCB.BackColor = System.Drawing.Color.Transparent;
            this.capitalizeNameCB.Name = "capitalizeNameCB";
            this.capitalizeNameCB.UseVisualStyleBackColor = false;
            // 
            // capitalizeCompanyCB
            // 
            resources.ApplyResources(this.capitalizeCompanyCB, "capitalizeCompanyCB");
            this.capitalizeCompanyCB.BackColor = System.Drawing.Color.Transparent;
            this.capitalizeCompanyCB.Name = "capitalizeCompanyCB";
            this.capitalizeCompanyCB.UseVisualStyleBackColor = false;
            // 
            // capitalizeNameLB
            // 
            resources.ApplyResources(this.capitalizeNameLB, "capitalizeNameLB");
            this.capitalizeNameLB.BackColor = System.Drawing.Color.Transparent;
            this.capitalizeNameLB.Name = "capitalizeNameLB";
            // 
            // capitalizeCompanyLB
            // 
            resources.ApplyResources(this.capitalizeCompanyLB, "capitalizeCompanyLB");
            this.capitalizeCompanyLB.BackColor = System.Drawing.Color.Transparent;
            this.capitalizeCompanyLB.Name = "capitalizeCompanyLB";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Name = "label11";
            // 
            // preregistrationListLB
            // 
            resources.ApplyResources(this.preregistrationListLB, "preregistrationListLB");
            this.preregistrationListLB.BackColor = System.Drawing.Color.Transparent;
            this.preregistrationListLB.Name = "preregistrationListLB";
            // 
            // showAllPreregCHK
            // 
            resources.ApplyResources(this.showAllPreregCHK, "showAllPreregCHK");
            this.showAllPreregCHK.BackColor = System.Drawing.Color.Transparent;
            this.showAllPreregCHK.Name = "showAllPreregCHK";
            this.showAllPreregCHK.UseVisualStyleBackColor = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // showoninfoCB
            // 
            resources.ApplyResources(this.showoninfoCB, "showoninfoCB");
            this.showoninfoCB.BackColor = System.Drawing.Color.Transparent;
            this.showoninfoCB.Name = "showoninfoCB";
            this.showoninfoCB.UseVisualStyleBackColor = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Name = "label16";
            // 
            // badgecolumn1
            // 
            resources.ApplyResources(this.badgecolumn1, "badgecolumn1");
            this.badgecolumn1.Name = "badgecolumn1";
            // 
            // unlockBT
            // 
            resources.ApplyResources(this.unlockBT, "unlockBT");
            this.unlockBT.Name = "unlockBT";
            this.unlockBT.Click += new System.EventHandler(this.unlockBT_Click);
            // 
            // lockBT
            // 
            resources.ApplyResources(this.lockBT, "lockBT");
            this.lockBT.Name = "lockBT";
            this.lockBT.Click += new System.EventHandler(this.lockBT_Click);
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.AppearancePage.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.xtraTabControl1.AppearancePage.HeaderActive.Options.UseFont = true;
            this.xtraTabControl1.Images = null;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage5,
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.Database});
            // 
            // xtraTabPage1
            // 
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            this.xtraTabPage1.Controls.Add(this.panel15);
            this.xtraTabPage1.Controls.Add(this.quickcheckinCHB);
            this.xtraTabPage1.Controls.Add(this.label59);
            this.xtraTabPage1.Controls.Add(this.label60);
            this.xtraTabPage1.Controls.Add(this.guestcategoryDD);
            this.xtraTabPage1.Controls.Add(this.label17);
            this.xtraTabPage1.Controls.Add(this.scannerCB);
            this.xtraTabPage1.Controls.Add(this.label58);
            this.xtraTabPage1.Controls.Add(this.label57);
            this.xtraTabPage1.Controls.Add(this.safetyTB);
            this.xtraTabPage1.Controls.Add(this.label55);
            this.xtraTabPage1.Controls.Add(this.safetyCB);
            this.xtraTabPage1.Controls.Add(this.panel14);
            this.xtraTabPage1.Controls.Add(this.label54);
            this.xtraTabPage1.Controls.Add(this.label41);
            this.xtraTabPage1.Controls.Add(this.label40);
            this.xtraTabPage1.Controls.Add(this.label38);
            this.xtraTabPage1.Controls.Add(this.label12);
            this.xtraTabPage1.Controls.Add(this.panel6);
            this.xtraTabPage1.Controls.Add(this.label25);
            this.xtraTabPage1.Controls.Add(this.label26);
            this.xtraTabPage1.Controls.Add(this.label24);
            this.xtraTabPage1.Controls.Add(this.label23);
            this.xtraTabPage1.Controls.Add(this.panel5);
            this.xtraTabPage1.Controls.Add(this.label22);
            this.xtraTabPage1.Controls.Add(this.panel4);
            this.xtraTabPage1.Controls.Add(this.label21);
            this.xtraTabPage1.Controls.Add(this.label20);
            this.xtraTabPage1.Controls.Add(this.label19);
            this.xtraTabPage1.Controls.Add(this.panel3);
            this.xtraTabPage1.Controls.Add(this.linkLabel1);
            this.xtraTabPage1.Controls.Add(this.label9);
            this.xtraTabPage1.Controls.Add(this.bookingintegrationCHK);
            this.xtraTabPage1.Controls.Add(this.label2);
            this.xtraTabPage1.Controls.Add(this.updateFrequence);
            this.xtraTabPage1.Controls.Add(this.label4);
            this.xtraTabPage1.Controls.Add(this.dd_language);
            this.xtraTabPage1.Controls.Add(this.lb_language);
            this.xtraTabPage1.Controls.Add(this.locationDD);
            this.xtraTabPage1.Controls.Add(this.LocationLB);
            this.xtraTabPage1.Name = "xtraTabPage1";
            // 
            // panel15
            // 
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel15.Name = "panel15";
            // 
            // quickcheckinCHB
            // 
            resources.ApplyResources(this.quickcheckinCHB, "quickcheckinCHB");
            this.quickcheckinCHB.BackColor = System.Drawing.Color.Transparent;
            this.quickcheckinCHB.Name = "quickcheckinCHB";
            this.quickcheckinCHB.UseVisualStyleBackColor = false;
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.BackColor = System.Drawing.Color.Transparent;
            this.label59.Name = "label59";
            this.label59.Click += new System.EventHandler(this.label59_Click);
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.BackColor = System.Drawing.Color.Transparent;
            this.label60.Name = "label60";
            // 
            // guestcategoryDD
            // 
            resources.ApplyResources(this.guestcategoryDD, "guestcategoryDD");
            this.guestcategoryDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.guestcategoryDD.Items.AddRange(new object[] {
            resources.GetString("guestcategoryDD.Items"),
            resources.GetString("guestcategoryDD.Items1")});
            this.guestcategoryDD.Name = "guestcategoryDD";
            this.guestcategoryDD.ReadOnly = false;
            this.guestcategoryDD.TabStop = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Name = "label17";
            // 
            // scannerCB
            // 
            resources.ApplyResources(this.scannerCB, "scannerCB");
            this.scannerCB.BackColor = System.Drawing.Color.Transparent;
            this.scannerCB.Name = "scannerCB";
            this.scannerCB.UseVisualStyleBackColor = false;
            this.scannerCB.CheckedChanged += new System.EventHandler(this.scannerCB_CheckedChanged);
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.BackColor = System.Drawing.Color.Transparent;
            this.label58.Name = "label58";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.BackColor = System.Drawing.Color.Transparent;
            this.label57.Name = "label57";
            // 
            // safetyTB
            // 
            resources.ApplyResources(this.safetyTB, "safetyTB");
            this.safetyTB.InputType = Joaqs.UI.InputType.Number;
            this.safetyTB.Name = "safetyTB";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.BackColor = System.Drawing.Color.Transparent;
            this.label55.Name = "label55";
            // 
            // safetyCB
            // 
            resources.ApplyResources(this.safetyCB, "safetyCB");
            this.safetyCB.BackColor = System.Drawing.Color.Transparent;
            this.safetyCB.Name = "safetyCB";
            this.safetyCB.UseVisualStyleBackColor = false;
            this.safetyCB.CheckedChanged += new System.EventHandler(this.safetyCB_CheckedChanged);
            // 
            // panel14
            // 
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Name = "panel14";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.BackColor = System.Drawing.Color.Transparent;
            this.label54.Name = "label54";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.BackColor = System.Drawing.Color.Transparent;
            this.label41.Name = "label41";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.BackColor = System.Drawing.Color.Transparent;
            this.label40.Name = "label40";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.BackColor = System.Drawing.Color.Transparent;
            this.label38.Name = "label38";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Name = "label12";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Name = "panel6";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.BackColor = System.Drawing.Color.Transparent;
            this.label26.Name = "label26";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Name = "label23";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Name = "panel5";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Name = "label22";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Name = "panel4";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Name = "panel3";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Name = "label9";
            // 
            // bookingintegrationCHK
            // 
            resources.ApplyResources(this.bookingintegrationCHK, "bookingintegrationCHK");
            this.bookingintegrationCHK.BackColor = System.Drawing.Color.Transparent;
            this.bookingintegrationCHK.Name = "bookingintegrationCHK";
            this.bookingintegrationCHK.UseVisualStyleBackColor = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // updateFrequence
            // 
            resources.ApplyResources(this.updateFrequence, "updateFrequence");
            this.updateFrequence.InputType = Joaqs.UI.InputType.Number;
            this.updateFrequence.Name = "updateFrequence";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // xtraTabPage5
            // 
            resources.ApplyResources(this.xtraTabPage5, "xtraTabPage5");
            this.xtraTabPage5.Controls.Add(this.label43);
            this.xtraTabPage5.Controls.Add(this.xmlPath);
            this.xtraTabPage5.Controls.Add(this.panel13);
            this.xtraTabPage5.Controls.Add(this.panel11);
            this.xtraTabPage5.Controls.Add(this.label39);
            this.xtraTabPage5.Controls.Add(this.label34);
            this.xtraTabPage5.Controls.Add(this.label35);
            this.xtraTabPage5.Controls.Add(this.choosePrinter);
            this.xtraTabPage5.Controls.Add(this.printerTextbox);
            this.xtraTabPage5.Controls.Add(this.label3);
            this.xtraTabPage5.Controls.Add(this.label1);
            this.xtraTabPage5.Controls.Add(this.printpreviewChk);
            this.xtraTabPage5.Name = "xtraTabPage5";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.BackColor = System.Drawing.Color.Transparent;
            this.label43.Name = "label43";
            // 
            // xmlPath
            // 
            resources.ApplyResources(this.xmlPath, "xmlPath");
            this.xmlPath.BackColor = System.Drawing.Color.Transparent;
            this.xmlPath.Name = "xmlPath";
            // 
            // panel13
            // 
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel13.Name = "panel13";
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Name = "panel11";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.Name = "label39";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.BackColor = System.Drawing.Color.Transparent;
            this.label34.Name = "label34";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.BackColor = System.Drawing.Color.Transparent;
            this.label35.Name = "label35";
            // 
            // choosePrinter
            // 
            resources.ApplyResources(this.choosePrinter, "choosePrinter");
            this.choosePrinter.Name = "choosePrinter";
            this.choosePrinter.Click += new System.EventHandler(this.choosePrinter_Click);
            // 
            // printerTextbox
            // 
            this.printerTextbox.AllowPaste = true;
            resources.ApplyResources(this.printerTextbox, "printerTextbox");
            this.printerTextbox.Name = "printerTextbox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // printpreviewChk
            // 
            resources.ApplyResources(this.printpreviewChk, "printpreviewChk");
            this.printpreviewChk.BackColor = System.Drawing.Color.Transparent;
            this.printpreviewChk.Name = "printpreviewChk";
            this.printpreviewChk.UseVisualStyleBackColor = false;
            // 
            // xtraTabPage2
            // 
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            this.xtraTabPage2.Controls.Add(this.label56);
            this.xtraTabPage2.Controls.Add(this.enableCustomPrintCHB);
            this.xtraTabPage2.Controls.Add(this.panel12);
            this.xtraTabPage2.Controls.Add(this.label36);
            this.xtraTabPage2.Controls.Add(this.label37);
            this.xtraTabPage2.Controls.Add(this.panel10);
            this.xtraTabPage2.Controls.Add(this.label32);
            this.xtraTabPage2.Controls.Add(this.panel9);
            this.xtraTabPage2.Controls.Add(this.label33);
            this.xtraTabPage2.Controls.Add(this.label30);
            this.xtraTabPage2.Controls.Add(this.label29);
            this.xtraTabPage2.Controls.Add(this.label31);
            this.xtraTabPage2.Controls.Add(this.panel8);
            this.xtraTabPage2.Controls.Add(this.label28);
            this.xtraTabPage2.Controls.Add(this.panel7);
            this.xtraTabPage2.Controls.Add(this.label27);
            this.xtraTabPage2.Controls.Add(this.label16);
            this.xtraTabPage2.Controls.Add(this.badgecolumn1);
            this.xtraTabPage2.Controls.Add(this.preregistrationListLB);
            this.xtraTabPage2.Controls.Add(this.showhostinfoCHK);
            this.xtraTabPage2.Controls.Add(this.showAllPreregCHK);
            this.xtraTabPage2.Controls.Add(this.label8);
            this.xtraTabPage2.Controls.Add(this.capitalizeNameLB);
            this.xtraTabPage2.Controls.Add(this.capitalizeNameCB);
            this.xtraTabPage2.Controls.Add(this.label5);
            this.xtraTabPage2.Controls.Add(this.capitalizeCompanyCB);
            this.xtraTabPage2.Controls.Add(this.showoninfoCB);
            this.xtraTabPage2.Controls.Add(this.capitalizeCompanyLB);
            this.xtraTabPage2.Controls.Add(this.label7);
            this.xtraTabPage2.Controls.Add(this.label11);
            this.xtraTabPage2.Controls.Add(this.hostColumn2);
            this.xtraTabPage2.Controls.Add(this.hostColumn1);
            this.xtraTabPage2.Controls.Add(this.label6);
            this.xtraTabPage2.Name = "xtraTabPage2";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.BackColor = System.Drawing.Color.Transparent;
            this.label56.Name = "label56";
            // 
            // enableCustomPrintCHB
            // 
            resources.ApplyResources(this.enableCustomPrintCHB, "enableCustomPrintCHB");
            this.enableCustomPrintCHB.BackColor = System.Drawing.Color.Transparent;
            this.enableCustomPrintCHB.Name = "enableCustomPrintCHB";
            this.enableCustomPrintCHB.UseVisualStyleBackColor = false;
            this.enableCustomPrintCHB.CheckedChanged += new System.EventHandler(this.enableCustomPrintCHB_CheckedChanged);
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Name = "panel12";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.BackColor = System.Drawing.Color.Transparent;
            this.label36.Name = "label36";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.BackColor = System.Drawing.Color.Transparent;
            this.label37.Name = "label37";
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Name = "panel10";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.Name = "label32";
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Name = "panel9";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.BackColor = System.Drawing.Color.Transparent;
            this.label33.Name = "label33";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.BackColor = System.Drawing.Color.Transparent;
            this.label30.Name = "label30";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.BackColor = System.Drawing.Color.Transparent;
            this.label29.Name = "label29";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Name = "label31";
            this.label31.Click += new System.EventHandler(this.label31_Click);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Name = "panel8";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.BackColor = System.Drawing.Color.Transparent;
            this.label28.Name = "label28";
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Name = "panel7";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.BackColor = System.Drawing.Color.Transparent;
            this.label27.Name = "label27";
            // 
            // xtraTabPage3
            // 
            resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
            this.xtraTabPage3.Controls.Add(this.activateSMSLBL);
            this.xtraTabPage3.Controls.Add(this.activateEmailLBL);
            this.xtraTabPage3.Controls.Add(this.SMSTestPhone);
            this.xtraTabPage3.Controls.Add(this.label48);
            this.xtraTabPage3.Controls.Add(this.label47);
            this.xtraTabPage3.Controls.Add(this.SMSSender);
            this.xtraTabPage3.Controls.Add(this.emailBody);
            this.xtraTabPage3.Controls.Add(this.label46);
            this.xtraTabPage3.Controls.Add(this.label45);
            this.xtraTabPage3.Controls.Add(this.label44);
            this.xtraTabPage3.Controls.Add(this.SMSBody);
            this.xtraTabPage3.Controls.Add(this.emailSubject);
            this.xtraTabPage3.Controls.Add(this.panel2);
            this.xtraTabPage3.Controls.Add(this.label42);
            this.xtraTabPage3.Controls.Add(this.SMSTest);
            this.xtraTabPage3.Controls.Add(this.SMSNotificationChkYes);
            this.xtraTabPage3.Controls.Add(this.panel1);
            this.xtraTabPage3.Controls.Add(this.label18);
            this.xtraTabPage3.Controls.Add(this.SMTPSenderFld);
            this.xtraTabPage3.Controls.Add(this.label13);
            this.xtraTabPage3.Controls.Add(this.label15);
            this.xtraTabPage3.Controls.Add(this.SMTPServerFld);
            this.xtraTabPage3.Controls.Add(this.SMTPPortFld);
            this.xtraTabPage3.Controls.Add(this.label14);
            this.xtraTabPage3.Controls.Add(this.EmailNotificationChkYes);
            this.xtraTabPage3.Controls.Add(this.checkEmail);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Paint += new System.Windows.Forms.PaintEventHandler(this.xtraTabPage3_Paint);
            // 
            // activateSMSLBL
            // 
            resources.ApplyResources(this.activateSMSLBL, "activateSMSLBL");
            this.activateSMSLBL.Name = "activateSMSLBL";
            this.activateSMSLBL.Click += new System.EventHandler(this.activateSMSLBL_Click);
            // 
            // activateEmailLBL
            // 
            resources.ApplyResources(this.activateEmailLBL, "activateEmailLBL");
            this.activateEmailLBL.Name = "activateEmailLBL";
            // 
            // SMSTestPhone
            // 
            this.SMSTestPhone.AllowPaste = true;
            resources.ApplyResources(this.SMSTestPhone, "SMSTestPhone");
            this.SMSTestPhone.Name = "SMSTestPhone";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.BackColor = System.Drawing.Color.Transparent;
            this.label48.Name = "label48";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.BackColor = System.Drawing.Color.Transparent;
            this.label47.Name = "label47";
            // 
            // SMSSender
            // 
            this.SMSSender.AllowPaste = true;
            resources.ApplyResources(this.SMSSender, "SMSSender");
            this.SMSSender.Name = "SMSSender";
            // 
            // emailBody
            // 
            this.emailBody.AllowPaste = true;
            resources.ApplyResources(this.emailBody, "emailBody");
            this.emailBody.Name = "emailBody";
            this.emailBody.TextChanged += new System.EventHandler(this.emailBody_TextChanged);
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.BackColor = System.Drawing.Color.Transparent;
            this.label46.Name = "label46";
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.BackColor = System.Drawing.Color.Transparent;
            this.label45.Name = "label45";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.BackColor = System.Drawing.Color.Transparent;
            this.label44.Name = "label44";
            // 
            // SMSBody
            // 
            this.SMSBody.AllowPaste = true;
            resources.ApplyResources(this.SMSBody, "SMSBody");
            this.SMSBody.Name = "SMSBody";
            // 
            // emailSubject
            // 
            this.emailSubject.AllowPaste = true;
            resources.ApplyResources(this.emailSubject, "emailSubject");
            this.emailSubject.Name = "emailSubject";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Name = "panel2";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // SMSTest
            // 
            resources.ApplyResources(this.SMSTest, "SMSTest");
            this.SMSTest.Name = "SMSTest";
            this.SMSTest.Click += new System.EventHandler(this.SMSTest_Click);
            // 
            // SMSNotificationChkYes
            // 
            resources.ApplyResources(this.SMSNotificationChkYes, "SMSNotificationChkYes");
            this.SMSNotificationChkYes.Name = "SMSNotificationChkYes";
            this.SMSNotificationChkYes.Properties.AccessibleDescription = null;
            this.SMSNotificationChkYes.Properties.AccessibleName = null;
            this.SMSNotificationChkYes.Properties.AutoHeight = ((bool)(resources.GetObject("SMSNotificationChkYes.Properties.AutoHeight")));
            this.SMSNotificationChkYes.Properties.Caption = resources.GetString("SMSNotificationChkYes.Properties.Caption");
            this.SMSNotificationChkYes.Properties.DisplayValueChecked = resources.GetString("SMSNotificationChkYes.Properties.DisplayValueChecked");
            this.SMSNotificationChkYes.Properties.DisplayValueGrayed = resources.GetString("SMSNotificationChkYes.Properties.DisplayValueGrayed");
            this.SMSNotificationChkYes.Properties.DisplayValueUnchecked = resources.GetString("SMSNotificationChkYes.Properties.DisplayValueUnchecked");
            this.SMSNotificationChkYes.CheckedChanged += new System.EventHandler(this.SMSNotificationChkYes_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Name = "panel1";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // SMTPSenderFld
            // 
            this.SMTPSenderFld.AllowPaste = true;
            resources.ApplyResources(this.SMTPSenderFld, "SMTPSenderFld");
            this.SMTPSenderFld.Name = "SMTPSenderFld";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Name = "label13";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Name = "label15";
            // 
            // SMTPServerFld
            // 
            this.SMTPServerFld.AllowPaste = true;
            resources.ApplyResources(this.SMTPServerFld, "SMTPServerFld");
            this.SMTPServerFld.Name = "SMTPServerFld";
            // 
            // SMTPPortFld
            // 
            this.SMTPPortFld.AllowPaste = true;
            resources.ApplyResources(this.SMTPPortFld, "SMTPPortFld");
            this.SMTPPortFld.Name = "SMTPPortFld";
            this.SMTPPortFld.TextChanged += new System.EventHandler(this.SMTPPortFld_TextChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Name = "label14";
            this.label14.Click += new System.EventHandler(this.label14_Click);
            // 
            // EmailNotificationChkYes
            // 
            resources.ApplyResources(this.EmailNotificationChkYes, "EmailNotificationChkYes");
            this.EmailNotificationChkYes.Name = "EmailNotificationChkYes";
            this.EmailNotificationChkYes.Properties.AccessibleDescription = null;
            this.EmailNotificationChkYes.Properties.AccessibleName = null;
            this.EmailNotificationChkYes.Properties.AutoHeight = ((bool)(resources.GetObject("EmailNotificationChkYes.Properties.AutoHeight")));
            this.EmailNotificationChkYes.Properties.Caption = resources.GetString("EmailNotificationChkYes.Properties.Caption");
            this.EmailNotificationChkYes.Properties.DisplayValueChecked = resources.GetString("EmailNotificationChkYes.Properties.DisplayValueChecked");
            this.EmailNotificationChkYes.Properties.DisplayValueGrayed = resources.GetString("EmailNotificationChkYes.Properties.DisplayValueGrayed");
            this.EmailNotificationChkYes.Properties.DisplayValueUnchecked = resources.GetString("EmailNotificationChkYes.Properties.DisplayValueUnchecked");
            // 
            // checkEmail
            // 
            resources.ApplyResources(this.checkEmail, "checkEmail");
            this.checkEmail.Name = "checkEmail";
            this.checkEmail.Click += new System.EventHandler(this.checkEmail_Click);
            // 
            // xtraTabPage4
            // 
            resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
            this.xtraTabPage4.Controls.Add(this.licenseKey);
            this.xtraTabPage4.Controls.Add(this.label10);
            this.xtraTabPage4.Controls.Add(this.licenseErrorLB);
            this.xtraTabPage4.Name = "xtraTabPage4";
            // 
            // Database
            // 
            resources.ApplyResources(this.Database, "Database");
            this.Database.Controls.Add(this.cleanDate);
            this.Database.Controls.Add(this.dbtypeLB);
            this.Database.Controls.Add(this.databasepathLB);
            this.Database.Controls.Add(this.databasenameLB);
            this.Database.Controls.Add(this.serverLB);
            this.Database.Controls.Add(this.label53);
            this.Database.Controls.Add(this.label51);
            this.Database.Controls.Add(this.label52);
            this.Database.Controls.Add(this.label50);
            this.Database.Controls.Add(this.cleanupBT);
            this.Database.Controls.Add(this.label49);
            this.Database.Name = "Database";
            // 
            // cleanDate
            // 
            resources.ApplyResources(this.cleanDate, "cleanDate");
            this.cleanDate.CalendarFont = null;
            this.cleanDate.CustomFormat = null;
            this.cleanDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.cleanDate.Name = "cleanDate";
            // 
            // dbtypeLB
            // 
            resources.ApplyResources(this.dbtypeLB, "dbtypeLB");
            this.dbtypeLB.BackColor = System.Drawing.Color.Transparent;
            this.dbtypeLB.ForeColor = System.Drawing.Color.Black;
            this.dbtypeLB.Name = "dbtypeLB";
            // 
            // databasepathLB
            // 
            resources.ApplyResources(this.databasepathLB, "databasepathLB");
            this.databasepathLB.BackColor = System.Drawing.Color.Transparent;
            this.databasepathLB.ForeColor = System.Drawing.Color.Black;
            this.databasepathLB.Name = "databasepathLB";
            // 
            // databasenameLB
            // 
            resources.ApplyResources(this.databasenameLB, "databasenameLB");
            this.databasenameLB.BackColor = System.Drawing.Color.Transparent;
            this.databasenameLB.ForeColor = System.Drawing.Color.Black;
            this.databasenameLB.Name = "databasenameLB";
            // 
            // serverLB
            // 
            resources.ApplyResources(this.serverLB, "serverLB");
            this.serverLB.BackColor = System.Drawing.Color.Transparent;
            this.serverLB.ForeColor = System.Drawing.Color.Black;
            this.serverLB.Name = "serverLB";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.BackColor = System.Drawing.Color.Transparent;
            this.label53.ForeColor = System.Drawing.Color.Black;
            this.label53.Name = "label53";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.BackColor = System.Drawing.Color.Transparent;
            this.label51.ForeColor = System.Drawing.Color.Black;
            this.label51.Name = "label51";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.BackColor = System.Drawing.Color.Transparent;
            this.label52.ForeColor = System.Drawing.Color.Black;
            this.label52.Name = "label52";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.BackColor = System.Drawing.Color.Transparent;
            this.label50.Name = "label50";
            // 
            // cleanupBT
            // 
            resources.ApplyResources(this.cleanupBT, "cleanupBT");
            this.cleanupBT.Name = "cleanupBT";
            this.cleanupBT.Click += new System.EventHandler(this.simpleButton1_Click_1);
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.BackColor = System.Drawing.Color.Transparent;
            this.label49.Name = "label49";
            // 
            // closeBT
            // 
            resources.ApplyResources(this.closeBT, "closeBT");
            this.closeBT.Image = global::TestCtrl.Properties.Resources.close;
            this.closeBT.Name = "closeBT";
            this.closeBT.Click += new System.EventHandler(this.closeBT_Click);
            // 
            // cleanDBWorker
            // 
            this.cleanDBWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.cleanDBWorker_DoWork);
            this.cleanDBWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.cleanDBWorker_RunWorkerCompleted);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // configForm
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lockBT);
            this.Controls.Add(this.closeBT);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.unlockBT);
            this.Controls.Add(this.saveButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "configForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.configForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage5.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMSNotificationChkYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailNotificationChkYes.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage4.PerformLayout();
            this.Database.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Writes every control back. The client settings are assigned and written first, then the
        /// SMTP, template, port and safety values go to sysConfig and are saved, and finally the
        /// license key is parsed and, if valid and current, stored in the database. An exception
        /// outside the inner try blocks shows its message and skips the steps after it.
        /// </summary>
        private void saveConfiguration()
        {
            try
            {
                torraLia.ConfigurationController.clientConfig.Printer = this.printerTextbox.Text;
                torraLia.ConfigurationController.clientConfig.PreviewPrint = this.printpreviewChk.Checked;
                torraLia.ConfigurationController.clientConfig.UsingTalleRelBooking = this.bookingintegrationCHK.Checked;
                torraLia.ConfigurationController.clientConfig.ShowHostInfoOnInregistration = this.showhostinfoCHK.Checked;
                torraLia.ConfigurationController.clientConfig.ShowOnInfoSystem = this.showoninfoCB.Checked;
                // Throws on non-numeric text, which the outer catch turns into a message box
                // before writeConfiguration runs, so none of the client settings are written.
                torraLia.ConfigurationController.clientConfig.DataUpdateFrequency = Convert.ToInt32(this.updateFrequence.Text);
                torraLia.ConfigurationController.clientConfig.HostColumn1 = this.hostColumn1.Text;
                torraLia.ConfigurationController.clientConfig.HostColumn2 = this.hostColumn2.Text;
                torraLia.ConfigurationController.clientConfig.PrintCustomLabel = this.enableCustomPrintCHB.Checked;

                sysConfig.CustomFieldName = this.badgecolumn1.Text;

                try
                {
                    // A selection that cannot be converted leaves the previous category in place
                    // instead of aborting the save.
                    sysConfig.RequiredSafetyGuestCategory = Convert.ToInt32(this.guestcategoryDD.SelectedValue);
                }
                catch (Exception) { }
                torraLia.ConfigurationController.clientConfig.QuickCheckInEnabled = this.quickcheckinCHB.Checked;
                
                // Convert.ToInt32 of a null SelectedValue returns 0, so having no selection stores
                // location 0.
                torraLia.ConfigurationController.clientConfig.ReceptionLocationId = Convert.ToInt32(this.locationDD.SelectedValue);
                torraLia.ConfigurationController.clientConfig.LicenseKey = this.licenseKey.Text.Trim();
                torraLia.ConfigurationController.clientConfig.aKeyDate = DateTime.Now;
                // A direct cast, so the combo box's value member must hold strings, as the "code"
                // column does.
                torraLia.ConfigurationController.clientConfig.aLanguage = (string)this.dd_language.SelectedValue;
                torraLia.ConfigurationController.clientConfig.AutoCapitalizeName = this.capitalizeNameCB.Checked;
                torraLia.ConfigurationController.clientConfig.AutoCapitalizeCompany = this.capitalizeCompanyCB.Checked;
                torraLia.ConfigurationController.clientConfig.AutoSMSNotification = this.SMSNotificationChkYes.Checked;
                torraLia.ConfigurationController.clientConfig.AutoEmailNotification = this.EmailNotificationChkYes.Checked;
                torraLia.ConfigurationController.clientConfig.ShowAllPreRegistrations = this.showAllPreregCHK.Checked;
                torraLia.ConfigurationController.clientConfig.ScannerEnabled = this.scannerCB.Checked;

                // Persists only clientConfig; everything set on sysConfig below is saved
                // separately by sysConfig.saveConfiguration.
                torraLia.ConfigurationController.writeConfiguration();

                // notification
                sysConfig.EmailSender = this.SMTPSenderFld.Text.Trim();
                sysConfig.EMailServer = this.SMTPServerFld.Text.Trim();

                // Rebuilt in the same tagged format the loaders parse, e.g. subject "Visitor" and
                // body "Arrived" become "[subject]Visitor[/subject][message]Arrived[/message]".
                sysConfig.HostNotificationEmailTemplate = string.Format("[subject]{0}[/subject][message]{1}[/message]", emailSubject.Text, emailBody.Text);
                sysConfig.HostNotificationSMSTemplate = string.Format("[sender]{0}[/sender][message]{1}[/message]", SMSSender.Text, SMSBody.Text);

                try
                {
                    // An empty or non-numeric port is stored as -1, which the loader shows as an
                    // empty box.
                    sysConfig.EmailServerPort = Convert.ToInt32(this.SMTPPortFld.Text);
                }
                catch (Exception) { sysConfig.EmailServerPort = -1; }

                try
                {
                    // Unchecked stores -1, the "off" value the loader tests for. A checked box
                    // with non-numeric text leaves the previous interval in place because the
                    // catch is empty.
                    if (this.safetyCB.Checked)
                    {
                        sysConfig.GuestVerificationInterval = Convert.ToInt32(safetyTB.Text);
                    }
                    else
                    {
                        sysConfig.GuestVerificationInterval = -1;
                    }
                }
                catch (Exception) { }
                // Runs after both templates, the port and the interval are set, so they are
                // persisted together.
                sysConfig.saveConfiguration();

                torraLia.DomainDataController dh = new torraLia.DomainDataController();
                try
                {
                    // The typed key replaces the license in memory before it is checked. Only a
                    // key that is valid and not yet expired gets its KeyDate stamped, is written
                    // to the database and brings the restart prompt.
                    torraLia.ConfigurationController.license = torraLia.CLicenseController.MakeLicenseFromLicenseString(this.licenseKey.Text);
                    if (!torraLia.ConfigurationController.license.IsValid)
                    {
                        throw new Exception("not valid");
                    }
                    if (torraLia.ConfigurationController.license.ExpireDate < DateTime.Now)
                    {
                        throw new Exception("expired");
                    }
                    this.licenseErrorLB.Visible = false;
                    torraLia.ConfigurationController.license.KeyDate = DateTime.Now;
                    dh.saveLicenseToDatabase(torraLia.ConfigurationController.license);
                    MessageBox.Show(CTools.getTranslation("msg_restart_application"));
                }
                catch (Exception)
                {
                    this.licenseErrorLB.Visible = true;
                    // The label text depends on the license currently in memory: an invalid one
                    // gets the input message, and a valid one can only have failed the expiry
                    // check.
                    if (!torraLia.ConfigurationController.license.IsValid)
                    {
                        this.licenseErrorLB.Text = CTools.getTranslation("msg_license_notvalid_input");
                    }
                    else
                    {
                        this.licenseErrorLB.Text = CTools.getTranslation("msg_license_expired");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Runs after saving so the language names are shown in the newly saved language.
            buildLanguageDropDown();
        }

        /// <summary>
        /// Attached in the constructor after loading; each toggle saves every setting, not just the
        /// preview flag.
        /// </summary>
        private void printpreviewChk_CheckedChanged(object sender, System.EventArgs e)
        {
            torraLia.ConfigurationController.clientConfig.PreviewPrint = true;
            saveConfiguration();
        }

        /// <summary>
        /// Saves every setting on each text change.
        /// </summary>
        private void printerTextbox_TextChanged(object sender, System.EventArgs e)
        {
            saveConfiguration();
        }
        /// <summary>
        /// An emptied box is set to "0" before saving, so the Convert.ToInt32 in saveConfiguration
        /// gets a number instead of throwing on an empty string.
        /// </summary>
        private void updateFrequence_TextChanged(object sender, System.EventArgs e)
        {
            if (updateFrequence.Text == "")
            {
                updateFrequence.Text = "0";
            }
            saveConfiguration();

        }
        private void hostColumn1_TextChanged(object sender, System.EventArgs e)
        {
            saveConfiguration();
        }
        private void hostColumn2_TextChanged(object sender, System.EventArgs e)
        {
            saveConfiguration();
        }
        /// <summary>
        /// The explicit save path; it runs the same full save as the immediate-save handlers.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            saveConfiguration();
        }
        /// <summary>
        /// Attached in the constructor after loading, so only user changes trigger a save.
        /// </summary>
        private void showhostinfoCHK_CheckStateChanged(object sender, System.EventArgs e)
        {
            saveConfiguration();
        }
		
        /// <summary>
        /// The admin login dialog is shown modally, and the unlock flag is read only after it
        /// closes, to choose which of the lock and unlock buttons is visible. Requires the standard
        /// feature; without it a warning is shown instead.
        /// </summary>
        private void unlockBT_Click(object sender, EventArgs e)
        {
            if (ConfigurationController.license.FeatureEnabled( CLicense.Feature.FEATURE_STANDARD))
            {
                AdminLogin adminL = new AdminLogin(this);
                adminL.ShowDialog(this);
                // The button state follows whatever flag the login left, so a cancelled login
                // keeps the unlock button showing.
                if (torraLia.ConfigurationController.clientConfig.aFieldsEnabled)
                {
                    this.unlockBT.Visible = false;
                    this.lockBT.Visible = true;
                }
                else
                {
                    this.unlockBT.Visible = true;
                    this.lockBT.Visible = false;
                }
            }
            else
            {
                MessageForm msgForm = new MessageForm(CTools.getTranslation("msg_licensed_enterprise_feature"), ICON.WARNING);
                msgForm.ShowDialog();
            }
        }

        /// <summary>
        /// Works the same as unlockBT_Click: after the modal login, the flag decides whether the
        /// lock or the unlock button is shown.
        /// </summary>
        private void lockBT_Click(object sender, EventArgs e)
        {
            if (ConfigurationController.license.FeatureEnabled( CLicense.Feature.FEATURE_STANDARD))
            {
                AdminLogin adminL = new AdminLogin(this);
                adminL.ShowDialog(this);
                if (ConfigurationController.clientConfig.aFieldsEnabled)
                {
                    this.unlockBT.Visible = false;
                    this.lockBT.Visible = true;
                }
                else
                {
                    this.unlockBT.Visible = true;
                    this.lockBT.Visible = false;
                }
            }
            else
            {
                MessageForm msgForm = new MessageForm(CTools.getTranslation("msg_licensed_enterprise_feature"), ICON.WARNING);
                msgForm.ShowDialog();
            }
        }

        private void simpleButton1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Any exception from building or sending the test mail, including a non-numeric port, is
        /// shown as one generic failure message.
        /// </summary>
        private void checkEmail_Click(object sender, EventArgs e)
        {
            try
            {
                parseEmailSettingsAndSendTest();
                MessageForm msgform = new MessageForm(CTools.getTranslation("msg_success_sending_email"), ICON.CHECKMARK);
                msgform.ShowDialog();
            }
            catch (Exception) 
            {
                MessageForm msgform = new MessageForm(CTools.getTranslation("msg_failed_sending_email"), ICON.WARNING);
                msgform.ShowDialog();
            }
            
        }

        /// <summary>
        /// Copies the typed SMTP values and template into sysConfig in memory only, without saving,
        /// and sends the test mail from the sender address to that same address. Any failure
        /// propagates to the caller.
        /// </summary>
        private void parseEmailSettingsAndSendTest()
        {
            try
            {
                // Parsed before anything else, so a bad port throws before sysConfig's server,
                // sender or template are changed.
                sysConfig.EmailServerPort = Convert.ToInt32(this.SMTPPortFld.Text);
                sysConfig.EMailServer = this.SMTPServerFld.Text;
                sysConfig.EmailSender = this.SMTPSenderFld.Text;

                sysConfig.HostNotificationEmailTemplate = string.Format("[subject]{0}[/subject][message]{1}[/message]", emailSubject.Text, emailBody.Text);

                torraLia.EmailController emailC = new torraLia.EmailController(sysConfig.EMailServer, sysConfig.EmailServerPort, sysConfig.EmailSender);
                // The sender address is also the recipient, so a successful test lands in the
                // sender's own mailbox.
                emailC.sendEmail(sysConfig.EmailSender, emailSubject.Text, emailBody.Text);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Sends a test SMS with the typed sender and body. Specific SMS exceptions get their own
        /// translated messages, and anything else shows its raw message.
        /// </summary>
        private void SMSTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The in-memory template is rebuilt with an empty sender; the sender actually used
                // for the test is passed separately below.
                sysConfig.HostNotificationSMSTemplate = string.Format("[sender]{0}[/sender][message]{1}[/message]", "", SMSBody.Text);
                torraLia.NotificationController notifyC = new torraLia.NotificationController();
                // Checked after the template update, so an empty number still changes the
                // in-memory template but sends nothing.
                if (SMSTestPhone.Text == string.Empty)
                {
                    MessageForm msgform = new MessageForm("Please enter a SMS number to send a test to", ICON.WARNING);
                    msgform.ShowDialog();
                    return;
                }
                // The account is validated before sending, so an invalid account or missing credit
                // is reported through the typed exceptions caught below.
                notifyC.validateSMSAccount();
                notifyC.sendSMSNotification(this.SMSTestPhone.Text, this.SMSSender.Text, SMSBody.Text);
                MessageForm m = new MessageForm(CTools.getTranslation("msg_sucess_sending_sms"), ICON.CHECKMARK);
                m.ShowDialog();
            }
            catch (torraLia.InvalidSMSAccountException)
            {
                MessageForm m = new MessageForm(CTools.getTranslation("msg_invalid_sms_account") ,ICON.WARNING);
                m.ShowDialog();
            }
            catch (torraLia.NoMoreSMSCreditException)
            {
                MessageForm m = new MessageForm(CTools.getTranslation("msg_valid_account_no_credit"), ICON.WARNING);
                m.ShowDialog();
            }
            catch (torraLia.GeneralSMSException smsEx)
            {
                MessageForm m = new MessageForm(CTools.getTranslation("msg_general_sms_error") + ": " + smsEx.Message, ICON.WARNING);
                m.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageForm m = new MessageForm(ex.Message, ICON.WARNING);
                m.ShowDialog();
            }
        }

        /// <summary>
        /// Closing keeps only what has already been saved; values typed since the last save are not
        /// written.
        /// </summary>
        private void closeBT_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        

        private void xtraTabPage3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void SMTPPortFld_TextChanged(object sender, EventArgs e)
        {

        }

        private void label14_Click(object sender, EventArgs e)
        {

        }

        private void emailBody_TextChanged(object sender, EventArgs e)
        {

        }

        private void testscannerBT_Click(object sender, EventArgs e)
        {

        }

        private void scannerCB_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void label31_Click(object sender, EventArgs e)
        {

        }

        private void activateSMSLBL_Click(object sender, EventArgs e)
        {

        }

        private void configForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a fixed web address in the system's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.tallerelonline.example");
            System.Diagnostics.Process.Start(sInfo);
        }
        private void choosePrinter_Click(object sender, EventArgs e)
        {
            // The dialog is bound to the print document, so its PrinterSettings hold the chosen
            // printer's name. Cancel keeps the configured printer.
            printDialog1.Document = this.printDocument1;
            if (printDialog1.ShowDialog() == DialogResult.OK)
                this.printerTextbox.Text = printDialog1.PrinterSettings.PrinterName.ToString();

        }

        /// <summary>
        /// Checks the typed key as soon as focus leaves the box and updates the error label. It
        /// also replaces the license in memory, although nothing is written to the database here.
        /// </summary>
        private void licenseKey_Leave(object sender, EventArgs e)
        {
            try
            {
                // A key that cannot be parsed raises LicenseKeyException, which is caught first
                // and reported as illegal; the other failures fall through to the general handler.
                torraLia.ConfigurationController.license = torraLia.CLicenseController.MakeLicenseFromLicenseString(this.licenseKey.Text);
                if (!torraLia.ConfigurationController.license.IsValid)
                {
                    throw new Exception("not valid");
                }
                if (torraLia.ConfigurationController.license.ExpireDate < DateTime.Now)
                {
                    throw new Exception("expired");
                }
                this.licenseErrorLB.Visible = false;
            }
            catch (torraLia.LicenseKeyException)
            {
                this.licenseErrorLB.Visible = true;
                this.licenseErrorLB.Text = CTools.getTranslation("msg_license_illegale");
            }
            catch (Exception)
            {
                this.licenseErrorLB.Visible = true;
                if (!torraLia.ConfigurationController.license.IsValid)
                {
                    this.licenseErrorLB.Text = CTools.getTranslation("msg_license_notvalid_input");
                }
                else
                {
                    this.licenseErrorLB.Text = CTools.getTranslation("msg_license_expired");
                }
            }
        }

        /// <summary>
        /// Only checking the box reacts: it warns that SMS is a paid add-on and opens the contact
        /// page. The loader detaches this handler so a stored true value does not trigger it.
        /// </summary>
        private void SMSNotificationChkYes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.SMSNotificationChkYes.Checked)
            {
                MessageForm msgForm = new MessageForm("Add-on feature - please contact talleRel to purchase SMS tokens", ICON.WARNING);
                msgForm.ShowDialog();
                // The address comes from evmeRo.Tools for the contact page type.
                System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo(evmeRo.Tools.GetWebLink(evmeRo.Tools.PAGETYPE.CONTACT));
                System.Diagnostics.Process.Start(sInfo);
            }
        }

        /// <summary>
        /// Deletes registrations before the chosen date after two separate Yes answers. Any other
        /// answer to either question does nothing.
        /// </summary>
        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Stored in the field for the worker; the confirmation text shows it in the short
                // date format.
                cleandatabaseDate = cleanDate.Value;

                QuestionPanel questForm = new QuestionPanel("Are you sure you want to do delete all registrations before " + cleandatabaseDate.ToShortDateString() + " ?", ICON.WARNING);
                DialogResult result = questForm.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    questForm = new QuestionPanel("This will not be reversible, meaning that all registration before the " + cleandatabaseDate.ToShortDateString() + " will be deleted - proceed?", ICON.WARNING);
                    result = questForm.ShowDialog();
                    if (result == DialogResult.Yes)
                    {
                        // Disabled before starting so it cannot be clicked again while the worker
                        // is busy; RunWorkerCompleted enables it again.
                        this.cleanupBT.Enabled = false;
                        cleanDBWorker.RunWorkerAsync();
                        
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void label56_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the interval box editable only while verification is ticked.
        /// </summary>
        private void safetyCB_CheckedChanged(object sender, EventArgs e)
        {
            safetyTB.Enabled = safetyCB.Checked;
        }

        private void cleanDBWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A failed cleanup shows its error instead.
            MessageForm msgform = e.Error != null ? new MessageForm(e.Error.Message, ICON.ERROR) : new MessageForm("Database cleaned", ICON.CHECKMARK);
            // Shown on the UI thread, since RunWorkerCompleted is raised on the thread that
            // started the worker.
            msgform.ShowDialog();
            // Re-enabled whether the cleanup succeeded or failed.
            this.cleanupBT.Enabled = true;

        }

        /// <summary>
        /// Runs on a background thread and reads only the stored cutoff date, touching no control.
        /// An exception here reaches RunWorkerCompleted through e.Error.
        /// </summary>
        private void cleanDBWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            torraLia.DomainDataController dh = new torraLia.DomainDataController();
            dh.CleanupDatabase(cleandatabaseDate);
        }

        /// <summary>
        /// The badge field becomes editable as soon as printing of the custom label is ticked.
        /// </summary>
        private void enableCustomPrintCHB_CheckedChanged(object sender, EventArgs e)
        {
            this.badgecolumn1.Enabled = this.enableCustomPrintCHB.Checked;
        }

        private void label59_Click(object sender, EventArgs e)
        {

        }
        
    }
}
