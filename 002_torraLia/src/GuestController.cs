using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using evmeRo;



namespace torraLia{
	
	
	/// <summary>This component holds function for handling the Guest object. Allmost all queries for the GUI has been moved to this class.
	/// 
	/// This class is the key component for handling the Company hosts in the talleRel application. 
	/// Database queries for the GUI are handled from within the CGuest object.
	/// 
	/// By putting all functions into CGuest's members the GUI doesn't have to know any details about the database tables and columns.
	/// 
	/// This class controlles and traps all requests for and from the Guest objects.
	/// </summary>
	public class CGuestController : System.ComponentModel.Component{

		/// <summary>Required designer variable. </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor
		/// <summary>Do not use this constructor. Use the constructor with the container as argument</summary>
		public CGuestController(){
			InitializeComponent();
		}
		/// <summary>Default constructor</summary>
		/// <param name="container">A container to contain the component</param>
		public CGuestController(System.ComponentModel.IContainer container){
			container.Add(this);
			InitializeComponent();
		}
		#endregion

		#region Get Public
		/// <summary>Returns a Guest object. Finds the Guest object identified via the mobile phone on modules that supports mobile phones</summary>
		/// <param name="phone">The mobile phone number</param>
		/// <returns>The Guest object</returns>
		public CGuest getGuestOnPhone(string phone){

			DatabaseController lDB = new DatabaseController();

			try{

				string query = "SELECT * FROM Participant WHERE mobilephone  = '"+evmeRo.Tools.SQLEncode(phone)+"'";

                System.Data.DataSet lDS = lDB.getDataSet(query);
				// When several rows share the phone number, RowToObject keeps the last one; when
				// none match, a fresh CGuest is returned and still cached.
				CGuest Guest = RowToObject(lDS);

				// Each lookup overwrites the single cached guest, so a later getGuest or
				// getGuestOnName for this same guest can skip the database.
				Cache.aGuest = Guest;
				
				return Guest;

				
			}catch(Exception e){
				throw new Exception("Exception in getGuest ["+e.Message+"]");
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}
		}

		/// <summary>Returns a Guest object identified via the guest name and company name. </summary>
		/// <param name="pName">The full name of the guest</param>
		/// <param name="pCompanyName">The company name</param>
		/// <returns>The Guest object</returns>
		public CGuest getGuestOnName(string pName, string pCompanyName){

			// The cached guest is reused only when both the full name and the company match
			// ignoring case; otherwise the database is queried and the cache replaced.
			if (Cache.aGuest == null || String.Compare(Cache.aGuest.Fullname(),pName,true) != 0 || String.Compare(Cache.aGuest.Company,pCompanyName,true) != 0){
				DatabaseController lDB = new DatabaseController();

				try{

					// [CONCATOPERATOR] is left as a placeholder in the text, so the database
					// controller has to swap it for the concatenation operator of the engine in
					// use before the query runs.
					string query = "SELECT * FROM Participant WHERE firstname [CONCATOPERATOR] ' ' [CONCATOPERATOR] lastname LIKE '"+evmeRo.Tools.SQLEncode(pName)+"' AND company LIKE '"+evmeRo.Tools.SQLEncode(pCompanyName)+"'";

					System.Data.DataSet lDS = lDB.getDataSet(query);
					CGuest Guest = RowToObject(lDS);

					Cache.aGuest = Guest;
				
					return Guest;

				
				}catch(Exception e){
					throw new Exception("Exception in getGuest ["+e.Message+"]");
				}finally{
					lDB.closeConnection();
					lDB.Dispose();
				}
			}
			else{
				Trace.WriteLine("READ GUEST..." +Cache.aGuest.Id.ToString());
				return Cache.aGuest;
			}
		}


		/// <summary>Returns a Guest object identified via the Guest Id. </summary>
		/// <param name="pGuestId">The Guest Id</param>
		/// <returns>The Guest object</returns>
		public CGuest getGuest(long pGuestId){
			// Only one guest is cached; asking for any other id goes to the database and evicts
			// the current cached guest.
			if (Cache.aGuest == null || Cache.aGuest.Id != pGuestId){
				DatabaseController lDB = new DatabaseController();


				try{

					string query = "SELECT * FROM Participant WHERE participant_id = "+pGuestId;

					System.Data.DataSet lDS = lDB.getDataSet(query);
					CGuest Guest = RowToObject(lDS);

					Cache.aGuest = Guest;
				
					return Guest;

				
				}catch(Exception e){
					throw new Exception("Exception in getGuest ["+e.Message+"]");
				}finally{
					lDB.closeConnection();
					lDB.Dispose();
				}
			}
			else{
				Trace.WriteLine("READ GUEST..." +Cache.aGuest.Id.ToString());
				return Cache.aGuest;
			}
		}

