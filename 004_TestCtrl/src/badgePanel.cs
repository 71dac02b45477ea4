/*
 * The registration panel of the main form, working in one of three modes kept in aViewState.
 * Pre-registration saves a badge, check-in saves it and records a visit, and check-out ends the
 * visit of a checked-in guest. The lists of hosts, locations, categories, card types, resources
 * and guests come from the domain data controller. Fields are rendered from the view state and
 * read back into a guest and a badge when the action button is pressed. Each reset replaces the
 * view state and clears the fields, and after every successful action the panel resets in the same
 * mode and tells the main form.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using evmeRo;
using PrinterModule;
using torraLia;

namespace TestCtrl
{
	public delegate void ShowHostListHandler(badgePanel pBadgePanel);
	public delegate void ShowGuestListHandler(badgePanel pBadgePanel);

	/// <summary>
	/// The registration form: pre-register a guest (F1), check a guest in (F2) or out (F3), and show
	/// a registration chosen in an overview. What it shows is kept in aViewState.
	/// </summary>
	public class badgePanel : TestCtrl.panels.standardPanel
	{
		/// <summary>
		/// These events are static, so one handler serves every panel; the panel that asks is
		/// passed in so the handler can fill it.
		/// </summary>
		public static event ShowHostListHandler ShowHostList;
		public static event ShowGuestListHandler ShowGuestList;

		/// <summary>
		/// Replaced as a whole on each reset, so the guest, host, badge, visit and reservation
		/// never carry over from the previous registration.
		/// </summary>
		public RegistrationViewState aViewState = new RegistrationViewState();
		public belraTro.AutoCompleteComboBox li_allguests;
		/// <summary>
		/// Used only in check-out mode; it sits at the same spot as li_allguests, and renderMode
		/// shows exactly one of the two.
		/// </summary>
		public ComboBox li_OutRegGuestNames;
		public TextBox guestCompany;
		public ComboBox hostnamedd;
		public DateTimePicker startTimePicker;
		private Form1 mainForm;
		private Label modeLb;
		private Label guestLb;
		private TextBox guestEmail;
		private TextBox guestMobile;
		private TextBox startTime;
		private DateTimePicker endTimePicker;
		private TextBox endTime;
		private ComboBox locationdd;
		private ComboBox guestCategorydd;
		private ComboBox cardTypedd;
		private ComboBox resourcedd;
		private TextBox noteTB;
		private TextBox groupSizeTB;
		private CheckBox recurringCHK;
		private CheckBox infoSystemCHK;
		private CheckBox customLabelCHK;
		private TextBox customFieldTB;
		private Button guestLookupBT;
		private Button hostLookupBT;
		private Button reservationBT;
		private Button actionBT;
		private Button printBT;
		private Button clearBT;
		private Label stateLb;

		/// <summary>
		/// The lists are bound before the reset because clearFields selects the reception location
		/// in the bound location list.
		/// </summary>
		public badgePanel(Form1 pParent)
		{
			mainForm = pParent;
			InitializeComponent();
			BaseDataChanged();
			updatePreReggedGuests();
			resetAndShowPrePanel();
		}

		#region layout
		/// <summary>
		/// Builds the controls through the helpers below, each of which adds its control to this
		/// panel at fixed pixel positions.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.modeLb = label("", 8, 8, 400);
			this.modeLb.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.modeLb.Height = 24;
			this.guestLb = label("Guest (first last)", 8, 44, 200);
			this.li_allguests = new belraTro.AutoCompleteComboBox();
			this.li_allguests.LimitToList = false;
			place(this.li_allguests, "li_allguests", 8, 60, 300);
			this.li_allguests.SelectedIndexChanged += new EventHandler(this.li_allguests_SelectedIndexChanged);
			this.li_OutRegGuestNames = new ComboBox();
			this.li_OutRegGuestNames.DropDownStyle = ComboBoxStyle.DropDownList;
			place(this.li_OutRegGuestNames, "li_OutRegGuestNames", 8, 60, 300);
			this.li_OutRegGuestNames.SelectedIndexChanged += new EventHandler(this.li_OutRegGuestNames_SelectedIndexChanged);
			this.guestLookupBT = button("...", 312, 59, 30, new EventHandler(this.guestLookupBT_Click));
			label("Company", 8, 86, 150);
			this.guestCompany = textBox("guestCompany", 8, 102, 160, CTools.MAX_COMPANY_LENGTH);
			label("E-mail", 176, 86, 150);
			this.guestEmail = textBox("guestEmail", 176, 102, 166, CTools.MAX_EMAIL_LENGTH);
			label("Mobile phone", 350, 86, 150);
			this.guestMobile = textBox("guestMobile", 350, 102, 120, CTools.MAX_PHONE_LENGTH);

			label("Host", 8, 132, 150);
			this.hostnamedd = comboBox("hostnamedd", 8, 148, 300);
			this.hostnamedd.SelectedIndexChanged += new EventHandler(this.hostnamedd_SelectedIndexChanged);
			this.hostLookupBT = button("...", 312, 147, 30, new EventHandler(this.hostLookupBT_Click));
			this.reservationBT = button("Reservation", 350, 147, 100, new EventHandler(this.reservationBT_Click));
			this.reservationBT.Visible = false;

			label("Start", 8, 178, 150);
			this.startTimePicker = datePicker("startTimePicker", 8, 194);
			this.startTime = textBox("startTime", 124, 194, 50, 5);
			this.startTime.Leave += new EventHandler(this.time_Leave);
			label("End", 190, 178, 150);
			this.endTimePicker = datePicker("endTimePicker", 190, 194);
			this.endTime = textBox("endTime", 306, 194, 50, 5);
			this.endTime.Leave += new EventHandler(this.time_Leave);

			label("Expected location", 8, 224, 150);
			this.locationdd = comboBox("locationdd", 8, 240, 160);
			label("Guest category", 176, 224, 150);
			this.guestCategorydd = comboBox("guestCategorydd", 176, 240, 160);
			label("Card type", 8, 268, 150);
			this.cardTypedd = comboBox("cardTypedd", 8, 284, 160);
			label("Resource", 176, 268, 150);
			this.resourcedd = comboBox("resourcedd", 176, 284, 160);

			label("Note", 8, 312, 150);
			this.noteTB = textBox("noteTB", 8, 328, 334, CTools.MAX_NOTE_LENGTH);
			label("Group size", 350, 312, 100);
			this.groupSizeTB = textBox("groupSizeTB", 350, 328, 50, CTools.MAX_GROUPSIZE_LENGTH);
			this.recurringCHK = checkBox("Recurring guest", 8, 356);
			this.infoSystemCHK = checkBox("Show on info system", 176, 356);
			this.customLabelCHK = checkBox("Print custom label", 8, 380);
			this.customFieldTB = textBox("customFieldTB", 176, 380, 166, 100);

			this.actionBT = button("", 8, 420, 100, new EventHandler(this.actionBT_Click));
			this.printBT = button("Print badge", 116, 420, 100, new EventHandler(this.printBT_Click));
			this.clearBT = button("Clear", 224, 420, 100, new EventHandler(this.clearBT_Click));
			this.stateLb = label("", 8, 456, 460);
			this.Size = new Size(535, 558);
			this.ResumeLayout(false);
		}

		private void place(Control pControl, string pName, int pX, int pY, int pWidth)
		{
			pControl.Name = pName;
			pControl.Location = new Point(pX, pY);
			pControl.Width = pWidth;
			this.Controls.Add(pControl);
		}

		private Label label(string pText, int pX, int pY, int pWidth)
		{
			Label lLabel = new Label();
			lLabel.BackColor = Color.Transparent;
			lLabel.Text = pText;
			lLabel.Height = 16;
			place(lLabel, "", pX, pY, pWidth);
			return lLabel;
		}

		private TextBox textBox(string pName, int pX, int pY, int pWidth, int pMaxLength)
		{
			TextBox lBox = new TextBox();
			lBox.MaxLength = pMaxLength;
			place(lBox, pName, pX, pY, pWidth);
			return lBox;
		}

		private ComboBox comboBox(string pName, int pX, int pY, int pWidth)
		{
			ComboBox lBox = new ComboBox();
			lBox.DropDownStyle = ComboBoxStyle.DropDownList;
			place(lBox, pName, pX, pY, pWidth);
			return lBox;
		}

		private DateTimePicker datePicker(string pName, int pX, int pY)
		{
			DateTimePicker lPicker = new DateTimePicker();
			lPicker.Format = DateTimePickerFormat.Short;
			place(lPicker, pName, pX, pY, 110);
			return lPicker;
		}

		private CheckBox checkBox(string pText, int pX, int pY)
		{
			CheckBox lBox = new CheckBox();
			lBox.BackColor = Color.Transparent;
			lBox.Text = pText;
			place(lBox, "", pX, pY, 160);
			return lBox;
		}

		private Button button(string pText, int pX, int pY, int pWidth, EventHandler pClick)
		{
			Button lButton = new Button();
			lButton.Text = pText;
			lButton.Height = 24;
			lButton.Click += pClick;
			place(lButton, "", pX, pY, pWidth);
			return lButton;
		}
		#endregion

		#region lists
		/// <summary>
		/// Copies the source rows into a two-column id/name table so every list binds the same way.
		/// A null pName joins firstname and lastname. pNoneRow puts a blank row with id 0 first,
		/// which selectValue(..., 0) picks and saveRegistration stores as 0.
		/// </summary>
		private static void bind(ComboBox pBox, DataTable pTable, string pId, string pName, bool pNoneRow)
		{
			DataTable lItems = new DataTable();
			lItems.Columns.Add("id", typeof(long));
			lItems.Columns.Add("name");
			if (pNoneRow) lItems.Rows.Add(0L, "");
			foreach (DataRow lRow in pTable.Rows)
				lItems.Rows.Add(Convert.ToInt64(lRow[pId]), pName == null ? lRow["firstname"] + " " + lRow["lastname"] : lRow[pName].ToString());
			pBox.DataSource = lItems;
			pBox.DisplayMember = "name";
			pBox.ValueMember = "id";
		}

		/// <summary>Reloads the hosts, locations, categories, card types and resources.</summary>
		public void BaseDataChanged()
		{
			DomainDataController lDDC = new DomainDataController();
			// Hosts get no blank row, so the host list offers no empty choice.
			bind(hostnamedd, lDDC.getAllHostsDataSet().Tables[0], "user_id", null, false);
			bind(locationdd, lDDC.getAllLocations().Tables[0], "location_id", "name", true);
			bind(guestCategorydd, lDDC.getAllGuestCategoriesDataSet().Tables[0], "guestcategory_id", "name", true);
			bind(cardTypedd, lDDC.getAllCardTypesDataSet().Tables[0], "cardtype_id", "name", true);
			bind(resourcedd, lDDC.getAllResourcesDataSet().Tables[0], "item_id", "name", true);
		}

		/// <summary>Every known guest, as "first last (company)", for the guest picker.</summary>
		public void updatePreReggedGuests()
		{
			ArrayList lGuests = new DomainDataController().getAllGuestsNameAndIds();
			string lText = li_allguests.Text;
			// The data source is dropped before the items are cleared, since a bound ComboBox does
			// not allow editing its items. The typed text is put back afterwards.
			li_allguests.DataSource = null;
			li_allguests.Items.Clear();
			foreach (GuestNameAndID lGuest in lGuests)
				li_allguests.Items.Add(lGuest);
			setGuestText(lText);
		}

		/// <summary>
		/// Sets the guest box's text as it stands: its type-ahead, still on after the last key
		/// press, would complete an empty text to the first guest.
		/// </summary>
		private void setGuestText(string pText)
		{
			li_allguests.FindExact = true;
			li_allguests.Text = pText;
			li_allguests.FindExact = false;
		}

		/// <summary>The guests checked in today at the reception location, for check-out.</summary>
		public void updateInReggedGuests()
		{
			li_OutRegGuestNames.Items.Clear();
			// Only guests checked in on the current day at this client's reception location are
			// offered.
			foreach (GuestNameAndID lGuest in new DomainDataController().getInRegistratedGuestsNameAndIds(DateTime.Now, ConfigurationController.clientConfig.aReceptionLocationId))
				li_OutRegGuestNames.Items.Add(lGuest);
		}
		#endregion

		#region view state
		public RegistrationViewState getViewState()
		{
			return aViewState;
		}

		private void newViewState(RegistrationViewState.FormModes pMode)
		{
			aViewState = new RegistrationViewState();
			aViewState.aFormMode = pMode;
			aViewState.ViewDay = DateTime.Today;
			// The default host is the configured user; if that lookup fails, the host stays unset.
			try { aViewState.Host = new DomainDataController().getHost(ConfigurationController.clientConfig.UserId); } catch (Exception) { }
			clearFields();
		}

		private void clearFields()
		{
			setGuestText("");
			guestCompany.Text = "";
			guestEmail.Text = "";
			guestMobile.Text = "";
			noteTB.Text = "";
			// The defaults are group size 1, start now, end 23:59 today, the reception location,
			// and the other lists on their blank row.
			groupSizeTB.Text = "1";
			customFieldTB.Text = "";
			recurringCHK.Checked = false;
			infoSystemCHK.Checked = ConfigurationController.clientConfig.aShowOnInfoSystem;
			customLabelCHK.Checked = false;
			startTimePicker.Value = DateTime.Today;
			endTimePicker.Value = DateTime.Today;
			startTime.Text = DateTime.Now.ToString("HH:mm");
			endTime.Text = "23:59";
			selectValue(locationdd, ConfigurationController.clientConfig.aReceptionLocationId);
			selectValue(guestCategorydd, 0);
			selectValue(cardTypedd, 0);
			selectValue(resourcedd, 0);
			stateLb.Text = "";
			renderHost();
		}

		private static void selectValue(ComboBox pBox, long pId)
		{
			// Any exception while setting the value is swallowed.
			try { pBox.SelectedValue = pId; } catch (Exception) { }
		}

		public void resetAndShowPrePanel()
		{
			newViewState(RegistrationViewState.FormModes.PreReg);
			renderPreRegistrationForm();
		}

		public void resetAndShowInPanel()
		{
			newViewState(RegistrationViewState.FormModes.InReg);
			renderInRegistrationForm();
		}

		public void resetAndShowOutPanel()
		{
			newViewState(RegistrationViewState.FormModes.OutReg);
			// The checked-in list is refreshed before rendering so the drop-down shows the current
			// guests.
			updateInReggedGuests();
			renderOutRegistrationForm();
		}

		private void renderMode(string pTitle, string pAction)
		{
			modeLb.Text = pTitle;
			actionBT.Text = pAction;
			bool lOut = aViewState.aFormMode == RegistrationViewState.FormModes.OutReg;
			// The drop-down appears only in check-out mode while no badge is loaded; otherwise the
			// typed box is shown.
			li_OutRegGuestNames.Visible = lOut && aViewState.Badge == null;
			li_allguests.Visible = !li_OutRegGuestNames.Visible;
			guestLookupBT.Visible = !lOut;
		}

		public void renderPreRegistrationForm()
		{
			aViewState.aFormMode = RegistrationViewState.FormModes.PreReg;
			renderMode("Pre-registration", "Save");
		}

		public void renderInRegistrationForm()
		{
			aViewState.aFormMode = RegistrationViewState.FormModes.InReg;
			renderMode("Check in", "Check in");
		}

		public void renderOutRegistrationForm()
		{
			aViewState.aFormMode = RegistrationViewState.FormModes.OutReg;
			renderMode("Check out", "Check out");
		}

		public void renderHost()
		{
			if (aViewState.Host != null)
				selectValue(hostnamedd, aViewState.Host.Id);
			// An alternate host name from the badge is shown in the state line.
			if (aViewState.Badge != null && aViewState.Badge.AlternateHostName != "")
				stateLb.Text = "Shown as host: " + aViewState.Badge.AlternateHostName;
		}

		public void renderGuest()
		{
			CGuest lGuest = aViewState.Guest;
			if (lGuest == null) return;
			li_allguests.Text = lGuest.Fullname();
			renderContact(lGuest);
		}

		/// <summary>Shows a guest's company, e-mail and mobile phone.</summary>
		private void renderContact(CGuest pGuest)
		{
			guestCompany.Text = pGuest.Company;
			guestEmail.Text = pGuest.Email;
			guestMobile.Text = pGuest.MobilePhone;
		}

		/// <summary>
		/// Shows the guest and, when checking in, the guest's pre-registration of the day.
		/// </summary>
		public void renderGuestAndUpdate()
		{
			renderGuest();
			// The pre-registration lookup runs only when checking in.
			if (aViewState.Guest == null || aViewState.aFormMode != RegistrationViewState.FormModes.InReg) return;
			try
			{
				renderBadge(new DomainDataController().getPreRegistratedBadgeForGuestOnDate(aViewState.Guest.Id, DateTime.Now, CBadge.BadgeType.AllTypes));
			}
			catch (Exception)
			{
				// A failed lookup counts as no pre-registration, so the check-in will create a new
				// badge.
				aViewState.Badge = null;
			}
		}

		private void renderBadge(CBadge pBadge)
		{
			// A null badge clears the view state's badge but leaves the fields as they are.
			aViewState.Badge = pBadge;
			if (pBadge == null) return;
			DomainDataController lDDC = new DomainDataController();
			// The guest and host are reloaded from the badge's ids, replacing whatever the view
			// state held.
			aViewState.Guest = lDDC.getGuest(pBadge.ParticipantId);
			aViewState.Host = lDDC.getHost(pBadge.HostId);
			aViewState.ReservationId = pBadge.ReservationId;
			renderGuest();
			renderHost();
			// Each date is split into the picker's day and an HH:mm text, a pair that dateAndTime
			// joins again.
			startTimePicker.Value = pBadge.BadgeStartDate.Date;
			startTime.Text = pBadge.BadgeStartDate.ToString("HH:mm");
			endTimePicker.Value = pBadge.BadgeEndDate.Date;
			endTime.Text = pBadge.BadgeEndDate.ToString("HH:mm");
			selectValue(locationdd, pBadge.ExpectedCheckInLocationId);
			selectValue(guestCategorydd, pBadge.GuestCategoryId);
			selectValue(cardTypedd, pBadge.CardTypeId);
			selectValue(resourcedd, pBadge.ResourceId);
			noteTB.Text = pBadge.Note;
			groupSizeTB.Text = pBadge.GroupSize.ToString();
			recurringCHK.Checked = pBadge.RecurringGuest;
			infoSystemCHK.Checked = pBadge.ShowOnInfoSystem;
			customLabelCHK.Checked = pBadge.PrintCustomLabel;
			customFieldTB.Text = pBadge.CustomField;
		}

		/// <summary>Loads a pre-registration chosen in an overview.</summary>
		public void updatePanelToPreRegistratedBadge(long pBadgeId, DateTime pDay)
		{
			newViewState(RegistrationViewState.FormModes.PreReg);
			aViewState.ViewDay = pDay;
			renderBadge(new DomainDataController().getBadge(pBadgeId));
		}

		/// <summary>Loads the registration of a visit chosen in an overview.</summary>
		public void updateBadgePanelForVisit(CVisit pVisit)
		{
			DomainDataController lDDC = new DomainDataController();
			// A visit whose badge status is OutReg opens in check-out mode; any other status opens
			// in check-in mode.
			newViewState(lDDC.getBadgeStatusForVisit(pVisit.VisitId) == CBadge.BadgeStatus.OutReg ? RegistrationViewState.FormModes.OutReg : RegistrationViewState.FormModes.InReg);
			aViewState.Visit = pVisit;
			aViewState.aVisitStatus = lDDC.getBadgeStatusForVisit(pVisit.VisitId);
			renderBadge(lDDC.getBadge(pVisit.BadgeId));
			// When the check-out date is NULLDATE, the check-out part is left off the state line.
			stateLb.Text = "Checked in " + pVisit.CheckInDate.ToString("g") + (pVisit.CheckOutDate != Tools.NULLDATE ? ", checked out " + pVisit.CheckOutDate.ToString("g") : "");
		}

		/// <summary>Shows the reservation button when the host has reservations on the day.</summary>
		public void ShowReservationButton(long pHostId)
		{
			try
			{
				// Shown only when booking is in use and the host has reservations on the start
				// day; any failure hides it.
				reservationBT.Visible = ConfigurationController.clientConfig.UsingTalleRelBooking &&
					new DomainDataController().getReservationsForHostOnDate(pHostId, startTimePicker.Value).Tables[0].Rows.Count > 0;
				// The asterisk marks that a reservation is already linked to this registration.
				reservationBT.Text = aViewState.ReservationId != 0 ? "Reservation *" : "Reservation";
			}
			catch (Exception)
			{
				reservationBT.Visible = false;
			}
		}

		public long ReservationId
		{
			get { return aViewState.ReservationId; }
		}
		#endregion

		#region registration
		private static DateTime dateAndTime(DateTimePicker pDate, TextBox pTime)
		{
			// Joins the picker's day with the normalised time text: a day plus "08:30" gives that
			// day at midnight plus 8 hours and 30 minutes.
			string[] lTime = CTools.formatTime(pTime.Text.Trim()).Split(':');
			return pDate.Value.Date.AddHours(Convert.ToInt32(lTime[0])).AddMinutes(Convert.ToInt32(lTime[1]));
		}

		/// <summary>
		/// The guest in the fields: the chosen one, a known guest of that name and company, or a new
		/// guest made from the typed name.
		/// </summary>
		private CGuest guestFromFields()
		{
			string lName = li_allguests.Text.Trim();
			// The picked item counts only while the box text still equals its name; text typed
			// over a pick is treated as a new name.
			if (li_allguests.SelectedItem is GuestNameAndID && ((GuestNameAndID)li_allguests.SelectedItem).aName == lName)
				aViewState.Guest = new DomainDataController().getGuest(((GuestNameAndID)li_allguests.SelectedItem).aId);
			// Drops a trailing company part, so "First Last (Company)" becomes "First Last".
			if (lName.IndexOf(" (") > 0)
				lName = lName.Substring(0, lName.IndexOf(" ("));
			if (lName == "")
				throw new Exception(CTools.getTranslation("msg_guest_name_missing"));
			DomainDataController lDDC = new DomainDataController();
			// If no guest is held, or its name differs ignoring case, the guest is looked up by
			// name and company; a failed lookup clears it.
			if (aViewState.Guest == null || String.Compare(aViewState.Guest.Fullname(), lName, true) != 0)
			{
				try { aViewState.Guest = lDDC.getGuestOnName(lName, guestCompany.Text.Trim()); } catch (Exception) { aViewState.Guest = null; }
			}
			// A held guest whose name matches is updated in place; otherwise a new guest is
			// created. The fields below overwrite its name and contact data, and the guest is
			// saved every time.
			CGuest lGuest = aViewState.Guest != null && String.Compare(aViewState.Guest.Fullname(), lName, true) == 0 ? aViewState.Guest : lDDC.newGuest();
			string[] lNames = CTools.SplitFullname(lName);
			lGuest.Firstname = lNames[0];
			lGuest.Lastname = lNames[1];
			lGuest.Company = guestCompany.Text.Trim();
			lGuest.Email = guestEmail.Text.Trim();
			lGuest.MobilePhone = guestMobile.Text.Trim();
			lDDC.saveGuest(lGuest);
			aViewState.Guest = lGuest;
			return lGuest;
		}

		/// <summary>
		/// Saves the registration in the fields (a new badge unless one is shown) and returns it.
		/// Refuses an empty guest name and an end that is not after the start.
		/// </summary>
		public CBadge saveRegistration()
		{
			DateTime lStart = dateAndTime(startTimePicker, startTime);
			DateTime lEnd = dateAndTime(endTimePicker, endTime);
			// This is checked before the guest is saved, so a bad time range saves nothing; an end
			// equal to the start is refused too.
			if (lEnd <= lStart)
				throw new Exception(CTools.getTranslation("msg_startdate_must_be_before_enddate"));
			CGuest lGuest = guestFromFields();
			DomainDataController lDDC = new DomainDataController();
			// A badge already shown is updated; without one, a new badge is created.
			CBadge lBadge = aViewState.Badge ?? lDDC.createBadge();
			lBadge.ParticipantId = lGuest.Id;
			// No selected host is stored as 0.
			lBadge.HostId = hostnamedd.SelectedValue == null ? 0 : Convert.ToInt64(hostnamedd.SelectedValue);
			lBadge.BadgeStartDate = lStart;
			lBadge.BadgeEndDate = lEnd;
			// A missing selection is stored as 0, the id of the blank row.
			lBadge.ExpectedCheckInLocationId = Convert.ToInt64(locationdd.SelectedValue ?? 0L);
			lBadge.GuestCategoryId = Convert.ToInt64(guestCategorydd.SelectedValue ?? 0L);
			lBadge.CardTypeId = Convert.ToInt64(cardTypedd.SelectedValue ?? 0L);
			lBadge.ResourceId = Convert.ToInt64(resourcedd.SelectedValue ?? 0L);
			lBadge.Note = noteTB.Text;
			int lGroupSize;
			// Text that is not a whole number gives a group size of 1.
			lBadge.GroupSize = Int32.TryParse(groupSizeTB.Text, out lGroupSize) ? lGroupSize : 1;
			lBadge.RecurringGuest = recurringCHK.Checked;
			lBadge.ShowOnInfoSystem = infoSystemCHK.Checked;
			lBadge.PrintCustomLabel = customLabelCHK.Checked;
			lBadge.CustomField = customFieldTB.Text;
			// Without a reservation id, the badge's own reservation fields are left untouched.
			if (aViewState.ReservationId != 0)
			{
				lBadge.ReservationId = aViewState.ReservationId;
				lBadge.RelatedToReservation = true;
			}
			lDDC.saveBadge(lBadge);
			aViewState.Badge = lBadge;
			aViewState.LastBadge = lBadge;
			aViewState.LastGuest = lGuest;
			return lBadge;
		}

		/// <summary>
		/// Checks in the registration shown, the guest's pre-registration of the day, or a walk-in.
		/// </summary>
		public CVisit checkIn()
		{
			// For a walk-in, the guest is saved first so that their pre-registration of the day
			// can be found. If one is found, its values replace the fields before the save below.
			if (aViewState.Badge == null)
			{
				guestFromFields();
				renderGuestAndUpdate();
			}
			CBadge lBadge = saveRegistration();
			CVisit lVisit = new DomainDataController().checkInBadge(lBadge, ConfigurationController.clientConfig.UserId, false);
			// The badge is reloaded after check-in so the view state holds the stored version.
			aViewState.Badge = new DomainDataController().getBadge(lBadge.Id);
			aViewState.Visit = lVisit;
			return lVisit;
		}

		/// <summary>Checks out the guest chosen in the list of checked-in guests, or the one shown.</summary>
		public CVisit checkOut()
		{
			DomainDataController lDDC = new DomainDataController();
			CBadge lBadge = aViewState.Badge;
			// When the drop-down is shown, the chosen guest's checked-in badge is used; otherwise
			// the badge on display is used.
			if (li_OutRegGuestNames.Visible)
			{
				if (!(li_OutRegGuestNames.SelectedItem is GuestNameAndID))
					throw new Exception(CTools.getTranslation("msg_choose_guest"));
				lBadge = lDDC.getInregistratedBadgeForGuest(((GuestNameAndID)li_OutRegGuestNames.SelectedItem).aId);
			}
			// A missing choice and a missing badge both give the same choose-a-guest message.
			if (lBadge == null)
				throw new Exception(CTools.getTranslation("msg_choose_guest"));
			CVisit lVisit = lDDC.checkOutBadge(lBadge, DateTime.Now);
			aViewState.Visit = lVisit;
			return lVisit;
		}

		/// <summary>Prints the badge shown; the licence and printer refusals are shown as messages.</summary>
		public void printBadge()
		{
			// Nothing is printed until a badge has been saved or loaded.
			if (aViewState.Badge == null) return;
			try
			{
				// Only the licence and printer exceptions are caught here; any other one reaches
				// the caller.
				new PrinterControl(ConfigurationController.license).printBadge(aViewState.Badge, 1, true);
			}
			catch (UnregisteredException)
			{
				new MessageForm(CTools.getTranslation("msg_licensed_enterprise_feature"), ICON.WARNING).ShowDialog();
			}
			catch (InvalidPrinterException ex)
			{
				new MessageForm(ex.Message, ICON.ERROR).ShowDialog();
			}
		}
		#endregion

		#region events
		private void actionBT_Click(object sender, EventArgs e)
		{
			try
			{
				// Each action saves, confirms, then resets the panel in the same mode for the next
				// guest.
				switch (aViewState.aFormMode)
				{
					case RegistrationViewState.FormModes.PreReg:
						saveRegistration();
						new MessageForm(CTools.getTranslation("msg_badge_saved"), ICON.Ok).ShowDialog();
						resetAndShowPrePanel();
						break;
					case RegistrationViewState.FormModes.InReg:
						checkIn();
						new MessageForm(CTools.getTranslation("msg_checked_in"), ICON.Ok).ShowDialog();
						resetAndShowInPanel();
						break;
					case RegistrationViewState.FormModes.OutReg:
						checkOut();
						new MessageForm(CTools.getTranslation("msg_checked_out"), ICON.Ok).ShowDialog();
						resetAndShowOutPanel();
						break;
				}
				// The guest list is reloaded because the action may have created or renamed a
				// guest.
				updatePreReggedGuests();
				mainForm.updatePanel("");
			}
			catch (Exception ex)
			{
				// On failure the error is logged and shown, and the fields stay as typed so they
				// can be corrected.
				CLogger.error("Badge panel : " + ex.Message);
				new MessageForm(ex.Message, ICON.ERROR).ShowDialog();
			}
		}

		private void printBT_Click(object sender, EventArgs e)
		{
			printBadge();
		}

		private void clearBT_Click(object sender, EventArgs e)
		{
			// Clearing keeps the current mode and, in check-out mode, refreshes the checked-in
			// list.
			RegistrationViewState.FormModes lMode = aViewState.aFormMode;
			newViewState(lMode);
			if (lMode == RegistrationViewState.FormModes.OutReg) updateInReggedGuests();
			mainForm.notifyOnBadgePanelChanged();
		}

		private void li_allguests_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a guest the user picks is taken over; the list reloading its items is not.
			if (!li_allguests.Focused || !(li_allguests.SelectedItem is GuestNameAndID)) return;
			DomainDataController lDDC = new DomainDataController();
			aViewState.Guest = lDDC.getGuest(((GuestNameAndID)li_allguests.SelectedItem).aId);
			renderContact(aViewState.Guest);
			if (aViewState.aFormMode != RegistrationViewState.FormModes.InReg) return;
			// A guest who is already checked in is shown for check-out instead.
			try
			{
				// When this lookup returns, the panel switches to check-out with that badge. When
				// it throws, the guest's pre-registration of the day is looked up instead.
				CBadge lIn = lDDC.getInregistratedBadgeForGuest(aViewState.Guest.Id);
				aViewState.aFormMode = RegistrationViewState.FormModes.OutReg;
				renderBadge(lIn);
				mainForm.notifyOnBadgePanelChanged();
			}
			catch (Exception)
			{
				renderGuestAndUpdate();
			}
		}

		private void li_OutRegGuestNames_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!(li_OutRegGuestNames.SelectedItem is GuestNameAndID)) return;
			// Only the contact fields are shown; checkOut reads the selection itself.
			renderContact(new DomainDataController().getGuest(((GuestNameAndID)li_OutRegGuestNames.SelectedItem).aId));
		}

		private void hostnamedd_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips selection changes whose value is not a long id.
			if (hostnamedd.SelectedValue is long)
				ShowReservationButton((long)hostnamedd.SelectedValue);
		}

		private void time_Leave(object sender, EventArgs e)
		{
			TextBox lBox = (TextBox)sender;
			// The time text is normalised on leaving the box, so the box shows the form that
			// dateAndTime will use.
			lBox.Text = CTools.formatTime(lBox.Text.Trim());
		}

		private void guestLookupBT_Click(object sender, EventArgs e)
		{
			// Nothing happens when no handler is registered.
			if (ShowGuestList != null) ShowGuestList(this);
		}

		private void hostLookupBT_Click(object sender, EventArgs e)
		{
			if (ShowHostList != null) ShowHostList(this);
		}

		private void reservationBT_Click(object sender, EventArgs e)
		{
			// A form that could not load the badge's reservation has closed itself.
			TestCtrl.panels.ReservationForm lReservationForm = new TestCtrl.panels.ReservationForm(this);
			if (!lReservationForm.IsDisposed)
				lReservationForm.ShowDialog();
		}
		#endregion
	}
}
