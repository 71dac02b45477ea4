/*
 * Acts as a facade over the entity controllers for guests, hosts, badges, visits, reservations,
 * categories, resources, locations, companies, card types and licences. Each public method creates
 * a fresh controller, forwards the call and returns its result, so the component holds no per-call
 * state beyond the static Cache.aGuest written by the guest getters and the HostProgress relay. A
 * few methods add rules of their own: name capitalisation and host-initials uniqueness on save,
 * guarded deletion of guests and badges, and badge check-in and check-out driven by the day's
 * visit. Others do staged fuzzy name matching and flatten raw badge query rows into a
 * "Registrations" table. Settings come from ConfigurationController.clientConfig throughout.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Text;
using evmeRo;
using Phonetic;

namespace torraLia
{
	/// <summary>
	/// Summary description for DomainDataController.
	/// </summary>
	public class DomainDataController : System.ComponentModel.Component
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Callback signature carrying the number of hosts loaded and updated so far.
		/// progressOnHostUpdate raises it while updateHostsFromDataSet runs.
		/// </summary>
		public delegate void HostProgressReport(System.Int32 loaded, System.Int32 updated);
		/// <summary>
		/// Optional listener for host import progress; it stays null when nobody subscribes, and
		/// progressOnHostUpdate checks for that. It must be assigned before calling
		/// updateHostsFromDataSet to receive any reports.
		/// </summary>
		public HostProgressReport HostProgress;

		/// <summary>
		/// Adding the component to the container lets the container's disposal also dispose this
		/// instance.
		/// </summary>
		public DomainDataController(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Several methods below create their own DomainDataController through this constructor and
		/// use it for nested lookups.
		/// </summary>
		public DomainDataController()
		{
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when disposing is true is the designer container released; the base class
			// handles the rest in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// A new CGuestController per call means no controller instance or connection is kept
		/// between calls on this facade.
		/// </summary>
		public ArrayList getAllGuestsNameAndIds() 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getAllGuestsNameAndIds();
		}
		
		public ArrayList getAllGuestsNameAndIdsTheLastMonths(int months) 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getAllGuestsNameAndIdsTheLastMonths(months);
		}

		/// <summary>
		/// Besides returning the guest, this stores it in the static Cache.aGuest, so code that
		/// reads the cache sees the most recently fetched guest. moveBadge and makePreRegistration
		/// call this too and overwrite the cache.
		/// </summary>
		public CGuest getGuest(long pGuestId) 
		{
			CGuestController GuestController = new CGuestController();
			Cache.aGuest = GuestController.getGuest(pGuestId);

			return Cache.aGuest;
		}

		// MOD1: Quickguest
		public CBadge getPregisteredBadgeOnPhoneForQuickRegistration(string phone, DateTime sdate, DateTime edate)
		{
			// The badge is looked up first by phone within the sdate–edate window; any exception
			// from either controller, including no badge found, goes straight to the caller.
			CBadgeController BadgeController = new CBadgeController();

			CBadge badge = BadgeController.getPregisteredBadgeOnPhoneForQuickRegistration(phone, sdate, edate);

			CGuestController GuestController = new CGuestController();
			// The guest is loaded only to read AllowQuickRegistration from the badge's
			// participant; the badge, not the guest, is returned.
			CGuest tguest = GuestController.getGuest(badge.ParticipantId);
			if(!tguest.AllowQuickRegistration)
				throw new Exception("Guest not allowed for quick registration");
			return badge;
		}
		// MOD1: Quickguest
		public CGuest getGuestOnPhone(string phone)
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getGuestOnPhone(phone);
		}
		// MOD1: Quickguest
		public CGuest getGuestOnPhoneForQuickRegistration(string phone)
		{
			CGuestController GuestController = new CGuestController();
			
			// Unlike getGuestOnPhone, a found guest without the quick-registration flag causes an
			// exception instead of being returned.
			CGuest retVal = GuestController.getGuestOnPhone(phone);
			if(!retVal.AllowQuickRegistration)
				throw new Exception("Guest not allowed for quick registration");
			return retVal;
		}

		public CGuest getGuestOnName(string pName, string pCompanyName) 
		{
			CGuestController GuestController = new CGuestController();
			// Like getGuest, this also overwrites Cache.aGuest with the guest it finds.
			Cache.aGuest = GuestController.getGuestOnName(pName, pCompanyName);

			return Cache.aGuest;
		}

		/// <summary>
		/// A guest whose last-badge lookup succeeds has badge history. Such a guest is only
		/// disabled so that the history keeps its participant. Only when the lookup finds no badge
		/// is the guest actually deleted; a database failure or a failed disable is thrown.
		/// </summary>
		public void deleteGuest(CGuest pGuest) 
		{
			// Trace: when the lookup returns a badge, the guest is disabled and nothing else
			// happens. When the lookup throws, badge stays null and the catch decides the outcome.
			// When the disable throws, badge is already set, so the catch rethrows.
			CGuestController GuestController = new CGuestController();
			CBadge badge = null;
			try
			{
				CBadgeController BadgeController = new CBadgeController();
				badge = BadgeController.getLastBadgeForGuest(pGuest.Id);
				// This runs only after the badge lookup returned without throwing.
				GuestController.disableGuest(pGuest);
			}
			catch (Exception ex)
			{
				// The bare throw keeps the original exception and stack trace for the caller.
				if (badge != null || ex is DatabaseException)
					throw;
				GuestController.deleteGuest(pGuest);
			}
		}

		public DataSet getGuestListAndHosts(DateTime pStartTime) 
		{
			CAdvancedDataController AdvController = new CAdvancedDataController();
			return AdvController.getGuestListAndHosts(pStartTime);
		}

		public CGuest newGuest() 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.newGuest();
		}

		public void saveGuestImage(CGuest pGuest) 
		{
			CGuestController GuestController = new CGuestController();
			GuestController.saveGuestImage(pGuest);
		}

		/// <summary>
		/// Capitalisation mutates the passed guest in place before the save, so the caller's object
		/// holds the capitalised names even if the save then fails. The name and company flags act
		/// independently.
		/// </summary>
		public void saveGuest(CGuest pGuest) 
		{
			CGuestController GuestController = new CGuestController();
			if(ConfigurationController.clientConfig.aAutoCapitalizeName)
			{
				pGuest.Firstname = evmeRo.Tools.CapitalizeEachWord(pGuest.Firstname);
				pGuest.Lastname = evmeRo.Tools.CapitalizeEachWord(pGuest.Lastname);
			}
			if(ConfigurationController.clientConfig.aAutoCapitalizeCompany)
			{
				pGuest.Company = evmeRo.Tools.CapitalizeEachWord(pGuest.Company);
			}
			GuestController.saveGuest(pGuest);
		}

		public DataSet getAllGuestsDataSet() 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getAllGuestsDataSet();
		}

		public DataSet getParticipantsAndBadgesForOutlookAppointment(string pAppointmentID) 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getParticipantsAndBadgesForOutlookAppointment(pAppointmentID);
		}

		public DataSet getMatchingGuestsDataSet(string pFirstname, string pLastname, string pCompany) 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getMatchingGuestsDataSet(pFirstname, pLastname, pCompany);
		}

		public CGuest lookUpGuest(CGuest pGuest) 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.lookUpGuest(pGuest);
		}

		public CGuest findExactMatchingGuest(string pFirstname, string pLastname, string pCompany) // only matching full_names
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.findExactMatchingGuest(pFirstname, pLastname, pCompany);
		}

		/// <summary>
		/// The name is split at its first space. "Anna Marie Berg" gives firstname "Anna" and
		/// lastname "Marie Berg".
		/// </summary>
		public CGuest findExactMatchingGuest(string pFullname, string pCompany) // only matching full_names
		{
			CGuestController GuestController = new CGuestController();
			string  firstname = "", 
					lastname = "";
			try
			{
				// With no space IndexOf returns -1 and Substring(0, -1) throws, which sends a
				// one-word name to the catch.
				firstname = pFullname.Substring(0, pFullname.IndexOf(' '));
				lastname = pFullname.Substring(pFullname.IndexOf(' ') + 1);
			}
			catch (Exception)
			{
				// A one-word name becomes the firstname while lastname stays "". A null pFullname
				// also lands here, leaving firstname null.
				firstname = pFullname;
			}
			return GuestController.findExactMatchingGuest(firstname, lastname, pCompany);
		}

		public DataSet getGuestsForReservation(long pReservationId)
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getGuestsForReservation(pReservationId);
		}
		

		public string getFieldForGuestAsString(long pGuestId, string pFieldName) 
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getFieldForGuestAsString(pGuestId, pFieldName);
		}

		public CHost getHost(long pHostId) 
		{
			CHostController HostController = new CHostController();
			return HostController.getHost(pHostId);
		}

		public CHost getHost(string pUsername) 
		{
			CHostController HostController = new CHostController();
			return HostController.getHost(pUsername);
		}

		public CHost getHostFromAutoComplete(string phostDDItem) 
		{
			CHostController HostController = new CHostController();
			return HostController.getHostFromAutoComplete(phostDDItem);
		}

		public CHost getHostOnEmail(string pEmail) 
		{
			CHostController HostController = new CHostController();
			return HostController.getHostOnEmail(pEmail);
		}

		public void deleteHost(CHost pHost) 
		{
			CHostController HostController = new CHostController();
			HostController.deleteHost(pHost);
		}

		public DataSet getAllHostsDataSet() 
		{
			CHostController HostController = new CHostController();
			return HostController.getAllHostsDataSet();
		}

		public DataSet getAllHostsWithCompanyAsDataSet() 
		{
			CHostController HostController = new CHostController();
			return HostController.getAllHostsWithCompanyAsDataSet();
		}

		public void addAllHostsToCompany(int companyId) 
		{
			CHostController HostController = new CHostController();
			HostController.addAllHostsToCompany(companyId);
		}

		/// <summary>
		/// Forwards to the host controller's name-and-id list method.
		/// </summary>
		public ArrayList getAllHostsNameAndIds() 
		{
			CHostController HostController = new CHostController();
			return HostController.getAllGuestsNameAndIds();
		}

		/// <summary>
		/// Calls the same host controller method as getAllHostsDataSet.
		/// </summary>
		public DataSet getAllHostsAsDataSet() 
		{
			CHostController HostController = new CHostController();
			return HostController.getAllHostsDataSet();
		}

		public DataSet getMatchingHostsDataSet(string pFirstname, string pLastname, string pInitial, string pPhone, string pEmail) 
		{
			CHostController HostController = new CHostController();
			return HostController.getAllMatchingHostsDataSet(pFirstname, pLastname, pInitial, pPhone, pEmail);
		}

		public bool updateHostsFromDataSet (DataSet hosts,int pCompanyID)
		{
			CHostController HostController = new CHostController();
			// The relay must be attached before the update starts, or progress raised during it is
			// not forwarded to HostProgress.
			HostController.HostProgress = new torraLia.CHostController.HostProgressReport(progressOnHostUpdate);
			return HostController.updateHostsFromDataSet(hosts,pCompanyID);
		}
		
		/// <summary>
		/// Bridges the host controller's progress delegate to this component's HostProgress,
		/// passing both counts through unchanged.
		/// </summary>
		private void progressOnHostUpdate(System.Int32 loaded, System.Int32 updated)
		{
			if(HostProgress != null)
				HostProgress(loaded, updated);
		}

		
		public CHost newHost() 
		{
			CHostController HostController = new CHostController();
			CHost aHost = HostController.newHost();

			return aHost;
		}

		/// <summary>
		/// The checks run in a fixed order. Trimmed initials, first name and last name must be
		/// non-empty, or an exception is thrown before any database access. Empty email and phone
		/// are stored as a single space rather than rejected.
		/// </summary>
		public void saveHost(CHost pHost) 
		{
			CHostController HostController = new CHostController();
			bool inputCheck = false;
			string initials = pHost.Initials.Trim();
			string firstname = pHost.Firstname.Trim();
			string lastname = pHost.Lastname.Trim();
			string Email = pHost.Email.Trim();
			string Phone = pHost.Phone.Trim();

			if(initials.Length == 0)
			{
				throw new Exception("Initialer skal være angivet");
			}
			if(firstname.Length == 0)
			{
				throw new Exception("Fornavn skal være angivet");
			}
			if(lastname.Length == 0)
			{
				throw new Exception("Efternavn skal være angivet");
			}
			if(Email.Length == 0)
			{
				// Only the stored property is replaced; the local Email variable is used for
				// nothing else.
				pHost.Email = " ";
			}
			if(Phone.Length == 0)
			{
				pHost.Phone = " ";
			}

			try
			{
				// The lookup template carries only the initials, so the match is made on initials
				// alone.
				CHost aHost = new CHost(0, "", "", pHost.Initials, "");
				CHost theHost = HostController.lookUpHost(aHost);

				// Example: editing host 7 whose initials are found on host 7 passes. Saving with
				// initials already held by host 12 leaves inputCheck false and ends in the
				// exception below.
				if(theHost.Id == pHost.Id) 
				{
					// ok, its is already in the database
					inputCheck = true;
				}
			}
			catch(DatabaseException)
			{
				// A database failure is rethrown so that a broken connection is not read as
				// "initials are free".
				throw;
			}
			catch(Exception)
			{
				// ingen fejl betyder initials findes ikke...
				inputCheck = true;
			}
			
			// Capitalisation happens after the uniqueness check and changes only the first and
			// last name, never the initials.
			if(ConfigurationController.clientConfig.aAutoCapitalizeName)
			{
				pHost.Firstname = evmeRo.Tools.CapitalizeEachWord(pHost.Firstname);
				pHost.Lastname = evmeRo.Tools.CapitalizeEachWord(pHost.Lastname);
			}
			if(inputCheck)
			{
				HostController.saveHost(pHost);
			}
			else
			{
				throw new Exception("Der må ikke eksistere to brugere med samme initialer");
			}
		}

		public CHost lookUpHost(CHost pHost) 
		{
			CHostController HostController = new CHostController();
			return HostController.lookUpHost(pHost);
		}

		public CHost getHostOnName(string fullname, int companyId)
		{
			try
			{
				ArrayList hosts = new ArrayList(); 
				CHostController HostController = new CHostController();
				hosts = HostController.getMultipleHostsOnName(fullname, companyId);
				// Only the first matching host is returned. An empty list makes the index throw
				// ArgumentOutOfRangeException, which reaches the caller.
				return (CHost) hosts[0];
			}
			catch(Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Tries up to four increasingly loose searches and returns at the first one that yields
		/// hosts. The list is empty at the start of each stage, and every stage's exceptions are
		/// swallowed, so the result can be an empty list but never an exception from the searches.
		/// </summary>
		public ArrayList getHostOnPhoneticName(string pName, string pRules, int pDistance, int pCompanyId)
		{
			ArrayList hosts = new ArrayList(); 
			CHostController HostController = new CHostController();
			try
			{
				// first try to match lastname
				hosts.AddRange(HostController.getMultipleHostsOnName(pName, pCompanyId));
				// Any number of exact hits is accepted here, including several.
				if (hosts.Count > 0) return hosts;
			}
			catch(Exception)
			{
			}
			// "Jens Peter Hansen" becomes "Jens% Hansen%", dropping middle words. "Jens" becomes
			// "Jens%". A name starting with a space has IndexOf equal to 0 and takes the second
			// branch.
			string matchname = pName.IndexOf(' ') > 0 ? pName.Substring(0, pName.IndexOf(' ')) + "% " + pName.Substring(pName.LastIndexOf(' ') + 1) + "%" : pName + "%";
			try
			{
				// first try to match lastname
				hosts.AddRange(HostController.getMultipleHostsOnName(matchname, pCompanyId));
				// This stage accepts only a single hit. Several hits are discarded and the
				// phonetic stage runs instead.
				if (hosts.Count == 1) return hosts;
				hosts.Clear();
			}
			catch(Exception)
			{
			}
			// then try to match lastname part1 or part2
			PhoneticSearcher ps;
			try
			{
				ps = new PhoneticSearcher(pRules);
				// Phonetic variants of the stage-two pattern are generated with the given rules
				// and distance, and the hosts matching any of them are added.
				hosts.AddRange(HostController.getHostsOnPhoneticNames(ps.createMatches(matchname, pDistance), pCompanyId));
				if (hosts.Count > 0) return hosts;
			}
			catch(Exception exc)
			{
				Trace.WriteLine(exc.Message);
			}
			string names = pName.Trim(); // now try part1 and part2 of full name as firstname and lastname
			// "Jens Peter Hansen" becomes "Jens% Peter% Hansen", so every word, including middle
			// names, takes part in the phonetic match.
			names = names.Replace(" ", "% ");
			try
			{
				ps = new PhoneticSearcher(pRules);
				hosts.AddRange(HostController.getHostsOnPhoneticNames(ps.createMatches(names, pDistance), pCompanyId));
				if (hosts.Count > 0) return hosts;
			}
			catch(Exception exc)
			{
				Trace.WriteLine(exc.Message);
			}
			// Reached only when all four stages found nothing, so the list is empty here.
			return hosts;
		}
		
		public string getFieldForHostAsString(long pHostId, string pFieldName) 
		{
			CHostController HostController = new CHostController();
			return HostController.getFieldForHostAsString(pHostId, pFieldName);
		}

		public CBadge getBadge(long pBadgeId) 
		{
			Trace.WriteLine("GET BADGE " + pBadgeId.ToString());
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getBadge(pBadgeId);
		}

		/// <summary>
		/// The status comes from the badge's visit on the given day, not from the badge's stored
		/// State. Check-in unset gives PreReg, check-in set with check-out unset gives InReg, and
		/// both set gives OutReg.
		/// </summary>
		public CBadge.BadgeStatus getBadgeStatus(long pBadgeId, DateTime pOnDay)
		{
			DomainDataController aDataController = new DomainDataController();
			try 
			{
				CVisit aVisit = aDataController.getVisitForDay(pBadgeId, pOnDay);
				if(aVisit.CheckInDate == Tools.NULLDATE)
				{
					return CBadge.BadgeStatus.PreReg;
				}
				else if(aVisit.CheckOutDate == Tools.NULLDATE)
				{
					return CBadge.BadgeStatus.InReg;
				}
				return CBadge.BadgeStatus.OutReg;
			}
			catch(Exception)
			{
				// Any failure, including no visit for that day, is reported as PreReg.
				return CBadge.BadgeStatus.PreReg;
			}
		}

		/// <summary>
		/// Same derivation as getBadgeStatus but keyed on a visit id; a failing lookup again yields
		/// PreReg.
		/// </summary>
		public CBadge.BadgeStatus getBadgeStatusForVisit(long pVisitId)
		{
			DomainDataController aDataController = new DomainDataController();
			try 
			{
				CVisit aVisit = aDataController.getVisit(pVisitId);
				if(aVisit.CheckInDate == Tools.NULLDATE)
				{
					return CBadge.BadgeStatus.PreReg;
				}
				else if(aVisit.CheckOutDate == Tools.NULLDATE)
				{
					return CBadge.BadgeStatus.InReg;
				}
				return CBadge.BadgeStatus.OutReg;
			}
			catch(Exception)
			{
				return CBadge.BadgeStatus.PreReg;
			}
		}

		public CBadge getInregistratedBadgeForGuest(long pGuestId) 
		{
			Trace.WriteLine("INREG BADGE " + pGuestId.ToString());
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getInregistratedBadgeForGuest(pGuestId);
		}

		public CBadge getLastInregistratedBadgeForGuest(long pGuestId) 
		{
			Trace.WriteLine("getLastInregistratedBadgeForGuest " + pGuestId.ToString());
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getLastInregistratedBadgeForGuest(pGuestId);
		}

		public CBadge getPreRegistratedBadgeForGuestOnDate(long pGuestId, DateTime pDate, CBadge.BadgeType pType) 
		{
			Trace.WriteLine("getPreRegistratedBadgeForGuestOnDate " + pGuestId.ToString());
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getPreRegistratedBadgeForGuestOnDate(pGuestId, pDate, pType);
		}

		public CBadge getPreRegistratedBadgeForGuest(long pGuestId)
		{
			Trace.WriteLine("getPreRegistratedBadgeForGuest " + pGuestId.ToString());
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getPreRegistratedBadgeForGuest(pGuestId);
		}

		/// <summary>
		/// Only badges whose stored State is PreReg can be moved. Each argument acts as an optional
		/// change: NULLDATE, a location id of 0 or less, -1 for the ids and an empty company each
		/// mean "keep the current value".
		/// </summary>
		public void moveBadge(CBadge pBadge, 
			long pLocationId, 
			DateTime pNewStartDate, 
			DateTime pNewEndDate, 
			long pHostId, 
			long pGuestCategoryId, 
			long pCardTypeId, 
			string pCompany)
		{
			try 
			{
				// Any other state throws. The catch below rewraps that with the "moveBadge : "
				// prefix.
				if(pBadge.State == CBadge.BadgeStatus.PreReg)
				{
					// Start and end are replaced together, and only when a new end date is given;
					// the start argument alone never changes the badge.
					if(pNewEndDate != Tools.NULLDATE)
					{
						pBadge.BadgeStartDate = pNewStartDate;
						pBadge.BadgeEndDate = pNewEndDate;
					}
					if(pLocationId > 0)
					{
						pBadge.ExpectedCheckInLocationId = pLocationId;
					}
					if(pHostId != -1)
					{
						pBadge.HostId = pHostId;
						//Sætter IKKe company id
						CHost myHost = getHost(pHostId);
						// A host change always resets the alternate layout company to -1.
						pBadge.AlternateLayoutCompanyId = -1;
					}
					if(pGuestCategoryId != -1)
					{
						pBadge.GuestCategoryId = pGuestCategoryId;
					}
					if(pCardTypeId != -1)
					{
						pBadge.CardTypeId = pCardTypeId;
					}
					if(pCompany != "")
					{
						// The company belongs to the guest record, not the badge, so it changes
						// for every badge of that guest. saveGuest applies the capitalisation
						// settings, and getGuest overwrites Cache.aGuest. Any failure here is
						// ignored and the badge is still saved.
						try
						{
							CGuest guest = getGuest(pBadge.ParticipantId);
							guest.Company = pCompany;
							saveGuest(guest);
						}
						catch{}
					}
					saveBadge(pBadge);
				}
				else
				{
					throw new Exception("Can only move preregistrated badges");
				}
			}
			catch(Exception ex)
			{
				// Every exception becomes a plain Exception carrying only the message, so callers
				// cannot catch specific types such as DatabaseException from this method.
				throw new Exception("moveBadge : " + ex.Message);
			}
		}

		public void deleteBadge(CBadge pBadge) 
		{
			// Checks run in a fixed order: state first, then the reservation link, then visit
			// history. Each refusal uses its own exception type so the caller can tell them apart.
			if((pBadge.State == CBadge.BadgeStatus.InReg) ||
				(pBadge.State == CBadge.BadgeStatus.OutReg))
			{
				throw new BadgeIllegalStateException("Cannot delete active badge");
			}
			if(pBadge.RelatedToReservation)
			{
				// A badge linked to a reservation can be deleted only when the client
				// configuration allows deleting booking guests.
				if(!ConfigurationController.clientConfig.AllowDeletingBookingGuest)
				{
					throw new BadgeRelatedToReservationException("Cannot delete badge - related to a reservation");
				}
			}
			// A badge may be deleted only if no visit can be found for it. The lookup throwing is
			// taken to mean "never used", unless the database failed.
			bool checkForVisit = false;
			try
			{
				CVisitController VisitController = new CVisitController();
				VisitController.getLastVisitForBadge(pBadge.Id);
				checkForVisit = true;
			}
			catch (DatabaseException) { throw; }
			catch{}
			if(!checkForVisit)
			{
				CBadgeController BadgeController = new CBadgeController();
				BadgeController.deleteBadge(pBadge.Id);
			}
			else
			{
				throw new BadgeActiveException("Cannot delete badge that has been used");
			}
		}


		public DataSet getBadgesWithResource(long pResourceId) 
		{
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getBadgesWithResource(pResourceId);
		}


		/// <summary>
		/// Returns whatever newBadge produces with no save call here. The overload below saves the
		/// badge before returning it.
		/// </summary>
		public CBadge createBadge() 
		{
			CBadgeController BadgeController = new CBadgeController();
			CBadge aBadge = BadgeController.newBadge();

			return aBadge;
		}

		public CBadge createBadge(long pReservationId, long pParticipantId) 
		{
			CBadgeController BadgeController = new CBadgeController();
			CBadge aBadge = BadgeController.newBadge();

			// Marks the badge as reservation-linked, which deleteBadge later checks. The save goes
			// directly through the badge controller, without saveBadge's trace line.
			aBadge.ParticipantId = pParticipantId;
			aBadge.ReservationId = pReservationId;
			aBadge.RelatedToReservation = true;
			BadgeController.saveBadge(aBadge);

			return aBadge;
		}

		public void saveBadge(CBadge pBadge) 
		{
			System.Diagnostics.Trace.WriteLine("SAVING BADGE " + pBadge.Id.ToString());
			CBadgeController BadgeController = new CBadgeController();
			BadgeController.saveBadge(pBadge);
		}

		/// <summary>
		/// Example: a badge with 2 printed cards and pCopies 3 is saved with 5.
		/// </summary>
		public void badgePrinted(CBadge pBadge, int pCopies)
		{
			pBadge.NumbPrintedCards += pCopies;
			this.saveBadge(pBadge);
		}

		public DataSet getBadgesForInRegistrationOnLocation(long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getAllInRegistratedBadges(pLocationId, pOnDate);

			// Raw badge rows are converted into the "Registrations" layout. Rows that fail
			// conversion are dropped there.
			return MakeRegistrationDataset(ds);
		}

		public long countInRegistrationsOnLocation(long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getAllInRegistratedBadges(pLocationId, pOnDate);

			// Counts raw rows without conversion. The int overloads below count converted rows
			// instead, so the two can differ when rows fail to convert.
			return ds.Tables[0].Rows.Count;
		}

		public long countOutRegistrationsOnLocation(long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getAllOutRegistratedBadges(pLocationId, pOnDate);

			return ds.Tables[0].Rows.Count;
		}

		public long countPreRegistrationsOnLocation(long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			// Passes -1 as host id, the same value countPreRegistrationsOnLocation(int) uses
			// through getBadgesForPreRegistrations.
			DataSet ds = BadgeController.getAllPreRegistratedBadges(-1, pLocationId, pOnDate);

			return ds.Tables[0].Rows.Count;
		}

		public CBadge getLastBadgeForGuest(long pGuestId)
		{
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getLastBadgeForGuest(pGuestId);
		}

		public DataSet getBadgesForOutRegistrationOnLocation(long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getAllOutRegistratedBadges(pLocationId, pOnDate);

			return MakeRegistrationDataset(ds);
		}

		public DataSet getBadgesForPreRegistrations(long pHostId, long pLocationId, DateTime pOnDate) 
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getAllPreRegistratedBadges(pHostId, pLocationId, pOnDate);
			return MakeRegistrationDataset(ds);
		}

		/// <summary>
		/// Only date parts are compared, so a badge ending today at any hour passes the first test;
		/// the start date is not checked. Returns false only for a badge whose end date has passed.
		/// A recurring badge is otherwise always valid.
		/// </summary>
		public bool isBadgeValidForCheckIn (CBadge pBadge)
		{
			if(System.DateTime.Now.Date > pBadge.BadgeEndDate.Date)
				return false;
			//see if there already is a visit the current day
			if(!pBadge.RecurringGuest)
			{
				try
				{
					// A non-recurring badge is valid only when today's visit exists and has no
					// check-in yet.
					CVisit visit = this.getVisitForDay(pBadge.Id, System.DateTime.Now);
					//check if visit is checked in
					if(visit.CheckInDate == Tools.NULLDATE)
					{
						//seems to be ok  - visit is not checked in
						return true;
					}
					else
					{
						// This exception exists only to reach the catch below, which replaces it
						// with the descriptive message.
						throw new Exception();
					}
				}
				catch(Exception)
				{
					// Every exception from the visit lookup or the check above is replaced by this
					// one exception with the same message.
					throw new Exception("Badge has already been checked in once - can't be used more today");
				}
			}
			else
				return true;
		}

		public DataSet getInRegistrationsWithAlertOnLocation(int pLocationId, int timerSec)
		{
			CBadgeController BadgeController = new CBadgeController();
			DataSet ds = BadgeController.getBadgesWithAlertForInRegistrationOnLocation(pLocationId, timerSec);
			return ds;
		}

		public int countInRegistrationsOnLocation(int pLocationId) 
		{
			DomainDataController  dc = new DomainDataController();
			// Counts on a fresh instance with today's date, after conversion to the
			// "Registrations" layout.
			DataSet ds = dc.getBadgesForInRegistrationOnLocation(pLocationId, System.DateTime.Now);
			return ds.Tables[0].Rows.Count;
		}

		public int countOutRegistrationsOnLocation(int pLocationId) 
		{
			DomainDataController  dc = new DomainDataController();
			DataSet ds = dc.getBadgesForOutRegistrationOnLocation(pLocationId, System.DateTime.Now);
			return ds.Tables[0].Rows.Count;
		}

		public int countPreRegistrationsOnLocation(int pLocationId) 
		{
			DomainDataController  dc = new DomainDataController();
			DataSet ds = dc.getBadgesForPreRegistrations(-1, pLocationId, System.DateTime.Now);
			return ds.Tables[0].Rows.Count;
		}

		/// <summary>
		/// Searches for a pre-registered badge through four stages, each narrower in strictness
		/// than the last. Every stage returns the first result the controller gives without
		/// throwing, and a throwing stage falls through to the next. Only when all four fail does
		/// the final exception report no unambiguous match.
		/// </summary>
		public CBadge getPreRegistredBadgeOnPhoneticNames(string pGuestName, string pCompanyName, CHost pHost, string pRules, int pDistance, TimeSpan pDelta)
		{
			// establish start and end datses
			CBadgeController BadgeController = new CBadgeController();
			
			// The window is centred on now. With pDelta of two hours and now at 10:00 it runs from
			// 08:00 to 12:00.
			DateTime startDate = DateTime.Now.Subtract(pDelta);
			DateTime endDate = DateTime.Now.Add(pDelta);

			// first try to find exact match
			try
			{
				return BadgeController.getPreRegistratedBadgeForGuestOnDate(pGuestName, pCompanyName, pHost, startDate, endDate);
			}
			catch (Exception) {}
			// Unlike the host search, there is no space before the last word: "Jens Peter Hansen"
			// becomes "Jens%Hansen", and "Acme" becomes "Acme%". The company name is treated the
			// same way below.
			string matchGuestName = pGuestName.IndexOf(' ') > 0 ? pGuestName.Substring(0, pGuestName.IndexOf(' ')) + "%" + pGuestName.Substring(pGuestName.LastIndexOf(' ') + 1) : pGuestName + "%";
			string matchCompanyName = pCompanyName.IndexOf(' ') > 0 ? pCompanyName.Substring(0, pCompanyName.IndexOf(' ')) + "%" + pCompanyName.Substring(pCompanyName.LastIndexOf(' ') + 1) : pCompanyName + "%";
			try
			{
				return BadgeController.getPreRegistratedBadgeForGuestOnDate(matchGuestName, matchCompanyName, pHost, startDate, endDate);
			}
			catch (Exception) {}
			// then try to find phonetic match
			try
			{
				PhoneticSearcher ps = new PhoneticSearcher(pRules);
				// Phonetic variants of both patterns are created with the same rules and distance
				// and matched together with the host and the date window.
				return BadgeController.getPreRegistratedBadgeForGuestOnPhoneticNamesAndDate(ps.createMatches(matchGuestName, pDistance), ps.createMatches(matchCompanyName, pDistance), pHost, startDate, endDate);
			}
			catch (Exception exc) 
			{
				Trace.WriteLine(exc.Message);
			}
			char[] ch = { ' ' }; // now try part1 and part2 of names as part1 and part2 of this name
			string[] gl = pGuestName.Split(ch);
			string matchGuestName2 = "%";
			// "Jens Peter Hansen" becomes "%Jens%Peter%Hansen%". Repeated spaces give empty parts,
			// so "A  B" becomes "%A%%B%".
			foreach (string s in gl)
			{
				matchGuestName2 += s + "%";
			}
			string[] cl= pCompanyName.Split(ch);
			string matchCompanyName2 = "%";
			foreach (string s in cl)
			{
				matchCompanyName2 += s + "%";
			}
			try
			{
				PhoneticSearcher ps2 = new PhoneticSearcher(pRules);
				return BadgeController.getPreRegistratedBadgeForGuestOnPhoneticNamesAndDate(ps2.createMatches(matchGuestName2, pDistance), ps2.createMatches(matchCompanyName2, pDistance), pHost, startDate, endDate);
			}
			catch (Exception exc) 
			{
				Trace.WriteLine(exc.Message);
			}
			throw new Exception("Can't find an unambiguous match");
		}
		public string getFieldForBadgeAsString(long pBadgeId, string pFieldName) 
		{
			CBadgeController BadgeController = new CBadgeController();
			return BadgeController.getFieldForBadgeAsString(pBadgeId, pFieldName);
		}

		public CReservation getReservation(long pReservationId) 
		{
			CReservationController ReservationController = new CReservationController();
			return ReservationController.getReservation(pReservationId);
		}

		public DataSet getReservationsForHostInPeriode(long pHostId, DateTime pStartDate, DateTime pEndDate)
		{
			// The range is widened to whole days. A start at 14:30 becomes 00:00:00 of that day,
			// and the end day runs to 23:59:59.
			DateTime startDateTime = new DateTime(pStartDate.Year, pStartDate.Month, pStartDate.Day, 0, 0, 0, 0);
			DateTime endDateTime = new DateTime(pEndDate.Year, pEndDate.Month, pEndDate.Day, 23, 59,59,0);		
			CReservationController ReservationController =	 new CReservationController(); 
			return ReservationController.getReservationsForHost(pHostId, startDateTime, endDateTime);
		}

		public DataSet getReservationsForHostOnDate(long pHostId, DateTime pDate)
		{
			// Covers the single given day from 00:00:00 to 23:59:59, whatever time pDate carries.
			DateTime startDateTime = new DateTime(pDate.Year, pDate.Month, pDate.Day, 0, 0, 0, 0);
			DateTime endDateTime = new DateTime(pDate.Year, pDate.Month, pDate.Day, 23, 59,59,0);		
			CReservationController ReservationController =	 new CReservationController(); 
			return ReservationController.getReservationsForHost(pHostId, startDateTime, endDateTime);
		}
		public DataSet getBookedResourcesForReservation(long pReservationId)
		{
			CReservationController ReservationController =	 new CReservationController(); 
			return ReservationController.getBookedResourcesForReservation(pReservationId);
		}

		public DataSet getAllGuestCategoriesDataSet() 
		{
			CGuestCategoryController GuestCategoryController = new CGuestCategoryController();
			return GuestCategoryController.getGuestCategoryDataSet();
		}

		public CGuestCategory newGuestCategory() 
		{
			CGuestCategoryController GuestCategoryController = new CGuestCategoryController();
			CGuestCategory aGuestCategory  = GuestCategoryController.newGuestCategory();

			return aGuestCategory;
		}

		public void saveGuestCategory(CGuestCategory pGuestCategory) 
		{
			CGuestCategoryController GuestCategoryController = new CGuestCategoryController();
			GuestCategoryController.saveGuestCategory(pGuestCategory);
		}
		public void deleteGuestCategory(CGuestCategory pGuestCategory) 
		{
			// Categories are soft-deleted: the flag is set and the category saved, not removed.
			pGuestCategory.Deleted = true;
			this.saveGuestCategory(pGuestCategory);
		}

		public CGuestCategory getGuestCategory(long pCategoryId) 
		{
			CGuestCategoryController GuestCategoryController = new CGuestCategoryController();
			return GuestCategoryController.getGuestCategory(pCategoryId);
		}

		public DataSet getAllResourcesDataSet() 
		{
			CResourceController ResourceController = new CResourceController();
			return ResourceController.getAllResources();
		}

		public DataSet getAllAvailableResourcesDataSet() 
		{
			CAdvancedDataController AdvResourceController = new CAdvancedDataController();
			return AdvResourceController.getAllAvailableResources();
		}

		public CResource newResource() 
		{
			CResourceController ResourceController = new CResourceController();
			CResource aResource =  ResourceController.newResource();

			return aResource;
		}

		public CResource getResource(long pResourceId) 
		{
			CResourceController ResourceController = new CResourceController();
			return ResourceController.getResource(pResourceId);
		}

		public void deleteResource(CResource pResource) 
		{
			CResourceController ResourceController = new CResourceController();
			// Resources are soft-deleted the same way, through the Deleted flag and a save.
			pResource.Deleted = true;
			ResourceController.saveResource(pResource);
		}

		public void saveResource(CResource pResource) 
		{
			CResourceController ResourceController = new CResourceController();
			ResourceController.saveResource(pResource);
		}

		public void saveVisit(CVisit pVisit) 
		{
			CVisitController VisitController = new CVisitController();
			VisitController.saveVisit(pVisit);
		}

		public CVisit getVisit(long pVisitId) 
		{
			Trace.WriteLine("GET VISIT " + pVisitId.ToString());
			CVisitController VisitController = new CVisitController();
			return VisitController.getVisit(pVisitId);
		}

		public CVisit getVisitForDay(long pBadgeId, DateTime pDate) 
		{
			Trace.WriteLine("GET VISIT : badgeid" + pBadgeId.ToString());
			CVisitController VisitController = new CVisitController();
			return VisitController.getVisitForDay(pBadgeId, pDate);
		}

		public CVisit getLastVisitForBadge(long pBadgeId) 
		{
			Trace.WriteLine("GET LAST VISIT FOR BADGE " + pBadgeId.ToString());
			CVisitController VisitController = new CVisitController();
			return VisitController.getLastVisitForBadge(pBadgeId);
		}

		/// <summary>
		/// With no flag given, notifications are suppressed. Only an explicit false through the
		/// bool overloads or the three-argument version lets check-in notify the host.
		/// </summary>
		public CVisit checkInBadge(CBadge pBadge)
		{
			return checkInBadge(pBadge, ConfigurationController.clientConfig.UserId, true);
		}
		public CVisit checkInBadge(CBadge pBadge, bool pSuppressNotification)
		{
			return checkInBadge(pBadge, ConfigurationController.clientConfig.UserId, pSuppressNotification);
		}
		public CVisit checkInBadge(CBadge pBadge, long pLoginUserId)
		{
			return checkInBadge(pBadge, pLoginUserId, true);
		}

		/// <summary>
		/// Sends only when automatic email is configured and the host has not opted out. A
		/// successful send marks the visit and saves it again. Any exception is swallowed so a mail
		/// failure never undoes a check-in.
		/// </summary>
		public void sendEmailNotification (CHost pHost, ref CVisit pVisit)
		{
			CVisitController VisitController = new CVisitController();
			NotificationController MyNotification = new NotificationController();

			if(ConfigurationController.clientConfig.AutoEmailNotification &&  
				!pHost.SuppressEmailNotification)
			{
				try
				{
					if(MyNotification.sendEmailNotification(pHost, pVisit))
					{
						pVisit.EmailNotification = true;
						VisitController.saveVisit(pVisit);
					}
				}
				catch(Exception)
				{
				}
			}
		}


		public void sendSMSNotification (CHost pHost, ref CVisit pVisit)
		{
			CVisitController VisitController = new CVisitController();
			NotificationController MyNotification = new NotificationController();

			// SMS additionally requires the licence feature. Failures are swallowed, and success
			// is recorded on the visit, just as for email.
			if(ConfigurationController.license.FeatureEnabled(CLicense.Feature.SMSNOTIFICATION) &&
				ConfigurationController.clientConfig.AutoSMSNotification &&
				!pHost.SuppressSMSNotification)
			{
				try
				{
					if(MyNotification.sendSMSNotification(pHost, pVisit))
					{
						pVisit.SMSNotification = true;
						VisitController.saveVisit(pVisit);
					}
				}
				catch(Exception)
				{
				}
			}
		}


		/// <summary>
		/// Check-in flow: derive today's status from the visit, validate the badge, create the
		/// visit at the configured reception location, mark the badge InReg with the new visit id,
		/// save it, then optionally notify. A badge already InReg today throws
		/// BadgeIsAlreadyInregistrated.
		/// </summary>
		public CVisit checkInBadge(CBadge pBadge, long pLoginUserId, bool pSuppressNotification) 
		{
			CVisitController VisitController = new CVisitController();
			CBadgeController BadgeController = new CBadgeController();
			CHostController HostController =  new CHostController();
			CVisit aVisit = null;

			long loginUserId = pLoginUserId;
			long locationId = ConfigurationController.clientConfig.ReceptionLocationId;

			try
			{
				CBadge.BadgeStatus status = this.getBadgeStatus(pBadge.Id, System.DateTime.Now);

				// OutReg is accepted, so a badge can be checked in again after checking out,
				// subject to isBadgeValidForCheckIn.
				if((status == CBadge.BadgeStatus.PreReg) ||
					(status == CBadge.BadgeStatus.OutReg))
				{
					try
					{
						if(!isBadgeValidForCheckIn(pBadge))
						{
							// Reached only when the badge's end date has passed; a failure inside
							// the validator arrives as its own exception instead.
							StringBuilder timeFrame = new StringBuilder("card is outside checkin date ");
							throw new Exception(timeFrame.ToString());
						}
					}
					catch(Exception)
					{
						throw;
					}
					aVisit = VisitController.makeVisitForBadge(pBadge.Id, locationId, loginUserId);
					pBadge.State = CBadge.BadgeStatus.InReg;
					// The badge keeps the new visit id so checkOutBadge can later find this exact
					// visit.
					pBadge.CurrentVisitId = aVisit.VisitId;
					BadgeController.saveBadge(pBadge);
					// The host is loaded even when notifications are suppressed.
					CHost aHost = HostController.getHost(pBadge.HostId);
					if(!pSuppressNotification)
						if(!pBadge.RecurringGuest && aHost != null &&
							(ConfigurationController.clientConfig.AutoSMSNotification ||
							ConfigurationController.clientConfig.AutoEmailNotification))
						{
							// Each send method also checks its own configuration flags, so the
							// outer test only skips the work when neither channel is enabled. SMS
							// is attempted before email.
							sendSMSNotification(aHost, ref aVisit);
							sendEmailNotification(aHost, ref aVisit);
						}
				}
				else
				{
					throw new BadgeIsAlreadyInregistrated("A badge is already inregistrated for the current day");
				}
			}
			catch (Exception) 
			{
				throw;
			}
			return aVisit;
		}

		/// <summary>
		/// Only a badge whose visit on pOnDate is InReg can be checked out. The badge is saved
		/// first, then its current visit gets the check-out time, the configured location and the
		/// login user as check-out host.
		/// </summary>
		public CVisit checkOutBadge(CBadge pBadge, DateTime pOnDate) 
		{
			CVisitController VisitController = new CVisitController();
			CBadgeController BadgeController = new CBadgeController();
			CVisit aVisit = null;

			long loginUserId = ConfigurationController.clientConfig.UserId;
			long locationId = ConfigurationController.clientConfig.ReceptionLocationId;

			try
			{
				CBadge.BadgeStatus status = this.getBadgeStatus(pBadge.Id, pOnDate);

				if(status == CBadge.BadgeStatus.InReg)
				{
					// A recurring badge returns to PreReg so it can be checked in again on later
					// days; other badges end as OutReg.
					if(!pBadge.RecurringGuest)
					{
						pBadge.State = CBadge.BadgeStatus.OutReg;
					}
					else
					{
						pBadge.State = CBadge.BadgeStatus.PreReg;
					}
					BadgeController.saveBadge(pBadge);
					//aVisit.CheckInDate is available for inregistrated badge
					aVisit = VisitController.getVisit(pBadge.CurrentVisitId);
					aVisit.CheckOutDate = System.DateTime.Now;
					aVisit.LocationCheckOutId = locationId;
					aVisit.HostCheckOutId = loginUserId;
					VisitController.saveVisit(aVisit);
				}
				else
				{
					throw new Exception("Badge is not inregistrated or already outregistrated");
				}
			}
			catch (Exception) 
			{
				throw;
			}
			return aVisit;
		}

		public CLocation getLocation(long pLocationId) 
		{
			CLocationController LocationController = new CLocationController();
			return LocationController.getLocation(pLocationId);
		}

		public CLocation getFirstLocation() 
		{
			CLocationController LocationController = new CLocationController();
			return LocationController.getFirstLocation();
		}

		public DataSet getAllLocations() 
		{
			CLocationController LocationController = new CLocationController();
			return LocationController.getAllLocations();
		}


		public DataSet getAllLocationsIncludingDeleted() 
		{
			CLocationController LocationController = new CLocationController();
			return LocationController.getAllLocationsIncludingDeleted();
		}

		public CLocation newLocation() 
		{
			CLocationController LocationController = new CLocationController();
			CLocation aLocation = LocationController.newLocation();

			return aLocation;
		}

		public void saveLocation(CLocation pLocation) 
		{
			CLocationController LocationController = new CLocationController();
			LocationController.saveLocation(pLocation);
		}

		public void deleteLocation(CLocation pLocation) 
		{
			CLocationController LocationController = new CLocationController();
			LocationController.deleteLocation(pLocation);
		}

		/// <summary>
		/// Returns the controller's dataset directly, without the Copy that getAllCompanies makes.
		/// </summary>
		public DataSet _getAllCompanies(bool pIncludeDeleted)
		{
			CCompanyController CompanyController =new CCompanyController(); 
			DataSet ds = CompanyController.getAllCompanies();
			return ds;
		}

		public DataSet getAllActiveCompanies()
		{
			CCompanyController CompanyController = new CCompanyController();
			DataSet ds;
			// Working on a copy keeps the row deletions out of the controller's dataset.
			ds = CompanyController.getAllCompanies().Copy();
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				// The column is compared as text, so the row is removed when its value renders as
				// "1".
				if(row["deleted"].ToString() == "1")
				{
					row.Delete();
				}
			}
			// Delete is applied inside the loop, and AcceptChanges afterwards commits the
			// removals, so the returned set holds only rows whose deleted column does not read 1.
			ds.AcceptChanges();
			return ds;
		}

		public DataSet getAllCompanies()
		{
			CCompanyController CompanyController = new CCompanyController();
			return CompanyController.getAllCompanies().Copy();
		}

		// MOD1: Company
		public Hashtable getAllCompaniesAsHashtable(bool pIncludeDeleted)
		{
			// Maps integer company_id to company name. Any exception, such as a missing
			// "companies" table or a duplicate id rejected by Hashtable.Add, ends the loop and
			// returns whatever entries were added so far, possibly none.
			Hashtable retVal = new Hashtable();
			try
			{
				DataSet ds = null;
				if (pIncludeDeleted)
				{
					ds = getAllCompanies().Copy();
				}
				else
				{
					ds = getAllActiveCompanies().Copy();
				}
				foreach (DataRow dr in ds.Tables["companies"].Rows)
				{
					retVal.Add(Convert.ToInt32(dr["company_id"]), dr["name"].ToString());
				}	
			}
			catch (Exception)
			{
				
			}
			return retVal;
		}

		// MOD1: Company
		public CCompany getFirstAvailableCompany()
		{
			CCompanyController CompanyController = new CCompanyController();
			return CompanyController.getFirstAvailableCompany();
		}

		public CCompany getCompany(int pCompanyId)
		{
			CCompanyController CompanyController = new CCompanyController();
			return CompanyController.getCompany(pCompanyId);
		}

		public void saveCompany(CCompany pCompany)
		{
			CCompanyController CompanyController = new CCompanyController();
			CompanyController.saveCompany(pCompany);
		}

		public CCompany createCompany()
		{
			CCompanyController CompanyController = new CCompanyController();
			CCompany aCompany = CompanyController.newCompany();

			return aCompany;
		}

		public DataSet getAllCardTypesDataSet() 
		{
			CCardTypeController CardTypeController = new CCardTypeController();
			return CardTypeController.getAllCardTypesDataSet();
		}

		public CCardType getCardType(long pCardTypeId) 
		{
			CCardTypeController CardTypeController = new CCardTypeController();
			return CardTypeController.getCardType(pCardTypeId);
		}

		public CCardType newCardType() 
		{
			CCardTypeController CardTypeController = new CCardTypeController();
			CCardType aCardType =  CardTypeController.newCardType();

			return aCardType;
		}
		public void saveCardType(CCardType pCardType) 
		{
			CCardTypeController CardTypeController = new CCardTypeController();
			CardTypeController.saveCardType(pCardType);
		}
		public void deleteCardType(CCardType pCardType) 
		{
			pCardType.Deleted = true; 
			this.saveCardType(pCardType);
		}

		public CLicense getLicense() 
		{
			CLicenseController LicenseController = new CLicenseController();
			return LicenseController.getLicense();
		}

		public bool isLicenseValid(CLicense pLicense,long pActiveHosts)
		{
			// Equal counts are valid. With MaxHosts 10, 10 active hosts return true and 11 return
			// false.
			if(pLicense.MaxHosts < pActiveHosts)
				return false;
			return true;
		}
		
		public void saveLicenseToDatabase(CLicense pLicense) 
		{
			CLicenseController LicenseController = new CLicenseController();
			LicenseController.saveLicense(pLicense);
		}
		/// <summary>
		/// The SQL text is handed on unchanged to the advanced controller.
		/// </summary>
		public void UpdateDatabase (string pSQL)
		{
			CAdvancedDataController AdvController = new CAdvancedDataController();
			AdvController.UpdateDatabase(pSQL);
		}
		public void CleanupDatabase(DateTime dateLimit)
		{
			CAdvancedDataController AdvController = new CAdvancedDataController();
			AdvController.CleanupDatabase(dateLimit);
		}
		public ReservationParticipantPool getReservationParticipantPool() 
		{
			CReservationParticipantController aController = new CReservationParticipantController();
			ReservationParticipantPool pool = aController.getReservationParticipantPool();
			return pool;
		}

		public ArrayList getInRegistratedGuestsNameAndIds(DateTime pDate, long pLocationId)
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getInRegistratedGuestsNameAndIds(pDate, pLocationId);
		}

		public ArrayList getPreRegistratedGuestIds(DateTime pDate, long pLocationId)
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getPreRegistratedGuestIds(pDate, pLocationId);
		}

		public ArrayList getPreRegistratedGuestNames(DateTime pDate, long pLocationId)
		{
			CGuestController GuestController = new CGuestController();
			return GuestController.getPreRegistratedGuestNames(pDate, pLocationId);
		}

		/// <summary>
		/// Builds an empty "Registrations" table with 23 columns that MakeRegistrationDataset
		/// fills. No column is given a type, so each holds strings, and numbers assigned later are
		/// stored as their text.
		/// </summary>
		public DataSet PrepareRegistrationDataset()
		{
			DataSet ds = new DataSet("myDataSet");
			DataTable RegTable= new DataTable("Registrations");
			DataColumn IllegaleHostnameColumn = new DataColumn("IllegaleHostname");
			DataColumn HostnameColumn = new DataColumn("Hostname");
			DataColumn GuestnameColumn = new DataColumn("Guestname");
			DataColumn BadgeIdColumn = new DataColumn("BadgeId");
			DataColumn GuestIdColumn = new DataColumn("GuestId");
			DataColumn VisitIdColumn = new DataColumn("VisitId");
			DataColumn CompanyColumn = new DataColumn("Company");
			DataColumn CheckInDateTimeColumn = new DataColumn("CheckInDateTime");
			DataColumn CheckOutDateTimeColumn = new DataColumn("CheckOutDateTime");
			DataColumn CheckInUsernameColumn = new DataColumn("CheckInUsername");
			DataColumn CheckOutUsernameColumn = new DataColumn("CheckOutUsername");
			DataColumn CheckInHostNotificationColumn = new DataColumn("CheckInHostNotification");
			DataColumn StartDateTimeColumn = new DataColumn("StartDateTime");
			DataColumn EndDateTimeColumn = new DataColumn("EndDateTime");
			DataColumn BadgeStateColumn = new DataColumn("BadgeState");
			DataColumn CommentColumn = new DataColumn("Comment");
			DataColumn ResourceColumn = new DataColumn("Resource");
			DataColumn ReservationColumn = new DataColumn("Reservation");
			DataColumn LocationColumn = new DataColumn("Location");
			DataColumn CardCountColumn = new DataColumn("CardCount");
			DataColumn CompanyIdColumn = new DataColumn("company_id");
			DataColumn GuestCategoryColumn = new DataColumn("GuestCategory");			
			DataColumn CustomFieldColumn = new DataColumn("custom_field");			

			RegTable.Columns.Add(IllegaleHostnameColumn);
			RegTable.Columns.Add(HostnameColumn);
			RegTable.Columns.Add(GuestnameColumn);
			RegTable.Columns.Add(BadgeIdColumn);
			RegTable.Columns.Add(GuestIdColumn);
			RegTable.Columns.Add(VisitIdColumn);
			RegTable.Columns.Add(CompanyColumn);
			RegTable.Columns.Add(CheckInDateTimeColumn);
			RegTable.Columns.Add(CheckOutDateTimeColumn);
			RegTable.Columns.Add(CheckInUsernameColumn);
			RegTable.Columns.Add(CheckOutUsernameColumn);
			RegTable.Columns.Add(CheckInHostNotificationColumn);
			RegTable.Columns.Add(StartDateTimeColumn);
			RegTable.Columns.Add(EndDateTimeColumn);
			RegTable.Columns.Add(BadgeStateColumn);
			RegTable.Columns.Add(CommentColumn);
			RegTable.Columns.Add(ResourceColumn);
			RegTable.Columns.Add(ReservationColumn);
			RegTable.Columns.Add(LocationColumn);
			RegTable.Columns.Add(CardCountColumn);
			RegTable.Columns.Add(CompanyIdColumn);
			RegTable.Columns.Add(GuestCategoryColumn);	
			RegTable.Columns.Add(CustomFieldColumn);	

			ds.Tables.Add(RegTable);
			return ds;
		}

		/// <summary>
		/// Converts each raw badge row into one "Registrations" row. Columns read outside their own
		/// try block are required; a failure there drops that row only. Optional columns have local
		/// fallbacks. A null or table-less input returns the empty layout.
		/// </summary>
		private DataSet MakeRegistrationDataset(DataSet pDataSet)
		{
			DataSet retVal = PrepareRegistrationDataset();

			try
			{
				DataTable badges = pDataSet.Tables[0];
				// Caches the last host loaded for check-in or check-out names so consecutive rows
				// with the same host id skip a database lookup.
				CHost aHost = null;
				foreach (DataRow row in badges.Rows)
				{
					try
					{
						DataRow aRow  = retVal.Tables["Registrations"].NewRow();
						try
						{
							// Some queries name the badge key badge_id and others id. A missing
							// column throws, which triggers the fallback.
							aRow["BadgeId"] = row["badge_id"].ToString();
						}
						catch (Exception)
						{
							aRow["BadgeId"] = row["id"].ToString();
						}
						aRow["Hostname"] = (row["appuser_firstname"].ToString() + " " + row["appuser_lastname"].ToString());
						aRow["Guestname"] = (row["participant_firstname"].ToString() + " " + row["participant_lastname"].ToString());
						aRow["GuestId"] = row["participant_participant_id"].ToString();
						aRow["Company"] = row["participant_company"].ToString();
						aRow["company_id"] = row["company_id"].ToString();
						try
						{
							// An alternative host name replaces the composed host name and is
							// flagged with "!" in IllegaleHostname.
							if (row["badge_alternative_hostname"].ToString() != "")
							{
								aRow["Hostname"] = row["badge_alternative_hostname"].ToString();
								aRow["IllegaleHostname"] = "!";
							}
							else
							{
								aRow["IllegaleHostname"] = "";
							}
						}
						catch (Exception)
						{
							aRow["IllegaleHostname"] = "";
						}
                        try
                        {
                            aRow["GuestCategory"] = row["guestcategory_name"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            aRow["Location"] = row["location_name"].ToString();
                        }
                        catch (Exception)
                        {
                        }
                        try
						{
							// For a reservation-linked row the title is fetched per row. A failure
							// writes the exception message into the Reservation column instead of
							// dropping the row.
							bool badgeIsRelatedToReservation = row["badge_related_to_reservation"].ToString() == "1" ? true : false;
							if (badgeIsRelatedToReservation)
							{
								long reservationId = Convert.ToInt32(row["badge_reservation_id"].ToString());
								DomainDataController aController = new DomainDataController();
								CReservation aReservation = aController.getReservation(reservationId);
								aRow["Reservation"] = aReservation.Title;
							}
							else
							{
								aRow["Reservation"] = "";
							}
						}
						catch (Exception exc)
						{
							aRow["Reservation"] = exc.Message;
						}
						try
						{
							aRow["Comment"] = row["badge_comment"].ToString();
							// An item id of 0 means no resource and leaves the column empty. Any
							// parse or lookup failure does the same.
							long resourceId = Convert.ToInt32(row["badge_itemid"].ToString());
							if (resourceId != 0)
							{
								DomainDataController aController = new DomainDataController();
								CResource aResource = aController.getResource(resourceId);
								aRow["Resource"] = aResource.Name;
							}
							else
							{
								aRow["Resource"] = "";
							}
						}
						catch (Exception)
						{
							aRow["Resource"] = "";
						}
						// Badge start and end must parse as yyyyMMddHHmmss, or the whole row is
						// dropped. Only the short time is shown, without the date.
						DateTime startTime = System.DateTime.ParseExact(row["badge_start_date"].ToString(), "yyyyMMddHHmmss", null);
						DateTime endTime = System.DateTime.ParseExact(row["badge_end_date"].ToString(), "yyyyMMddHHmmss", null);
						aRow["StartDateTime"] = startTime.ToShortTimeString();
						aRow["EndDateTime"] = endTime.ToShortTimeString();
						// This raw value is always overwritten below, because badgeStatus is
						// always one of the three states tested.
						aRow["BadgeState"] = row["badge_state"].ToString();
						try
						{
							aRow["VisitId"] = row["visit_id"].ToString();
						}
						catch (Exception)
						{
							// The column is string-typed, so this stores "-1".
							aRow["VisitId"] = -1; // pre registered - no visit
						}
						try
						{
							aRow["CardCount"] = row["badge_printed"].ToString();
						}
						catch (Exception)
						{
							aRow["CardCount"] = 0;
						}
						// The displayed state is derived from the visit dates, not the badge_state
						// column. When the visit dates are missing or unparseable the row stays
						// "pre" and the notification column is left unset.
						CBadge.BadgeStatus badgeStatus = CBadge.BadgeStatus.PreReg;
						try
						{
							DateTime checkInDate = System.DateTime.ParseExact(row["visit_checkin_date"].ToString(), "yyyyMMddHHmmss", null);
							DateTime checkOutDate = System.DateTime.ParseExact(row["visit_checkout_date"].ToString(), "yyyyMMddHHmmss", null);
							if (checkInDate != Tools.NULLDATE)
							{
								if (checkOutDate != Tools.NULLDATE)
								{
									badgeStatus = CBadge.BadgeStatus.OutReg;
								}
								else
								{
									badgeStatus = CBadge.BadgeStatus.InReg;
								}
							}
							// SMS takes precedence over email. Within 5 minutes of check-in the
							// marker is FULL, from 5 to 15 minutes it is FADED, and after that it
							// is empty. Example: check-in at 10:00 with the SMS flag gives
							// FULL_SMS at 10:03, FADED_SMS at 10:10 and "" at 10:20.
							if ((row["visit_sms_notification"].ToString() == "1") &&
								(checkInDate.AddMinutes(5).CompareTo(System.DateTime.Now) > 0))
							{
								aRow["CheckInHostNotification"] = "FULL_SMS";
							}
							else if ((row["visit_sms_notification"].ToString() == "1") &&
								(checkInDate.AddMinutes(15).CompareTo(System.DateTime.Now) > 0))
							{
								aRow["CheckInHostNotification"] = "FADED_SMS";
							}
							else if ((row["visit_email_notification"].ToString() == "1")  &&
								(checkInDate.AddMinutes(5).CompareTo(System.DateTime.Now) > 0))
							{
								aRow["CheckInHostNotification"] = "FULL_EMAIL";
							}
							else if ((row["visit_email_notification"].ToString() == "1")  &&
								(checkInDate.AddMinutes(15).CompareTo(System.DateTime.Now) > 0))
							{
								aRow["CheckInHostNotification"] = "FADED_EMAIL";
							}
							else
							{
								aRow["CheckInHostNotification"] = "";
							}
						}
						catch (Exception)
						{}
						if (badgeStatus == CBadge.BadgeStatus.PreReg)
						{
							aRow["BadgeState"] = "pre";
						}
						if (badgeStatus == CBadge.BadgeStatus.InReg)
						{
							aRow["BadgeState"] = "in";
						}
						if (badgeStatus == CBadge.BadgeStatus.OutReg)
						{
							aRow["BadgeState"] = "out";
						}
						if (badgeStatus == CBadge.BadgeStatus.InReg)
						{
							// While the guest is still checked in, the planned end time is shown
							// in parentheses.
							aRow["EndDateTime"] = "(" + endTime.ToShortTimeString() + ")";
						}
						if ((badgeStatus == CBadge.BadgeStatus.InReg) || 
							(badgeStatus == CBadge.BadgeStatus.OutReg))
						{
							try
							{
								DateTime checkInDate = System.DateTime.ParseExact(row["visit_checkin_date"].ToString(), "yyyyMMddHHmmss", null);
								aRow["CheckInDateTime"] = checkInDate.ToShortTimeString();
							}
							catch (Exception)
							{
								// "*" marks a check-in time that could not be parsed.
								aRow["CheckInDateTime"] = "*";
							}
							try
							{
								long hostId = Convert.ToInt32(row["visit_checkin_host_id"].ToString());
								// Check-in and check-out share the one cached host, so rows that
								// alternate between two hosts fetch again. A null host makes
								// Fullname throw, which leaves the name empty.
								if ((aHost == null) || (aHost.Id != hostId))
								{
									aHost = getHost(hostId);
								}

								aRow["CheckInUsername"] = aHost.Fullname();
							}
							catch (Exception)
							{
								aRow["CheckInUsername"] = "";
							}
							try
							{
								DateTime checkOutDate = System.DateTime.ParseExact(row["visit_checkout_date"].ToString(), "yyyyMMddHHmmss", null);
								aRow["CheckOutDateTime"] = checkOutDate.ToShortTimeString();
							}
							catch (Exception)
							{
								aRow["CheckOutDateTime"] = "*";
							}
							try
							{
								long hostId = Convert.ToInt32(row["visit_checkout_host_id"].ToString());
								if ((aHost == null) || (aHost.Id != hostId))
								{
									aHost = getHost(hostId);
								}
								aRow["CheckOutUsername"] = aHost.Fullname();
							}
							catch (Exception)
							{
								aRow["CheckOutUsername"] = "";
							}
						}
						// custom_field has no fallback, so a source without that column drops
						// every row.
						aRow["custom_field"] = row["custom_field"];
						retVal.Tables["Registrations"].Rows.Add(aRow);
					}
					catch (Exception)
					{}
				}
				// Rows that failed conversion are simply absent, so counts taken from this set can
				// be lower than the raw row count.
				return retVal;
			}
			catch (Exception)
			{
				return retVal;
			}
		}


		/// <summary>
		/// Builds a display record from a badge. For a reservation-linked badge, the title, dates
		/// and host name come from the reservation and its owner. Any failure sets Title to "error"
		/// and keeps the fields already filled.
		/// </summary>
		private CPreRegistration makePreRegistration(CBadge pBadge) 
		{
			CPreRegistration newPreRegistration = new CPreRegistration();
			if(pBadge.RelatedToReservation)
			{
				try 
				{
					CReservation aReservation = getReservation(pBadge.ReservationId);
					CHost aHost = getHost(aReservation.OwnerId);
					CGuest aGuest = getGuest(pBadge.ParticipantId);

					newPreRegistration.Title			= aReservation.Title;
					newPreRegistration.ReservationId	= pBadge.ReservationId;
					newPreRegistration.BadgeId			= pBadge.Id;
					newPreRegistration.ParticipantId	= pBadge.ParticipantId;;
					newPreRegistration.Hostname			= aHost.Firstname + " " + aHost.Lastname;
					newPreRegistration.Guestname		= aGuest.Firstname + " " + aGuest.Lastname;
					newPreRegistration.Company			= aGuest.Company;
					newPreRegistration.StartDate		= aReservation.StartDateTime;
					newPreRegistration.EndDate			= aReservation.EndDateTime;
				}
				catch(Exception) 
				{
					newPreRegistration.Title = "error";
				}
			}
			else
			{
				// For a badge without a reservation, the host comes from the badge and
				// ReservationId is 0. Failures are ignored and Title is "-" either way.
				try
				{
					pBadge.HostId = pBadge.HostId;
					CHost aHost = getHost(pBadge.HostId);
					CGuest aGuest = getGuest(pBadge.ParticipantId);

					newPreRegistration.ReservationId	= 0;
					newPreRegistration.BadgeId			= pBadge.Id;
					newPreRegistration.ParticipantId	= pBadge.ParticipantId;;
					newPreRegistration.Hostname			= aHost.Firstname + " " + aHost.Lastname;
					newPreRegistration.Guestname		= aGuest.Firstname + " " + aGuest.Lastname;
				}
				catch(Exception) 
				{}
				newPreRegistration.Title = "-";
			}
			return newPreRegistration;
		}

		/// <summary>
		/// Builds the record from a reservation participant, with BadgeId 0 and ReservationId taken
		/// from the participant's Id. Lookup failures are not caught here and reach the caller.
		/// </summary>
		private CPreRegistration makePreRegistration(CReservationParticipant pResPar) 
		{
			CPreRegistration newPreRegistration = new CPreRegistration();

			CHost aHost = getHost(pResPar.OwnerId);
			CGuest aGuest = getGuest(pResPar.ParticipantId);

			newPreRegistration.Title			= pResPar.Title;
			newPreRegistration.ReservationId	= pResPar.Id;
			newPreRegistration.BadgeId			= 0;
			newPreRegistration.ParticipantId	= pResPar.ParticipantId;;
			newPreRegistration.Hostname			= aHost.Firstname + " " + aHost.Lastname;
			newPreRegistration.Guestname		= aGuest.Firstname + " " + aGuest.Lastname;
			newPreRegistration.Company			= aGuest.Company;
			newPreRegistration.StartDate		= pResPar.StartDateTime;
			newPreRegistration.EndDate			= pResPar.EndDateTime;

			return newPreRegistration;
		}

		public void newBadgeTransaction(long pBadgeId, bool pStatus, string pMsg)
		{
			BadgeTransactionController aController = new BadgeTransactionController();
			aController.newBadgeTransaction(pBadgeId, pStatus, pMsg);
		}

		public DataSet generateTransactionReport(DateTime start, DateTime end)
		{
			BadgeTransactionController aController = new BadgeTransactionController();
			return aController.generateTransactionReport(start, end);
		}

		public bool isDatabaseAlive ()
		{
			// is the database running at the moment by checking if we can get a list of card types
			try
			{
				// Any exception from this query is read as the database being down, whatever its
				// cause.
				getAllCardTypesDataSet();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reports each change of the database's update stamp once. When the stamp differs from
		/// clientConfig.LastUpdate it is stored there and true is returned, so the next call
		/// returns false until the stamp changes again. A missing row or any error returns false.
		/// </summary>
		public bool isDataUpdated()
		{
			DatabaseController dbController = new DatabaseController();
            string query = "SELECT * FROM DBStatus where datakey = 'last_changement'";

			try
			{
				DataSet dsetLastChange = dbController.getDataSet(query);
				
				if (dsetLastChange.Tables[0].Rows.Count > 0)
				{
					DataRow row = dsetLastChange.Tables[0].Rows[0];

					DateTime schangeDate = dbController.convertToDateTime(row["updatetime"].ToString());
					if(schangeDate != ConfigurationController.clientConfig.LastUpdate) 
					{
						ConfigurationController.clientConfig.LastUpdate = schangeDate;
						return true;
					}
					else return false;
				}
				else return false;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
				return false; 
			}
			finally
			{
				// The connection is closed and the controller disposed on every path, including
				// the early returns.
				dbController.closeConnection();
				dbController.Dispose();
			}
		}

		/// <summary>
		/// Shifts every demo badge onto today, keeping hour and minute and zeroing seconds. Badges
		/// are treated by position in the returned rows, counting from 0. Indices 0–4 move only
		/// badge times. From index 5 on, the visit check-in also moves, and indices 9–12 move the
		/// check-out too.
		/// </summary>
		public void prepareDemoDatabase()
		{
			CBadgeController aBadgeController = new CBadgeController();
			CVisitController aVisitController = new CVisitController();
			int count = 0;
			DataSet allBadges = aBadgeController.getAllDemoBadges();
			foreach (DataRow tRow in allBadges.Tables[0].Rows)
			{
				CBadge aBadge = aBadgeController.RowToObject(tRow);
				DateTime oldStart = aBadge.BadgeStartDate;
				DateTime oldEnd = aBadge.BadgeEndDate;
				DateTime currentTime = System.DateTime.Now;
				aBadge.BadgeStartDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, oldStart.Hour, oldStart.Minute, 0);
				aBadge.BadgeEndDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, oldEnd.Hour, oldEnd.Minute, 0);
				if (count > 4)
				{
					CVisit aVisit = aVisitController.getVisit(aBadge.CurrentVisitId);
					DateTime oldCheckIn = aVisit.CheckInDate;
					aVisit.CheckInDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, oldCheckIn.Hour, oldCheckIn.Minute, 0);
					if ((count > 8) && (count < 13))
					{
						DateTime oldCheckOut = aVisit.CheckOutDate;
						aVisit.CheckOutDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, oldCheckOut.Hour, oldCheckOut.Minute, 0);
					}
					// The visit is saved before the badge, and only for indices above 4, whose
					// CurrentVisitId is used as is.
					aVisitController.saveVisit(aVisit);
				}
				aBadgeController.saveBadge(aBadge);
				count++;
			}

		}

		/// <summary>
		/// Parses a 14-digit yyyyMMddHHmmss string with the current culture, because the provider
		/// is null. On a bad or null string the exception reaches the caller, so the initial Now is
		/// never returned.
		/// </summary>
		public static DateTime convertToDateTime(string pDateStringYYYYMMDDHHMMSS)
		{
			DateTime retVal = System.DateTime.Now;
			try
			{
				retVal = System.DateTime.ParseExact(pDateStringYYYYMMDDHHMMSS, "yyyyMMddHHmmss", null);
			}
			catch (Exception)
			{
				throw;
			}
			return retVal;
		}

		public bool isUsingSQLLite()
		{
			DatabaseController dbController = new DatabaseController();
			return dbController.UsingSQLLite();
		}

		/// <summary>
		/// Both constructors call this. It creates the container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}// End torraLia
}