		/// <summary>Returns a collection af all the guests names and ids. This is good idea when performing a lookup guest name list.
		/// Notice the "deleted = 0" added to the sql query 171117
		/// </summary>
		/// <returns>An ArrayList of GuestNameAndID</returns>
		public ArrayList getAllGuestsNameAndIds(){
			DatabaseController lDB = new DatabaseController();

			try{

				string query = "SELECT participant_id, firstname, lastname, company FROM Participant where Participant.deleted = 0 ";

				System.Data.DataSet lDS = lDB.getDataSet(query);
				
				
				
				
				
				ArrayList lGuestNameAndIDPool = new ArrayList();

				// Names are compared in lower case, so two rows with the same name and company in
				// different casing show up once, and the first id read wins.
				ArrayList lNameHash = new ArrayList();	
				foreach( DataRow lDR in lDS.Tables[0].Rows ){
					GuestNameAndID dto;
					dto.aId = System.Convert.ToInt32(lDR["participant_id"].ToString());
					dto.aName = (lDR["firstname"].ToString()+" "+lDR["lastname"].ToString()+" ("+lDR["company"].ToString()+")");
					if (!lNameHash.Contains(dto.aName.ToLower())){
						lGuestNameAndIDPool.Add(dto);
						lNameHash.Add(dto.aName.ToLower());
					}
				}

				// The comparer sorts case-insensitively on the composed "first last (company)"
				// text, not on the raw columns.
				lGuestNameAndIDPool.Sort(new GuestNameAndIDComparer());
				return lGuestNameAndIDPool;
				
			}catch(Exception e){
				throw e;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			

		}

		

		            

		/// <summary>Returns a collection af all the guests names and ids that have had a badge starting within the given number of months. This is a good idea when performing a lookup guest name list.
		/// Notice the "deleted = 0" added to the sql query 171117
		/// </summary>
		/// <returns>An ArrayList of GuestNameAndID</returns>
		public ArrayList getAllGuestsNameAndIdsTheLastMonths(int months){
			DatabaseController lDB = new DatabaseController();


			try{
                // Dates are stored as yyyyMMddHHmmss numbers, so "3 months" on 2024-05-10 14:00:00
                // compares start_date against 20240210140000. Grouping by name and company with
                // max(id) collapses duplicate guest rows into the newest id.
                string query = "SELECT max(participant.participant_id) as participant_id,firstname, lastname ,company FROM Participant, badge WHERE Participant.deleted = 0 and badge.participant_id = participant.participant_id and badge.start_date > " + DateTime.Now.AddMonths(-months).ToString("yyyyMMddHHmmss") + " group by firstname, lastname,company order by firstname,lastname,company";
                    
                
				System.Data.DataSet lDS = lDB.getDataSet(query);
				
				
				
				
				
				ArrayList lGuestNameAndIDPool = new ArrayList();

				
				foreach( DataRow lDR in lDS.Tables[0].Rows ){
					GuestNameAndID dto;
					dto.aId = System.Convert.ToInt32(lDR["participant_id"].ToString());
					dto.aName = (lDR["firstname"].ToString()+" "+lDR["lastname"].ToString()+" ("+lDR["company"].ToString()+")");
					lGuestNameAndIDPool.Add(dto);
				}

				
				return lGuestNameAndIDPool;
				
			}catch(Exception e){
				throw e;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			

		}

		/// <summary>Returns a collection af all the guests. All fileds for Guest is loaded into the DataSet
		/// Notice the "deleted = 0" added to the sql query 171117
		/// </summary>
		/// <returns></returns>
		public System.Data.DataSet getAllGuestsDataSet(){
			DatabaseController lDB = new DatabaseController();

			try{
				string sqlonServer = "SELECT max(participant_id) as participant_id,firstname, lastname ,company, verification_date,notification_alert FROM Participant where Participant.deleted = 0 group by firstname, lastname,company,verification_date,notification_alert order by firstname,lastname,company";
				// This variant reformats verification_date from yyyyMMdd digits into yyyy-MM-dd
				// and turns any non-empty notification_alert into the word "Alert"; it relies on
				// substring, cast and datalength, which the SQLite branch avoids.
				string sqlonServerConverted = "SELECT max(participant_id) as participant_id,firstname, lastname ,company, (case when verification_date is null then '' else (substring(cast(verification_date as varchar),0,5) + '-' + substring(cast(verification_date as varchar),5,2) + '-' + substring(cast(verification_date as varchar),7,2)) end) as verification_date, (case when datalength(notification_alert) >0 then 'Alert' else '' end) as notification_alert FROM Participant where Participant.deleted = 0 group by firstname, lastname,company,verification_date,notification_alert order by firstname,lastname,company";
				string query = "";
				if (lDB.UsingSQLLite()){
					query = sqlonServer;
				}
				else{
					query = sqlonServerConverted;
				}

				return lDB.getDataSet(query, "guests");
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}
		
		/// <summary>Returns a collection of all guests that are connected to a reservation identified via reservation id</summary>
		/// <param name="pReservationId">The reservation id in which all the guests should be extracted from</param>
		/// <returns>The dataset with search result</returns>
		public System.Data.DataSet getGuestsForReservation(long pReservationId){
			
			DatabaseController lDB = new DatabaseController();
			
			try{
				string query = "SELECT Participant.participant_id,firstname,lastname,company FROM Participant, Badge WHERE Participant.participant_id = Badge.participant_id AND Badge.reservation_id =" + pReservationId;
				
				return lDB.getDataSet(query, "guests");
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}
		
		/// <summary>Transformes a dataset into a Guest object</summary>
		/// <param name="pDS">DataSet result from a sqlquery</param>
		/// <returns>A CGuest object</returns>
		public CGuest RowToObject(System.Data.DataSet pDS){
			CGuest lGuest = new CGuest();
			// Only the last row survives; with no rows the default CGuest is returned, and
			// findExactMatchingGuest reads Id == -1 from it to mean "not found".
			foreach (DataRow lDR in pDS.Tables[0].Rows){
				lGuest = this.RowToObject(lDR);
			}
			return lGuest;
		}

		/// <summary>Transformes a datarow into a Guest object</summary>
		/// <param name="pDR">A Datarow that holds data about the guest</param>
		/// <returns>A CGuest object</returns>
		public CGuest RowToObject(System.Data.DataRow pDR){
			
			try{
				
				CGuest lGuest = new CGuest();

				lGuest.Firstname = pDR["firstname"].ToString();
				lGuest.Lastname = pDR["lastname"].ToString();
				lGuest.Company = pDR["company"].ToString();
				lGuest.Email = pDR["email"].ToString();
				lGuest.MobilePhone = pDR["mobilephone"].ToString();
				lGuest.NotificationAlert = pDR["notification_alert"].ToString();
				lGuest.Id = Convert.ToInt32(pDR["participant_id"]);
				// Any stored value other than the text "0" counts as true, including an empty
				// value from a NULL column.
				lGuest.External = (pDR["is_external"].ToString() == "0"?false:true);
				lGuest.AllowQuickRegistration = (pDR["allow_quick_registration"].ToString() == "0"?false:true);

				// A missing, NULL or unreadable image leaves Image unset instead of failing the
				// whole row.
				try{
					byte[] content = (byte[])pDR["image"];
					MemoryStream lMS = new MemoryStream(content);
					Image lImg = System.Drawing.Image.FromStream(lMS); 
					lGuest.Image = lImg;
				}
				catch(Exception){

				}
				// A missing or unparsable verification date leaves the property at its default;
				// the row is still returned.
				try{
					DatabaseController lDB = new DatabaseController(false);
					lGuest.VerificationDate = lDB.convertToDateTime(pDR["verification_date"].ToString());
					
				}
				catch(Exception e){
					string ex = e.Message;
				}
				return lGuest;
				
			}
			catch(Exception e){
				CLogger.error("Error reading CGuest : "+e.Message);
				throw; 
			}
		}

		/// <summary>Returns a DataSet containing all guests connected to an Outlook Appointment id. 
		/// Function used to refresh calendar objects when the GUI int this area changes
		/// </summary>
		/// <param name="pAppointmentID">The id of the Appointment</param>
		/// <returns></returns>
		public System.Data.DataSet getParticipantsAndBadgesForOutlookAppointment(string pAppointmentID){
			DatabaseController lDB = new DatabaseController();

			try{
				
				string query = "";
					query = "SELECT participant.*,badge.* FROM participant,badge WHERE participant.participant_id = badge.participant_id AND badge.comment = '"+evmeRo.Tools.SQLEncode(pAppointmentID)+"'";

				return lDB.getDataSet(query, "guests");
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		/// <summary>Returns a specified field for a guest</summary>
		/// <param name="pGuestId">The guest Id</param>
		/// <param name="pFieldName">The specified field name</param>
		/// <returns>The field value as a string</returns>
		public string getFieldForGuestAsString(long pGuestId, string pFieldName){
			DatabaseController lDB = new DatabaseController();

			// The field name is spliced into the SQL as an identifier, so only plain identifier
			// characters are accepted; anything else returns "?" without querying.
			if (pFieldName == null || !Regex.IsMatch(pFieldName, "^[A-Za-z_][A-Za-z0-9_]*$")){
				lDB.Dispose();
				return "?";
			}

			string query = "Select "+pFieldName+" From participant where participant_id = "+pGuestId;

			System.Data.DataSet lDS;
			try{
				lDS = lDB.getDataSet(query);
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}

			string lReturnValue;
			try{
				// "?" also comes back when the guest id has no row or the column value cannot be
				// read.
				lReturnValue = Convert.ToString(lDS.Tables[0].Rows[0][pFieldName]);
			}
			catch(Exception){
				lReturnValue = "?";
			}

			return lReturnValue;
		}

		// 080812
        // 080612xv
        /// <summary>Returns a list of matching guests based on the firstname, lastname and company - Filtering is set to return the maximum matching record - </summary>
        /// <param name="pFirstname">The firstname</param>
        /// <param name="pLastname">The lastname</param>
        /// <param name="pCompany">The company</param>
        /// <returns>A list of guests that matches the searching criteria</returns>
        public System.Data.DataSet getMatchingGuestsDataSet(string pFirstname, string pLastname, string pCompany){
			DatabaseController lDB = new DatabaseController();

			try{
				string filter = "";
				// Each non-empty argument adds a prefix match ("An" matches "Anna"); empty ones
				// are skipped, and with all three empty every non-deleted guest is returned.
				if (pFirstname.Length != 0 ){
					filter =  "firstname like '"+evmeRo.Tools.SQLEncode(pFirstname)+"%'";
				}
				if (pLastname.Length != 0 ){
					if (filter.Length != 0){
						filter += " AND " ;
					}
					filter += "lastname like '"+evmeRo.Tools.SQLEncode(pLastname)+"%'" ;
				}
				if (pCompany.Length != 0 ){
					if (filter.Length != 0){
						filter += " AND " ;
					}
					filter += "company like '"+evmeRo.Tools.SQLEncode(pCompany)+"%'" ;
				}

				if (filter.Length == 0){
					filter = "SELECT * FROM participant WHERE deleted = 0 order by firstname, lastname, company";
				}
				else{
					filter = "SELECT * FROM participant WHERE deleted = 0 and " + filter + " order by firstname, lastname,company";
				}
				


				return lDB.getDataSet(filter, "guests");
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		// 080812
        // 080612xv
        /// <summary>Finds a guest by partitial fields </summary>
        /// <param name="pGuest">The Guest to find</param>
        /// <returns>A CGuest that matches</returns>
        public CGuest lookUpGuest(CGuest pGuest){
			DatabaseController lDB = new DatabaseController();

			try{
				string filter = "";
				if (pGuest.Firstname.Length != 0 ){
					filter =  "firstname like '"+evmeRo.Tools.SQLEncode(pGuest.Firstname)+"%'";
				}
				if (pGuest.Lastname.Length != 0 ){
					if (filter.Length != 0){
						filter += " AND " ;
					}
					filter += "lastname like '"+evmeRo.Tools.SQLEncode(pGuest.Lastname)+"%'" ;
				}
				if (pGuest.Company.Length != 0 ){
					if (filter.Length != 0){
						filter += " AND " ;
					}
					filter += "company like '"+evmeRo.Tools.SQLEncode(pGuest.Company)+"%'" ;
				}

				// With all three fields empty there is nothing to match on, so this throws rather
				// than returning an arbitrary guest.
				if (filter.Length == 0){
					throw new Exception("no such guest");
				}
				else{
					filter = "SELECT * FROM participant WHERE " + filter;
				}


				DataSet lDS = lDB.getDataSet(filter);

				return this.RowToObject(lDS);



			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}
		
		/// <summary>Returns a collection of in registrated GuestNameAndID objecs based on date and location (not implemented yet)</summary>
		/// <param name="pOnDate">The date to search at</param>
		/// <param name="pLocationId">The location id (not in use yet)</param>
		/// <returns>A collection of GuestNameAndID objects</returns>
		public System.Collections.ArrayList getInRegistratedGuestsNameAndIds(DateTime pOnDate, Int64 pLocationId){
			DatabaseController lDB = new DatabaseController();

			try{

				
				// The day window is exclusive at both ends: checkin_date must lie strictly between
				// the day start and day end stamps.
				string sqlOnServer = "SELECT participant.participant_id, participant.firstname, participant.lastname, participant.company from participant, badge, visit WHERE participant.participant_id = badge.participant_id AND badge.current_visit_id = visit.id AND badge.state = 'in' AND visit.checkin_date > "+evmeRo.Tools.findDayStart(pOnDate).ToString("yyyyMMddHHmmss")+"  and visit.checkin_date < "+evmeRo.Tools.findDayEnd(pOnDate).ToString("yyyyMMddHHmmss")+" ORDER BY Participant.firstname, Participant.lastname";
				// This join reaches visit through visit.badge_id rather than
				// badge.current_visit_id, so any visit of a badge in state 'in' that day counts,
				// not just its current visit.
				string sqlJET = "SELECT participant.participant_id, participant.firstname, participant.lastname, participant.company FROM visit INNER JOIN badge ON visit.badge_id = badge.id INNER JOIN participant ON badge.participant_id = participant.participant_id WHERE ((badge.state='in') AND (visit.checkin_date > "+evmeRo.Tools.findDayStart(pOnDate).ToString("yyyyMMddHHmmss")+" And visit.checkin_date <  "+evmeRo.Tools.findDayEnd(pOnDate).ToString("yyyyMMddHHmmss")+" )) ORDER BY participant.firstname, participant.lastname ";
				string filter = "";
				if (lDB.UsingSQLLite()){
					filter = sqlJET;
				}
				else{
					filter = sqlOnServer;
				}

				System.Data.DataSet lDS = lDB.getDataSet(filter);
				
				
				
				
				
				System.Collections.ArrayList lGuestNameAndIDPool = new ArrayList();

				
				foreach( DataRow lDR in lDS.Tables[0].Rows ){
					GuestNameAndID dto;
					dto.aId = System.Convert.ToInt32(lDR["participant_id"].ToString());
					dto.aName = (lDR["firstname"].ToString()+" "+lDR["lastname"].ToString()+" ("+lDR["company"].ToString()+")");
					lGuestNameAndIDPool.Add(dto);
				}

				lGuestNameAndIDPool.Sort(new GuestNameAndIDComparer());

				
				return lGuestNameAndIDPool;
				
			}catch(Exception e){
				throw e;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		/// <summary>Returns a collection of pre registrated Guest names based on date and location (not implemented yet)</summary>
		/// <param name="pOnDate">The date to search at</param>
		/// <param name="pLocationId">The location id (not in use yet)</param>
		/// <returns>A collection of names</returns>
		public System.Collections.ArrayList getPreRegistratedGuestNames(DateTime pOnDate, Int64 pLocationId){
			DatabaseController lDB = new DatabaseController();

			try{

				string query = "";
				// A badge is included when its span overlaps the day at all: it ends after the day
				// starts and starts before the day ends. Recurring badges count whatever their
				// state.
				query = "SELECT firstname [CONCATOPERATOR] ' ' [CONCATOPERATOR] lastname [CONCATOPERATOR] ' (' [CONCATOPERATOR] company [CONCATOPERATOR] ')' AS name from badge, participant WHERE (badge.state = 'pre' OR badge.is_recurring = 1) AND badge.end_date > "+evmeRo.Tools.findDayStart(pOnDate).ToString("yyyyMMddHHmmss")+" AND  badge.start_date < "+evmeRo.Tools.findDayEnd(pOnDate).ToString("yyyyMMddHHmmss")+" AND participant.participant_id = badge.participant_id ORDER BY name";
				
				System.Data.DataSet lDS = lDB.getDataSet(query);
				ArrayList lGuestNames = new ArrayList();
				
				foreach( DataRow lDR in lDS.Tables[0].Rows )
					lGuestNames.Add(lDR["name"].ToString());

				return lGuestNames;
				
			}catch(Exception e){
				throw e;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		/// <summary>Returns a collection of pre registrated Guest id's based on date and location (not implemented yet)</summary>
		/// <param name="pOnDate">The date to search at</param>
		/// <param name="pLocationId">The location id (not in use yet)</param>
		/// <returns>A collection of Guest Id's</returns>
		public System.Collections.ArrayList getPreRegistratedGuestIds(DateTime pOnDate, Int64 pLocationId){
			DatabaseController lDB = new DatabaseController();

			try{

				string query = "";
				// A guest with several matching badges appears once per badge, so ids can repeat.
				query = "SELECT participant_id from badge WHERE (badge.state = 'pre' OR badge.is_recurring = 1) AND badge.end_date > "+evmeRo.Tools.findDayStart(pOnDate).ToString("yyyyMMddHHmmss")+" AND  badge.start_date < "+evmeRo.Tools.findDayEnd(pOnDate).ToString("yyyyMMddHHmmss")+" ORDER BY participant_id";
				
				System.Data.DataSet lDS = lDB.getDataSet(query);
				ArrayList lGuestIDs = new ArrayList();
				
				foreach( DataRow lDR in lDS.Tables[0].Rows ){
					Int64 dto;
					dto = System.Convert.ToInt32(lDR["participant_id"].ToString());
					lGuestIDs.Add(dto);
				}

				return lGuestIDs;
				
			}catch(Exception e){
				throw e;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		/// <summary>Returns a GuestPool object with all registrated guests based on date and location (not implemented yet)</summary>
		/// <param name="pOnDate">The date to search at</param>
		/// <param name="pLocationId">The location id (not in use yet)</param>
		/// <returns>A GuestPool based on the two arguments</returns>
		public GuestPool getInRegistratedGuests(DateTime pOnDate, Int64 pLocationId){
			Trace.WriteLine("getInRegistratedGuests...need optimization");
			DatabaseController lDB = new DatabaseController();

			try{

				string query = "";
				query = "SELECT Participant.* from participant, badge, visit WHERE participant.participant_id = badge.participant_id AND badge.current_visit_id = visit.id AND badge.state = 'in' AND visit.checkin_date > "+evmeRo.Tools.findDayStart(pOnDate).ToString("yyyyMMddHHmmss")+" and visit.checkin_date < "+evmeRo.Tools.findDayEnd(pOnDate).ToString("yyyyMMddHHmmss")+" ORDER BY Participant.firstname, Participant.lastname";
				
				GuestPool lGuestPool = new GuestPool();
				System.Data.DataSet lDS = lDB.getDataSet(query);
				
				foreach( DataRow lDR in lDS.Tables[0].Rows ){
					lGuestPool.Add(RowToObject(lDR));
				}
				return lGuestPool;
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}			
		}

		
		


		#endregion
        // 080812
        // 080612xv
        /// <summary>Saves the image of a guest</summary>
        /// <param name="pGuest">The Guest object whose image is saved</param>
        public void saveGuestImage(CGuest pGuest){
			DatabaseController lDB = new DatabaseController();

			
			try{
				if (pGuest.Image != null ){


					// The image is written only on the non-SQLite path; on SQLite this method
					// stores nothing.
					if(!lDB.UsingSQLLite()){
						string query = "update participant set image=? where participant_id = "+pGuest.Id;
						
						System.Data.OleDb.OleDbCommand lImageCommand = new OleDbCommand(query);
						lImageCommand.Connection = lDB.aOleConnection;
						
						MemoryStream lMS = new MemoryStream();
						System.Drawing.Image lImg = pGuest.Image;
						// Saving in the image's own RawFormat keeps the original encoding, so the
						// bytes read back by RowToObject decode the same way.
						lImg.Save(lMS,lImg.RawFormat);
						
						
						lImageCommand.Parameters.Add(new OleDbParameter("@image", OleDbType.LongVarBinary,(int)(lMS.Length)));
						lImageCommand.Parameters["@image"].Value = lMS.ToArray();
						lDB.executeNoneQuery(lImageCommand);
					}
					
				}
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}


		}
        // 080812
        // 080612xv
        /// <summary>Saves a guest</summary>
        /// <param name="pGuest">The Guest object to save</param>
        public void saveGuest(CGuest pGuest){
			// The cache is updated before the write, so it holds the new values even when the
			// update then fails.
			Cache.aGuest = pGuest;

			DatabaseController lDB = new DatabaseController();


			try{

				// verification_date is always written as a 14-digit yyyyMMddHHmmss string, the
				// same form the date filters elsewhere compare against.
				string query = "update participant set firstname = '"+evmeRo.Tools.SQLEncode(pGuest.Firstname)+"', lastname = '"+evmeRo.Tools.SQLEncode(pGuest.Lastname)+"', company = '"+evmeRo.Tools.SQLEncode(pGuest.Company)+"', email = '"+evmeRo.Tools.SQLEncode(pGuest.Email)+"', mobilephone = '"+evmeRo.Tools.SQLEncode(pGuest.MobilePhone)+"', deleted = "+(pGuest.Deleted?1:0)+", is_external = "+(pGuest.External?1:0)+", allow_quick_registration = "+(pGuest.AllowQuickRegistration?1:0)+", notification_alert = '"+evmeRo.Tools.SQLEncode(pGuest.NotificationAlert)+"', verification_date = '"+pGuest.VerificationDate.ToString("yyyyMMddHHmmss")+"'  where participant_id = "
 +pGuest.Id;

                lDB.executeNoneQuery(query);
				
				
			}catch(Exception e){
				throw new Exception("Error saving host to db ["+e.Message+"]");
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}
			
		}
        // 080812
        // 080612xv
        /// <summary>Inserts a test participant</summary>
        public void test(){
			DatabaseController lDB = new DatabaseController();


			try{

				string query = "insert into participant (firstname) values ('kas')";

				lDB.executeNoneQuery(query);
				
				
			}catch(Exception ){
                throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}
			
		}



		// 080812
        // 080612xv
        /// <summary>Finds a guest in DB, based on firtsname,lastname, and company. The DB is searched after exactly the given data. Except that Firstname allowes to be searched After FullName.
        /// an exception is thrown if no guest is found. Result is returned if a guest maches the searching criteria</summary>
        /// <param name="pFirstname">The firstname</param>
        /// <param name="pLastname">The lastname</param>
        /// <param name="pCompany">The company</param>
        /// <returns>A CGuest that matches the searching criteria</returns>
        public CGuest findExactMatchingGuest(string pFirstname, string pLastname, string pCompany){
			DatabaseController lDB = new DatabaseController();

			try{
			
				// The combined "first last" form also matches rows where the whole name was stored
				// in firstname, as the demo guest "Dorte Dahl" is.
				string lBypassString = pFirstname+" "+pLastname;
				string query = "SELECT * FROM Participant WHERE ((firstname like '"+evmeRo.Tools.SQLEncode(pFirstname)+"' AND lastname like '"+evmeRo.Tools.SQLEncode(pLastname)+"') OR (firstname like '"+evmeRo.Tools.SQLEncode(lBypassString)+"')) AND  company like '"+evmeRo.Tools.SQLEncode(pCompany)+"'";
				System.Data.DataSet lDS = lDB.getDataSet(query);
				CGuest lGuest = this.RowToObject(lDS);

				// -1 is the id of a default CGuest, which RowToObject returns when no row matched.
				if (lGuest.Id == -1){
					throw new Exception("No Exact Matching Guest");
				}
				Cache.aGuest = lGuest;
				return lGuest;

				
				
			}catch(Exception){
				throw;
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}
			
		}

		/// <summary>Make a new Guest</summary>
		/// <returns>A empty CGuest, but with an Guest Id (all other fields is set to null)</returns>
		public CGuest newGuest(){
			DatabaseController lDB = new DatabaseController();


			try{				
				// The row is inserted with a placeholder firstname and its id is then the one
				// given to this connection's insert.
				string insertQuery = "insert into participant (firstname) values ('new')";
				lDB.executeNoneQuery(insertQuery);
			
				
				string query = "Select [LASTINSERTID] AS max_id";
				System.Data.DataSet lDS = lDB.getDataSet(query);
				DataRow lDR = lDS.Tables[0].Rows[0];

				
				CGuest Guest = new CGuest();
				Guest.Id = System.Convert.ToInt32(lDR["max_id"].ToString());

				Cache.aGuest = Guest;

				return Guest;
				
				
			}catch(Exception e){
				throw new Exception("Save Guest : "+e.Message);
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}

		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Private
		/// <summary>Generates a new dataset</summary>
		/// <returns>Returns an empty dataset</returns>
		private System.Data.DataSet PrepareGuestsDataset(){
			System.Data.DataSet lDataSet = new System.Data.DataSet("myDataSet");
			
			System.Data.DataTable lAclDataTable = new System.Data.DataTable("Guests");
			DataColumn lGuestIdDC = new DataColumn("GuestId");
			DataColumn lFirstnameDC = new DataColumn("Firstname");
			DataColumn lLastnameDC = new DataColumn("Lastname");
			DataColumn lCompanyDC = new DataColumn("Company");

			lAclDataTable.Columns.Add(lGuestIdDC);
			lAclDataTable.Columns.Add(lFirstnameDC);
			lAclDataTable.Columns.Add(lLastnameDC);
			lAclDataTable.Columns.Add(lCompanyDC);
			lDataSet.Tables.Add(lAclDataTable);

			return lDataSet;
		}

		/// <summary>Mark a Guest as deleted</summary>
		/// <param name="pGuest">The guest to be deleted marked as disabled</param>
		public void disableGuest(CGuest pGuest){
			
			// Disabling is a soft delete through saveGuest; the list queries filter on deleted =
			// 0, so the guest drops out of them while its row stays.
			pGuest.Deleted = true;
			this.saveGuest(pGuest);
			// Cleared after saving because saveGuest has just put this guest back into the cache.
			Cache.aGuest = null;
		}

		/// <summary>Physical deletion of a Guest Object</summary>
		/// <param name="pGuest">The guest to be deleted</param>
		public void deleteGuest(CGuest pGuest){
			DatabaseController lDB = new DatabaseController();


			try{

				// Rows in other tables that refer to this participant are not touched here.
				string query = "delete from participant where participant_id = "+pGuest.Id;
				
				lDB.executeNoneQuery(query);
				Cache.aGuest = null;
				
				
			}catch(Exception e){
				throw new Exception("Error deleting participant ["+e.Message+"]");
			}finally{
				lDB.closeConnection();
				lDB.Dispose();
			}


		}

		/// <summary>Populates a dataset with data from a GuestPool</summary>
		/// <param name="pPool">The GuestPool to be populated</param>
		/// <returns>An populated dataset</returns>
		public System.Data.DataSet MakeGuestDataset(GuestPool pPool) {
			Trace.WriteLine("MakeGuestDataset...need optimization");
			System.Data.DataSet theDataSet = PrepareGuestsDataset();
			
			
			DataRow lGuestDR;		
		
			foreach(CGuest lGuest in pPool.aGuestPool) {
				
				
				lGuestDR = theDataSet.Tables["Guests"].NewRow();
				
				lGuestDR["GuestId"] = lGuest.Id;
				lGuestDR["Firstname"] = lGuest.Firstname;
				lGuestDR["Lastname"] = lGuest.Lastname;
				lGuestDR["Company"] = lGuest.Company;
				
				theDataSet.Tables["Guests"].Rows.Add(lGuestDR);
			}
			return theDataSet;
		}
        // 080812
        // 080612xv
        /// <summary>Insert a couple of guests from scratc. This is used when making new database when the application starts</summary>
        public void prepareDemoGuests(){
			DatabaseController lDB = new DatabaseController();


			try{				
				// Every participant row is removed first, so this must only run against a fresh
				// database.
				string deletequery = "delete from participant";
				lDB.executeNoneQuery(deletequery);
				this.insertDemoUser("Anna","Andersen","Examplecorp");
				this.insertDemoUser("Bent","Berg","Examplecorp");
				this.insertDemoUser("Clara","Christensen","Sampleworks");
				this.insertDemoUser("Dorte Dahl","Dalby","IBM");

				
			}
			catch(Exception e){
				throw new Exception("Error prepareing demo ["+e.Message+"]");
			}
			finally{
				lDB.closeConnection();
				lDB.Dispose();
			}
			
		}

        // 080812
        // 080612xv
        /// <summary>Insert a demo user - used for demo preperations</summary>
        /// <param name="pFirstname">The firstname of the new user</param>
        /// <param name="pLastname">The lastname of the new user</param>
        /// <param name="pCompany">The company of the new users</param>
        private void insertDemoUser(string pFirstname, string pLastname, string pCompany){
			// Lav gæst
			CGuest lGuest = this.newGuest();
			lGuest.Firstname = pFirstname;
			lGuest.Lastname = pLastname;
			lGuest.Company = pCompany;
			this.saveGuest(lGuest);
		}
		#endregion
		#region Component Designer generated code
		/// <summary>Required method for Designer support - do not modify
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

		}
		#endregion
	}

	/// <summary>
	/// Compares GuestNameAndID entries by display name ignoring case; any other element type throws
	/// an InvalidCastException.
	/// </summary>
	class GuestNameAndIDComparer : IComparer {
		public int Compare(Object pX, Object pY) {
			return string.Compare(((GuestNameAndID)pX).aName, ((GuestNameAndID)pY).aName,true);
		}

		
	}

}
