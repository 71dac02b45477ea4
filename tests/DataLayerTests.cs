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
		public void AGuestIsPreRegisteredCheckedInAndCheckedOut()
		{
			CBadge lBadge = preRegister("Walter");
			Assert.Equal(CBadge.BadgeStatus.PreReg, aDDC.getBadge(lBadge.Id).State);
			Assert.Equal("Walter Tester", aDDC.getGuest(lBadge.ParticipantId).Fullname());

			CVisit lVisit = aDDC.checkInBadge(lBadge);
			Assert.Equal(CBadge.BadgeStatus.InReg, aDDC.getBadge(lBadge.Id).State);
			Assert.Equal(CBadge.BadgeStatus.InReg, aDDC.getBadgeStatusForVisit(lVisit.VisitId));
			Assert.Equal(CBadge.BadgeStatus.Given, aDDC.getBadgeStatusForVisit(lVisit.VisitId));

			aDDC.checkOutBadge(aDDC.getBadge(lBadge.Id), DateTime.Now);
			Assert.Equal(CBadge.BadgeStatus.OutReg, aDDC.getBadge(lBadge.Id).State);
			Assert.Equal(CBadge.BadgeStatus.checkedout, aDDC.getBadgeStatusForVisit(lVisit.VisitId));
		}

		[Fact]
		public void ABadgeIsNotCheckedInTwiceNorCheckedOutBeforeCheckIn()
		{
			CBadge lBadge = preRegister("Vera");
			Assert.ThrowsAny<Exception>(() => aDDC.checkOutBadge(lBadge, DateTime.Now));
			aDDC.checkInBadge(lBadge);
			Assert.ThrowsAny<Exception>(() => aDDC.checkInBadge(aDDC.getBadge(lBadge.Id)));
		}

		[Fact]
		public void ABadgeWhoseEndIsPastIsNotCheckedIn()
		{
			CBadge lBadge = preRegister("Otto");
			lBadge.BadgeStartDate = DateTime.Now.AddDays(-3);
			lBadge.BadgeEndDate = DateTime.Now.AddDays(-2);
			aDDC.saveBadge(lBadge);
			Assert.ThrowsAny<Exception>(() => aDDC.checkInBadge(lBadge));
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
		public void AHostIsCreatedSavedAndDeleted()
		{
			CHost lHost = aDDC.newHost();
			lHost.Firstname = "Hugo";
			lHost.Lastname = "Host";
			lHost.Initials = "HH";
			aDDC.saveHost(lHost);
			Assert.Equal("Hugo Host", aDDC.getHost(lHost.Id).Fullname());
			aDDC.deleteHost(aDDC.getHost(lHost.Id));
			Assert.Null(aDDC.getHost(lHost.Id));
		}

		[Fact]
		public void AGuestIsCreatedSavedAndDeleted()
		{
			CGuest lGuest = aDDC.newGuest();
			lGuest.Firstname = "Gina";
			lGuest.Lastname = "Guest";
			aDDC.saveGuest(lGuest);
			Assert.Equal("Gina", aDDC.getGuest(lGuest.Id).Firstname);
			aDDC.deleteGuest(lGuest);
			Assert.DoesNotContain(aDDC.getAllGuestsDataSet().Tables[0].Select(), r => r["participant_id"].ToString() == lGuest.Id.ToString());
		}

		[Fact]
		public void LocationsResourcesCardTypesCategoriesAndCompaniesAreCreatedSavedAndDeleted()
		{
			CLocation lLocation = aDDC.newLocation();
			lLocation.Name = "Gate 2";
			aDDC.saveLocation(lLocation);
			Assert.Equal("Gate 2", aDDC.getLocation(lLocation.Id).Name);
			aDDC.deleteLocation(lLocation);
			Assert.False(PanelTests.listed(aDDC.getAllLocations(), "location_id", lLocation.Id.ToString()));

			CResource lResource = aDDC.newResource();
			lResource.Name = "Helmet";
			aDDC.saveResource(lResource);
			Assert.Equal("Helmet", aDDC.getResource(lResource.Id).Name);
			aDDC.deleteResource(lResource);
			Assert.False(PanelTests.listed(aDDC.getAllResourcesDataSet(), "item_id", lResource.Id.ToString()));

			CCardType lCardType = aDDC.newCardType();
			lCardType.Name = "Day pass";
			aDDC.saveCardType(lCardType);
			Assert.True(PanelTests.listed(aDDC.getAllCardTypesDataSet(), "cardtype_id", lCardType.Id.ToString()));
			Assert.Equal("Day pass", aDDC.getCardType(lCardType.Id).Name);
			aDDC.deleteCardType(lCardType);
			Assert.False(PanelTests.listed(aDDC.getAllCardTypesDataSet(), "cardtype_id", lCardType.Id.ToString()));

			CGuestCategory lCategory = aDDC.newGuestCategory();
			lCategory.Name = "Auditor";
			aDDC.saveGuestCategory(lCategory);
			Assert.Equal("Auditor", aDDC.getGuestCategory(lCategory.Id).Name);
			aDDC.deleteGuestCategory(lCategory);
			Assert.False(PanelTests.listed(aDDC.getAllGuestCategoriesDataSet(), "guestcategory_id", lCategory.Id.ToString()));

			CCompany lCompany = aDDC.createCompany();
			lCompany.Name = "Branch";
			aDDC.saveCompany(lCompany);
			Assert.Equal("Branch", aDDC.getCompany((int)lCompany.Id).Name);
			lCompany.Deleted = true;
			aDDC.saveCompany(lCompany);
			Assert.False(PanelTests.listed(aDDC.getAllActiveCompanies(), "company_id", lCompany.Id.ToString()));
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
		public void EveryLicenceKeyIsRefusedAndTheUnregisteredLicenceEnablesNothing()
		{
			Assert.Throws<LicenseKeyException>(() => CLicenseController.MakeLicenseFromLicenseString("ABCD-1234"));
			CLicense lLicense = new CLicense();
			Assert.False(lLicense.IsValid);
			Assert.True(lLicense.IsUnregistered);
			Assert.False(lLicense.FeatureEnabled(CLicense.Feature.BADGE_PRINTING));
			Assert.ThrowsAny<Exception>(() => aDDC.getLicense());
		}

		[Fact]
		public void DatabaseFailuresCarryTheProviderText()
		{
			DatabaseException lError = Assert.Throws<DatabaseException>(() => new DatabaseController().getDataSet("SELECT * FROM no_such_table"));
			Assert.Contains("no_such_table", lError.Message);
			Assert.Throws<FormatException>(() => new DatabaseController(false).convertToDateTime(""));
			Assert.Equal(new DateTime(2024, 1, 2, 8, 5, 0), new DatabaseController(false).convertToDateTime("20240102080500"));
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
			Assert.NotNull(aDDC.getGuestListAndHosts(DateTime.Now));
		}
	}
}
