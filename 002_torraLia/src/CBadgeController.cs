/*
 * Maps rows of the Badge table to CBadge objects and back, and builds the badge lists that other
 * classes display. Each query method creates its own DatabaseController, builds SQL text by
 * concatenation and runs it. Lookups by id, guest, phone or name pass the first result row through
 * RowToObject; the list methods return the DataSet as it came back, and getAllRegistratedBadges
 * adds visit and location columns to it first. Dates go into the SQL as 14-digit yyyyMMddHHmmss
 * numbers. Several queries have separate SQLite and SQL Server text, chosen through UsingSQLLite.
 * A badge row is created by newBadge with only an id and is filled by a later saveBadge; the class
 * keeps no state between calls.
 */
using System; // for system
using System.Collections.Generic; // for collections
using System.Collections; // for ICollection 
using System.Data; // for dataset
using evmeRo; // for nestor controls
using System.Data.SqlTypes; // for setNull...
using System.Diagnostics;

namespace torraLia
{
    /// <summary>
    /// This class controls the database fetch and update for a badge object.  
    /// It also prodives the other classes with ad-hoc data for a badge object.
    /// </summary>
    public class CBadgeController
    {
        
        /// <summary>
        /// constructor
        /// </summary>
        public CBadgeController()
        {
        }
        
