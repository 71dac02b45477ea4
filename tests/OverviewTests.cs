/*
 * Builds the main form over the demo data moved to today and drives its four overview panels. It
 * checks counts by day and location, selection, moving, deleting, filtering, and the watch-list
 * alert. rows reads a panel's "Registrations" table from its GridDataSet. selectRow picks a guest
 * by setting both the binding position and the grid selection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TestCtrl;
using TestCtrl.panels;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>The overview panels on the sample data moved to today.</summary>
	[Collection("database")]
	public class OverviewTests
	{
		/// <summary>
		/// One field per overview panel, all taken from the same main form.
		/// </summary>
		private readonly Form1 aMainForm;
		private readonly preRegistrationsOverPanel aPre;
		private readonly InRegistrationsOverPanel aIn;
		private readonly OutRegistrationsOverPanel aOut;
		private readonly allRegistrationsOverviewPanel aAll;

		public OverviewTests()
		{
			new TestDatabase();
			new DomainDataController().prepareDemoDatabase();
			aMainForm = PanelTests.mainFormWithPanels();
			aPre = PanelTests.get<preRegistrationsOverPanel>(aMainForm, "preRegistrationsOverPanel1");
			aIn = PanelTests.get<InRegistrationsOverPanel>(aMainForm, "inRegistrationsOverPanel1");
			aOut = PanelTests.get<OutRegistrationsOverPanel>(aMainForm, "outRegistrationsOverPanel1");
			aAll = PanelTests.get<allRegistrationsOverviewPanel>(aMainForm, "allRegistrationsOverPanel1");
		}

		private static DataTable rows(registrationOverviewPanel pPanel)
		{
			return PanelTests.get<DataSet>(pPanel, "GridDataSet").Tables["Registrations"];
		}

		private static void selectRow(registrationOverviewPanel pPanel, string pGuest)
		{
			DataTable lRows = rows(pPanel);
			DataGrid lGrid = PanelTests.get<DataGrid>(pPanel, "dataGrid1");
			// Reading Handle creates the grid's window, so the selection below takes effect on a
			// form that is never shown.
			GC.KeepAlive(lGrid.Handle);
			for (int i = 0; i < lRows.Rows.Count; i++)
				if (lRows.Rows[i]["Guestname"].ToString() == pGuest)
				{
					pPanel.BindingContext[PanelTests.get<DataSet>(pPanel, "GridDataSet"), "Registrations"].Position = i;
					lGrid.Select(i);
				}
		}

		[Fact]
		public void TheDayPanelsListAndCountTheRegistrationsOfTheirDayAndLocation()
		{
			// The demo data gives today, at the panels' starting location, 5 pre-registrations, 6
			// check-ins and 4 check-outs.
			Assert.Equal(5, aPre.getNumberPreRegistrations());
			Assert.Equal(6, aIn.getNumberInRegistrations());
			Assert.Equal(4, aOut.getNumberOutRegistrations());
			Assert.Equal("John Smith", rows(aPre).Rows[0]["Guestname"]);

			// Yesterday has no check-ins, and the filter is then set back to today.
			aIn.filterDateTime.Value = DateTime.Today.AddDays(-1);
			Assert.Equal(0, aIn.getNumberInRegistrations());
			aIn.filterDateTime.Value = DateTime.Today;

			CLocation lGate = new DomainDataController().newLocation();
			lGate.Name = "Gate";
			new DomainDataController().saveLocation(lGate);
			// The cached location set is cleared so that populateLocationDropDown reloads it with
			// the new gate. The gate has no check-ins, and "0" brings back the six.
			Cache.aLocationDataset = null;
			aIn.populateLocationDropDown();
			aIn.locationDD.SelectedValue = lGate.Id.ToString();
			Assert.Equal(0, aIn.getNumberInRegistrations());
			aIn.locationDD.SelectedValue = "0";
			Assert.Equal(6, aIn.getNumberInRegistrations());
		}

		[Fact]
		public void SelectedPreRegistrationsAreMovedToAnotherDay()
		{
			selectRow(aPre, "John Smith");
			// The selected row comes back as a single badge in the pool. Moving it to 10:00 two
			// days ahead drops today's count to four after updateGrid refreshes the grid.
			BadgePool lPool = aPre.getSelectedBadges();
			Assert.Single(lPool.aBadgePool);
			using (moveRegistrationsForm lMove = new moveRegistrationsForm(lPool))
			{
				PanelTests.get<DateTimePicker>(lMove, "startDatePicker").Value = DateTime.Today.AddDays(2);
				PanelTests.get<DateTimePicker>(lMove, "endDatePicker").Value = DateTime.Today.AddDays(2);
				PanelTests.get<TextBox>(lMove, "startTime").Text = "10:00";
				PanelTests.get<TextBox>(lMove, "endTime").Text = "12:00";
				PanelTests.click(lMove, "moveOKButton_Click");
			}
			aPre.updateGrid();
			Assert.Equal(4, aPre.getNumberPreRegistrations());
			Assert.Equal(DateTime.Today.AddDays(2).AddHours(10), new DomainDataController().getBadge(1).BadgeStartDate);
		}

		[Fact]
		public void APreRegistrationIsDeletedButACheckedInOneIsNot()
		{
			selectRow(aPre, "John Smith");
			aPre.deleteCurrentRegistration();
			Assert.Equal(4, aPre.getNumberPreRegistrations());
			// Deleting the selected pre-registration removes its badge row. The data layer then
			// refuses to delete the checked-in badge 6.
			Assert.False(PanelTests.listed(new DatabaseController().getDataSet("SELECT id FROM badge"), "id", "1"));

			Assert.Throws<BadgeIllegalStateException>(() => new DomainDataController().deleteBadge(new DomainDataController().getBadge(6)));
		}

		[Fact]
		public void ARefreshKeepsTheChosenPreRegistrationAndDeleteActsOnItAlone()
		{
			// The chosen row survives updateGrid, so the delete removes that guest alone.
			selectRow(aPre, "Eva Nielsen");
			aPre.updateGrid();
			aPre.deleteCurrentRegistration();
			Assert.Equal(4, aPre.getNumberPreRegistrations());
			Assert.False(PanelTests.listed(rows(aPre).DataSet, "Guestname", "Eva Nielsen"));

			selectRow(aPre, "John Smith");
			// The selected badge is checked in outside the panel. After the refresh it is no
			// longer selected, and the delete removes nothing: the drop to three is only the
			// checked-in badge leaving the list.
			new DomainDataController().checkInBadge(new DomainDataController().getBadge(1));
			aPre.updateGrid();
			Assert.Empty(aPre.getSelectedBadges().aBadgePool);
			aPre.deleteCurrentRegistration();
			Assert.Equal(3, aPre.getNumberPreRegistrations());
		}

		[Fact]
		public void AllRegistrationsAreFilteredByPeriodAndGuest()
		{
			// prepareList shows all 15 demo registrations. A guest filter of "John" followed by
			// updateGrid narrows them to one row in state "pre".
			aAll.prepareList();
			Assert.Equal(15, rows(aAll).Rows.Count);
			PanelTests.get<TextBox>(aAll, "guestTB").Text = "John";
			aAll.updateGrid();
			Assert.Single(rows(aAll).Rows);
			Assert.Equal("pre", rows(aAll).Rows[0]["BadgeState"]);
		}
	
		[Fact]
		public void AGuestOnTheWatchListIsReportedRightAfterCheckIn()
		{
			DomainDataController lDDC = new DomainDataController();
			CGuest lGuest = lDDC.getGuest(1);
			lGuest.NotificationAlert = "Call security";
			lDDC.saveGuest(lGuest);
			lDDC.checkInBadge(lDDC.getBadge(1));
			// The test waits just over a second after the check-in before asking for alerts at
			// location 1 with 60 as second argument. The one row returned carries the guest's
			// notification text.
			System.Threading.Thread.Sleep(1100);
			DataTable lAlerts = lDDC.getInRegistrationsWithAlertOnLocation(1, 60).Tables[0];
			Assert.Single(lAlerts.Rows);
			Assert.Equal("Call security", lAlerts.Rows[0]["participant_notification_alert"]);
		}
	}
}
