/*
 * Bulk-creates guest registrations from pasted or loaded delimited text. Each non-blank line
 * becomes one guest and one badge, and all of them share the host, card type, guest category,
 * location, alternate host name and period chosen on the form. The constructor fills every
 * dropdown and then seeds a default period; the companies pool must be loaded before the host
 * dropdown, because host labels read it. On OK, moveOKButton_Click validates the period and calls
 * import, which splits the text into lines and fields, maps fields to roles through getValue using
 * the four column dropdowns, and stores each line through saveBadge. Lines that fail stay in the
 * text box, and a count summary comes back as an exception message that the click handler shows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace TestCtrl.panels
{
	/// <summary>
	/// Summary description for goFromMeetingConfiguration.
	/// </summary>
	public class importRegistrationsForm : Form
	{
        /// <summary>
        /// Column roles offered in each column dropdown. Their integer values (FIRSTNAME 0 through
        /// IGNORE 5) are stored as strings in the dropdown rows and compared back with
        /// Convert.ToInt32 in getValue.
        /// </summary>
        public enum ColumnDefintions
        {
            FIRSTNAME,
            LASTNAME,
            FULLNAME,
            COMPANY,
            NOTE,
            IGNORE
        }
        private Joaqs.UI.XpButton moveOKButton;
        private Joaqs.UI.InputTextBox startTime;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Joaqs.UI.XpDateTimePicker startDatePicker;
        private Joaqs.UI.XpDateTimePicker endDatePicker;
        private Label timeLb;
        private Label inperiodeLb;
        private Label label1;
        private Label label2;
        private Joaqs.UI.InputTextBox endTime;
        public belraTro.talleRelComboBox locationDD;
        private Label label3;
        private Label label4;
        private Label label5;
        public belraTro.talleRelComboBox guestCardTypedd;
        public belraTro.talleRelComboBox guestCategorydd;
        private Label label7;
        public belraTro.talleRelComboBox hostnamedd;
        private Label label8;
        private Label label9;
        public belraTro.talleRelComboBox seperatorDD;
        public belraTro.talleRelComboBox column1DD;
        public belraTro.talleRelComboBox column2DD;
        public belraTro.talleRelComboBox column3DD;
        public belraTro.talleRelComboBox column4DD;
        private TextBox sourcedataFld;
        private Joaqs.UI.XpButton loadBT;
        private Joaqs.UI.XpButton closeBT;
        private Joaqs.UI.InputTextBox showasFLD;
        private Label label6;
        private Label label10;
        private Joaqs.UI.XpCheckBox showoninfoCB;

        /// <summary>
        /// Company names keyed by company id, used only to append a company to host labels in
        /// populateHostDropdown; replaced during construction and each time the form becomes
        /// visible.
        /// </summary>
        private Hashtable aCompaniesPool = new Hashtable();

        /// <summary>
        /// The order of steps matters: controls must exist before any population, and the companies
        /// pool must be filled before populateHostDropdown reads it.
        /// </summary>
        public importRegistrationsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // update pool
            updateCompaniesPool();
            

            // Location
            this.populateLocationDropDown();

            // Card
            this.populateCardTypeDropDown();

            // Category
            this.populateGuestCategoryDropdown();

			// Host
			this.populateHostDropdown();

            // The separator and column dropdowns are filled from tables built in code, so these
            // two calls need no data access.
            populateSeperatorDropdown();
            populateDefinitionColumns();


            // Periode
            this.startDatePicker.Value = DateTime.Now;
            // Setting startDatePicker.Value first fires startDatePicker_ValueChanged, which copies
            // it into endDatePicker; this line then overrides that copy with a value one hour
            // later.
            this.endDatePicker.Value = DateTime.Now.AddHours(1);
            try
            {
                // round time to next hour
                DateTime hour = DateTime.Now.AddHours(1);
                // Subtracting the minutes lands on the whole hour after now: at 14:37 the value
                // becomes 15:37 and then 15:00, giving a start of 15:00 and an end of 16:00.
                // Seconds remain, but ToShortTimeString does not show them.
                hour = hour.AddMinutes(-hour.Minute);
                // Setting startTime.Text fires startTime_TextChanged, which copies it into
                // endTime, so endTime must be assigned after this line or it would be overwritten.
                this.startTime.Text = hour.ToShortTimeString();
                this.endTime.Text = hour.AddHours(1).ToShortTimeString();
            }
            catch
            {
                this.startTime.Text = DateTime.Now.ToShortTimeString();
                this.endTime.Text = DateTime.Now.AddHours(1).ToShortTimeString();
            }

            // The checkbox only starts from the client configuration; import uses whatever state
            // the user leaves it in.
            this.showoninfoCB.Checked = torraLia.ConfigurationController.clientConfig.ShowOnInfoSystem;
		}
        /// <summary>
        /// Gives the four columns the default mapping first name, last name, company, ignore. The
        /// selected values are the enum integers as strings, matching the value column built by
        /// populateColumnDefinitionDropdown.
        /// </summary>
        private void populateDefinitionColumns()
        {
            // DD
            this.populateColumnDefinitionDropdown(this.column1DD);
            this.column1DD.SelectedValue = ((int)ColumnDefintions.FIRSTNAME).ToString();

            this.populateColumnDefinitionDropdown(this.column2DD);
            this.column2DD.SelectedValue = ((int)ColumnDefintions.LASTNAME).ToString();

            this.populateColumnDefinitionDropdown(this.column3DD);
            this.column3DD.SelectedValue = ((int)ColumnDefintions.COMPANY).ToString();

            this.populateColumnDefinitionDropdown(this.column4DD);
            this.column4DD.SelectedValue = ((int)ColumnDefintions.IGNORE).ToString();

        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called through Dispose, not from
			// finalization; the base call runs in both cases.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(importRegistrationsForm));
            this.closeBT = new Joaqs.UI.XpButton();
            this.moveOKButton = new Joaqs.UI.XpButton();
            this.startTime = new Joaqs.UI.InputTextBox();
            this.startDatePicker = new Joaqs.UI.XpDateTimePicker();
            this.endDatePicker = new Joaqs.UI.XpDateTimePicker();
            this.timeLb = new Label();
            this.inperiodeLb = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.endTime = new Joaqs.UI.InputTextBox();
            this.locationDD = new belraTro.talleRelComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.guestCardTypedd = new belraTro.talleRelComboBox();
            this.label5 = new Label();
            this.guestCategorydd = new belraTro.talleRelComboBox();
            this.label7 = new Label();
            this.hostnamedd = new belraTro.talleRelComboBox();
            this.sourcedataFld = new TextBox();
            this.label8 = new Label();
            this.column1DD = new belraTro.talleRelComboBox();
            this.label9 = new Label();
            this.seperatorDD = new belraTro.talleRelComboBox();
            this.column2DD = new belraTro.talleRelComboBox();
            this.column3DD = new belraTro.talleRelComboBox();
            this.column4DD = new belraTro.talleRelComboBox();
            this.loadBT = new Joaqs.UI.XpButton();
            this.showasFLD = new Joaqs.UI.InputTextBox();
            this.label6 = new Label();
            this.label10 = new Label();
            this.showoninfoCB = new Joaqs.UI.XpCheckBox();
            this.SuspendLayout();
            this.closeBT.AccessibleDescription = null;
            this.closeBT.AccessibleName = null;
            resources.ApplyResources(this.closeBT, "closeBT");
            this.closeBT.BackgroundImage = null;
            this.closeBT.Font = null;
            this.closeBT.Name = "closeBT";
            this.closeBT.Click += new System.EventHandler(this.closeBT_Click);
            this.moveOKButton.AccessibleDescription = null;
            this.moveOKButton.AccessibleName = null;
            resources.ApplyResources(this.moveOKButton, "moveOKButton");
            this.moveOKButton.BackgroundImage = null;
            this.moveOKButton.Font = null;
            this.moveOKButton.Name = "moveOKButton";
            this.moveOKButton.Click += new System.EventHandler(this.moveOKButton_Click);

            this.startTime.AccessibleDescription = null;
            this.startTime.AccessibleName = null;
            resources.ApplyResources(this.startTime, "startTime");
            this.startTime.BackgroundImage = null;
            this.startTime.Name = "startTime";
            this.startTime.TextChanged += new System.EventHandler(this.startTime_TextChanged);
            this.startTime.Leave += new System.EventHandler(this.startTime_Leave);

            this.startDatePicker.AccessibleDescription = null;
            this.startDatePicker.AccessibleName = null;
            resources.ApplyResources(this.startDatePicker, "startDatePicker");
            this.startDatePicker.BackgroundImage = null;
            this.startDatePicker.CalendarFont = null;
            this.startDatePicker.CustomFormat = null;
            this.startDatePicker.Font = null;
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.ValueChanged += new System.EventHandler(this.startDatePicker_ValueChanged);
            this.endDatePicker.AccessibleDescription = null;
            this.endDatePicker.AccessibleName = null;
            resources.ApplyResources(this.endDatePicker, "endDatePicker");
            this.endDatePicker.BackgroundImage = null;
            this.endDatePicker.CalendarFont = null;
            this.endDatePicker.CustomFormat = null;
            this.endDatePicker.Font = null;
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Name = "endDatePicker";
            this.timeLb.AccessibleDescription = null;
            this.timeLb.AccessibleName = null;
            resources.ApplyResources(this.timeLb, "timeLb");
            this.timeLb.BackColor = System.Drawing.Color.Transparent;
            this.timeLb.Font = null;
            this.timeLb.Name = "timeLb";
            this.inperiodeLb.AccessibleDescription = null;
            this.inperiodeLb.AccessibleName = null;
            resources.ApplyResources(this.inperiodeLb, "inperiodeLb");
            this.inperiodeLb.BackColor = System.Drawing.Color.Transparent;
            this.inperiodeLb.Font = null;
            this.inperiodeLb.Name = "inperiodeLb";
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.endTime.AccessibleDescription = null;
            this.endTime.AccessibleName = null;
            resources.ApplyResources(this.endTime, "endTime");
            this.endTime.BackgroundImage = null;
            this.endTime.Name = "endTime";
            this.endTime.Leave += new System.EventHandler(this.endTime_Leave);
            this.locationDD.AccessibleDescription = null;
            this.locationDD.AccessibleName = null;
            resources.ApplyResources(this.locationDD, "locationDD");
            this.locationDD.BackgroundImage = null;
            this.locationDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationDD.Font = null;
            this.locationDD.Items.AddRange(new object[] {
            resources.GetString("locationDD.Items"),
            resources.GetString("locationDD.Items1"),
            resources.GetString("locationDD.Items2")});
            this.locationDD.Name = "locationDD";
            this.locationDD.ReadOnly = false;
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = null;
            this.label3.Name = "label3";
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = null;
            this.label4.Name = "label4";
            this.guestCardTypedd.AccessibleDescription = null;
            this.guestCardTypedd.AccessibleName = null;
            resources.ApplyResources(this.guestCardTypedd, "guestCardTypedd");
            this.guestCardTypedd.BackgroundImage = null;
            this.guestCardTypedd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.guestCardTypedd.Font = null;
            this.guestCardTypedd.Items.AddRange(new object[] {
            resources.GetString("guestCardTypedd.Items"),
            resources.GetString("guestCardTypedd.Items1"),
            resources.GetString("guestCardTypedd.Items2")});
            this.guestCardTypedd.Name = "guestCardTypedd";
            this.guestCardTypedd.ReadOnly = false;
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.guestCategorydd.AccessibleDescription = null;
            this.guestCategorydd.AccessibleName = null;
            resources.ApplyResources(this.guestCategorydd, "guestCategorydd");
            this.guestCategorydd.BackgroundImage = null;
            this.guestCategorydd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.guestCategorydd.Font = null;
            this.guestCategorydd.Items.AddRange(new object[] {
            resources.GetString("guestCategorydd.Items"),
            resources.GetString("guestCategorydd.Items1"),
            resources.GetString("guestCategorydd.Items2")});
            this.guestCategorydd.Name = "guestCategorydd";
            this.guestCategorydd.ReadOnly = false;
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = null;
            this.label7.Name = "label7";
            this.hostnamedd.AccessibleDescription = null;
            this.hostnamedd.AccessibleName = null;
            resources.ApplyResources(this.hostnamedd, "hostnamedd");
            this.hostnamedd.BackgroundImage = null;
            this.hostnamedd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hostnamedd.Font = null;
            this.hostnamedd.Items.AddRange(new object[] {
            resources.GetString("hostnamedd.Items"),
            resources.GetString("hostnamedd.Items1"),
            resources.GetString("hostnamedd.Items2")});
            this.hostnamedd.Name = "hostnamedd";
            this.hostnamedd.ReadOnly = false;
            this.sourcedataFld.AccessibleDescription = null;
            this.sourcedataFld.AccessibleName = null;
            resources.ApplyResources(this.sourcedataFld, "sourcedataFld");
            this.sourcedataFld.BackgroundImage = null;
            this.sourcedataFld.Font = null;
            this.sourcedataFld.Name = "sourcedataFld";
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = null;
            this.label8.Name = "label8";
            this.column1DD.AccessibleDescription = null;
            this.column1DD.AccessibleName = null;
            resources.ApplyResources(this.column1DD, "column1DD");
            this.column1DD.BackgroundImage = null;
            this.column1DD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.column1DD.Font = null;
            this.column1DD.Items.AddRange(new object[] {
            resources.GetString("column1DD.Items"),
            resources.GetString("column1DD.Items1"),
            resources.GetString("column1DD.Items2")});
            this.column1DD.Name = "column1DD";
            this.column1DD.ReadOnly = false;
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = null;
            this.label9.Name = "label9";
            this.seperatorDD.AccessibleDescription = null;
            this.seperatorDD.AccessibleName = null;
            resources.ApplyResources(this.seperatorDD, "seperatorDD");
            this.seperatorDD.BackgroundImage = null;
            this.seperatorDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.seperatorDD.Font = null;
            this.seperatorDD.Items.AddRange(new object[] {
            resources.GetString("seperatorDD.Items"),
            resources.GetString("seperatorDD.Items1"),
            resources.GetString("seperatorDD.Items2")});
            this.seperatorDD.Name = "seperatorDD";
            this.seperatorDD.ReadOnly = false;
            this.column2DD.AccessibleDescription = null;
            this.column2DD.AccessibleName = null;
            resources.ApplyResources(this.column2DD, "column2DD");
            this.column2DD.BackgroundImage = null;
            this.column2DD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.column2DD.Font = null;
            this.column2DD.Items.AddRange(new object[] {
            resources.GetString("column2DD.Items"),
            resources.GetString("column2DD.Items1"),
            resources.GetString("column2DD.Items2")});
            this.column2DD.Name = "column2DD";
            this.column2DD.ReadOnly = false;
            this.column3DD.AccessibleDescription = null;
            this.column3DD.AccessibleName = null;
            resources.ApplyResources(this.column3DD, "column3DD");
            this.column3DD.BackgroundImage = null;
            this.column3DD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.column3DD.Font = null;
            this.column3DD.Items.AddRange(new object[] {
            resources.GetString("column3DD.Items"),
            resources.GetString("column3DD.Items1"),
            resources.GetString("column3DD.Items2")});
            this.column3DD.Name = "column3DD";
            this.column3DD.ReadOnly = false;
            this.column4DD.AccessibleDescription = null;
            this.column4DD.AccessibleName = null;
            resources.ApplyResources(this.column4DD, "column4DD");
            this.column4DD.BackgroundImage = null;
            this.column4DD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.column4DD.Font = null;
            this.column4DD.Items.AddRange(new object[] {
            resources.GetString("column4DD.Items"),
            resources.GetString("column4DD.Items1"),
            resources.GetString("column4DD.Items2")});
            this.column4DD.Name = "column4DD";
            this.column4DD.ReadOnly = false;
            this.loadBT.AccessibleDescription = null;
            this.loadBT.AccessibleName = null;
            resources.ApplyResources(this.loadBT, "loadBT");
            this.loadBT.BackgroundImage = null;
            this.loadBT.Font = null;
            this.loadBT.Name = "loadBT";
            this.loadBT.TabStop = false;
            this.loadBT.Click += new System.EventHandler(this.loadBT_Click);
            this.showasFLD.AccessibleDescription = null;
            this.showasFLD.AccessibleName = null;
            resources.ApplyResources(this.showasFLD, "showasFLD");
            this.showasFLD.BackgroundImage = null;
            this.showasFLD.Name = "showasFLD";
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = null;
            this.label6.Name = "label6";
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = null;
            this.label10.Name = "label10";
            this.showoninfoCB.AccessibleDescription = null;
            this.showoninfoCB.AccessibleName = null;
            resources.ApplyResources(this.showoninfoCB, "showoninfoCB");
            this.showoninfoCB.BackColor = System.Drawing.Color.Transparent;
            this.showoninfoCB.BackgroundImage = null;
            this.showoninfoCB.Font = null;
            this.showoninfoCB.Name = "showoninfoCB";
            this.showoninfoCB.UseVisualStyleBackColor = false;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.LightSteelBlue;
            this.BackgroundImage = null;
            this.Controls.Add(this.label10);
            this.Controls.Add(this.showoninfoCB);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.showasFLD);
            this.Controls.Add(this.loadBT);
            this.Controls.Add(this.column4DD);
            this.Controls.Add(this.column3DD);
            this.Controls.Add(this.column2DD);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.seperatorDD);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.column1DD);
            this.Controls.Add(this.sourcedataFld);
            this.Controls.Add(this.endTime);
            this.Controls.Add(this.startTime);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.hostnamedd);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.guestCategorydd);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.guestCardTypedd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.locationDD);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.inperiodeLb);
            this.Controls.Add(this.timeLb);
            this.Controls.Add(this.closeBT);
            this.Controls.Add(this.moveOKButton);
            this.Controls.Add(this.startDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "importRegistrationsForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.importRegistrationsForm_Paint);
            this.VisibleChanged += new System.EventHandler(this.importRegistrationsForm_VisibleChanged);
            this.Load += new System.EventHandler(this.moveRegistrationsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    
        private void moveRegistrationsForm_Load(object sender, EventArgs e)
        {
        
        }
		#endregion
        /// <summary>
        /// A new DomainDataController is created per call, as in every method here that reads or
        /// writes data.
        /// </summary>
        private void updateCompaniesPool()
        {
            // update pool
            torraLia.DomainDataController dc = new torraLia.DomainDataController();
            // After the clear, the field is pointed at the Hashtable that
            // getAllCompaniesAsHashtable returns, so the cleared table is no longer used.
            aCompaniesPool.Clear();
            aCompaniesPool = dc.getAllCompaniesAsHashtable(false);
        }

		private void populateHostDropdown()
		{
			// HOST
            try
            { 
            
                torraLia.DomainDataController dc = new torraLia.DomainDataController();
                DataSet aHostcardDataSet = dc.getAllHostsDataSet();
                // Rewrites each row's firstname column into the display label: first "Aa" and last
                // "Bb" give "Aa Bb", and with more than one company in the pool the company name
                // is added in brackets.
                foreach (DataRow aRow in aHostcardDataSet.Tables[0].Rows)
                {
                    // update hostname
                    aRow["firstname"] = aRow["firstname"].ToString() + " " + aRow["lastname"].ToString();

                    // update company name 
                    // We only want to show company name when there is more than one company in the pool
                    try
                    {
                        if (aCompaniesPool.Count > 1)
                        {
                            // The Hashtable indexer yields null for an absent id, so an unknown
                            // company leaves empty brackets. Conversion errors, such as a DBNull
                            // company_id, are swallowed and leave the label without a company.
                            aRow["firstname"] += " (" + aCompaniesPool[Convert.ToInt32(aRow["company_id"])] + ")";
                        }
                    }
                    catch (System.Exception)
                    {
                        // else nothing..
                        
                    }

                }

                // Binds after the labels are rewritten, so the dropdown shows the combined text
                // while user_id stays the value.
                this.hostnamedd.DataSource = aHostcardDataSet.Tables[0].DefaultView;
                this.hostnamedd.DisplayMember = "firstname";
                this.hostnamedd.ValueMember = "user_id";

                // Preselects the user from the client configuration as host.
                this.hostnamedd.SelectedValue = torraLia.ConfigurationController.clientConfig.UserId;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("populateHostDD:" + ex.Message);
                // Logs, then rethrows, so a failure here propagates out of the constructor.
                throw;
            }
			
		}
        private void populateLocationDropDown()
        {
            torraLia.DomainDataController dc = new torraLia.DomainDataController();
            DataSet ds = dc.getAllLocations();
            this.locationDD.DataSource = ds.Tables[0].DefaultView;
            this.locationDD.DisplayMember = "name";
            this.locationDD.ValueMember = "location_id";
            // Preselects the reception location from the client configuration, passed in its
            // string form.
            this.locationDD.SelectedValue = torraLia.ConfigurationController.clientConfig.ReceptionLocationId.ToString();
        }
		
        /// <summary>
        /// Unlike the location and host dropdowns, no card type is preselected from configuration.
        /// </summary>
        private void populateCardTypeDropDown()
		{
			torraLia.DomainDataController dc = new torraLia.DomainDataController();
			DataSet ds = dc.getAllCardTypesDataSet();
			this.guestCardTypedd.DataSource = ds.Tables[0].DefaultView;
			this.guestCardTypedd.DisplayMember = "name";
			this.guestCardTypedd.ValueMember = "cardtype_id";
		}

        /// <summary>
        /// Populates the category dd with existing guest categories
        /// As well as ensure that pSelectedGuestCategory is showed in dropdown.. (even though this guestcategory is deleted) (Bug #2180)
        /// </summary>
        private void populateGuestCategoryDropdown()
        {

            // Falls back to 0 when SelectedValue is null or does not convert, as happens during
            // construction before the dropdown is bound.
            int iCurrentGuestCategory = 0;
            try
            {
                // remember current selected value (before populating) 
                iCurrentGuestCategory = Convert.ToInt32(this.guestCategorydd.SelectedValue.ToString());
            }
            catch (Exception)
            {
            }


            // Passing null rebuilds the list without appending an extra category.
            this.populateGuestCategoryDropdown(null);

            // set-value again
            this.guestCategorydd.SelectedValue = iCurrentGuestCategory;
        }

        /// <summary>
        /// Rebinds the category dropdown to all categories. When pGuestCategory is given, a row for
        /// it is appended with deleted set to false, so a category absent from the returned list
        /// can still be shown and selected.
        /// </summary>
        private void populateGuestCategoryDropdown(torraLia.CGuestCategory pGuestCategory)
        {
            torraLia.DomainDataController dc = new torraLia.DomainDataController();

            DataSet ds = dc.getAllGuestCategoriesDataSet();

            // inject deleted?
            if (pGuestCategory != null)
            {
                DataRow nRow = ds.Tables[0].NewRow();
                nRow["guestcategory_id"] = pGuestCategory.Id;
                nRow["name"] = pGuestCategory.Name;
                nRow["deleted"] = false;
                ds.Tables[0].Rows.Add(nRow);




            }

            this.guestCategorydd.DataSource = ds.Tables[0].DefaultView;
            this.guestCategorydd.DisplayMember = "name";
            this.guestCategorydd.ValueMember = "guestcategory_id";
        }
		#region change periode
		/// <summary>
		/// Keeps the end date equal to the start date whenever the start date changes, so a later
		/// end date has to be picked afterwards.
		/// </summary>
		private void startDatePicker_ValueChanged( object sender, EventArgs e )
		{
			this.endDatePicker.Value = this.startDatePicker.Value;
		}

		/// <summary>
		/// Mirrors each change of the start time into the end time; startTime_Leave later replaces
		/// the end time with start plus one hour.
		/// </summary>
		private void startTime_TextChanged( object sender, EventArgs e )
		{	
			this.endTime.Text = this.startTime.Text;
		}

		/// <summary>
		/// Normalises the start time when the field is left and sets the end one hour later; for
		/// example, a start of 9:30 gives an end of 10:30, both in the short-time format of the
		/// current culture.
		/// </summary>
		private void startTime_Leave( object sender, EventArgs e )
		{
			DateTime tid;

			try
			{
				tid = System.DateTime.Now;
				try
				{
					tid = System.DateTime.Parse( this.startTime.Text );
				}
				catch( Exception )
				{
					// forsøg at formatere.. da regionalsettings ikke altid vil virke korrekt ift. 12/24 timers længde
					string s = TestCtrl.CTools.formatTime( this.startTime.Text );
					// If this second parse also fails, the outer catch returns focus to the field
					// and shows the msg_time_format text; the field keeps what was typed, because
					// Text is only set after a successful parse.
					tid = System.DateTime.Parse( s );
				}

				this.startTime.Text = tid.ToShortTimeString();
				this.endTime.Text = tid.AddHours( 1 ).ToShortTimeString();
			}
			catch( Exception )
			{
				this.startTime.Focus();
				System.Windows.Forms.MessageBox.Show( TestCtrl.CTools.getTranslation( "msg_time_format" ) );
			}
		}

		/// <summary>
		/// Same normalisation as startTime_Leave, but only for the end time; the start time is left
		/// untouched.
		/// </summary>
		private void endTime_Leave( object sender, EventArgs e )
		{
			DateTime tid;

			try
			{
				tid = System.DateTime.Now;
				try
				{
					tid = System.DateTime.Parse( this.endTime.Text );
				}
				catch( Exception )
				{
					string s = TestCtrl.CTools.formatTime( this.endTime.Text );
					tid = System.DateTime.Parse( s );
				}

				this.endTime.Text = tid.ToShortTimeString();
			}
			catch( Exception )
			{
				this.endTime.Focus();
				System.Windows.Forms.MessageBox.Show( TestCtrl.CTools.getTranslation( "msg_time_format" ) );
			}
		}
		#endregion
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="pLocationId"></param>
        /// <param name="pStartDateTime"></param>
        /// <param name="pEndDateTime"></param>
        /// <param name="pShowOnInfoSystem"></param>
        public void import(torraLia.CHost pHost, long pCardTypeId, long pGuestCategoryId, long pLocationId, string pAlternateHostname, 
            DateTime pStartDateTime, DateTime pEndDateTime, bool pShowOnInfoSystem)
        {
            // Trim removes surrounding whitespace, so text made only of blanks or newlines counts
            // as no data.
            string sData = this.sourcedataFld.Text.Trim();
            if (sData == "")
            {
                throw new Exception("no data imported");
            }

            // Splits on '\n' only. A '\r' left by Windows line endings stays at the end of the
            // line's last field and is removed by the Trim applied to each extracted value.
            char[] lineSeperator = { '\n' };
            // The value is a one-character string from populateSeperatorDropdown (comma, semicolon
            // or tab), so the array holds one separator.
            char[] columnSeperator = this.seperatorDD.SelectedValue.ToString().ToCharArray();
            // split data into lines
            string[] lines = sData.Split(lineSeperator);
            long iNoOfLinesSuccesfull = 0;
            // The total starts at all lines and drops for each blank line, so the success check
            // counts only non-blank lines: five lines with one blank and one failure give a total
            // of 4 and 3 successful.
            long iNoOfLinesTotal = lines.Length;
            string sLinesFailing = "";
            foreach (string line in lines)
            {
                try
                {
                    // Blank lines are skipped and never counted as failures.
                    if (line.Trim() == "")
                    {
                        iNoOfLinesTotal--;
                        continue;
                    }
                    // get fields from line
                    string[] dataArray = line.Split(columnSeperator);


                    // ** evaluate each data
                    // **
                    string sFullname = this.getValue(ColumnDefintions.FULLNAME, dataArray).Trim();

                    // first and lastname is sometimes lumped together - lets sort it out!
                    string sFirstname = this.getValue(ColumnDefintions.FIRSTNAME, dataArray).Trim();
                    // Each getValue call returns "" when no column is mapped to that role, and
                    // throws when the mapped field index is past the end of the line, which fails
                    // the whole line.
                    string sLastname = this.getValue(ColumnDefintions.LASTNAME, dataArray).Trim();
                    string sCompany = this.getValue(ColumnDefintions.COMPANY, dataArray).Trim();
                    string sNote = this.getValue(ColumnDefintions.NOTE, dataArray).Trim();

                    // split raw-name
                    if (sFirstname == "")
                    {
                        // The full-name column is used only when no first name was found; a line
                        // with neither is counted as failed.
                        if (sFullname == "")
                        {
                            // hmmm
                            throw new Exception("A name is required");
                        }

                        // Splits on single spaces, so "Aa Bb Cc" gives first name "Aa Bb" and last
                        // name "Cc", while a one-word name gives an empty first name. Any
                        // separately mapped last name is overwritten here.
                        string[] aNames = sFullname.Split(new char[] { ' ' });

                        // assume first = all-except last
                        for (int i = 0; i < aNames.Length - 1; i++)
                        {
                            sFirstname += (sFirstname == "") ? aNames[i] : " " + aNames[i];
                        }

                        // assume last = last index
                        sLastname = aNames[aNames.Length - 1];

                    }

                    // debug
                    System.Diagnostics.Trace.WriteLine("firstname:" + sFirstname);
                    // These trace lines only log the extracted values and do not affect the
                    // import.
                    System.Diagnostics.Trace.WriteLine("lastname:" + sLastname);
                    System.Diagnostics.Trace.WriteLine("fullname:" + sFullname);
                    System.Diagnostics.Trace.WriteLine("company:" + sCompany);
                    System.Diagnostics.Trace.WriteLine("note:" + sNote);

                    // ** 
                    // ** save badge
                    this.saveBadge(pHost, pAlternateHostname, pCardTypeId, pGuestCategoryId, pLocationId, 
                        sFirstname, sLastname, sCompany, sNote, pStartDateTime, pEndDateTime, pShowOnInfoSystem);
                    // A line is counted only after saveBadge returns without throwing.
                    iNoOfLinesSuccesfull++;
                }
                catch (Exception ex)
                {
                    // Any exception for a line, whether from a short line, a missing name, a bad
                    // period or a save, appends the raw line to sLinesFailing, one per line, so
                    // the user can correct the lines and import them again.
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                    if (sLinesFailing == "")
                        sLinesFailing = line;
                    else
                        sLinesFailing += System.Environment.NewLine + line;
                }
            }

            // Result
            if (iNoOfLinesSuccesfull == iNoOfLinesTotal)
            {
                // succes
                string sMsg = TestCtrl.CTools.getTranslation("msg_import_successfully").Replace("_*_", iNoOfLinesSuccesfull.ToString());

                // Both the success message and the partial-failure message fill the "_*_"
                // placeholder in translated text with a count.
                System.Windows.Forms.MessageBox.Show(sMsg);
                // The input is cleared only when every non-blank line was stored, so pressing OK
                // again does not import them twice.
                this.sourcedataFld.Text = "";
            }
            else
            {
                // some lines failed..

                long iNoOfLinesFailed = iNoOfLinesTotal - iNoOfLinesSuccesfull;

                // leave failed lines in the textarea
                this.sourcedataFld.Text = sLinesFailing;


                string sMsg = TestCtrl.CTools.getTranslation("msg_import_successfully").Replace("_*_", iNoOfLinesSuccesfull.ToString());
                sMsg += System.Environment.NewLine + TestCtrl.CTools.getTranslation("msg_import_error").Replace("_*_", iNoOfLinesFailed.ToString());

                // Reports a partial result as an exception; moveOKButton_Click catches it and
                // shows the message, while lines already saved stay saved.
                throw new Exception(sMsg);
            }
        }
        /// <summary>
        /// Saves a badge
        /// </summary>
        /// <param name="pHost"></param>
        /// <param name="pAlternateHostname"></param>
        /// <param name="pCardTypeId"></param>
        /// <param name="pGuestCategoryId"></param>
        /// <param name="pLocationId"></param>
        /// <param name="pFirstname"></param>
        /// <param name="pLastname"></param>
        /// <param name="pCompany"></param>
        /// <param name="pNote"></param>
        /// <param name="pStartDateTime"></param>
        /// <param name="pEndDateTime"></param>
        /// <param name="pShowOnInfoSystem"></param>
        private void saveBadge(torraLia.CHost pHost, string pAlternateHostname, long pCardTypeId, long pGuestCategoryId, long pLocationId,
                string pFirstname, string pLastname, string pCompany, string pNote, DateTime pStartDateTime, DateTime pEndDateTime, bool pShowOnInfoSystem)
        {
            //
            torraLia.DomainDataController dc = new torraLia.DomainDataController();
            torraLia.CGuest oGuest = dc.newGuest();
            torraLia.CBadge oBadge = dc.createBadge();

            oGuest.Firstname = pFirstname;
            oGuest.Lastname = pLastname;
            oGuest.Company = pCompany;

            oBadge.HostId = pHost.Id;

            // The badge takes the guest's Id as it reads at this point, before saveGuest runs.
            oBadge.ParticipantId = oGuest.Id;

            // new stuff
            oBadge.ExpectedCheckInLocationId = pLocationId;
            oBadge.ShowOnInfoSystem = pShowOnInfoSystem;

            // Dates
            DateTime startDate = pStartDateTime;
            DateTime endDate = pEndDateTime;

            // Checked before saveGuest, so a line with a bad period stores nothing.
            if (endDate <= startDate)
            {
                throw new Exception("msg_arrival_less_than_departure");
            }

            // The guest is written before the badge; nothing here undoes saveGuest if the later
            // dc.saveBadge call throws.
            dc.saveGuest(oGuest);


            
            oBadge.Note = pNote;
                
            oBadge.AlternateHostName = pAlternateHostname;



            oBadge.BadgeStartDate = startDate;
            oBadge.BadgeEndDate = endDate;
            oBadge.GuestCategoryId = pGuestCategoryId;
            oBadge.CardTypeId = pCardTypeId;

            dc.saveBadge(oBadge);
        }

        /// <summary>
        /// Finds which of the four column dropdowns maps to pColDef. Checks run in order and later
        /// matches overwrite earlier ones, so if columns 2 and 4 are both set to COMPANY, field
        /// index 3 is used.
        /// </summary>
        private string getValue(ColumnDefintions pColDef, string[] pDataArray)
        {
            string sReturn = "";
            int iResultDataIndex = -1;

            // check column-1
            if (Convert.ToInt32(this.column1DD.SelectedValue) == (int)pColDef)
            {
                iResultDataIndex = 0;
            }

            // check column-2
            if (Convert.ToInt32(this.column2DD.SelectedValue) == (int)pColDef)
            {
                iResultDataIndex = 1;
            }


            // check column-3
            if (Convert.ToInt32(this.column3DD.SelectedValue) == (int)pColDef)
            {
                iResultDataIndex = 2;
            }


            // check column-4
            if (Convert.ToInt32(this.column4DD.SelectedValue) == (int)pColDef)
            {
                iResultDataIndex = 3;
            }

            // An index of -1 means no column is mapped to the role, and "" is returned; IGNORE has
            // no case in the switch, so it also yields "".
            if (iResultDataIndex != -1)
            {
                switch (pColDef.ToString())
                {
                    case "FIRSTNAME":
                        // Indexing past the end of pDataArray throws IndexOutOfRangeException, for
                        // example on a two-field line when column 3 is mapped.
                        sReturn = pDataArray[iResultDataIndex].ToString();
                        break;
                    case "LASTNAME":
                        sReturn = pDataArray[iResultDataIndex].ToString();
                        break;
                    case "FULLNAME":
                        sReturn = pDataArray[iResultDataIndex].ToString();
                        break;
                    case "COMPANY":
                        sReturn = pDataArray[iResultDataIndex].ToString();
                        break;
                    case "NOTE":
                        sReturn = pDataArray[iResultDataIndex].ToString();
                        break;
                    default:
                        break;
                }
            }

            return sReturn;

        }

        /// <summary>
        /// Builds a name/value table with translated labels; the value column holds the actual
        /// separator character that import reads through SelectedValue.
        /// </summary>
        private void populateSeperatorDropdown()
        {
            DataSet aSeperatorDataSet = new DataSet();
            DataTable aSeperatorTable = new DataTable();
            aSeperatorDataSet.Tables.Add(aSeperatorTable);

            // columns
            aSeperatorTable.Columns.Add("name");
            aSeperatorTable.Columns.Add("value");


            DataRow dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("std_comma");
            dRow["value"] = ",";
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("std_semicolon");
            dRow["value"] = ";";
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("std_tab");
            dRow["value"] = "\t";
            aSeperatorTable.Rows.Add(dRow);

            // Binds the DataTable itself rather than a view; ValueMember "value" is what import
            // reads.
            this.seperatorDD.DataSource = aSeperatorDataSet.Tables[0];
            this.seperatorDD.DisplayMember = "name";
            this.seperatorDD.ValueMember = "value";
        }

        /// <summary>
        /// Each call builds a fresh table, so the four column dropdowns get independent bindings
        /// and selections.
        /// </summary>
        private void populateColumnDefinitionDropdown(belraTro.talleRelComboBox pColumnDefinitionDD)
        {
            DataSet aSeperatorDataSet = new DataSet();
            DataTable aSeperatorTable = new DataTable();
            aSeperatorDataSet.Tables.Add(aSeperatorTable);

            // columns
            aSeperatorTable.Columns.Add("name");
            aSeperatorTable.Columns.Add("value");


            DataRow dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_firstname");
            dRow["value"] = ((int)ColumnDefintions.FIRSTNAME).ToString();
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_lastname");
            dRow["value"] = ((int)ColumnDefintions.LASTNAME).ToString();
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_name");
            dRow["value"] = ((int)ColumnDefintions.FULLNAME).ToString();
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_company");
            dRow["value"] = ((int)ColumnDefintions.COMPANY).ToString();
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_comment");
            dRow["value"] = ((int)ColumnDefintions.NOTE).ToString();
            aSeperatorTable.Rows.Add(dRow);

            dRow = aSeperatorTable.NewRow();
            dRow["name"] = TestCtrl.CTools.getTranslation("col_ignore");
            dRow["value"] = ((int)ColumnDefintions.IGNORE).ToString();
            aSeperatorTable.Rows.Add(dRow);

            pColumnDefinitionDD.DataSource = aSeperatorDataSet.Tables[0];
            pColumnDefinitionDD.DisplayMember = "name";
            pColumnDefinitionDD.ValueMember = "value";



        }

        private void moveOKButton_Click(object sender, EventArgs e)
        {

            try
            {
                // validate fields

                // Tid - konvertere tid korrekt..
                DateTime tid = System.DateTime.Parse(this.startTime.Text);
                // DateTime.Parse follows the current culture; a failure skips straight to the
                // catch and its message box.
                DateTime tid2 = System.DateTime.Parse(this.endTime.Text);

				// Combines the picker date with the parsed hour and minute and sets seconds to
				// zero; a picker date plus "15:00" gives 15:00:00 on that day.
				DateTime startTime = new DateTime(this.startDatePicker.Value.Year,this.startDatePicker.Value.Month,this.startDatePicker.Value.Day,tid.Hour,tid.Minute,0);
				DateTime endTime = new DateTime(this.endDatePicker.Value.Year, this.endDatePicker.Value.Month, this.endDatePicker.Value.Day, tid2.Hour, tid2.Minute, 0);

				// Equal start and end times are rejected as well.
				if (startTime >= endTime)
				{
					// error
					throw new System.Exception(TestCtrl.CTools.getTranslation("msg_startdate_must_be_before_enddate"));				
				}

				// Compared with the clock at click time, so a start time already past by the click
				// fails.
				if (startTime < DateTime.Now)
				{
					// error
					throw new System.Exception( TestCtrl.CTools.getTranslation( "msg_startdate_must_after_now" ) );
				}

                torraLia.DomainDataController dc = new torraLia.DomainDataController();
                // The Convert.ToUInt32 calls throw if a dropdown has no selection, and the catch
                // below shows that message.
                torraLia.CHost host = dc.getHost(Convert.ToUInt32(this.hostnamedd.SelectedValue));
                this.import(host, Convert.ToUInt32(this.guestCardTypedd.SelectedValue),
                               Convert.ToUInt32(this.guestCategorydd.SelectedValue),
                               Convert.ToUInt32(this.locationDD.SelectedValue),
                                       this.showasFLD.Text,
							 		   startTime, endTime,
                                       showoninfoCB.Checked
                                       );
			}
            catch (Exception ex)
            {
                // Shows validation errors, conversion errors and import's summary of failed lines
                // in the same way.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void loadBT_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog aDialogbox = new OpenFileDialog();
                // The first filter entry shows .txt and .csv files; the second shows all files.
                aDialogbox.Filter = "Txt files|*.txt;*.csv|All Files (*.*)|*.*";
                if (aDialogbox.ShowDialog() == DialogResult.OK)
                {


                    // Replaces any text already in the field with the file contents.
                    this.sourcedataFld.Text = loadScriptFromFile(aDialogbox.FileName);

                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }

        private string loadScriptFromFile(string pFilename)
        {
            // hent script fra fil
            StreamReader fs = new StreamReader(pFilename, System.Text.Encoding.GetEncoding(1252));
            // Reads the whole file as text decoded with code page 1252.
            string sInput = fs.ReadToEnd();
            fs.Close();
            return sInput;


        }

        private void closeBT_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void importRegistrationsForm_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs whenever visibility changes; only a change to visible reloads the companies pool.
        /// </summary>
        private void importRegistrationsForm_VisibleChanged(object sender, EventArgs e)
        {

            if (this.Visible)
            {
                // update pool
                this.updateCompaniesPool();
            }

        }

	}
}
