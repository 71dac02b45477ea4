using System;
using System.Data;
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
			Exception lError = Assert.Throws<Exception>(() => aDDC.checkOutBadge(lBadge, DateTime.Now));
			Assert.Equal("Badge is not inregistrated or already outregistrated", lError.Message);
			Assert.Equal(CBadge.BadgeStatus.PreReg, aDDC.getBadge(lBadge.Id).State);
		}

		[Fact]
		public void ABadgeWhoseEndIsPastIsNotCheckedIn()
		{
			CBadge lBadge = preRegister("Otto");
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
			lBadge.HostId = 0;
			aDDC.saveBadge(lBadge);
			ConfigurationController.clientConfig.aAutoEMailNotification = true;
			aDDC.checkInBadge(lBadge, false);
			Assert.Equal(CBadge.BadgeStatus.InReg, aDDC.getBadge(lBadge.Id).State);
		}

		[Fact]
		public void ASavedRegistrationIsSeenOnceAsAChangeByTheTimerRefresh()
		{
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
			DatabaseException lError = Assert.Throws<DatabaseException>(() => new DatabaseController().getDataSet("SELECT * FROM no_such_table"));
			Assert.Contains("no_such_table", lError.Message);
		}

		[Fact]
		public void CleanupDeletesOldBadgesAndTheirVisitsOnly()
		{
			CBadge lToday = preRegister("Carl");
			CVisit lVisit = aDDC.checkInBadge(lToday);
			aDDC.CleanupDatabase(new DateTime(2025, 1, 1));
			DataTable lVisits = new DatabaseController().getDataSet("SELECT id FROM visit").Tables[0];
			Assert.Equal(1, lVisits.Rows.Count);
			Assert.Equal(lVisit.VisitId, Convert.ToInt64(lVisits.Rows[0]["id"]));
		}
	
		[Fact]
		public void LookUpsThatJoinOrConcatenateRunOnSQLite()
		{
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
