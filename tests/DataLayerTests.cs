/*
 * Exercises DomainDataController and its helper controllers against a fresh TestDatabase. It
 * covers the state rules of check-in and check-out, change detection, cleanup, per-location day
 * lists, sorting, the host cache, reading reservation times under any culture, and queries that
 * SQLite must run. Most tests start from preRegister, which saves a guest and a same-day badge for
 * host 1 that is not checked in. The class is in the "database" collection, so it does not run in
 * parallel with the other classes sharing the database.
 */
using System;
using System.Data;
using System.Linq;
using torraLia;
using evmeRo;
using Xunit;

namespace Tests
{
	[Collection("database")]
	public class DataLayerTests
	{
		private readonly DomainDataController aDDC;

		public DataLayerTests()
		{
			new TestDatabase();
			aDDC = new DomainDataController();
		}

		/// <summary>
		/// The guest is saved first so its Id exists before the badge refers to it. The badge spans
		/// all of today, from findDayStart to findDayEnd, so a check-in made now falls inside it.
		/// </summary>
		private CBadge preRegister(string pFirstname)
		{
			CGuest lGuest = aDDC.newGuest();
			lGuest.Firstname = pFirstname;
			lGuest.Lastname = "Tester";
			lGuest.Company = "Test Ltd";
			aDDC.saveGuest(lGuest);
			CBadge lBadge = aDDC.createBadge();
			lBadge.ParticipantId = lGuest.Id;
			lBadge.HostId = 1;
			lBadge.BadgeStartDate = Tools.findDayStart(DateTime.Now);
			lBadge.BadgeEndDate = Tools.findDayEnd(DateTime.Now);
			aDDC.saveBadge(lBadge);
			return lBadge;
		}

		[Fact]
		public void ABadgeIsNotCheckedOutBeforeCheckIn()
		{
			CBadge lBadge = preRegister("Vera");
			// The state is read back from the database, so the assert sees the stored PreReg state
			// rather than the test's own object.
			Exception lError = Assert.Throws<Exception>(() => aDDC.checkOutBadge(lBadge, DateTime.Now));
			Assert.Equal("Badge is not inregistrated or already outregistrated", lError.Message);
			Assert.Equal(CBadge.BadgeStatus.PreReg, aDDC.getBadge(lBadge.Id).State);
		}

		[Fact]
		public void ABadgeWhoseEndIsPastIsNotCheckedIn()
		{
			CBadge lBadge = preRegister("Otto");
			// Both dates are in the past. Check-in is refused with a message that starts with the
			// quoted text, and the stored state stays PreReg.
			lBadge.BadgeStartDate = DateTime.Now.AddDays(-3);
			lBadge.BadgeEndDate = DateTime.Now.AddDays(-2);
			aDDC.saveBadge(lBadge);
			Assert.StartsWith("card is outside checkin date", Assert.Throws<Exception>(() => aDDC.checkInBadge(lBadge)).Message);
			Assert.Equal(CBadge.BadgeStatus.PreReg, aDDC.getBadge(lBadge.Id).State);
		}

		[Fact]
		public void CheckInWithNotificationsOnSurvivesABadgeWithoutHost()
		{
			CBadge lBadge = preRegister("Hanna");
			// HostId 0 points at no host. With automatic email notification on, the check-in must
			// still complete and reach InReg.
			lBadge.HostId = 0;
			aDDC.saveBadge(lBadge);
			ConfigurationController.clientConfig.aAutoEMailNotification = true;
			aDDC.checkInBadge(lBadge, false);
			Assert.Equal(CBadge.BadgeStatus.InReg, aDDC.getBadge(lBadge.Id).State);
		}

