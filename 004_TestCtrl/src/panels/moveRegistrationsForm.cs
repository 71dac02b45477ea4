/*
 * Dialog that applies one set of changes to every badge in a BadgePool: the period, location,
 * host, guest category, card type and company. The constructor fills the inputs from the first
 * badge and then binds the dropdowns. Six checkboxes choose which fields take part, and
 * toggleField enables only the matching inputs. On OK, the checked fields are validated and passed
 * to moveBadge once per badge. Unchecked fields are passed as -1, an empty string or NULLDATE
 * instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CTools = TestCtrl.CTools;
using Joaqs.UI;
using belraTro;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>
	/// Summary description for moveRegistrationsForm.
	/// </summary>
	public class moveRegistrationsForm : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton moveCancelButton;
		private Joaqs.UI.XpButton moveOKButton;
		private Joaqs.UI.InputTextBox startTime;
		private System.ComponentModel.Container components;
		private Joaqs.UI.XpDateTimePicker startDatePicker;
		private Joaqs.UI.XpDateTimePicker endDatePicker;
		private System.Windows.Forms.Label timeLb;
		private System.Windows.Forms.Label inperiodeLb;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Joaqs.UI.InputTextBox endTime;
		/// <summary>
		/// Read by the constructor to prefill the inputs and by moveOKButton_Click as the set of
		/// badges to update.
		/// </summary>
		private BadgePool aBadgePool;
		public talleRelComboBox locationDD;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		public talleRelComboBox guestCardTypedd;
		public talleRelComboBox guestCategorydd;
		private Joaqs.UI.InputTextBox companyTB;
		private System.Windows.Forms.Label label7;
		public talleRelComboBox hostnamedd;
		private System.Windows.Forms.CheckBox hostCB;
		private System.Windows.Forms.CheckBox guestcategoryCB;
		private System.Windows.Forms.CheckBox companyCB;
		private System.Windows.Forms.CheckBox cardtypeCB;
		private System.Windows.Forms.CheckBox periodeCB;
		private System.Windows.Forms.CheckBox locationCB;
		private System.Windows.Forms.Label label8;
		public moveRegistrationsForm(BadgePool vBadgePool)
		{
			//
			// Required for Windows Form Designer support
			//
			aBadgePool = vBadgePool;
			DomainDataController messageService = new DomainDataController();
			InitializeComponent();

			System.DateTime bs = CTools.NULLDATE;
			System.DateTime be = CTools.NULLDATE;
			long gcid = -1;
			long ctid = -1;
			long lid = -1;
			string com = "";
			long hostid = -1;

			// The first badge fills every value. Later badges are skipped once bs is set, unless
			// that badge's start date was NULLDATE. If the guest lookup throws, the loop
			// continues, but the skip condition leaves the values from the first badge in place.
			foreach (CBadge b in aBadgePool)
			{
				if (bs == CTools.NULLDATE)
				{
					bs = b.BadgeStartDate;
					be = b.BadgeEndDate;
					gcid = b.GuestCategoryId;
					ctid = b.CardTypeId;
					lid = b.ExpectedCheckInLocationId;
					hostid = b.HostId;
					try
					{
						CGuest g = messageService.getGuest(b.ParticipantId);
						com = g.Company;
						break;
					}
					catch
					{
					}
				}
			}

			//---bestykning af dropdowns
			
			populateLocationDropDown();
			// The dropdowns are bound only after the badge values are collected. Each binding may
			// set its own default selection, which the SelectedValue assignments below then
			// replace.
			populateCardTypeDropDown(); 
			populateGuestCategoryDropdown();
			populateHostDropdown(); 

			hostCB.Checked = false;
			guestcategoryCB.Checked = false;
			cardtypeCB.Checked = false;
			companyCB.Checked = false;
			// periodeCB switches from its default false to true, so CheckedChanged runs
			// toggleField here. The explicit Enabled assignments below repeat what it sets for the
			// unchecked fields.
			periodeCB.Checked = true;
			locationCB.Checked = true;

			hostnamedd.Enabled = false;
			guestCardTypedd.Enabled = false;
			guestCategorydd.Enabled = false;
			companyTB.Enabled = false;

			if (bs != CTools.NULLDATE)
			{
				startDatePicker.Value = bs;
				// This must follow the start date. Setting startDatePicker.Value runs
				// startDatePicker_ValueChanged, which copies the start date into endDatePicker.
				endDatePicker.Value = be;
				startTime.Text = bs.ToShortTimeString();
				// This must follow the start time, because startTime_TextChanged has just copied
				// the start time into endTime.
				endTime.Text = be.ToShortTimeString();
				// A failing SelectedValue assignment skips every assignment after it in this
				// block, so the company and host can stay empty.
				try
				{
					locationDD.SelectedValue = lid;
					guestCardTypedd.SelectedValue = ctid;
					guestCategorydd.SelectedValue = gcid;
					companyTB.Text = com;
					hostnamedd.SelectedValue = hostid;
				}
				catch
				{
				}
			}
			

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(moveRegistrationsForm));
			this.moveCancelButton = new Joaqs.UI.XpButton();
			this.moveOKButton = new Joaqs.UI.XpButton();
			this.startTime = new Joaqs.UI.InputTextBox();
			this.startDatePicker = new Joaqs.UI.XpDateTimePicker();
			this.endDatePicker = new Joaqs.UI.XpDateTimePicker();
			this.timeLb = new System.Windows.Forms.Label();
			this.inperiodeLb = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.endTime = new Joaqs.UI.InputTextBox();
			this.locationDD = new belraTro.talleRelComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.guestCardTypedd = new belraTro.talleRelComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.guestCategorydd = new belraTro.talleRelComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.companyTB = new Joaqs.UI.InputTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.hostnamedd = new belraTro.talleRelComboBox();
			this.hostCB = new System.Windows.Forms.CheckBox();
			this.cardtypeCB = new System.Windows.Forms.CheckBox();
			this.guestcategoryCB = new System.Windows.Forms.CheckBox();
			this.companyCB = new System.Windows.Forms.CheckBox();
			this.periodeCB = new System.Windows.Forms.CheckBox();
			this.locationCB = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// moveCancelButton
			// 
			this.moveCancelButton.AccessibleDescription = resources.GetString("moveCancelButton.AccessibleDescription");
			this.moveCancelButton.AccessibleName = resources.GetString("moveCancelButton.AccessibleName");
			this.moveCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moveCancelButton.Anchor")));
			this.moveCancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moveCancelButton.BackgroundImage")));
			this.moveCancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moveCancelButton.Dock")));
			this.moveCancelButton.Enabled = ((bool)(resources.GetObject("moveCancelButton.Enabled")));
			this.moveCancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moveCancelButton.FlatStyle")));
			this.moveCancelButton.Font = ((System.Drawing.Font)(resources.GetObject("moveCancelButton.Font")));
			this.moveCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("moveCancelButton.Image")));
			this.moveCancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveCancelButton.ImageAlign")));
			this.moveCancelButton.ImageIndex = ((int)(resources.GetObject("moveCancelButton.ImageIndex")));
			this.moveCancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moveCancelButton.ImeMode")));
			this.moveCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("moveCancelButton.Location")));
			this.moveCancelButton.Name = "moveCancelButton";
			this.moveCancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moveCancelButton.RightToLeft")));
			this.moveCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("moveCancelButton.Size")));
			this.moveCancelButton.TabIndex = ((int)(resources.GetObject("moveCancelButton.TabIndex")));
			this.moveCancelButton.Text = resources.GetString("moveCancelButton.Text");
			this.moveCancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveCancelButton.TextAlign")));
			this.moveCancelButton.Visible = ((bool)(resources.GetObject("moveCancelButton.Visible")));
			this.moveCancelButton.Click += new System.EventHandler(this.moveCancelButton_Click);
			// 
			// moveOKButton
			// 
			this.moveOKButton.AccessibleDescription = resources.GetString("moveOKButton.AccessibleDescription");
			this.moveOKButton.AccessibleName = resources.GetString("moveOKButton.AccessibleName");
			this.moveOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("moveOKButton.Anchor")));
			this.moveOKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("moveOKButton.BackgroundImage")));
			this.moveOKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("moveOKButton.Dock")));
			this.moveOKButton.Enabled = ((bool)(resources.GetObject("moveOKButton.Enabled")));
			this.moveOKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("moveOKButton.FlatStyle")));
			this.moveOKButton.Font = ((System.Drawing.Font)(resources.GetObject("moveOKButton.Font")));
			this.moveOKButton.Image = ((System.Drawing.Image)(resources.GetObject("moveOKButton.Image")));
			this.moveOKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveOKButton.ImageAlign")));
			this.moveOKButton.ImageIndex = ((int)(resources.GetObject("moveOKButton.ImageIndex")));
			this.moveOKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("moveOKButton.ImeMode")));
			this.moveOKButton.Location = ((System.Drawing.Point)(resources.GetObject("moveOKButton.Location")));
			this.moveOKButton.Name = "moveOKButton";
			this.moveOKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("moveOKButton.RightToLeft")));
			this.moveOKButton.Size = ((System.Drawing.Size)(resources.GetObject("moveOKButton.Size")));
			this.moveOKButton.TabIndex = ((int)(resources.GetObject("moveOKButton.TabIndex")));
			this.moveOKButton.Text = resources.GetString("moveOKButton.Text");
			this.moveOKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("moveOKButton.TextAlign")));
			this.moveOKButton.Visible = ((bool)(resources.GetObject("moveOKButton.Visible")));
			this.moveOKButton.Click += new System.EventHandler(this.moveOKButton_Click);
			// 
			// startTime
			// 
			this.startTime.AccessibleDescription = resources.GetString("startTime.AccessibleDescription");
			this.startTime.AccessibleName = resources.GetString("startTime.AccessibleName");
			this.startTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startTime.Anchor")));
			this.startTime.AutoSize = ((bool)(resources.GetObject("startTime.AutoSize")));
			this.startTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startTime.BackgroundImage")));
			this.startTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startTime.Dock")));
			this.startTime.Enabled = ((bool)(resources.GetObject("startTime.Enabled")));
			this.startTime.Font = ((System.Drawing.Font)(resources.GetObject("startTime.Font")));
			this.startTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startTime.ImeMode")));
			this.startTime.Location = ((System.Drawing.Point)(resources.GetObject("startTime.Location")));
			this.startTime.MaxLength = ((int)(resources.GetObject("startTime.MaxLength")));
			this.startTime.Multiline = ((bool)(resources.GetObject("startTime.Multiline")));
			this.startTime.Name = "startTime";
			this.startTime.PasswordChar = ((char)(resources.GetObject("startTime.PasswordChar")));
			this.startTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startTime.RightToLeft")));
			this.startTime.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("startTime.ScrollBars")));
			this.startTime.Size = ((System.Drawing.Size)(resources.GetObject("startTime.Size")));
			this.startTime.TabIndex = ((int)(resources.GetObject("startTime.TabIndex")));
			this.startTime.Text = resources.GetString("startTime.Text");
			this.startTime.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("startTime.TextAlign")));
			this.startTime.Visible = ((bool)(resources.GetObject("startTime.Visible")));
			this.startTime.WordWrap = ((bool)(resources.GetObject("startTime.WordWrap")));
			this.startTime.TextChanged += new System.EventHandler(this.startTime_TextChanged);
			this.startTime.Leave += new System.EventHandler(this.startTime_Leave);
			// 
			// startDatePicker
			// 
			this.startDatePicker.AccessibleDescription = resources.GetString("startDatePicker.AccessibleDescription");
			this.startDatePicker.AccessibleName = resources.GetString("startDatePicker.AccessibleName");
			this.startDatePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startDatePicker.Anchor")));
			this.startDatePicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startDatePicker.BackgroundImage")));
			this.startDatePicker.CalendarFont = ((System.Drawing.Font)(resources.GetObject("startDatePicker.CalendarFont")));
			this.startDatePicker.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startDatePicker.Dock")));
			this.startDatePicker.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("startDatePicker.DropDownAlign")));
			this.startDatePicker.Enabled = ((bool)(resources.GetObject("startDatePicker.Enabled")));
			this.startDatePicker.Font = ((System.Drawing.Font)(resources.GetObject("startDatePicker.Font")));
			this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startDatePicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startDatePicker.ImeMode")));
			this.startDatePicker.Location = ((System.Drawing.Point)(resources.GetObject("startDatePicker.Location")));
			this.startDatePicker.Name = "startDatePicker";
			this.startDatePicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startDatePicker.RightToLeft")));
			this.startDatePicker.Size = ((System.Drawing.Size)(resources.GetObject("startDatePicker.Size")));
			this.startDatePicker.TabIndex = ((int)(resources.GetObject("startDatePicker.TabIndex")));
			this.startDatePicker.Visible = ((bool)(resources.GetObject("startDatePicker.Visible")));
			this.startDatePicker.ValueChanged += new System.EventHandler(this.startDatePicker_ValueChanged);
			// 
			// endDatePicker
			// 
			this.endDatePicker.AccessibleDescription = resources.GetString("endDatePicker.AccessibleDescription");
			this.endDatePicker.AccessibleName = resources.GetString("endDatePicker.AccessibleName");
			this.endDatePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("endDatePicker.Anchor")));
			this.endDatePicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("endDatePicker.BackgroundImage")));
			this.endDatePicker.CalendarFont = ((System.Drawing.Font)(resources.GetObject("endDatePicker.CalendarFont")));
			this.endDatePicker.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("endDatePicker.Dock")));
			this.endDatePicker.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("endDatePicker.DropDownAlign")));
			this.endDatePicker.Enabled = ((bool)(resources.GetObject("endDatePicker.Enabled")));
			this.endDatePicker.Font = ((System.Drawing.Font)(resources.GetObject("endDatePicker.Font")));
			this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endDatePicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("endDatePicker.ImeMode")));
			this.endDatePicker.Location = ((System.Drawing.Point)(resources.GetObject("endDatePicker.Location")));
			this.endDatePicker.Name = "endDatePicker";
			this.endDatePicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("endDatePicker.RightToLeft")));
			this.endDatePicker.Size = ((System.Drawing.Size)(resources.GetObject("endDatePicker.Size")));
			this.endDatePicker.TabIndex = ((int)(resources.GetObject("endDatePicker.TabIndex")));
			this.endDatePicker.Visible = ((bool)(resources.GetObject("endDatePicker.Visible")));
			// 
			// timeLb
			// 
			this.timeLb.AccessibleDescription = resources.GetString("timeLb.AccessibleDescription");
			this.timeLb.AccessibleName = resources.GetString("timeLb.AccessibleName");
			this.timeLb.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeLb.Anchor")));
			this.timeLb.AutoSize = ((bool)(resources.GetObject("timeLb.AutoSize")));
			this.timeLb.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeLb.Dock")));
			this.timeLb.Enabled = ((bool)(resources.GetObject("timeLb.Enabled")));
			this.timeLb.Font = ((System.Drawing.Font)(resources.GetObject("timeLb.Font")));
			this.timeLb.Image = ((System.Drawing.Image)(resources.GetObject("timeLb.Image")));
			this.timeLb.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeLb.ImageAlign")));
			this.timeLb.ImageIndex = ((int)(resources.GetObject("timeLb.ImageIndex")));
			this.timeLb.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeLb.ImeMode")));
			this.timeLb.Location = ((System.Drawing.Point)(resources.GetObject("timeLb.Location")));
			this.timeLb.Name = "timeLb";
			this.timeLb.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeLb.RightToLeft")));
			this.timeLb.Size = ((System.Drawing.Size)(resources.GetObject("timeLb.Size")));
			this.timeLb.TabIndex = ((int)(resources.GetObject("timeLb.TabIndex")));
			this.timeLb.Text = resources.GetString("timeLb.Text");
			this.timeLb.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeLb.TextAlign")));
			this.timeLb.Visible = ((bool)(resources.GetObject("timeLb.Visible")));
			// 
			// inperiodeLb
			// 
			this.inperiodeLb.AccessibleDescription = resources.GetString("inperiodeLb.AccessibleDescription");
			this.inperiodeLb.AccessibleName = resources.GetString("inperiodeLb.AccessibleName");
			this.inperiodeLb.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("inperiodeLb.Anchor")));
			this.inperiodeLb.AutoSize = ((bool)(resources.GetObject("inperiodeLb.AutoSize")));
			this.inperiodeLb.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("inperiodeLb.Dock")));
			this.inperiodeLb.Enabled = ((bool)(resources.GetObject("inperiodeLb.Enabled")));
			this.inperiodeLb.Font = ((System.Drawing.Font)(resources.GetObject("inperiodeLb.Font")));
			this.inperiodeLb.Image = ((System.Drawing.Image)(resources.GetObject("inperiodeLb.Image")));
			this.inperiodeLb.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("inperiodeLb.ImageAlign")));
			this.inperiodeLb.ImageIndex = ((int)(resources.GetObject("inperiodeLb.ImageIndex")));
			this.inperiodeLb.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("inperiodeLb.ImeMode")));
			this.inperiodeLb.Location = ((System.Drawing.Point)(resources.GetObject("inperiodeLb.Location")));
			this.inperiodeLb.Name = "inperiodeLb";
			this.inperiodeLb.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("inperiodeLb.RightToLeft")));
			this.inperiodeLb.Size = ((System.Drawing.Size)(resources.GetObject("inperiodeLb.Size")));
			this.inperiodeLb.TabIndex = ((int)(resources.GetObject("inperiodeLb.TabIndex")));
			this.inperiodeLb.Text = resources.GetString("inperiodeLb.Text");
			this.inperiodeLb.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("inperiodeLb.TextAlign")));
			this.inperiodeLb.Visible = ((bool)(resources.GetObject("inperiodeLb.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// endTime
			// 
			this.endTime.AccessibleDescription = resources.GetString("endTime.AccessibleDescription");
			this.endTime.AccessibleName = resources.GetString("endTime.AccessibleName");
			this.endTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("endTime.Anchor")));
			this.endTime.AutoSize = ((bool)(resources.GetObject("endTime.AutoSize")));
			this.endTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("endTime.BackgroundImage")));
			this.endTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("endTime.Dock")));
			this.endTime.Enabled = ((bool)(resources.GetObject("endTime.Enabled")));
			this.endTime.Font = ((System.Drawing.Font)(resources.GetObject("endTime.Font")));
			this.endTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("endTime.ImeMode")));
			this.endTime.Location = ((System.Drawing.Point)(resources.GetObject("endTime.Location")));
			this.endTime.MaxLength = ((int)(resources.GetObject("endTime.MaxLength")));
			this.endTime.Multiline = ((bool)(resources.GetObject("endTime.Multiline")));
			this.endTime.Name = "endTime";
			this.endTime.PasswordChar = ((char)(resources.GetObject("endTime.PasswordChar")));
			this.endTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("endTime.RightToLeft")));
			this.endTime.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("endTime.ScrollBars")));
			this.endTime.Size = ((System.Drawing.Size)(resources.GetObject("endTime.Size")));
			this.endTime.TabIndex = ((int)(resources.GetObject("endTime.TabIndex")));
			this.endTime.Text = resources.GetString("endTime.Text");
			this.endTime.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("endTime.TextAlign")));
			this.endTime.Visible = ((bool)(resources.GetObject("endTime.Visible")));
			this.endTime.WordWrap = ((bool)(resources.GetObject("endTime.WordWrap")));
			this.endTime.Leave += new System.EventHandler(this.endTime_Leave);
			// 
			// locationDD
			// 
			this.locationDD.AccessibleDescription = resources.GetString("locationDD.AccessibleDescription");
			this.locationDD.AccessibleName = resources.GetString("locationDD.AccessibleName");
			this.locationDD.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("locationDD.Anchor")));
			this.locationDD.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("locationDD.BackgroundImage")));
			this.locationDD.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("locationDD.Dock")));
			this.locationDD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.locationDD.Enabled = ((bool)(resources.GetObject("locationDD.Enabled")));
			this.locationDD.Font = ((System.Drawing.Font)(resources.GetObject("locationDD.Font")));
			this.locationDD.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("locationDD.ImeMode")));
			this.locationDD.IntegralHeight = ((bool)(resources.GetObject("locationDD.IntegralHeight")));
			this.locationDD.ItemHeight = ((int)(resources.GetObject("locationDD.ItemHeight")));
			this.locationDD.Items.AddRange(new object[] {
															resources.GetString("locationDD.Items"),
															resources.GetString("locationDD.Items1"),
															resources.GetString("locationDD.Items2")});
			this.locationDD.Location = ((System.Drawing.Point)(resources.GetObject("locationDD.Location")));
			this.locationDD.MaxDropDownItems = ((int)(resources.GetObject("locationDD.MaxDropDownItems")));
			this.locationDD.MaxLength = ((int)(resources.GetObject("locationDD.MaxLength")));
			this.locationDD.Name = "locationDD";
			this.locationDD.ReadOnly = false;
			this.locationDD.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("locationDD.RightToLeft")));
			this.locationDD.Size = ((System.Drawing.Size)(resources.GetObject("locationDD.Size")));
			this.locationDD.TabIndex = ((int)(resources.GetObject("locationDD.TabIndex")));
			this.locationDD.Text = resources.GetString("locationDD.Text");
			this.locationDD.Visible = ((bool)(resources.GetObject("locationDD.Visible")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
			// 
			// guestCardTypedd
			// 
			this.guestCardTypedd.AccessibleDescription = resources.GetString("guestCardTypedd.AccessibleDescription");
			this.guestCardTypedd.AccessibleName = resources.GetString("guestCardTypedd.AccessibleName");
			this.guestCardTypedd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("guestCardTypedd.Anchor")));
			this.guestCardTypedd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("guestCardTypedd.BackgroundImage")));
			this.guestCardTypedd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("guestCardTypedd.Dock")));
			this.guestCardTypedd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.guestCardTypedd.Enabled = ((bool)(resources.GetObject("guestCardTypedd.Enabled")));
			this.guestCardTypedd.Font = ((System.Drawing.Font)(resources.GetObject("guestCardTypedd.Font")));
			this.guestCardTypedd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("guestCardTypedd.ImeMode")));
			this.guestCardTypedd.IntegralHeight = ((bool)(resources.GetObject("guestCardTypedd.IntegralHeight")));
			this.guestCardTypedd.ItemHeight = ((int)(resources.GetObject("guestCardTypedd.ItemHeight")));
			this.guestCardTypedd.Items.AddRange(new object[] {
																 resources.GetString("guestCardTypedd.Items"),
																 resources.GetString("guestCardTypedd.Items1"),
																 resources.GetString("guestCardTypedd.Items2")});
			this.guestCardTypedd.Location = ((System.Drawing.Point)(resources.GetObject("guestCardTypedd.Location")));
			this.guestCardTypedd.MaxDropDownItems = ((int)(resources.GetObject("guestCardTypedd.MaxDropDownItems")));
			this.guestCardTypedd.MaxLength = ((int)(resources.GetObject("guestCardTypedd.MaxLength")));
			this.guestCardTypedd.Name = "guestCardTypedd";
			this.guestCardTypedd.ReadOnly = false;
			this.guestCardTypedd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("guestCardTypedd.RightToLeft")));
			this.guestCardTypedd.Size = ((System.Drawing.Size)(resources.GetObject("guestCardTypedd.Size")));
			this.guestCardTypedd.TabIndex = ((int)(resources.GetObject("guestCardTypedd.TabIndex")));
			this.guestCardTypedd.Text = resources.GetString("guestCardTypedd.Text");
			this.guestCardTypedd.Visible = ((bool)(resources.GetObject("guestCardTypedd.Visible")));
			// 
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
			this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
			this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
			this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
			this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
			this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
			this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
			this.label5.Name = "label5";
			this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
			this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
			this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
			this.label5.Text = resources.GetString("label5.Text");
			this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
			this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
			// 
			// guestCategorydd
			// 
			this.guestCategorydd.AccessibleDescription = resources.GetString("guestCategorydd.AccessibleDescription");
			this.guestCategorydd.AccessibleName = resources.GetString("guestCategorydd.AccessibleName");
			this.guestCategorydd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("guestCategorydd.Anchor")));
			this.guestCategorydd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("guestCategorydd.BackgroundImage")));
			this.guestCategorydd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("guestCategorydd.Dock")));
			this.guestCategorydd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.guestCategorydd.Enabled = ((bool)(resources.GetObject("guestCategorydd.Enabled")));
			this.guestCategorydd.Font = ((System.Drawing.Font)(resources.GetObject("guestCategorydd.Font")));
			this.guestCategorydd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("guestCategorydd.ImeMode")));
			this.guestCategorydd.IntegralHeight = ((bool)(resources.GetObject("guestCategorydd.IntegralHeight")));
			this.guestCategorydd.ItemHeight = ((int)(resources.GetObject("guestCategorydd.ItemHeight")));
			this.guestCategorydd.Items.AddRange(new object[] {
																 resources.GetString("guestCategorydd.Items"),
																 resources.GetString("guestCategorydd.Items1"),
																 resources.GetString("guestCategorydd.Items2")});
			this.guestCategorydd.Location = ((System.Drawing.Point)(resources.GetObject("guestCategorydd.Location")));
			this.guestCategorydd.MaxDropDownItems = ((int)(resources.GetObject("guestCategorydd.MaxDropDownItems")));
			this.guestCategorydd.MaxLength = ((int)(resources.GetObject("guestCategorydd.MaxLength")));
			this.guestCategorydd.Name = "guestCategorydd";
			this.guestCategorydd.ReadOnly = false;
			this.guestCategorydd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("guestCategorydd.RightToLeft")));
			this.guestCategorydd.Size = ((System.Drawing.Size)(resources.GetObject("guestCategorydd.Size")));
			this.guestCategorydd.TabIndex = ((int)(resources.GetObject("guestCategorydd.TabIndex")));
			this.guestCategorydd.Text = resources.GetString("guestCategorydd.Text");
			this.guestCategorydd.Visible = ((bool)(resources.GetObject("guestCategorydd.Visible")));
			// 
			// label6
			// 
			this.label6.AccessibleDescription = resources.GetString("label6.AccessibleDescription");
			this.label6.AccessibleName = resources.GetString("label6.AccessibleName");
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label6.Anchor")));
			this.label6.AutoSize = ((bool)(resources.GetObject("label6.AutoSize")));
			this.label6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label6.Dock")));
			this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
			this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
			this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
			this.label6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.ImageAlign")));
			this.label6.ImageIndex = ((int)(resources.GetObject("label6.ImageIndex")));
			this.label6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label6.ImeMode")));
			this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
			this.label6.Name = "label6";
			this.label6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label6.RightToLeft")));
			this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
			this.label6.TabIndex = ((int)(resources.GetObject("label6.TabIndex")));
			this.label6.Text = resources.GetString("label6.Text");
			this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
			this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
			// 
			// companyTB
			// 
			this.companyTB.AccessibleDescription = resources.GetString("companyTB.AccessibleDescription");
			this.companyTB.AccessibleName = resources.GetString("companyTB.AccessibleName");
			this.companyTB.AllowPaste = true;
			this.companyTB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("companyTB.Anchor")));
			this.companyTB.AutoSize = ((bool)(resources.GetObject("companyTB.AutoSize")));
			this.companyTB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("companyTB.BackgroundImage")));
			this.companyTB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("companyTB.Dock")));
			this.companyTB.Enabled = ((bool)(resources.GetObject("companyTB.Enabled")));
			this.companyTB.Font = ((System.Drawing.Font)(resources.GetObject("companyTB.Font")));
			this.companyTB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("companyTB.ImeMode")));
			this.companyTB.Location = ((System.Drawing.Point)(resources.GetObject("companyTB.Location")));
			this.companyTB.MaxLength = ((int)(resources.GetObject("companyTB.MaxLength")));
			this.companyTB.Multiline = ((bool)(resources.GetObject("companyTB.Multiline")));
			this.companyTB.Name = "companyTB";
			this.companyTB.PasswordChar = ((char)(resources.GetObject("companyTB.PasswordChar")));
			this.companyTB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("companyTB.RightToLeft")));
			this.companyTB.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("companyTB.ScrollBars")));
			this.companyTB.Size = ((System.Drawing.Size)(resources.GetObject("companyTB.Size")));
			this.companyTB.TabIndex = ((int)(resources.GetObject("companyTB.TabIndex")));
			this.companyTB.Text = resources.GetString("companyTB.Text");
			this.companyTB.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("companyTB.TextAlign")));
			this.companyTB.Visible = ((bool)(resources.GetObject("companyTB.Visible")));
			this.companyTB.WordWrap = ((bool)(resources.GetObject("companyTB.WordWrap")));
			// 
			// label7
			// 
			this.label7.AccessibleDescription = resources.GetString("label7.AccessibleDescription");
			this.label7.AccessibleName = resources.GetString("label7.AccessibleName");
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label7.Anchor")));
			this.label7.AutoSize = ((bool)(resources.GetObject("label7.AutoSize")));
			this.label7.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label7.Dock")));
			this.label7.Enabled = ((bool)(resources.GetObject("label7.Enabled")));
			this.label7.Font = ((System.Drawing.Font)(resources.GetObject("label7.Font")));
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.ImageAlign")));
			this.label7.ImageIndex = ((int)(resources.GetObject("label7.ImageIndex")));
			this.label7.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label7.ImeMode")));
			this.label7.Location = ((System.Drawing.Point)(resources.GetObject("label7.Location")));
			this.label7.Name = "label7";
			this.label7.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label7.RightToLeft")));
			this.label7.Size = ((System.Drawing.Size)(resources.GetObject("label7.Size")));
			this.label7.TabIndex = ((int)(resources.GetObject("label7.TabIndex")));
			this.label7.Text = resources.GetString("label7.Text");
			this.label7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.TextAlign")));
			this.label7.Visible = ((bool)(resources.GetObject("label7.Visible")));
			// 
			// hostnamedd
			// 
			this.hostnamedd.AccessibleDescription = resources.GetString("hostnamedd.AccessibleDescription");
			this.hostnamedd.AccessibleName = resources.GetString("hostnamedd.AccessibleName");
			this.hostnamedd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hostnamedd.Anchor")));
			this.hostnamedd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hostnamedd.BackgroundImage")));
			this.hostnamedd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hostnamedd.Dock")));
			this.hostnamedd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.hostnamedd.Enabled = ((bool)(resources.GetObject("hostnamedd.Enabled")));
			this.hostnamedd.Font = ((System.Drawing.Font)(resources.GetObject("hostnamedd.Font")));
			this.hostnamedd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hostnamedd.ImeMode")));
			this.hostnamedd.IntegralHeight = ((bool)(resources.GetObject("hostnamedd.IntegralHeight")));
			this.hostnamedd.ItemHeight = ((int)(resources.GetObject("hostnamedd.ItemHeight")));
			this.hostnamedd.Items.AddRange(new object[] {
															resources.GetString("hostnamedd.Items"),
															resources.GetString("hostnamedd.Items1"),
															resources.GetString("hostnamedd.Items2")});
			this.hostnamedd.Location = ((System.Drawing.Point)(resources.GetObject("hostnamedd.Location")));
			this.hostnamedd.MaxDropDownItems = ((int)(resources.GetObject("hostnamedd.MaxDropDownItems")));
			this.hostnamedd.MaxLength = ((int)(resources.GetObject("hostnamedd.MaxLength")));
			this.hostnamedd.Name = "hostnamedd";
			this.hostnamedd.ReadOnly = false;
			this.hostnamedd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hostnamedd.RightToLeft")));
			this.hostnamedd.Size = ((System.Drawing.Size)(resources.GetObject("hostnamedd.Size")));
			this.hostnamedd.TabIndex = ((int)(resources.GetObject("hostnamedd.TabIndex")));
			this.hostnamedd.Text = resources.GetString("hostnamedd.Text");
			this.hostnamedd.Visible = ((bool)(resources.GetObject("hostnamedd.Visible")));
			// 
			// hostCB
			// 
			this.hostCB.AccessibleDescription = resources.GetString("hostCB.AccessibleDescription");
			this.hostCB.AccessibleName = resources.GetString("hostCB.AccessibleName");
			this.hostCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hostCB.Anchor")));
			this.hostCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("hostCB.Appearance")));
			this.hostCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hostCB.BackgroundImage")));
			this.hostCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hostCB.CheckAlign")));
			this.hostCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hostCB.Dock")));
			this.hostCB.Enabled = ((bool)(resources.GetObject("hostCB.Enabled")));
			this.hostCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("hostCB.FlatStyle")));
			this.hostCB.Font = ((System.Drawing.Font)(resources.GetObject("hostCB.Font")));
			this.hostCB.Image = ((System.Drawing.Image)(resources.GetObject("hostCB.Image")));
			this.hostCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hostCB.ImageAlign")));
			this.hostCB.ImageIndex = ((int)(resources.GetObject("hostCB.ImageIndex")));
			this.hostCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hostCB.ImeMode")));
			this.hostCB.Location = ((System.Drawing.Point)(resources.GetObject("hostCB.Location")));
			this.hostCB.Name = "hostCB";
			this.hostCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hostCB.RightToLeft")));
			this.hostCB.Size = ((System.Drawing.Size)(resources.GetObject("hostCB.Size")));
			this.hostCB.TabIndex = ((int)(resources.GetObject("hostCB.TabIndex")));
			this.hostCB.TabStop = false;
			this.hostCB.Text = resources.GetString("hostCB.Text");
			this.hostCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("hostCB.TextAlign")));
			this.hostCB.Visible = ((bool)(resources.GetObject("hostCB.Visible")));
			this.hostCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// cardtypeCB
			// 
			this.cardtypeCB.AccessibleDescription = resources.GetString("cardtypeCB.AccessibleDescription");
			this.cardtypeCB.AccessibleName = resources.GetString("cardtypeCB.AccessibleName");
			this.cardtypeCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cardtypeCB.Anchor")));
			this.cardtypeCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cardtypeCB.Appearance")));
			this.cardtypeCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cardtypeCB.BackgroundImage")));
			this.cardtypeCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cardtypeCB.CheckAlign")));
			this.cardtypeCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cardtypeCB.Dock")));
			this.cardtypeCB.Enabled = ((bool)(resources.GetObject("cardtypeCB.Enabled")));
			this.cardtypeCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cardtypeCB.FlatStyle")));
			this.cardtypeCB.Font = ((System.Drawing.Font)(resources.GetObject("cardtypeCB.Font")));
			this.cardtypeCB.Image = ((System.Drawing.Image)(resources.GetObject("cardtypeCB.Image")));
			this.cardtypeCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cardtypeCB.ImageAlign")));
			this.cardtypeCB.ImageIndex = ((int)(resources.GetObject("cardtypeCB.ImageIndex")));
			this.cardtypeCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cardtypeCB.ImeMode")));
			this.cardtypeCB.Location = ((System.Drawing.Point)(resources.GetObject("cardtypeCB.Location")));
			this.cardtypeCB.Name = "cardtypeCB";
			this.cardtypeCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cardtypeCB.RightToLeft")));
			this.cardtypeCB.Size = ((System.Drawing.Size)(resources.GetObject("cardtypeCB.Size")));
			this.cardtypeCB.TabIndex = ((int)(resources.GetObject("cardtypeCB.TabIndex")));
			this.cardtypeCB.TabStop = false;
			this.cardtypeCB.Text = resources.GetString("cardtypeCB.Text");
			this.cardtypeCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cardtypeCB.TextAlign")));
			this.cardtypeCB.Visible = ((bool)(resources.GetObject("cardtypeCB.Visible")));
			this.cardtypeCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// guestcategoryCB
			// 
			this.guestcategoryCB.AccessibleDescription = resources.GetString("guestcategoryCB.AccessibleDescription");
			this.guestcategoryCB.AccessibleName = resources.GetString("guestcategoryCB.AccessibleName");
			this.guestcategoryCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("guestcategoryCB.Anchor")));
			this.guestcategoryCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("guestcategoryCB.Appearance")));
			this.guestcategoryCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("guestcategoryCB.BackgroundImage")));
			this.guestcategoryCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("guestcategoryCB.CheckAlign")));
			this.guestcategoryCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("guestcategoryCB.Dock")));
			this.guestcategoryCB.Enabled = ((bool)(resources.GetObject("guestcategoryCB.Enabled")));
			this.guestcategoryCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("guestcategoryCB.FlatStyle")));
			this.guestcategoryCB.Font = ((System.Drawing.Font)(resources.GetObject("guestcategoryCB.Font")));
			this.guestcategoryCB.Image = ((System.Drawing.Image)(resources.GetObject("guestcategoryCB.Image")));
			this.guestcategoryCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("guestcategoryCB.ImageAlign")));
			this.guestcategoryCB.ImageIndex = ((int)(resources.GetObject("guestcategoryCB.ImageIndex")));
			this.guestcategoryCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("guestcategoryCB.ImeMode")));
			this.guestcategoryCB.Location = ((System.Drawing.Point)(resources.GetObject("guestcategoryCB.Location")));
			this.guestcategoryCB.Name = "guestcategoryCB";
			this.guestcategoryCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("guestcategoryCB.RightToLeft")));
			this.guestcategoryCB.Size = ((System.Drawing.Size)(resources.GetObject("guestcategoryCB.Size")));
			this.guestcategoryCB.TabIndex = ((int)(resources.GetObject("guestcategoryCB.TabIndex")));
			this.guestcategoryCB.TabStop = false;
			this.guestcategoryCB.Text = resources.GetString("guestcategoryCB.Text");
			this.guestcategoryCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("guestcategoryCB.TextAlign")));
			this.guestcategoryCB.Visible = ((bool)(resources.GetObject("guestcategoryCB.Visible")));
			this.guestcategoryCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// companyCB
			// 
			this.companyCB.AccessibleDescription = resources.GetString("companyCB.AccessibleDescription");
			this.companyCB.AccessibleName = resources.GetString("companyCB.AccessibleName");
			this.companyCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("companyCB.Anchor")));
			this.companyCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("companyCB.Appearance")));
			this.companyCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("companyCB.BackgroundImage")));
			this.companyCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("companyCB.CheckAlign")));
			this.companyCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("companyCB.Dock")));
			this.companyCB.Enabled = ((bool)(resources.GetObject("companyCB.Enabled")));
			this.companyCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("companyCB.FlatStyle")));
			this.companyCB.Font = ((System.Drawing.Font)(resources.GetObject("companyCB.Font")));
			this.companyCB.Image = ((System.Drawing.Image)(resources.GetObject("companyCB.Image")));
			this.companyCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("companyCB.ImageAlign")));
			this.companyCB.ImageIndex = ((int)(resources.GetObject("companyCB.ImageIndex")));
			this.companyCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("companyCB.ImeMode")));
			this.companyCB.Location = ((System.Drawing.Point)(resources.GetObject("companyCB.Location")));
			this.companyCB.Name = "companyCB";
			this.companyCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("companyCB.RightToLeft")));
			this.companyCB.Size = ((System.Drawing.Size)(resources.GetObject("companyCB.Size")));
			this.companyCB.TabIndex = ((int)(resources.GetObject("companyCB.TabIndex")));
			this.companyCB.TabStop = false;
			this.companyCB.Text = resources.GetString("companyCB.Text");
			this.companyCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("companyCB.TextAlign")));
			this.companyCB.Visible = ((bool)(resources.GetObject("companyCB.Visible")));
			this.companyCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// periodeCB
			// 
			this.periodeCB.AccessibleDescription = resources.GetString("periodeCB.AccessibleDescription");
			this.periodeCB.AccessibleName = resources.GetString("periodeCB.AccessibleName");
			this.periodeCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("periodeCB.Anchor")));
			this.periodeCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("periodeCB.Appearance")));
			this.periodeCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("periodeCB.BackgroundImage")));
			this.periodeCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("periodeCB.CheckAlign")));
			this.periodeCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("periodeCB.Dock")));
			this.periodeCB.Enabled = ((bool)(resources.GetObject("periodeCB.Enabled")));
			this.periodeCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("periodeCB.FlatStyle")));
			this.periodeCB.Font = ((System.Drawing.Font)(resources.GetObject("periodeCB.Font")));
			this.periodeCB.Image = ((System.Drawing.Image)(resources.GetObject("periodeCB.Image")));
			this.periodeCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("periodeCB.ImageAlign")));
			this.periodeCB.ImageIndex = ((int)(resources.GetObject("periodeCB.ImageIndex")));
			this.periodeCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("periodeCB.ImeMode")));
			this.periodeCB.Location = ((System.Drawing.Point)(resources.GetObject("periodeCB.Location")));
			this.periodeCB.Name = "periodeCB";
			this.periodeCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("periodeCB.RightToLeft")));
			this.periodeCB.Size = ((System.Drawing.Size)(resources.GetObject("periodeCB.Size")));
			this.periodeCB.TabIndex = ((int)(resources.GetObject("periodeCB.TabIndex")));
			this.periodeCB.TabStop = false;
			this.periodeCB.Text = resources.GetString("periodeCB.Text");
			this.periodeCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("periodeCB.TextAlign")));
			this.periodeCB.Visible = ((bool)(resources.GetObject("periodeCB.Visible")));
			this.periodeCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// locationCB
			// 
			this.locationCB.AccessibleDescription = resources.GetString("locationCB.AccessibleDescription");
			this.locationCB.AccessibleName = resources.GetString("locationCB.AccessibleName");
			this.locationCB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("locationCB.Anchor")));
			this.locationCB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("locationCB.Appearance")));
			this.locationCB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("locationCB.BackgroundImage")));
			this.locationCB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("locationCB.CheckAlign")));
			this.locationCB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("locationCB.Dock")));
			this.locationCB.Enabled = ((bool)(resources.GetObject("locationCB.Enabled")));
			this.locationCB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("locationCB.FlatStyle")));
			this.locationCB.Font = ((System.Drawing.Font)(resources.GetObject("locationCB.Font")));
			this.locationCB.Image = ((System.Drawing.Image)(resources.GetObject("locationCB.Image")));
			this.locationCB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("locationCB.ImageAlign")));
			this.locationCB.ImageIndex = ((int)(resources.GetObject("locationCB.ImageIndex")));
			this.locationCB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("locationCB.ImeMode")));
			this.locationCB.Location = ((System.Drawing.Point)(resources.GetObject("locationCB.Location")));
			this.locationCB.Name = "locationCB";
			this.locationCB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("locationCB.RightToLeft")));
			this.locationCB.Size = ((System.Drawing.Size)(resources.GetObject("locationCB.Size")));
			this.locationCB.TabIndex = ((int)(resources.GetObject("locationCB.TabIndex")));
			this.locationCB.TabStop = false;
			this.locationCB.Text = resources.GetString("locationCB.Text");
			this.locationCB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("locationCB.TextAlign")));
			this.locationCB.Visible = ((bool)(resources.GetObject("locationCB.Visible")));
			this.locationCB.CheckedChanged += new System.EventHandler(this.toggleField);
			// 
			// label8
			// 
			this.label8.AccessibleDescription = resources.GetString("label8.AccessibleDescription");
			this.label8.AccessibleName = resources.GetString("label8.AccessibleName");
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label8.Anchor")));
			this.label8.AutoSize = ((bool)(resources.GetObject("label8.AutoSize")));
			this.label8.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label8.Dock")));
			this.label8.Enabled = ((bool)(resources.GetObject("label8.Enabled")));
			this.label8.Font = ((System.Drawing.Font)(resources.GetObject("label8.Font")));
			this.label8.Image = ((System.Drawing.Image)(resources.GetObject("label8.Image")));
			this.label8.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label8.ImageAlign")));
			this.label8.ImageIndex = ((int)(resources.GetObject("label8.ImageIndex")));
			this.label8.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label8.ImeMode")));
			this.label8.Location = ((System.Drawing.Point)(resources.GetObject("label8.Location")));
			this.label8.Name = "label8";
			this.label8.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label8.RightToLeft")));
			this.label8.Size = ((System.Drawing.Size)(resources.GetObject("label8.Size")));
			this.label8.TabIndex = ((int)(resources.GetObject("label8.TabIndex")));
			this.label8.Text = resources.GetString("label8.Text");
			this.label8.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label8.TextAlign")));
			this.label8.Visible = ((bool)(resources.GetObject("label8.Visible")));
			// 
			// moveRegistrationsForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.label8);
			this.Controls.Add(this.locationCB);
			this.Controls.Add(this.periodeCB);
			this.Controls.Add(this.companyCB);
			this.Controls.Add(this.guestcategoryCB);
			this.Controls.Add(this.cardtypeCB);
			this.Controls.Add(this.hostCB);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.hostnamedd);
			this.Controls.Add(this.companyTB);
			this.Controls.Add(this.endTime);
			this.Controls.Add(this.startTime);
			this.Controls.Add(this.label6);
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
			this.Controls.Add(this.moveCancelButton);
			this.Controls.Add(this.moveOKButton);
			this.Controls.Add(this.startDatePicker);
			this.Controls.Add(this.endDatePicker);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "moveRegistrationsForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.moveRegistrationsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void moveRegistrationsForm_Load(object sender, System.EventArgs e)
		{
		
		}

		

		private void populateHostDropdown()
		{
			try 
			{
				DomainDataController dm = new DomainDataController();
				DataSet ds1 = dm.getAllHostsDataSet();
				// The full name "A" + "B" becomes "A B" in the firstname column, so DisplayMember
				// shows the whole name without needing a computed column.
				foreach (DataRow dr in ds1.Tables[0].Rows) 
				{
					dr["firstname"] = dr["firstname"].ToString() +  " " + dr["lastname"].ToString();
				}
				hostnamedd.DataSource = ds1.Tables[0].DefaultView;  
				hostnamedd.DisplayMember = "firstname";
				hostnamedd.ValueMember = "user_id";
				// This preselects the current user. If the pool has a badge, the constructor later
				// overwrites it with that badge's host.
				hostnamedd.SelectedValue = ConfigurationController.clientConfig.UserId;
			}
			catch (System.Exception exc)
			{
				System.Diagnostics.Trace.WriteLine("populateHostDD:"+exc.Message);
				// The exception is rethrown after tracing, so a failed host load makes the
				// constructor fail.
				throw;
			}
	
	
		}

		private void populateLocationDropDown()
		{
			
			DomainDataController dm = new DomainDataController();
			DataSet ds1 = dm.getAllLocations();
			locationDD.DataSource = ds1.Tables[0].DefaultView;  
			locationDD.DisplayMember = "name";
			locationDD.ValueMember = "location_id";
			// The reception location is preselected, but the constructor replaces it when the pool
			// supplies a location.
			locationDD.SelectedValue = ConfigurationController.clientConfig.ReceptionLocationId.ToString(); 
		}


		private void populateCardTypeDropDown()
		{

			DomainDataController dm = new DomainDataController();
			DataSet ds1 = dm.getAllCardTypesDataSet();
			guestCardTypedd.DataSource = ds1.Tables[0].DefaultView;  
			guestCardTypedd.DisplayMember = "name";
			guestCardTypedd.ValueMember = "cardtype_id";
		}




		private void populateGuestCategoryDropdown()
		{
			// Hvis der allerede er valgt en gæstekategori i dd!
			int gcid = 0;
			try
			{
				// If nothing is selected, or the value does not convert to an integer, gcid stays
				// 0. That 0 is then reselected after rebinding.
				gcid = Convert.ToInt32(guestCategorydd.SelectedValue.ToString());
			}
			catch (Exception)
			{}

			// Called here only with null, so no extra row is appended.
			populateGuestCategoryDropdown(null);

			guestCategorydd.SelectedValue = gcid;
		}

		private void populateGuestCategoryDropdown(CGuestCategory pGuestCategory)
		{
			
			DomainDataController dm = new DomainDataController();
			DataSet ds1 = dm.getAllGuestCategoriesDataSet();

			// The given category is added as an extra row with deleted set to false, so it can be
			// selected even though the loaded data set does not contain it.
			if (pGuestCategory != null)
			{
				DataRow newRow =  ds1.Tables[0].NewRow();
				newRow["guestcategory_id"] = pGuestCategory.Id;
				newRow["name"] = pGuestCategory.Name;
				newRow["deleted"] = false;
				ds1.Tables[0].Rows.Add(newRow);
			}
			guestCategorydd.DataSource = ds1.Tables[0].DefaultView;  
			guestCategorydd.DisplayMember = "name";
			guestCategorydd.ValueMember = "guestcategory_id";

		}

		private void moveOKButton_Click(object sender, System.EventArgs e)
		{
			//--- her skal alle valgte felter sættes på badges i badgepool
			DomainDataController bc = new DomainDataController();
			try 
			{
				
				DateTime badgeStart = CTools.NULLDATE;
				DateTime badgeEnd = CTools.NULLDATE;

				if (periodeCB.Checked)
				{
					//--- er der valgt periode opdatering, så skal vi lige tjekke datoen
					DateTime startTime = System.DateTime.Parse(this.startTime.Text);
					DateTime endTime = System.DateTime.Parse(this.endTime.Text);
		 
					// The date comes from the picker and the hour and minute from the text box,
					// with seconds zeroed. For example, picker day D and text "14:30" give D at
					// 14:30:00.
					badgeStart = new DateTime(startDatePicker.Value.Year,startDatePicker.Value.Month, startDatePicker.Value.Day, startTime.Hour,startTime.Minute, 0); 
					badgeEnd = new DateTime(endDatePicker.Value.Year, endDatePicker.Value.Month, endDatePicker.Value.Day, endTime.Hour, endTime.Minute, 0); 

					// Both checks throw into the outer catch, which shows the message and leaves
					// the dialog open without changing any badge.
					if (badgeStart>badgeEnd) 
					{
						throw new Exception(CTools.getTranslation("msg_startdate_must_be_before_enddate"));
					}

					if (badgeStart < System.DateTime.Now)
						throw new Exception(CTools.getTranslation("msg_cant_move_to_past_date"));
				}

				//--- hent felter der skal opdateres:
				long hostId = -1;
				long guestCategoryId = -1;
				long cardTypeId = -1;
				string company = "";
				long locationId = -1;


				if (locationCB.Checked)
				{
					// Each selected value is read through its string form, so a dropdown with no
					// selection fails here and is also reported by the outer catch.
					locationId = Convert.ToInt32(locationDD.SelectedValue.ToString());
				}
				if (hostCB.Checked)
				{
					hostId = Convert.ToInt32(hostnamedd.SelectedValue.ToString());
				}
				
				if (guestcategoryCB.Checked)
				{
					guestCategoryId = Convert.ToInt32(guestCategorydd.SelectedValue.ToString());
				}
				
				if (cardtypeCB.Checked)
				{
					cardTypeId = Convert.ToInt32(guestCardTypedd.SelectedValue.ToString());
				}
				
				if (companyCB.Checked)
				{
					company = companyTB.Text;
				}

				foreach (CBadge b in aBadgePool)
				{
					try 
					{
						// Every badge receives the same arguments, and one failing badge does not
						// stop the others.
						bc.moveBadge(b, locationId, badgeStart, badgeEnd, hostId, guestCategoryId, cardTypeId, company); 
					}
					catch (Exception ex)
					{
						MessageBox.Show(b.Id.ToString() + " " + ex.Message);
					}

				}

				// The dialog closes even when some badges reported errors above.
				Close();
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}

		}

		private void startDatePicker_ValueChanged(object sender, System.EventArgs e)
		{
			// The end date follows every change of the start date, so the user must set the end
			// date after the start date.
			this.endDatePicker.Value = this.startDatePicker.Value;

		}

		private void moveCancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void startTime_TextChanged(object sender, System.EventArgs e)
		{
			// The end time is copied on every edit, and startTime_Leave later replaces it with the
			// start time plus one hour.
			this.endTime.Text = this.startTime.Text;

		}

		private void startTime_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				DateTime dt = DateTime.Now;
				try
				{
					dt = System.DateTime.Parse(startTime.Text);
				}
				catch (Exception)
				{
					string time = CTools.formatTime(startTime.Text);
					// If plain parsing fails, the text is normalised through CTools.formatTime and
					// parsed again; a second failure lands in the outer catch.
					dt = DateTime.Parse(time);
				}
				 
				// Writing the text runs startTime_TextChanged, which copies it into endTime. That
				// is why the one-hour end must be written afterwards.
				startTime.Text = dt.ToShortTimeString();
			
				// A start of 9:00 gives an end of 10:00.
				endTime.Text = dt.AddHours(1).ToShortTimeString();
				
			}
			catch(Exception)
			{
				// Focus returns to the box so the user corrects the time before moving on.
				startTime.Focus();
				MessageBox.Show(CTools.getTranslation("msg_time_format"));
			}

			return;
		}

		private void endTime_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				DateTime dt = DateTime.Now;
				try
				{
					// This uses the same two-step parsing as startTime_Leave, but it only rewrites
					// the end time.
					dt = System.DateTime.Parse(endTime.Text);
				}
				catch (Exception)
				{
					string time = CTools.formatTime(endTime.Text);
					dt = DateTime.Parse(time);
				}
				endTime.Text = dt.ToShortTimeString();
			}
			catch (Exception)
			{
				endTime.Focus();
				MessageBox.Show(CTools.getTranslation("msg_time_format"));
			}

			return;
		}

		private void toggleField(object sender, System.EventArgs e)
		{
			// This handler is shared by all six checkboxes and ignores sender. Each call
			// resynchronises every input with its checkbox.
			this.hostnamedd.Enabled = this.hostCB.Checked;
			this.guestCategorydd.Enabled = this.guestcategoryCB.Checked;
			this.guestCardTypedd.Enabled = this.cardtypeCB.Checked;
			this.companyTB.Enabled = this.companyCB.Checked;
			this.locationDD.Enabled = this.locationCB.Checked;
			this.startTime.Enabled = this.periodeCB.Checked;
			this.endTime.Enabled = this.periodeCB.Checked;
			this.startDatePicker.Enabled = this.periodeCB.Checked;
			this.endDatePicker.Enabled = this.periodeCB.Checked;
			
		}


	}
}