        /// <summary>
        /// help method for converting a database row to a badge object
        /// </summary>
        /// <param name="pRow">The database row</param>
        /// <returns></returns>
        public CBadge RowToObject(DataRow pRow)
        {
            // Any failure while reading the row is logged with its message and rethrown unchanged,
            // so callers still see the original exception type. This includes a missing column or
            // a column whose text will not convert.
            try
            {
                // declare
                CBadge rBadge = new CBadge();
                // This instance is used only for convertToDateTime on the start and end date
                // columns below; no query is run through it.
                DatabaseController myDC = new DatabaseController(false); // we dont need the user-row -> to save memory & performance

                // convert row
                rBadge.Id = Convert.ToInt32(pRow["id"].ToString());
                rBadge.ReservationId = Convert.ToInt32(pRow["reservation_id"].ToString());
                rBadge.HostId = Convert.ToInt32(pRow["host_id"].ToString());
                rBadge.ParticipantId = Convert.ToInt32(pRow["participant_id"].ToString());
                rBadge.AlternateHostName = pRow["alternate_hostname"].ToString();
                // Start and end dates come back as text, which convertToDateTime turns into
                // DateTime values. saveBadge writes them with the yyyyMMddHHmmss pattern, so the
                // two must keep agreeing on that form.
                rBadge.BadgeStartDate = myDC.convertToDateTime( pRow["start_date"].ToString() );
                rBadge.BadgeEndDate = myDC.convertToDateTime( pRow["end_date"].ToString() );
                rBadge.ExpectedCheckInLocationId = Convert.ToInt32(pRow["expected_checkin_location_id"].ToString());
                rBadge.GuestCategoryId = Convert.ToInt32(pRow["guest_category_id"].ToString());
                rBadge.CardTypeId = Convert.ToInt32(pRow["card_type_id"].ToString());
                rBadge.Note = pRow["comment"].ToString();
                // The item_id column is the one getBadgesWithResource filters on, so ResourceId
                // and that query refer to the same value.
                rBadge.ResourceId = Convert.ToInt32(pRow["item_id"].ToString());
                rBadge.NumbPrintedCards = Convert.ToInt32(pRow["total_badges_printed"].ToString());
                // The state text is mapped by three separate tests. A value other than pre, in or
                // out matches none of them and leaves State as the CBadge constructor set it.
                // saveBadge writes the reverse mapping.
                string state = pRow["state"].ToString();
                if (state == "pre") { rBadge.State = CBadge.BadgeStatus.PreReg; }
                if (state == "in") { rBadge.State = CBadge.BadgeStatus.InReg; }
                if (state == "out") { rBadge.State = CBadge.BadgeStatus.OutReg; }
                // These three flags count as true for any text other than "0", so an empty or
                // DBNull column reads as true. saveBadge always writes 1 or 0.
                rBadge.RecurringGuest = pRow["is_recurring"].ToString() != "0";
                rBadge.ShowOnInfoSystem = pRow["show_on_infosystem"].ToString() != "0";
                rBadge.PrintCustomLabel = pRow["print_custom_label"].ToString() != "0";
                rBadge.CustomField = pRow["custom_field"].ToString();
                rBadge.GroupSize = Convert.ToInt32(pRow["group_size"].ToString());
                rBadge.CurrentVisitId = Convert.ToInt32(pRow["current_visit_id"].ToString());
                // Unlike the flags above, this one is true only for the exact text "1", so an
                // empty column reads as false here.
                rBadge.RelatedToReservation = pRow["related_to_reservation"].ToString() == "1";
                //-- If the field layout_company_id is set and does not equal -1 (not-set or default)
                if(   (pRow["layout_company_id"] == null) || (pRow["layout_company_id"].ToString().Trim() == "")   ) { rBadge.AlternateLayoutCompanyId = -1; } else { rBadge.AlternateLayoutCompanyId = Convert.ToInt32(pRow["layout_company_id"]); }
                // The wifi fields are copied as text; a DBNull column becomes an empty string, not
                // null.
                rBadge.WifiUser = pRow["wifi_user"].ToString();
                rBadge.WifiPassword = pRow["wifi_password"].ToString();

                // return
                return rBadge;
            }
            catch (Exception ex)
            {
                CLogger.error("Error reading CBadge : " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns all the badges connected to a specific resource/runner. This is
        /// usually used when updating runner fields or deleting a runner.
        /// </summary>
        /// <param name="pResourceId">The host to check for badges </param>
        public DataSet getBadgesWithResource(long pResourceId)
        {
            // Writes a line to every attached trace listener on each call, before the query runs.
            Trace.WriteLine("getBadgesWithResource...need optimization");
            // The finally block closes and disposes this connection whatever the query does, after
            // the DataSet has been produced.
            DatabaseController myDC = new DatabaseController();
            try
            {
                // Only badges whose start lies within the last month are returned, newest first.
                // AddMonths keeps the time of day and moves the day to the end of a shorter month
                // when needed. The date goes into the SQL as a bare 14-digit number, so the
                // numeric comparison follows time order.
                string myQuery = "SELECT * FROM Badge WHERE item_id = " + pResourceId + " AND start_date > " + DateTime.Now.AddMonths(-1).ToString("yyyyMMddHHmmss") + " ORDER BY start_date DESC";
                // Inside the returned DataSet, the result table is named "badges".
                DataSet rDS = myDC.getDataSet( myQuery , "badges" );
                return rDS;
            }
            catch
            {
                // Errors pass to the caller unchanged, but the finally block closes the connection
                // first.
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns all the badges assotiated with a outlook appointments. This is
        /// usually used when new badges are created outside of Nestor - database trigger through cron-service.
        /// </summary>
        /// <param name="pAppointmentID">The appointment id</param>
        public DataSet getBadgesForOutlookAppointment(string pAppointmentID)
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                // The appointment id, after SQLEncode, is matched exactly against the comment
                // column. Every badge carrying that id is returned, newest start first, so an
                // appointment with several guests yields several rows.
                string myQuery = "SELECT * FROM Badge WHERE comment = '" + Tools.SQLEncode(pAppointmentID) + "' ORDER BY start_date DESC";
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                return rDS;
            }
            catch
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }
        /// <summary>
        /// Returns the first tagged badge for a givet guest.
        /// </summary>
        /// <param name="pId">The gists primary key</param>
        /// <returns>A tagged badge</returns> 
        public CBadge getPreRegistratedBadgeForGuest(long pGuestId)
        {
            Trace.WriteLine("getPreRegistratedBadgeForGuest...need optimization");
            DatabaseController myDC = new DatabaseController();
            try
            {
                String myQuery="";
                // No ORDER BY is given. When a guest has several badges in the pre state, the
                // database decides which one comes first and is returned.
                myQuery ="SELECT Badge.* FROM Badge WHERE participant_id = " + pGuestId + " AND state = 'pre'" ;
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                // Only the first row is mapped. An empty result makes Rows[0] throw
                // IndexOutOfRangeException, which reaches the caller after the connection is
                // closed.
                return RowToObject(rDS.Tables[0].Rows[0]);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns the guest's badge with the latest start date, whatever its state.
        /// DatabaseException is rethrown as it is. Any other failure, including an empty result,
        /// becomes a plain Exception with a fixed message, so the original type and text are lost.
        /// </summary>
        public CBadge getLastBadgeForGuest(long pGuestId)
        {
            DatabaseController myDC = new DatabaseController();
            // The query text is built before the try block, so building it cannot reach either
            // catch clause.
            String myQuery = "Select * from badge where  participant_id = " + pGuestId + " order by start_date desc";
            try
            {
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                return RowToObject(rDS.Tables[0].Rows[0]);
            }
            catch (DatabaseException)
            {
                throw;
            }
            catch (Exception)
            {
                // maybe we failed because no badges
                throw new Exception("no badge for guest - caught in getLastBadgeForGuest");
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }
        /// <summary>
        /// Returns tagged badge for a givet guest on a given date.
        /// </summary>
        /// <param name="pGuestName">The name of the guest</param>
        /// <param name="pHost"> </param>
        /// <param name="pStartDate"></param>
        /// <param name="pEndDate"></param>
        /// <returns>A tagged badge</returns> 
        public CBadge getPreRegistratedBadgeForGuestOnDate(string pGuestName, string pCompanyName, CHost pHost, DateTime pStartDate, DateTime pEndDate)
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                String myQuery = "";
                String mySubQuery = "";
                // SQLite joins strings with || and the other database uses +, so the full-name
                // expression has two spellings. Both put one space between first and last name.
                if (myDC.UsingSQLLite())
                {
                    // LIKE with no wildcards compares against the whole "first last" text. The
                    // guest name must therefore equal the stored name, apart from any case folding
                    // the database applies, unless the name itself contains % or _.
                    mySubQuery = mySubQuery + " Participant.firstname || ' ' || Participant.lastname LIKE '" + Tools.SQLEncode(pGuestName) + "'";
                }
                else
                {
                    mySubQuery = mySubQuery + " Participant.firstname + ' ' + Participant.lastname LIKE '" + Tools.SQLEncode(pGuestName) + "'";
                }
                // The company is matched against its whole value in the same way, so an empty
                // company name matches only participants whose company is empty.
                mySubQuery = mySubQuery + " AND Participant.company LIKE '" + Tools.SQLEncode(pCompanyName) + "'";
                // A badge qualifies when it belongs to this host, its participant is not deleted,
                // it is pre or recurring, and its dates overlap the window. Overlap means it
                // starts inside, ends inside, or spans the window. Example window 08:00 to 17:00:
                // a badge from 07:00 to 09:00 matches by its end, one from 16:00 to 18:00 by its
                // start, and one from 06:00 to 20:00 by spanning.
                myQuery = "SELECT Badge.* FROM Badge LEFT JOIN Participant ON (Badge.participant_id = Participant.participant_id) WHERE " + mySubQuery + "  AND Participant.deleted = 0 AND Badge.host_id = '" + pHost.Id + "' AND (Badge.state = 'pre' OR Badge.is_recurring = 1)  AND  (  ( Badge.start_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.start_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + ")  OR  ( Badge.end_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + " )  OR  ( Badge.start_date <= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date >= " + pEndDate.ToString("yyyyMMddHHmmss") + ") ) ";
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                // Two or more matches are refused as "Ambiguous data". Zero matches make Rows[0]
                // throw IndexOutOfRangeException. So a badge is returned only for exactly one
                // match, and callers get an exception in the other two cases.
                if (rDS.Tables[0].Rows.Count > 1)
                {
                    throw new Exception("Ambiguous data");
                }
                else
                {
                    CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                    return rBadge;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Finds the single pre or recurring badge whose participant's mobile phone equals the
        /// given text and whose dates overlap the window. It uses the same three-way overlap test
        /// as the name lookup, but with no host filter.
        /// </summary>
        public CBadge getPregisteredBadgeOnPhoneForQuickRegistration(string phone, DateTime pStartDate, DateTime pEndDate)
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                String myQuery = "";
                String mySubQuery = "";
                // The number is compared as exact text, so spacing and any country prefix must
                // match the stored form.
                mySubQuery = mySubQuery + " Participant.mobilephone = '" + Tools.SQLEncode(phone) + "'";
                myQuery = "SELECT Badge.* FROM Badge LEFT JOIN Participant ON (Badge.participant_id = Participant.participant_id) WHERE " + mySubQuery + "  AND Participant.deleted = 0 AND (Badge.state = 'pre' OR Badge.is_recurring = 1)  AND  (  ( Badge.start_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.start_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + ")  OR  ( Badge.end_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + " )  OR  ( Badge.start_date <= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date >= " + pEndDate.ToString("yyyyMMddHHmmss") + ") ) ";
                
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                // As in the name lookup, more than one row is refused, and an empty result throws
                // from Rows[0]; only a single match returns a badge.
                if (rDS.Tables[0].Rows.Count > 1)
                {
                    throw new Exception("Ambiguous data");
                }
                else
                {
                    CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                    return rBadge;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Looks up one badge by several spellings of the guest name and company at once. Each key
        /// of the two Hashtables becomes one LIKE alternative; the values are never read.
        /// Alternatives are ORed within their group, and the groups are ANDed with the host, state
        /// and date filters.
        /// </summary>
        public CBadge getPreRegistratedBadgeForGuestOnPhoneticNamesAndDate(Hashtable pGuestNames, Hashtable pCompanyNames, CHost pHost, DateTime pStartDate, DateTime pEndDate)
        {

            DatabaseController myDC = new DatabaseController();
            try
            {
                // STEP 1 - create rest of the name field

                IEnumerator myEnum = pGuestNames.GetEnumerator();

                string nameField = "";
                while (myEnum.MoveNext())
                {
                    DictionaryEntry de = (DictionaryEntry)myEnum.Current;
                    string key = (string)de.Key;
                    // Spaces become % wildcards, and a leading % is added below. A key "jon smith"
                    // gives LIKE '%jon%smith', which matches any full name that contains jon and
                    // ends with smith.
                    key = key.Replace(' ', '%');
                    
                    
                    // " OR " goes between alternatives but never before the first one; an empty
                    // nameField means nothing has been written yet.
                    if (nameField.Length != 0)
                    {
                        nameField = nameField + " OR ";
                    }

                    if (myDC.UsingSQLLite())
                    {
                        nameField = nameField + " Participant.firstname || ' ' || Participant.lastname LIKE '%" + Tools.SQLEncode(key) + "'";
                    }
                    else
                    {
                        nameField = nameField + " Participant.firstname + ' ' + Participant.lastname LIKE '%" + Tools.SQLEncode(key) + "'";
                    }

                    
                }
                // The group is wrapped in parentheses so its ORs do not bind with the ANDs that
                // follow. An empty Hashtable leaves the group out, and the name is then not
                // filtered at all.
                if (nameField.Length != 0)
                {
                    nameField = " (" + nameField + ") AND ";
                }

                // STEP 2 - create rest of the company field
                myEnum = pCompanyNames.GetEnumerator();
                string companyField = "";
                while (myEnum.MoveNext())
                {
                    DictionaryEntry de = (DictionaryEntry)myEnum.Current;
                    string key = (string)de.Key;

                    // Company keys get the same treatment: "acme ltd" becomes LIKE '%acme%ltd'.
                    key = key.Replace(' ', '%');

                    if (companyField.Length != 0)
                    {
                        companyField = companyField + " OR ";
                    }

                    companyField = companyField + " Participant.company LIKE '%" + Tools.SQLEncode(key) + "'";   
                }
                // As with names, an empty company Hashtable drops the company filter entirely.
                if (companyField.Length != 0)
                {
                    companyField = " (" + companyField + ") AND ";
                }

                //
                // STEP 3 - create and execute query
                String myQuery = "SELECT Badge.* FROM Badge LEFT JOIN Participant ON (Badge.participant_id = Participant.participant_id) WHERE " + nameField + companyField + " Participant.deleted = 0 AND Badge.host_id = '" + pHost.Id + "' AND (Badge.state = 'pre' OR Badge.is_recurring = 1)  AND  (  ( Badge.start_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.start_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + ")  OR  ( Badge.end_date >= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date <= " + pEndDate.ToString("yyyyMMddHHmmss") + " )  OR  ( Badge.start_date <= " + pStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date >= " + pEndDate.ToString("yyyyMMddHHmmss") + ") ) ";  
                
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                // Exactly one matching badge is returned. Several matches give "Ambiguous data",
                // and none makes Rows[0] throw.
                if (rDS.Tables[0].Rows.Count > 1)
                {
                    throw new Exception("Ambiguous data");
                }
                else
                {
                    CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                    return rBadge;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }


        /// <summary>
        /// Returns tagged badge for a givet guest on a given date.
        /// </summary>
        /// <param name="pId">The gists primary key</param>
        /// <param name="pDate">Given date</param>
        /// <param name="pType">The type of badge in the request</param>
        /// <returns>A tagged badge</returns> 
        public CBadge getPreRegistratedBadgeForGuestOnDate(long pGuestId, DateTime pDate, CBadge.BadgeType pType)
        {
            // This overload looks up by participant id and badge type instead of by name and host.
            DatabaseController myDC = new DatabaseController();
            // Truncates pDate to midnight of its day. A pDate of 15:30 gives 00:00:00 of the same
            // day, and only badges ending after that moment are considered.
            DateTime myFrom = new DateTime(pDate.Year, pDate.Month, pDate.Day, 0, 0, 0);
            DateTime myTo = myFrom;
            myTo = myTo.Add(( new TimeSpan(23, 59, 59) ));
            try
            {
                String myQuery = "";
                // The three types differ only in their state filter. SingleVisit takes badges that
                // are pre or not recurring, MultipleVisit takes only recurring ones, and AllTypes
                // takes pre or recurring.
                if (pType == CBadge.BadgeType.SingleVisit) { myQuery = "SELECT Badge.* FROM Badge WHERE participant_id = " + pGuestId + " AND (state = 'pre' OR is_recurring = 0) AND Badge.end_date > " + myFrom.ToString("yyyyMMddHHmmss") + " ORDER BY start_date ASC"; }
                if (pType == CBadge.BadgeType.MultipleVisit) { myQuery = "SELECT Badge.* FROM Badge WHERE participant_id = " + pGuestId + " AND is_recurring = 1 AND Badge.end_date > " + myFrom.ToString("yyyyMMddHHmmss") + " ORDER BY start_date ASC"; }
                if (pType == CBadge.BadgeType.AllTypes) { myQuery = "SELECT Badge.* FROM Badge WHERE participant_id = " + pGuestId + " AND (state = 'pre' OR is_recurring = 1) AND Badge.end_date > " + myFrom.ToString("yyyyMMddHHmmss") + "  ORDER BY start_date ASC"; }
                // Rows come back ordered by start date ascending, so Rows[0] is the earliest
                // qualifying badge. An empty result throws IndexOutOfRangeException.
                DataSet rDS = myDC.getDataSet(myQuery, "badges");
                CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                DateTime myDate = rBadge.BadgeStartDate;
                // The test uses today's date from DateTime.Now, not pDate. If the earliest badge
                // starts on a day after today, it is refused with an exception, so a badge is
                // returned only once its start day has come.
                if (myDate.Date > DateTime.Now.Date) { throw new Exception("no such badge for guest"); }
                return rBadge;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns inregistrated badge for a givet guest on a given date.
        /// </summary>
        /// <param name="pId">The gists primary key</param>
        public CBadge getLastInregistratedBadgeForGuest(long pGuestId)
        {
            DatabaseController myDC = new DatabaseController();
            string strQuerySQL = "";
            string strQuerySQLLite = "";
            string strQueryMSSQLServer = "";
            // Both texts select the guest's badges in the in state and order them by the check-in
            // date of each badge's current visit, newest first. Rows[0] therefore belongs to the
            // most recent check-in. The two texts differ only in the parentheses around the join.
            strQueryMSSQLServer = "SELECT Badge.* FROM (Badge LEFT JOIN Visit ON Badge.current_visit_id = Visit.id) WHERE Badge.state = 'in' AND Badge.participant_id = " + pGuestId + " ORDER BY Visit.checkin_date DESC";
            strQuerySQLLite = "SELECT Badge.* FROM Badge LEFT JOIN Visit ON Badge.current_visit_id = Visit.id WHERE Badge.state = 'in' AND Badge.participant_id = " + pGuestId + " ORDER BY Visit.checkin_date DESC";
            // The query text is chosen before the try block; UsingSQLLite is asked of the same
            // controller that then runs the query.
            if (myDC.UsingSQLLite())
            {
                strQuerySQL = strQuerySQLLite;
            }
            else
            {
                strQuerySQL = strQueryMSSQLServer;
            }

            try
            {
                DataSet rDS = myDC.getDataSet(strQuerySQL, "badges");

                // A guest with no badge in the in state gives an empty table, and Rows[0] then
                // throws IndexOutOfRangeException.
                CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                return rBadge;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns inregistrated badge for a givet guest on a given date.
        /// </summary>
        /// <param name="pId">The gists primary key</param>
        public CBadge getInregistratedBadgeForGuest(long pGuestId)
        {
            DatabaseController myDC = new DatabaseController();
            string strQuerySQL = "";
            // Unlike getLastInregistratedBadgeForGuest, this orders by the badge's own start date.
            // With several checked-in badges, the one that starts latest is returned, not the one
            // checked in last.
            strQuerySQL = "SELECT Badge.* FROM Badge WHERE participant_id = " + pGuestId + " AND state = 'in' ORDER BY Badge.start_date DESC";

            try
            {
                DataSet rDS = myDC.getDataSet(strQuerySQL, "badges");

                // An empty result throws from Rows[0], as in the other single-badge lookups.
                CBadge rBadge = RowToObject(rDS.Tables[0].Rows[0]);
                return rBadge;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns badges for a given location with a visit in a given interval with out checkout
        /// </summary>
        public DataSet getBadgesWithAlertForInRegistrationOnLocation(long pLocationId, int interval)
        {

            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            string query1 = "";
            string query2 = "";
            // The window runs from interval seconds ago up to now; an interval of 300 covers the
            // last five minutes. Both bounds are strict, so an interval of 0 or less selects
            // nothing.
            DateTime myEndDate = DateTime.Now;
            DateTime myStartDate = DateTime.Now.AddSeconds(-interval);

            // Selects visits checked in inside the window and not yet checked out. A visit counts
            // as not checked out when its checkout_date equals Tools.NULLDATE, written in the same
            // 14-digit form. Each visit is joined to its badge, participant, host user, check-in
            // location and guest category. Callers read the column aliases, so both query variants
            // must keep them identical.
            query1 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,participant.notification_alert as participant_notification_alert,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_email_notification as visit_email_notification, visit.checkin_sms_notification as visit_sms_notification, guestcategory.name as guestcategory_name FROM (Visit LEFT JOIN location ON Visit.checkin_location_id = location.location_id) LEFT JOIN (((Badge LEFT JOIN participant ON Badge.participant_id = participant.participant_id) LEFT JOIN appuser ON Badge.host_id = appuser.user_id) LEFT JOIN guestcategory ON Badge.guest_category_id = guestcategory.guestcategory_id) ON Visit.badge_id = Badge.id WHERE  (Visit.checkin_date > " + myStartDate.ToString("yyyyMMddHHmmss") + " AND Visit.checkin_date < " + myEndDate.ToString("yyyyMMddHHmmss") + ")  AND  Visit.checkout_date = " + Tools.NULLDATE.ToString("yyyyMMddHHmmss") + " ";
            query2 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,participant.notification_alert as participant_notification_alert,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_email_notification as visit_email_notification, visit.checkin_sms_notification as visit_sms_notification, guestcategory.name as guestcategory_name FROM Visit LEFT JOIN Badge On  Visit.badge_id = Badge.id LEFT JOIN participant ON Badge.participant_id = participant.participant_id LEFT JOIN appuser ON Badge.host_id = appuser.user_id LEFT JOIN location ON  location.location_id = visit.checkin_location_id LEFT JOIN guestcategory ON Badge.guest_category_id = guestcategory.guestcategory_id WHERE  (Visit.checkin_date > " + myStartDate.ToString("yyyyMMddHHmmss") + " AND Visit.checkin_date < " + myEndDate.ToString("yyyyMMddHHmmss") + ")  AND  Visit.checkout_date = " + Tools.NULLDATE.ToString("yyyyMMddHHmmss") + " ";
            // query1 nests its joins in parentheses and query2 lists them flat; the flat form is
            // used with SQLite.
            if (myDC.UsingSQLLite())
            {
                myQueryTemplate = query2;
            }
            else
            {
                myQueryTemplate = query1;
            }

            // A location id of 0 or below means all locations. Otherwise, visits checked in at
            // that location and visits with location 0 are both kept.
            if (pLocationId > 0)
            {
                myQueryTemplate = myQueryTemplate + " AND ((Visit.checkin_location_id = " + pLocationId.ToString() + ") OR (Visit.checkin_location_id = 0)) ";
            }
            // No ORDER BY is appended here, so the rows come in whatever order the database
            // returns.
            return myDC.getDataSet(myQueryTemplate);
        }

        /// <summary>
        /// Returns all badges with a visit false checkin_date<onDatecheckout_date>onDate
        /// This is all the guests inside the location
        /// </summary>
        public DataSet getAllInRegistratedBadges(long pLocationId, DateTime pOnDate)
        {
            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            string query1 = "";
            string query2 = "";
            DateTime myStartDate = pOnDate;
            DateTime myEndDate = pOnDate;
            // The whole day. Example: 14:37:25 gives a window from 00:00:00 to 23:59:59.
            myStartDate = Tools.findDayStart(myStartDate);
            myEndDate = Tools.findDayEnd(myEndDate).AddSeconds(59);

            // Returns the same visit columns as the alert query, minus the notification flag, but
            // over the whole day of pOnDate. Visits still carrying the NULLDATE checkout are the
            // guests still inside.
            query1 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_email_notification as visit_email_notification, visit.checkin_sms_notification as visit_sms_notification, guestcategory.name as guestcategory_name FROM (Visit LEFT JOIN location ON Visit.checkin_location_id = location.location_id) LEFT JOIN (((Badge LEFT JOIN participant ON Badge.participant_id = participant.participant_id) LEFT JOIN appuser ON Badge.host_id = appuser.user_id) LEFT JOIN guestcategory ON Badge.guest_category_id = guestcategory.guestcategory_id) ON Visit.badge_id = Badge.id WHERE  (Visit.checkin_date > " + myStartDate.ToString("yyyyMMddHHmmss") + " AND Visit.checkin_date < " + myEndDate.ToString("yyyyMMddHHmmss") + ")  AND  Visit.checkout_date = " + Tools.NULLDATE.ToString("yyyyMMddHHmmss") + " ";
            query2 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_email_notification as visit_email_notification, visit.checkin_sms_notification as visit_sms_notification, guestcategory.name as guestcategory_name FROM Visit LEFT JOIN Badge On  Visit.badge_id = Badge.id LEFT JOIN participant ON Badge.participant_id = participant.participant_id LEFT JOIN appuser ON Badge.host_id = appuser.user_id LEFT JOIN location ON  location.location_id = visit.checkin_location_id LEFT JOIN guestcategory ON Badge.guest_category_id = guestcategory.guestcategory_id WHERE  (Visit.checkin_date > " + myStartDate.ToString("yyyyMMddHHmmss") + " AND Visit.checkin_date < " + myEndDate.ToString("yyyyMMddHHmmss") + ")  AND  Visit.checkout_date = " + Tools.NULLDATE.ToString("yyyyMMddHHmmss") + " ";
            // As in the alert query, the flat-join text is used for SQLite.
            if (myDC.UsingSQLLite())
            {
                myQueryTemplate = query2;
            }
            else
            {
                myQueryTemplate = query1;
            }

              // Location filtering keeps visits with check-in location 0 alongside the chosen
              // location; a location id of 0 or less returns every location.
              if (pLocationId > 0)
            {
            myQueryTemplate = myQueryTemplate + " AND ((Visit.checkin_location_id = " + pLocationId.ToString() + ") OR (Visit.checkin_location_id = 0)) ";
            }
              // The newest check-ins come first.
              myQueryTemplate = myQueryTemplate + " ORDER BY visit.checkin_date desc";
            return myDC.getDataSet(myQueryTemplate);
        }

        /// <summary>
        /// Returns all badges with a visit and a checkout checkout_date>onDatecheckout_date>onDate
        /// Badges which have visited today.
        /// </summary>
        public DataSet getAllOutRegistratedBadges(long pLocationId,DateTime pOnDate)
        {
            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            string query1 = "";
            string query2 = "";
            
            DateTime myStartDate = pOnDate;
            DateTime myEndDate = pOnDate;
            // Same window as for check-ins: the day from 00:00:00 to 23:59:59.
            myStartDate = Tools.findDayStart(myStartDate);
            myEndDate = Tools.findDayEnd(myEndDate).AddSeconds(59);
            
            // Selects visits whose checkout falls strictly inside the day, whatever their check-in
            // date, so a guest who came in the day before and left on this day is listed. The
            // location name comes from the badge's expected check-in location, not from where the
            // visit ended.
            query2 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id FROM (((Badge RIGHT JOIN Visit ON Badge.id = Visit.badge_id) LEFT JOIN participant ON Badge.participant_id = participant.participant_id) LEFT JOIN appuser ON Badge.host_id = appuser.user_id) LEFT JOIN location ON Badge.expected_checkin_location_id = location.location_id WHERE  Visit.checkout_date > " + myStartDate.ToString("yyyyMMddHHmmss")  + " AND Visit.checkout_date < " + myEndDate.ToString("yyyyMMddHHmmss") + "";
            query1 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id,visit.id as visit_id, visit.checkin_date as visit_checkin_date, visit.checkout_date as visit_checkout_date, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id FROM Visit LEFT JOIN Badge ON Visit.badge_id = badge.id LEFT JOIN participant ON Badge.participant_id = participant.participant_id LEFT JOIN appuser ON Badge.host_id = appuser.user_id LEFT JOIN location ON Badge.expected_checkin_location_id = location.location_id WHERE  Visit.checkout_date > " + myStartDate.ToString("yyyyMMddHHmmss") + " AND Visit.checkout_date < " + myEndDate.ToString("yyyyMMddHHmmss") + "";  
            // Here the names are swapped compared with the other list methods. query1 is the flat
            // LEFT JOIN text used for SQLite. query2 is built on a RIGHT JOIN from Badge to Visit
            // and is used otherwise. Both keep every visit row in the window.
            if (myDC.UsingSQLLite())
            {
                myQueryTemplate = query1;
            }
            else
            {
                myQueryTemplate = query2;
            }


            // The location filter tests the checkout location exactly; unlike the check-in lists,
            // it does not add visits with location 0.
            if (pLocationId > 0)
            {
            	myQueryTemplate = myQueryTemplate + " AND Visit.checkout_location_id = " + pLocationId.ToString() + " ";
            }
            // The latest checkouts come first.
            myQueryTemplate = myQueryTemplate + " ORDER BY visit.checkout_date desc";
            return myDC.getDataSet(myQueryTemplate);
        }


        

        /// <summary>
        /// Returns all prereg badges from a given date, false checkin_date<onDate
        /// </summary>
        /// <returns>A set of badges</returns> 
        public DataSet getAllPreRegistratedBadges(long pHostId, long pLocationId,DateTime pOnDate)
        {
            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            string query1 = "";
            string query2 = "";           
            
            // The day from 00:00:00, with the end 23:59 later, as a badge's day end.
            DateTime myStartDate = pOnDate;
            DateTime myEndDate = pOnDate;
            myStartDate = Tools.findDayStart(myStartDate);
            myEndDate = Tools.findDayEnd(myEndDate);

            // This condition picks badges that were checked in or out but whose current visit
            // began before the day starts. A guest left checked in from an earlier day therefore
            // shows up again on the day's list. When ShowAllPreRegistrations is off, only
            // checked-out badges get this second chance.
            String myStateQuery = "Badge.state='in' OR Badge.state='out'";// fix for guests sent home without checkout...

            if(!ConfigurationController.clientConfig.ShowAllPreRegistrations)
            {
                myStateQuery = "Badge.state='out'";// fix for guests sent home without checkout...
            }

            // A badge is listed when its state qualifies and its dates overlap the day. The state
            // qualifies when it is pre, recurring and checked out, or matches the condition above
            // with an earlier check-in. Overlap means it starts inside the day, ends inside it, or
            // spans it. The state test is one parenthesised group, so its ORs do not mix with the
            // date test.
            query1 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,badge.total_badges_printed as badge_printed,visit.id as visit_id, appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id FROM (((Badge LEFT JOIN participant ON Badge.participant_id = participant.participant_id) LEFT JOIN appuser ON Badge.host_id = appuser.user_id) LEFT JOIN location ON Badge.expected_checkin_location_id = location.location_id) LEFT JOIN visit ON Badge.current_visit_id = visit.id WHERE (Badge.state='pre' OR (Badge.state='out' AND Badge.is_recurring = 1)  OR ((" + myStateQuery + ") AND visit.checkin_date < " + myStartDate.ToString("yyyyMMddHHmmss") + " ))  AND  (  ( Badge.start_date >= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.start_date <= " + myEndDate.ToString("yyyyMMddHHmmss") + ")  OR  ( Badge.end_date >= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date <= " + myEndDate.ToString("yyyyMMddHHmmss") + " )  OR  ( Badge.start_date <= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date >= " + myEndDate.ToString("yyyyMMddHHmmss") + ") ) "; 
            query2 = "SELECT badge.reservation_id as badge_reservation_id,badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.custom_field as custom_field,location.name as location_name,badge.id as badge_id,badge.start_date as badge_start_date,badge.end_date as badge_end_date,badge.comment as badge_comment,badge.state as badge_state,badge.item_id as badge_itemid,visit.id as visit_id, appuser.firstname as appuser_firstname,appuser.lastname as appuser_lastname,appuser.company_id as company_id,participant.firstname as participant_firstname,participant.lastname as participant_lastname,participant.company as participant_company,participant.participant_id as participant_participant_id FROM Badge LEFT JOIN participant ON Badge.participant_id = participant.participant_id LEFT JOIN appuser ON Badge.host_id = appuser.user_id LEFT JOIN location ON Badge.expected_checkin_location_id = location.location_id LEFT JOIN visit ON Badge.current_visit_id = visit.id WHERE (Badge.state='pre' OR (Badge.state='out' AND Badge.is_recurring = 1)  OR ((" + myStateQuery + ") AND visit.checkin_date < " + myStartDate.ToString("yyyyMMddHHmmss") + " ))  AND  (  ( Badge.start_date >= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.start_date <= " + myEndDate.ToString("yyyyMMddHHmmss") + ")  OR  ( Badge.end_date >= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date <= " + myEndDate.ToString("yyyyMMddHHmmss") + " )  OR  ( Badge.start_date <= " + myStartDate.ToString("yyyyMMddHHmmss") + "   AND Badge.end_date >= " + myEndDate.ToString("yyyyMMddHHmmss") + ") ) "; 
            // The flat-join text goes to SQLite and the nested one to the other database.
            if (myDC.UsingSQLLite())
            {
                myQueryTemplate = query2;
            }
            else
            {
                myQueryTemplate = query1;
            }


            // A host id of -1 means every host; any other value, 0 included, filters on that host.
            if (pHostId != -1)
            {
                myQueryTemplate = myQueryTemplate + " AND Badge.host_id = " + pHostId.ToString() + " ";
            }
            // A location id above 0 keeps badges expected at that location or with expected
            // location 0; 0 or below keeps all locations.
            if (pLocationId > 0)
            {
                myQueryTemplate = myQueryTemplate + " AND ((badge.expected_checkin_location_id = " + pLocationId.ToString() + ") OR (badge.expected_checkin_location_id = 0)) ";
            }
            // The list is sorted by start date, earliest first.
            myQueryTemplate = myQueryTemplate + " ORDER BY badge.start_date";
            return myDC.getDataSet(myQueryTemplate);

        }

        /// <summary>
        /// Returns all registrated bedges
        /// </summary>
        /// <returns>A set of badges</returns> 
        public DataSet getAllRegistratedBadges(long pHostId, long pLocationId,DateTime pOnDate)
        {
            //--
            string myQueryTemplate = "";
            string myQuery = "";
            string queryMSSQL = "";
            string querySQLLITE = "";
            string subQuery = "";
            string subQuerySubQuery = "";
            string orderByClausle = "";
            // The day bounds come straight from Tools.findDayStart and findDayEnd, with no extra
            // seconds added, unlike the in and out lists.
            DateTime wantedStartDate = Tools.findDayStart( pOnDate );
            DateTime wantedEndDate = Tools.findDayEnd(pOnDate);

            //-- 1 find badges
            //---- create template begin
            queryMSSQL = "SELECT DISTINCT badge.id as badgeid, badge.state as badgestate, badge.host_id as hostid, badge.related_to_reservation as badge_related_to_reservation, badge.alternate_hostname as badge_alternative_hostname, badge.reservation_id as badge_reservation_id, badge.expected_checkin_location_id as expected_checking_locationid, appuser.firstname + ' ' + appuser.lastname as hostname, badge.participant_id as participantid, appuser.initial, appuser.user_id, appuser.company_id as company_id,participant.participant_id, participant.firstname + ' ' +  participant.lastname as participantname, participant.company as participantcompany, guestcategory.name as guestcategory, cardtype.name as cardtype, badge.start_date as badgestartdate, badge.end_date as badgeenddate, badge.item_id as badge_itemid, badge.comment as badgecomment ";
            querySQLLITE = "SELECT DISTINCT badge.id as badgeid,badge.state as badgestate,badge.host_id as hostid, badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.reservation_id as badge_reservation_id,badge.expected_checkin_location_id as expected_checking_locationid,appuser.firstname || ' ' || appuser.lastname as hostname,badge.participant_id as participantid, appuser.initial, appuser.user_id, appuser.company_id as company_id,participant.participant_id, participant.firstname || ' ' ||  participant.lastname as participantname,participant.company as participantcompany,guestcategory.name as guestcategory, cardtype.name as cardtype, badge.start_date as badgestartdate,badge.end_date as badgeenddate, badge.item_id as badge_itemid,badge.comment as badgecomment ";
            subQuery = "FROM badge LEFT JOIN appuser ON badge.host_id = appuser.user_id LEFT JOIN participant ON badge.participant_id = participant.participant_id LEFT JOIN guestcategory ON badge.guest_category_id = guestcategory.guestcategory_id LEFT JOIN cardtype ON badge.card_type_id = cardtype.cardtype_id";
            // Selects badges that overlap the day in three ways: running across its start, running
            // across its end, or lying inside it, its edges included. Dates are compared as
            // yyyyMMddHHmmss numbers.
            subQuerySubQuery = "( (badge.start_date < " + wantedStartDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   > " + wantedStartDate.ToString("yyyyMMddHHmmss") + ") OR (badge.start_date < " + wantedEndDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   > " + wantedEndDate.ToString("yyyyMMddHHmmss") + ") OR (badge.start_date >= " + wantedStartDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   <= " + wantedEndDate.ToString("yyyyMMddHHmmss") + ") ) ";
            // Badges are sorted by id ascending, and the visit merge further down depends on this
            // order.
            orderByClausle = " ORDER BY badge.id ASC";
            //---- 
            //--
            if (pLocationId > 0)
            {
                // Here location filtering is exact on the expected check-in location; badges with
                // location 0 are not added.
                subQuerySubQuery = subQuerySubQuery + " AND (badge.expected_checkin_location_id = " + pLocationId + "  )";
            }
            //--
            if (pHostId != -1)
            {
                // Host filtering uses the joined appuser id, and -1 means all hosts.
                subQuerySubQuery = subQuerySubQuery + " AND (appuser.user_id = " + pHostId + ") ";
            }
            //--
            DatabaseController myDC = new DatabaseController();
            if (myDC.UsingSQLLite())
            {
                myQueryTemplate = querySQLLITE + subQuery + " WHERE " + subQuerySubQuery + orderByClausle;
            }
            else
            {
                myQueryTemplate = queryMSSQL + subQuery + " WHERE " + subQuerySubQuery + orderByClausle;
            }
            
            // This first result has one row per badge overlapping the day. It is extended below
            // with visit and location columns and then returned.
            DataSet myBadgeDS = myDC.getDataSet( myQueryTemplate );

            //-- 2 find visits
            
            string myConcatedBadgeIds = "";
            // Builds a comma list of badge ids for the IN clause below; badges 4, 9 and 12 give
            // "4,9,12".
            foreach (DataRow rRow in myBadgeDS.Tables[0].Rows)
            {
                myConcatedBadgeIds = myConcatedBadgeIds + (myConcatedBadgeIds == "" ? rRow["badgeid"] : "," + rRow["badgeid"]);
            }
            myQuery = "SELECT visit.badge_id as badgeid,visit.id as visitid, visit.checkin_date as visitcheckindate, visit.checkout_date as visitcheckoutdate, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_location_id as visit_checkin_location_id, visit.checkout_location_id as visit_checkout_location_id FROM visit ";
            // A visit counts when its check-in or its checkout lies strictly inside the day. With
            // a location given, either end at that location qualifies.
            subQuerySubQuery = "((visit.checkin_date > " + wantedStartDate.ToString("yyyyMMddHHmmss") + " AND  visit.checkin_date < " + wantedEndDate.ToString("yyyyMMddHHmmss") + ") OR (visit.checkout_date > " + wantedStartDate.ToString("yyyyMMddHHmmss") + " AND  visit.checkout_date < " + wantedEndDate.ToString("yyyyMMddHHmmss") + ")) ";
            if (pLocationId > 0)
            {
                subQuerySubQuery = subQuerySubQuery + " AND (visit.checkin_location_id = " + pLocationId + " OR visit.checkout_location_id = " + pLocationId + " ) ";
            }
            // With no badges the IN list would be empty, so a single-value test on -1 is used
            // instead, which keeps the SQL well formed.
            if (myConcatedBadgeIds != "")
            {
                subQuerySubQuery = subQuerySubQuery + "AND visit.badge_id in (" + myConcatedBadgeIds + ")";
            }
            else
            {
                subQuerySubQuery = subQuerySubQuery + "AND visit.badge_id = -1";
            }

            

            // Visits are ordered by badge id ascending, like the badges, and newest check-in first
            // within each badge. The first visit seen for a badge is therefore its latest one.
            orderByClausle = " ORDER BY visit.badge_id ASC, visit.checkin_date DESC";
            myDC = new DatabaseController();
            myQuery = myQuery + " WHERE " + subQuerySubQuery + orderByClausle;
            DataSet myVisitDS = myDC.getDataSet(myQuery);
            
            // i is a cursor into the visit rows, shared by all badge rows. lastBadgeId holds the
            // badge whose visit was copied last. Together they let one pass walk both sorted
            // lists.
            int i = 0;
            Int64 lastBadgeId = -1;
            // Seven visit columns are added to the badge table; a badge that receives no visit
            // keeps DBNull in all of them.
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visitid", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visitcheckindate", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visitcheckoutdate", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visit_checkin_host_id", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visit_checkout_host_id", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visit_checkin_location_id", Type.GetType("System.Int64")));
            myBadgeDS.Tables[0].Columns.Add(new DataColumn ("visit_checkout_location_id", Type.GetType("System.Int64")));
            foreach (DataRow cRow in myBadgeDS.Tables[0].Rows)
            {
                Int64 currentBadgeId = Convert.ToInt64(cRow["badgeid"]);
                // For each badge, the scan does three things. Visit rows of the badge just filled
                // are skipped. The first visit of the current badge is copied. A visit for another
                // badge stops the scan without consuming it. Example with badges 4, 9, 12 and
                // visits for 4, 4, 12: badge 4 takes the first visit; badge 9 skips the second,
                // which is still 4, stops at 12 and gets none; badge 12 takes the third.
                for (; i < myVisitDS.Tables[0].Rows.Count; i++)
                {
                    DataRow rRow = myVisitDS.Tables[0].Rows[i];
                    Int64 myVisitBadgeId = Convert.ToInt64(rRow["badgeid"]);
                    if (myVisitBadgeId != lastBadgeId)
                    {
                        if (myVisitBadgeId != currentBadgeId) { break; }
                        lastBadgeId = myVisitBadgeId;
                        myBadgeDS.Tables[0].Columns["visitid"].DataType = Type.GetType("System.Int64");
                        cRow["visitid"] = Convert.ToInt64(rRow["visitid"]);
                        cRow["visitcheckindate"] = Convert.ToInt64(rRow["visitcheckindate"]);
                        cRow["visitcheckoutdate"] = Convert.ToInt64(rRow["visitcheckoutdate"]);
                        cRow["visit_checkin_host_id"] = Convert.ToInt64(rRow["visit_checkin_host_id"]);
                        cRow["visit_checkout_host_id"] = Convert.ToInt64(rRow["visit_checkout_host_id"]);
                        cRow["visit_checkin_location_id"] = Convert.ToInt64(rRow["visit_checkin_location_id"]);
                        cRow["visit_checkout_location_id"] = Convert.ToInt64(rRow["visit_checkout_location_id"]);
                        // Moves past the copied visit, because break skips the for-loop's own
                        // increment; the next badge resumes with the following visit row.
                        i++;
                        break;
                    }
                }
            }

            //-- 3 find locations
            myDC = new DatabaseController();
            // Every location row is loaded once and searched in memory for each badge.
            myQuery = "SELECT * FROM location";
            DataSet myLocationDS = myDC.getDataSet(myQuery);

            myBadgeDS.Tables[0].Columns.Add(new DataColumn("location", Type.GetType("System.String")));
            foreach (DataRow rRow in myBadgeDS.Tables[0].Rows)
            {
                Int64 myLocationId = -1;
                // "Unknown" stays when no positive location id is found, or when the id has no row
                // in the location table.
                rRow["location"] = "Unknown";
                // The location shown prefers where the visit was checked out, then where it was
                // checked in, then where the badge was expected. A DBNull value or a value of 0 or
                // below falls through to the next choice.
                if( rRow["visit_checkout_location_id"].GetType() != Type.GetType("System.DBNull") && Convert.ToInt64(rRow["visit_checkout_location_id"]) > 0 ) { myLocationId = Convert.ToInt64(rRow["visit_checkout_location_id"]); }
                else if (rRow["visit_checkin_location_id"].GetType() != Type.GetType("System.DBNull") && Convert.ToInt64(rRow["visit_checkin_location_id"]) > 0) { myLocationId = Convert.ToInt64(rRow["visit_checkin_location_id"]); }
                else  myLocationId = Convert.ToInt64(rRow["expected_checking_locationid"]);
                
                // Only positive ids are looked up, and the first location row with a matching id
                // supplies the name.
                if (myLocationId > 0){
                    foreach (DataRow myLocationRow in myLocationDS.Tables[0].Rows)
                    {
                        if (Convert.ToInt64(myLocationRow["location_id"]) == myLocationId)
                        {
                            rRow["location"] = myLocationRow["name"].ToString();
                            break;
                        }
                    }
                }
            }
            // The returned table holds the badge columns from the first query, the seven visit
            // columns and the location name.
            return myBadgeDS;

        }

        /// <summary>
        /// Returns the given field from the badge controller with out type reference
        /// </summary>
        public string getFieldForBadgeAsString(long pBadgeId, string pFieldName)
        {
            // The name is put into the SQL as a column name, so only letters, digits and
            // underscores are allowed. Anything else, or null, returns "?" without touching the
            // database.
            if (pFieldName == null || !System.Text.RegularExpressions.Regex.IsMatch(pFieldName, "^[A-Za-z0-9_]+$"))
            {
                return "?";
            }
            DatabaseController myDC = new DatabaseController();
            string myQuery = "Select " + pFieldName + " From Badge where id = " + pBadgeId;
            // The query runs outside the try, so a database error here reaches the caller; only
            // reading the value below falls back to "?".
            DataSet myDS = myDC.getDataSet(myQuery);
            string value;
            try
            {
                // No row for the id, or a column missing from the result, throws and becomes "?".
                // A DBNull value converts to an empty string.
                value = Convert.ToString(myDS.Tables[0].Rows[0][pFieldName]);
            }
            catch (Exception)
            {
                value = "?";
            }
            return value;
        }

        /// <summary>
        /// Save data to database
        /// </summary>
        /// <param name="pBedge">A badge object</param>
        public void saveBadge(CBadge pBadge)
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                // Maps State back to the text RowToObject reads: InReg becomes "in", OutReg
                // becomes "out", and everything else, including PreReg, becomes "pre".
                string badgeState = "pre";
                if (pBadge.State == CBadge.BadgeStatus.InReg) { badgeState = "in"; }
                if (pBadge.State == CBadge.BadgeStatus.OutReg) { badgeState = "out"; }
                // Updates, by id, every column that RowToObject reads. Booleans are written as 1
                // or 0, dates as 14-digit yyyyMMddHHmmss numbers, and text is passed through
                // Tools.SQLEncode and quoted. The row must already exist, normally created by
                // newBadge.
                string myQuery = "update badge set host_id = " + pBadge.HostId + ", related_to_reservation = " + (pBadge.RelatedToReservation ? 1 : 0) + ",reservation_id = " + pBadge.ReservationId + ",alternate_hostname = '" + Tools.SQLEncode(pBadge.AlternateHostName) + "',participant_id = " + pBadge.ParticipantId + ",start_date = " + pBadge.BadgeStartDate.ToString("yyyyMMddHHmmss") + ",end_date = " + pBadge.BadgeEndDate.ToString("yyyyMMddHHmmss") + ",guest_category_id = " + pBadge.GuestCategoryId + ",card_type_id = " + pBadge.CardTypeId + ",total_badges_printed = " + pBadge.NumbPrintedCards + ",expected_checkin_location_id = " + pBadge.ExpectedCheckInLocationId + ",item_id = " + pBadge.ResourceId + ",comment = '" + Tools.SQLEncode(pBadge.Note) + "',group_size = " + pBadge.GroupSize + ",is_recurring = " + (pBadge.RecurringGuest ? 1 : 0) + ",show_on_infosystem = " + (pBadge.ShowOnInfoSystem ? 1 : 0) + ",print_custom_label = " + (pBadge.PrintCustomLabel ? 1 : 0) + ",custom_field = '" + Tools.SQLEncode(pBadge.CustomField) + "', state = '" + badgeState + "', current_visit_id = " + pBadge.CurrentVisitId + ", wifi_user = '" + Tools.SQLEncode(pBadge.WifiUser) + "', wifi_password = '" + Tools.SQLEncode(pBadge.WifiPassword) + "', layout_company_id = " + pBadge.AlternateLayoutCompanyId + " where id = " + pBadge.Id;
                myDC.executeNoneQuery(myQuery);
                // When the configuration flag is set and the badge carries a reservation, the
                // participant is also linked to that reservation.
                if (ConfigurationController.clientConfig.UsingTalleRelBooking && pBadge.ReservationId != 0)
                {
                    string myReservationLine = "insert into reservationparticipant (reservation_id,participant_id) values (" + pBadge.ReservationId.ToString() + "," + pBadge.ParticipantId.ToString() + ")";
                    // A failure of the link insert is only written to the trace. The badge update
                    // above still stands, and saveBadge returns normally.
                    try
                    {
                        myDC.executeNoneQuery(myReservationLine);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Other failures are rethrown as a plain Exception with the original message in
                // brackets; the original exception type is lost.
                throw new Exception("Error saving badge to db [" + ex.Message + "]");
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns a badge from the database
        /// </summary>
        /// <param name="pBadgeId">Wanted badge id</param>
        /// <returns>A badge object</returns>
        public CBadge getBadge(long pBadgeId)
        {
            DatabaseController myDC = new DatabaseController();
            // The id goes into the SQL as a bare number.
            string myQuery = "SELECT * FROM Badge WHERE id = " + pBadgeId;
            try
            {
                DataSet myDS = myDC.getDataSet(myQuery, "badges");
                // An unknown id gives an empty table, and Rows[0] then throws
                // IndexOutOfRangeException, which reaches the caller.
                CBadge rBadge = RowToObject(myDS.Tables[0].Rows[0]);
                return rBadge;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Deletes a badge
        /// </summary>
        /// <param name="pBadgeId">Badge id</param>
        public void deleteBadge(long pBadgeId)
        {
            DatabaseController myDC = new DatabaseController();
            // Only the badge table is named in this statement.
            string myQry = "Delete from badge where id =" + pBadgeId;
            try
            {
                myDC.executeNoneQuery(myQry);
            }
            catch (Exception)
            {
                // Any failure becomes a plain Exception with a fixed message, and the original
                // message is dropped.
                throw new Exception("Database failure deleting badge");
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Creates a new badge from the database
        /// </summary>
        /// <returns>Ä badge object</returns>
        public CBadge newBadge()
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                // Inserts a row holding only the comment 'new' so the database assigns an id. The
                // other columns keep their defaults until saveBadge fills them.
                string insertStatement = "insert into badge (comment) values ('new')";
                myDC.executeNoneQuery(insertStatement);
                // The new id is the one given to this connection's insert, so another client's
                // insert in between is not taken.
                string query = "Select [LASTINSERTID] AS max_id";
                DataSet myDS = myDC.getDataSet(query);
                CBadge rBadge = new CBadge();
                // The returned CBadge carries only the new Id. The caller sets the other fields
                // and then calls saveBadge, whose update needs this row to exist.
                rBadge.Id = Convert.ToInt32(myDS.Tables[0].Rows[0]["max_id"]);
                return rBadge;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

        /// <summary>
        /// Returns all badges with ids < 16
        /// </summary>
        public DataSet getAllDemoBadges()
        {
            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            // With integer ids, <= 15 selects the same rows as the summary's < 16.
            myQueryTemplate = "SELECT * FROM BADGE WHERE ID <= 15";
            return myDC.getDataSet(myQueryTemplate);
        }

        /// <summary>
        /// Returns all badges
        /// </summary>
        public DataSet getAllBadges()
        {
            DatabaseController myDC = new DatabaseController();
            string myQueryTemplate = "";
            // Returns every badge row, with no filter and no order.
            myQueryTemplate = "SELECT * FROM BADGE";
            return myDC.getDataSet(myQueryTemplate);
        }

        /// <summary>
        /// deletes all badges
        /// </summary>
        public void prepareDemo()
        {
            DatabaseController myDC = new DatabaseController();
            try
            {
                // There is no WHERE clause, so every badge row is deleted.
                string strDelete = "delete from badge";
                myDC.executeNoneQuery(strDelete);
            }
            catch (Exception ex)
            {
                // Errors are rethrown as a plain Exception with the original message in brackets.
                throw new Exception("Error prepareing demo [" + ex.Message + "]");
            }
            finally
            {
                myDC.closeConnection();
                myDC.Dispose();
            }
        }

    }
}