		[Fact]
		public void ASavedRegistrationIsSeenOnceAsAChangeByTheTimerRefresh()
		{
			// The stored update time is set far back and the first call takes it as the baseline.
			// After that, each save is reported as a change exactly once, and the following call
			// returns false again.
			new DatabaseController().executeNoneQuery("UPDATE DBStatus SET updatetime = 19000101120000");
			aDDC.isDataUpdated();
			Assert.False(aDDC.isDataUpdated());
			preRegister("Timo");
			Assert.True(aDDC.isDataUpdated());
			Assert.False(aDDC.isDataUpdated());
		}

		[Fact]
		public void SampleDataIsMovedToToday()
		{
			// The demo badges are moved to today. Badge 6's visit is still open, with NULLDATE as
			// its check-out, while badge 10's visit was checked out today.
			aDDC.prepareDemoDatabase();
			DateTime lToday = DateTime.Now.Date;
			Assert.Equal(lToday, aDDC.getBadge(1).BadgeStartDate.Date);
			Assert.Equal(lToday, aDDC.getVisit(aDDC.getBadge(6).CurrentVisitId).CheckInDate.Date);
			Assert.Equal(Tools.NULLDATE, aDDC.getVisit(aDDC.getBadge(6).CurrentVisitId).CheckOutDate);
			Assert.Equal(lToday, aDDC.getVisit(aDDC.getBadge(10).CurrentVisitId).CheckOutDate.Date);
		}

		[Fact]
		public void DatabaseFailuresCarryTheProviderText()
		{
			// A query on a missing table raises DatabaseException, and its message includes the
			// provider's error text naming the table.
			DatabaseException lError = Assert.Throws<DatabaseException>(() => new DatabaseController().getDataSet("SELECT * FROM no_such_table"));
			Assert.Contains("no_such_table", lError.Message);
		}

		[Fact]
		public void CleanupDeletesOldBadgesAndTheirVisitsOnly()
		{
			CBadge lToday = preRegister("Carl");
			CVisit lVisit = aDDC.checkInBadge(lToday);
			// A guest of a coming reservation has no badge yet, and stays.
			CGuest lInvited = aDDC.newGuest();
			lInvited.Firstname = "Ivy";
			lInvited.Lastname = "Invited";
			aDDC.saveGuest(lInvited);
			new DatabaseController().executeNoneQuery("INSERT INTO reservationparticipant (reservation_id, participant_id) VALUES (7, @p0)", lInvited.Id);
			// After cleanup with a fixed cutoff date, the visit table holds only the visit checked
			// in above. The invited guest, who has no badge, is still listed.
			aDDC.CleanupDatabase(new DateTime(2025, 1, 1));
			DataTable lVisits = new DatabaseController().getDataSet("SELECT id FROM visit").Tables[0];
			Assert.Equal(1, lVisits.Rows.Count);
			Assert.Equal(lVisit.VisitId, Convert.ToInt64(lVisits.Rows[0]["id"]));
			Assert.True(PanelTests.listed(new DatabaseController().getDataSet("SELECT lastname FROM participant"), "lastname", "Invited"));
		}

		[Fact]
		public void EachRegistrationOfTheDayAtALocationGetsItsOwnVisit()
		{
			CLocation lGate = aDDC.newLocation();
			lGate.Name = "Gate";
			aDDC.saveLocation(lGate);
			// A guest checked in at another location first, so the lower badge id is not listed.
			ConfigurationController.clientConfig.aReceptionLocationId = (int)lGate.Id;
			CBadge lElsewhere = preRegister("Elsa");
			lElsewhere.ExpectedCheckInLocationId = lGate.Id;
			aDDC.saveBadge(lElsewhere);
			aDDC.checkInBadge(lElsewhere);
			ConfigurationController.clientConfig.aReceptionLocationId = 1;
			CBadge lHere = preRegister("Hugo");
			lHere.ExpectedCheckInLocationId = 1;
			aDDC.saveBadge(lHere);
			CVisit lVisit = aDDC.checkInBadge(lHere);

			// The day list for location 1 must hold one row, with this test's visit id. This shows
			// the gate visit is left out and the second badge got its own visit.
			DataTable lDay = new CBadgeController().getAllRegistratedBadges(-1, 1, DateTime.Now).Tables[0];
			Assert.Single(lDay.Rows);
			Assert.Equal(lVisit.VisitId, Convert.ToInt64(lDay.Rows[0]["visitid"]));
		}

