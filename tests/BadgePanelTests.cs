/*
 * Drives the badge panel of the main form through pre-registration, check-in, check-out and their
 * refusals, calling the same panel methods its buttons call, and reads the outcome back through
 * DomainDataController. Each test starts from a fresh TestDatabase filled with the demo data moved
 * to today, and takes the panel from a main form built by PanelTests. The class is in the
 * "database" xUnit collection, so it does not run in parallel with the other classes that share
 * the database.
 */
using System;
using System.Windows.Forms;
using TestCtrl;
using TestCtrl.panels;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>The badge panel's own registration methods, as its buttons run them.</summary>
	[Collection("database")]
	public class BadgePanelTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test method, so each test gets its own panel and
		/// its own freshly prepared database.
		/// </summary>
		private readonly badgePanel aPanel;

		public BadgePanelTests()
		{
			// The TestDatabase is built only for its side effect and is not kept. The demo data
			// prepared next supplies the rows the tests rely on: badge 1 pre-registered and badge
			// 6 checked in with no check-out.
			new TestDatabase();
			new DomainDataController().prepareDemoDatabase();
			aPanel = PanelTests.get<badgePanel>(PanelTests.mainFormWithPanels(), "badgePanel1");
		}

		/// <summary>
		/// Sets the two fields the panel reads the guest's name and company from when it saves or
		/// checks in, as if a user had typed them.
		/// </summary>
		private void typeGuest(string pName, string pCompany)
		{
			aPanel.li_allguests.Text = pName;
			aPanel.guestCompany.Text = pCompany;
		}

		[Fact]
		public void ANewGuestIsPreRegisteredCheckedInAndCheckedOut()
		{
			// A start time of midnight makes the badge's period already under way, so the check-in
			// later today falls inside it.
			aPanel.resetAndShowPrePanel();
			typeGuest("Walter Tester", "Test Ltd");
			PanelTests.get<TextBox>(aPanel, "startTime").Text = "00:00";
			CBadge lPre = aPanel.saveRegistration();
			DomainDataController lDDC = new DomainDataController();
			Assert.Equal(CBadge.BadgeStatus.PreReg, lDDC.getBadge(lPre.Id).State);
			Assert.Equal("Walter Tester", lDDC.getGuest(lPre.ParticipantId).Fullname());

			aPanel.resetAndShowInPanel();
			typeGuest("Walter Tester", "Test Ltd");
			// Checking in the same name finds the pre-registration, so the visit reuses that badge
			// and no new badge is made.
			CVisit lVisit = aPanel.checkIn();
			Assert.Equal(lPre.Id, lVisit.BadgeId);
			Assert.Equal(CBadge.BadgeStatus.InReg, lDDC.getBadge(lPre.Id).State);

			aPanel.resetAndShowOutPanel();
			// The out panel lists checked-in guests as GuestNameAndID items. Selecting the one
			// with this participant id chooses the badge that checkOut acts on.
			foreach (GuestNameAndID lGuest in aPanel.li_OutRegGuestNames.Items)
				if (lGuest.aId == lPre.ParticipantId) aPanel.li_OutRegGuestNames.SelectedItem = lGuest;
			aPanel.checkOut();
			Assert.Equal(CBadge.BadgeStatus.OutReg, lDDC.getBadge(lPre.Id).State);
			// Loading the closed visit back into the panel must show the form in check-out mode.
			aPanel.updateBadgePanelForVisit(lDDC.getVisit(lVisit.VisitId));
			Assert.Equal(RegistrationViewState.FormModes.OutReg, aPanel.getViewState().aFormMode);
		}

		[Fact]
		public void AWalkInIsCheckedInWithABadgeOfItsOwn()
		{
			aPanel.resetAndShowInPanel();
			typeGuest("Vera Walkin", "Street Ltd");
			CVisit lVisit = aPanel.checkIn();
			Assert.Equal(CBadge.BadgeStatus.InReg, new DomainDataController().getBadge(lVisit.BadgeId).State);
		}

		[Fact]
		public void TheFormRefusesAnEmptyNameAnEndBeforeTheStartAndASecondCheckIn()
		{
			aPanel.resetAndShowPrePanel();
			typeGuest("", "Test Ltd");
			// Refusals are plain Exceptions whose message is the translated text, so the expected
			// value comes from getTranslation rather than a fixed string.
			Assert.Equal(CTools.getTranslation("msg_guest_name_missing"), Assert.Throws<Exception>(() => aPanel.saveRegistration()).Message);

			typeGuest("Otto Early", "Test Ltd");
			PanelTests.get<TextBox>(aPanel, "startTime").Text = "15:00";
			PanelTests.get<TextBox>(aPanel, "endTime").Text = "14:00";
			// An end of 14:00 before a start of 15:00 on the same day is refused with its own
			// translated message.
			Assert.Equal(CTools.getTranslation("msg_startdate_must_be_before_enddate"), Assert.Throws<Exception>(() => aPanel.saveRegistration()).Message);

			// Demo badge 6 is checked in and not out. Loading its current visit puts the form in
			// InReg mode, and a further check-in throws BadgeIsAlreadyInregistrated.
			aPanel.updateBadgePanelForVisit(new DomainDataController().getVisit(new DomainDataController().getBadge(6).CurrentVisitId));
			Assert.Equal(RegistrationViewState.FormModes.InReg, aPanel.getViewState().aFormMode);
			Assert.Throws<BadgeIsAlreadyInregistrated>(() => aPanel.checkIn());
		}

		[Fact]
		public void AfterASaveTheFormHoldsNoGuestAndASecondSaveIsRefused()
		{
			aPanel.resetAndShowPrePanel();
			// A key typed into the guest box, as a user types the name.
			typeof(belraTro.AutoCompleteComboBox).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(aPanel.li_allguests, new object[] { new KeyEventArgs(Keys.W) });
			typeGuest("Walter Tester", "Test Ltd");
			PanelTests.get<TextBox>(aPanel, "startTime").Text = "00:00";
			// After a save, reset and updatePreReggedGuests must leave no guest chosen in the name
			// box or in the view state.
			aPanel.saveRegistration();
			aPanel.resetAndShowPrePanel();
			aPanel.updatePreReggedGuests();

			Assert.Equal("", aPanel.li_allguests.Text);
			Assert.Null(aPanel.getViewState().Guest);
			// The participant table is snapshotted as XML before the second save. Comparing it
			// afterwards proves the refused save added no guest row.
			string lGuests = new DatabaseController().getDataSet("SELECT * FROM participant").GetXml();
			Assert.Equal(CTools.getTranslation("msg_guest_name_missing"), Assert.Throws<Exception>(() => aPanel.saveRegistration()).Message);
			Assert.Equal(lGuests, new DatabaseController().getDataSet("SELECT * FROM participant").GetXml());
		}

		[Fact]
		public void APreRegistrationFromTheOverviewLoadsIntoTheForm()
		{
			// Demo badge 1 loads its guest, company and host into the form. The host value is a
			// long, so the expected value is 1L: a boxed int 1 would not equal it.
			aPanel.updatePanelToPreRegistratedBadge(1, DateTime.Today);
			Assert.Equal("John Smith", aPanel.li_allguests.Text);
			Assert.Equal("Acme Ltd", aPanel.guestCompany.Text);
			Assert.Equal(1L, aPanel.hostnamedd.SelectedValue);
			Assert.Equal(1L, aPanel.getViewState().Badge.Id);
		}
	
		[Fact]
		public void AReservationOfTheHostIsLinkedToTheRegistration()
		{
			DatabaseController lDB = new DatabaseController();
			// Reservation 7, owned by user 1, runs from 10:00 to 12:00 today, with its times
			// written as text in the stored format.
			lDB.executeNoneQuery("INSERT INTO reservation (reservation_id, name, owner_user_id, start_time, end_time) VALUES (7, 'Board meeting', 1, @p0, @p1)",
				DateTime.Today.AddHours(10).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Today.AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
			// Reservation linking is turned on in the client config before the panel is reset, so
			// the reservation controls are in use.
			ConfigurationController.clientConfig.aUsingTalleRelBooking = true;
			aPanel.resetAndShowPrePanel();
			// A host without reservations that day gets empty fields.
			aPanel.hostnamedd.SelectedValue = 2L;
			// ReservationForm reads the host chosen on the panel when it is built. The host is
			// therefore set before each form is created.
			using (ReservationForm lReservations = new ReservationForm(aPanel))
				Assert.Equal("", PanelTests.get<TextBox>(lReservations, "ownername").Text);
			aPanel.hostnamedd.SelectedValue = 1L;
			using (ReservationForm lReservations = new ReservationForm(aPanel))
				PanelTests.click(lReservations, "choosereservationBT_Click");
			Assert.Equal(7, aPanel.ReservationId);
			typeGuest("Rita Meeting", "Board Ltd");
			CBadge lBadge = aPanel.saveRegistration();
			Assert.True(new DomainDataController().getBadge(lBadge.Id).RelatedToReservation);

			// Once the reservation is gone, the link button reports it and opens nothing.
			new DatabaseController().executeNoneQuery("DELETE FROM reservation");
			// The view state's badge is reloaded from the database so it holds the reservation
			// link.
			aPanel.getViewState().Badge = new DomainDataController().getBadge(lBadge.Id);
			// The OK answer is set before the click because the click reports the missing
			// reservation in a dialog. The test passes if the click returns without error.
			PanelTests.answer(DialogResult.OK);
			PanelTests.click(aPanel, "reservationBT_Click");
		}
	}
}