		[Fact]
		public void RegistrationsSortByTheChosenKeyAndDirection()
		{
			// The two rows differ only in guest name. Ascending order puts the first name first,
			// and descending flips the sign of Compare.
			CRegistrationRow lAnna = new CRegistrationRow(false, 0, 1, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, "Host", "Anna", "", "");
			CRegistrationRow lBo = new CRegistrationRow(false, 0, 2, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, "Host", "Bo", "", "");
			Assert.True(new CRegistrationComparer("Guestname", SortDirection.Ascending).Compare(lAnna, lBo) < 0);
			Assert.True(new CRegistrationComparer("Guestname", SortDirection.Descending).Compare(lAnna, lBo) > 0);
		}

		[Fact]
		public void HostsAreLookedUpAndMovedToACompanyWithTheirCache()
		{
			// A new host has no company yet.
			CHost lNew = aDDC.newHost();
			// The phonetic lookup with null returns a list that includes the new host, and that
			// host's aCompanyID is -1.
			Assert.Equal(-1, new CHostController().findHostOnPhoneticNames(null).Cast<HostNameAndID>().Single(e => e.aId == lNew.Id).aCompanyID);

			// Loading all hosts first fills Cache.aHostTable. The loop then checks that moving
			// every host to company 2 also updated the cached objects; an empty cache would pass
			// it trivially.
			aDDC.getAllHostsDataSet();
			aDDC.addAllHostsToCompany(2);
			foreach (CHost lHost in Cache.aHostTable.Values)
				Assert.Equal(2, lHost.CompanyId);
		}

		[Fact]
		public void TheDaysReservationGuestsAreListedWhateverTheCultureSeparatesTimeWith()
		{
			DatabaseController lDB = new DatabaseController();
			// A reservation late today, with participant 1 as guest, is stored with times written
			// with colons.
			lDB.executeNoneQuery("INSERT INTO reservation (reservation_id, name, owner_user_id, start_time, end_time) VALUES (7, 'Late meeting', 1, @p0, @p1)",
				DateTime.Today.AddHours(22).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Today.AddHours(23.5).ToString("yyyy-MM-dd HH:mm:ss"));
			lDB.executeNoneQuery("INSERT INTO reservationparticipant (reservation_id, participant_id) VALUES (7, 1)");
			System.Globalization.CultureInfo lCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// A clone of the invariant culture with "." as time separator is made current. The
			// day's guest list must still find exactly that one row, and the caller's culture is
			// restored in finally.
			System.Globalization.CultureInfo lDotted = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
			lDotted.DateTimeFormat.TimeSeparator = ".";
			System.Threading.Thread.CurrentThread.CurrentCulture = lDotted;
			try
			{
				Assert.Single(aDDC.getGuestListAndHosts(DateTime.Now).Tables[0].Rows);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = lCulture;
			}
		}
	
		[Fact]
		public void LookUpsThatJoinOrConcatenateRunOnSQLite()
		{
			// With the demo data loaded, these three lookups use joins and string concatenation in
			// SQL. The expected 5 is the number of hosts the company query returns.
			aDDC.prepareDemoDatabase();
			Assert.Contains("John Smith (Acme Ltd)", aDDC.getPreRegistratedGuestNames(DateTime.Now, 1).ToArray());
			CGuest lPattern = new CGuest();
			lPattern.Firstname = "Eva";
			lPattern.Lastname = "Nielsen";
			Assert.Equal("eva@nordic.example", aDDC.lookUpGuest(lPattern).Email);
			Assert.Equal(5, aDDC.getAllHostsWithCompanyAsDataSet().Tables[0].Rows.Count);
		}
	}
}
