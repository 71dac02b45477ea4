/*
 * Builds a registration report for a date range. getAllRegistrations assembles one badge query
 * joined to visit, host and guest rows, adds optional name, company and location filters, runs it
 * and hands the raw rows to transformDataSet. transformDataSet copies each row into the
 * Registrations table prepared by DomainDataController, resolving resource, reservation, location
 * and host names through further lookups and deriving a pre, in or out state from the visit dates.
 * The query connection is closed before the transformation opens its own DatabaseController, which
 * it uses only for date conversion.
 */
using System;
using System.Data;
using torraLia;
using evmeRo;
using System.Collections;

namespace TestCtrl
{
    /// <summary>
    /// Holds no fields; each call creates and disposes its own controllers, so separate calls share
    /// no state.
    /// </summary>
    public class AdvancedTableController
    {
        public AdvancedTableController()
        {}

        public void getAllInRegistrations()
        {

        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the surrounding '...' literal; for
        /// example a'b becomes a''b. Only quotes are touched, so % and _ in the value keep their
        /// LIKE wildcard meaning.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the transformed Registrations data set for badges overlapping the range. Every
        /// string argument must be non-null, since each is read through Length. An empty string
        /// drops that filter, and a pLocationId of zero or less drops the location filter. Text
        /// filters match by prefix.
        /// </summary>
        public DataSet getAllRegistrations(DateTime pStartDate, DateTime pEndDate, string pHostFirstname, string pHostLastname, string pGuestFirstname, string pGuestLastname, string pGuestCompany, long pLocationId)
        {
            string strSQL = "";
            string strSQLLite = "";
            string detailSQL = "";
            string durationSQL = "";
            
            DateTime startDate = Tools.findDayStart(pStartDate);
            DateTime endDate = Tools.findDayEnd(pEndDate);

            // Both queries select the same columns and aliases, which transformDataSet reads by
            // name. They differ in the string concatenation operator (+ here and || in the SQLite
            // form) and in how the joins are bracketed. A change to one column list has to be made
            // in the other as well.
            strSQL = "SELECT badge.id as badgeid,badge.state as badgestate,badge.host_id as hostid, badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.reservation_id as badge_reservation_id,badge.custom_field as custom_field,badge.expected_checkin_location_id as expected_checking_locationid,appuser.firstname + ' ' + appuser.lastname as hostname,badge.participant_id as participantid, appuser.initial, appuser.company_id as company_id, participant.firstname + ' ' +  participant.lastname as participantname,participant.company as participantcompany,badge.start_date as badgestartdate,badge.end_date as badgeenddate, badge.item_id as badge_itemid,visit.id as visitid, visit.checkin_date as visitcheckindate, visit.checkout_date as visitcheckoutdate, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_location_id as visit_checkin_location_id, visit.checkout_location_id as visit_checkout_location_id, badge.comment as badgecomment FROM ((badge LEFT JOIN visit ON badge.id = visit.badge_id) LEFT JOIN appuser ON badge.host_id = appuser.user_id) LEFT JOIN participant ON badge.participant_id = participant.participant_id";

            strSQLLite = "SELECT badge.id as badgeid,badge.state as badgestate,badge.host_id as hostid, badge.related_to_reservation as badge_related_to_reservation,badge.alternate_hostname as badge_alternative_hostname,badge.reservation_id as badge_reservation_id,badge.custom_field as custom_field,badge.expected_checkin_location_id as expected_checking_locationid,appuser.firstname || ' ' || appuser.lastname as hostname,badge.participant_id as participantid, appuser.initial, appuser.company_id as company_id, participant.firstname || ' ' ||  participant.lastname as participantname,participant.company as participantcompany,badge.start_date as badgestartdate,badge.end_date as badgeenddate, badge.item_id as badge_itemid,visit.id as visitid, visit.checkin_date as visitcheckindate, visit.checkout_date as visitcheckoutdate, visit.checkin_host_id as visit_checkin_host_id, visit.checkout_host_id as visit_checkout_host_id, visit.checkin_location_id as visit_checkin_location_id, visit.checkout_location_id as visit_checkout_location_id, badge.comment as badgecomment FROM badge LEFT JOIN visit ON badge.id = visit.badge_id LEFT JOIN appuser ON badge.host_id = appuser.user_id LEFT JOIN participant ON badge.participant_id = participant.participant_id";


            // Dates are compared as 14-digit yyyyMMddHHmmss numbers, so the badge date columns
            // must hold that form for number order to match time order. A badge is kept when it
            // spans the range start, spans the range end, or lies inside the range, its edges
            // included.
            durationSQL = "( (badge.start_date < " + startDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   > " + startDate.ToString("yyyyMMddHHmmss") +
                         ") OR (badge.start_date < " + endDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   > " + endDate.ToString("yyyyMMddHHmmss") +
                         ") OR (badge.start_date >= " + startDate.ToString("yyyyMMddHHmmss") + " AND  badge.end_date   <= " + endDate.ToString("yyyyMMddHHmmss") + ") )";


            // With guest first name a and last name b, this yields (participant.firstname like
            // 'a%' AND participant.lastname like 'b%' OR participant.firstname like 'a b%'). A
            // guest therefore matches either on both prefixes or on a first-name column that holds
            // the whole name. When only one name is given, the OR part still runs, with an empty
            // piece on the other side of the space.
            if (pGuestFirstname.Length > 0 || pGuestLastname.Length > 0)
            {
                durationSQL += " AND (";

                if (pGuestFirstname.Length > 0)
                    durationSQL = durationSQL + "participant.firstname like '" + EscapeSql(pGuestFirstname) + "%'";

                if (pGuestLastname.Length > 0)
                {
                    if (pGuestFirstname.Length > 0)
                        durationSQL = durationSQL + " AND ";
                    
                    durationSQL = durationSQL + "participant.lastname like '" + EscapeSql(pGuestLastname) + "%'";
                }

                durationSQL = durationSQL + " OR participant.firstname like '" + EscapeSql(pGuestFirstname) + " " + EscapeSql(pGuestLastname) + "%'";

                durationSQL += ") ";
            }

            // Host and company filters are each ANDed onto the whole condition as prefix matches.
            // Hosts come through a LEFT JOIN, so a host filter also drops badges with no matching
            // appuser row, since LIKE on a NULL column is never true.
            if (pHostFirstname.Length > 0)
                durationSQL = durationSQL + " AND appuser.firstname like '" + EscapeSql(pHostFirstname) + "%'";

            if (pHostLastname.Length > 0)
                durationSQL = durationSQL + " AND appuser.lastname like '" + EscapeSql(pHostLastname) + "%'";

            if (pGuestCompany.Length > 0)
                durationSQL = durationSQL + " AND participant.company like '" + EscapeSql(pGuestCompany) + "%'";


            // Keeps a badge when its visit check-in, visit check-out or expected check-in location
            // equals pLocationId or 0, so a zero in any of these columns matches every location.
            // For example, with pLocationId 3, a badge expected at 0 is kept even if it was
            // checked in at 5.
            if (pLocationId > 0)
            {
                durationSQL += " AND (visit.checkin_location_id = " + pLocationId +
                    " OR visit.checkin_location_id = 0" +
                    " OR visit.checkout_location_id = " + pLocationId +
                " OR visit.checkout_location_id = 0 " +
                " OR badge.expected_checkin_location_id = " + pLocationId +
                " OR badge.expected_checkin_location_id = 0 " + ")";
            }

            DatabaseController dbController = new DatabaseController();

            
            if (dbController.UsingSQLLite())
                detailSQL = strSQLLite + " WHERE " + durationSQL;
            else
                detailSQL = strSQL + " WHERE " + durationSQL;            

            DataSet dSet;
            // The finally closes and disposes the connection even when getDataSet throws. The
            // exception still propagates and no transformation runs. dSet is only read after the
            // block, once the connection is gone.
            try
            {
                dSet = dbController.getDataSet(detailSQL);
            }
            finally
            {
                dbController.closeConnection();
                dbController.Dispose();
            }

            return transformDataSet(dSet);
        }


        /// <summary>
        /// Maps raw query rows to the Registrations layout. Each row is built in its own try. A
        /// failure in a step without an inner try, such as an unconvertible badgeid or
        /// participantid, writes the exception to Trace and leaves that row out, while the other
        /// rows still come through.
        /// </summary>
        private DataSet transformDataSet(DataSet vResult)
        {
            DomainDataController dbDomain = new DomainDataController();
            DatabaseController dbController = new DatabaseController();

            DataSet registrations = dbDomain.PrepareRegistrationDataset();
            // This column and the three location columns below extend the prepared layout for this
            // result only. Their names must match the assignments in the row loop.
            registrations.Tables["Registrations"].Columns.Add("state");

            CBadge.BadgeStatus badgestate;

            CResource resource;
            CReservation reservation;
            CHost host = null;
            long hostid;

            Hashtable locationHashtable = new Hashtable();

            // Deleted locations are included so that older visits pointing at them still resolve
            // to a name. Keys are the id as text, to match the ToString values read from each row.
            // Hashtable.Add throws on a repeated location_id, and because this runs outside the
            // per-row try, that ends the whole call.
            DataSet locationDataset = dbDomain.getAllLocationsIncludingDeleted();
            foreach (DataRow dbRow in locationDataset.Tables[0].Rows)
            {
                locationHashtable.Add(dbRow["location_id"].ToString(), dbRow["name"].ToString());
            }




            registrations.Tables["Registrations"].Columns.Add("checkin_location");
            registrations.Tables["Registrations"].Columns.Add("checkout_location");
            registrations.Tables["Registrations"].Columns.Add("precheck_location");


            foreach (DataRow dbRow in vResult.Tables[0].Rows)
            {
                try
                {
                    DataRow newRow = registrations.Tables["Registrations"].NewRow();

                    newRow["BadgeId"] = Convert.ToInt32(dbRow["badgeid"].ToString());
                    newRow["Hostname"] = dbRow["hostname"].ToString();
                    newRow["Guestname"] = dbRow["participantname"].ToString();
                    newRow["Comment"] = dbRow["badgecomment"].ToString();
                    newRow["company_id"] = dbRow["company_id"].ToString();

                    try
                    {
                        // A badge with no visit comes back with a NULL visitid from the LEFT JOIN.
                        // Its empty string fails Convert.ToInt32, so VisitId falls back to 0.
                        newRow["VisitId"] = Convert.ToInt32(dbRow["visitid"].ToString());
                    }
                    catch (Exception ex)
                    {
                        newRow["VisitId"] = 0;
                    }

                    try
                    {
                        // An item id of 0 means no resource. A missing id fails conversion, and a
                        // failed resource lookup also lands in the catch; both give an empty
                        // Resource.
                        long id = Convert.ToInt32(dbRow["badge_itemid"].ToString());
                        if (id != 0)
                        {
                            resource = dbDomain.getResource(id);
                            newRow["Resource"] = resource.Name;
                        }
                        else
                            newRow["Resource"] = "";
                    }
                    catch (Exception ex)
                    {
                        newRow["Resource"] = "";
                    }

                    try
                    {
                        // An alternate hostname replaces the joined host name and is flagged with
                        // "!" in IllegaleHostname.
                        if (dbRow["badge_alternative_hostname"].ToString() != "")
                        {
                            newRow["IllegaleHostname"] = "!";
                            newRow["Hostname"] = dbRow["badge_alternative_hostname"].ToString();
                        }
                        else
                        {
                            newRow["IllegaleHostname"] = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        newRow["IllegaleHostname"] = "";
                    }

                    try
                    {
                        // Each location column starts at "-". Check-in and check-out stay at "-"
                        // for an empty or unknown id. The expected check-in location is read by
                        // indexer whenever its id is not empty, and the Hashtable indexer returns
                        // null for a key it lacks.
                        newRow["checkin_location"] = "-";
                        newRow["checkout_location"] = "-";
                        newRow["precheck_location"] = "-";

                        string precheck_location_id = dbRow["expected_checking_locationid"].ToString();
                        string checkin_location_id = dbRow["visit_checkin_location_id"].ToString();
                        string checkout_location_id = dbRow["visit_checkout_location_id"].ToString();

                        if (precheck_location_id != "")
                            newRow["precheck_location"] = locationHashtable[precheck_location_id];
                        else
                            newRow["precheck_location"] = "-";


                        if (locationHashtable.ContainsKey(checkin_location_id))
                            newRow["checkin_location"] = locationHashtable[checkin_location_id];
                        else
                            newRow["checkin_location"] = "-";

                        if (locationHashtable.ContainsKey(checkout_location_id))
                            newRow["checkout_location"] = locationHashtable[checkout_location_id];
                        else
                            newRow["checkout_location"] = "-";


                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // Only a flag that reads exactly "1" counts as related. If the id does not
                        // convert or the reservation lookup throws, the exception message itself
                        // is written into the Reservation column in place of a title.
                        bool relatedToReservation = dbRow["badge_related_to_reservation"].ToString() == "1";
                        if (relatedToReservation)
                        {
                            long reservationId = Convert.ToInt32(dbRow["badge_reservation_id"].ToString());
                            reservation = dbDomain.getReservation(reservationId);
                            newRow["Reservation"] = reservation.Title;
                        }
                        else
                        {
                            newRow["Reservation"] = "";
                        }
                    }

                    catch (Exception ex)
                    {
                        newRow["Reservation"] = ex.Message;
                    }
                    // Unlike VisitId, GuestId and the two badge dates have no inner fallback, so a
                    // failure here drops the row through the outer catch.
                    newRow["GuestId"] = Convert.ToInt32(dbRow["participantid"].ToString());
                    newRow["Company"] = dbRow["participantcompany"].ToString();

                    DateTime tmpStartDate = dbController.convertToDateTime(dbRow["badgestartdate"].ToString());
                    DateTime tmpEndDate = dbController.convertToDateTime(dbRow["badgeenddate"].ToString());

                    newRow["StartDateTime"] = tmpStartDate;
                    newRow["EndDateTime"] = tmpEndDate;

                    // CTools.NULLDATE marks an absent visit date. It stays in place when
                    // conversion throws, so a badge with no visit keeps both sentinels.
                    DateTime visitCheckInDate = CTools.NULLDATE;
                    DateTime visitCheckOutDate = CTools.NULLDATE;

                    try
                    {
                        visitCheckInDate = dbController.convertToDateTime(dbRow["visitcheckindate"].ToString());
                    }
                    catch (Exception ex)
                    {
                        visitCheckInDate = CTools.NULLDATE;
                    }

                    try
                    {
                        visitCheckOutDate = dbController.convertToDateTime(dbRow["visitcheckoutdate"].ToString());
                    }
                    catch (Exception ex)
                    {
                        visitCheckOutDate = CTools.NULLDATE;
                    }


                    // A real visit time is shown plainly; otherwise the planned badge time is
                    // shown in parentheses, so planned and actual times can be told apart. For
                    // example, a guest checked in but not out shows the actual check-in and the
                    // badge end in parentheses.
                    if (visitCheckInDate != Tools.NULLDATE)
                        newRow["CheckInDateTime"] = visitCheckInDate.ToShortDateString() + " " + visitCheckInDate.ToShortTimeString();
                    else
                        newRow["CheckInDateTime"] = "(" + tmpStartDate.ToShortDateString() + " " + tmpStartDate.ToShortTimeString() + ")";

                    if (visitCheckOutDate != Tools.NULLDATE)
                        newRow["CheckOutDateTime"] = visitCheckOutDate.ToShortDateString() + " " + visitCheckOutDate.ToShortTimeString();
                    else
                        newRow["CheckOutDateTime"] = "(" + tmpEndDate.ToShortDateString() + " " + tmpEndDate.ToShortTimeString() + ")";

                    newRow["CheckInUsername"] = "";
                    newRow["CheckOutUsername"] = "";
                    newRow["BadgeState"] = "pre";
                    // State follows from the visit dates alone. No check-in keeps unknown (shown
                    // as preregistered, BadgeState pre); check-in without check-out gives
                    // checkedin (in); both give checkedout (out). A check-out date without a
                    // check-in still counts as unknown.
                    badgestate = CBadge.BadgeStatus.unknown;

                    try
                    {
                        if (visitCheckInDate != Tools.NULLDATE)
                        {
                            if (visitCheckOutDate != Tools.NULLDATE)
                                badgestate = CBadge.BadgeStatus.checkedout;
                            else
                                badgestate = CBadge.BadgeStatus.checkedin;
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    if (badgestate == CBadge.BadgeStatus.unknown)
                    {
                        // For a preregistered badge, start and end are both replaced by
                        // parenthesized text, marking them as planned times.
                        newRow["StartDateTime"] = "(" + tmpStartDate.ToShortDateString() + " " + tmpStartDate.ToShortTimeString() + ")";
                        newRow["EndDateTime"] = "(" + tmpEndDate.ToShortDateString() + " " + tmpEndDate.ToShortTimeString() + ")";
                        newRow["state"] = CTools.getTranslation("status_preregistrated");
                    }
                    else
                    {
                        try
                        {
                            // host carries over between rows, so getHost runs only when the id
                            // differs from the last host fetched; a run of rows with one host
                            // costs a single lookup. A failed conversion or lookup leaves the name
                            // empty.
                            hostid = Convert.ToInt32(dbRow["visit_checkin_host_id"].ToString());
                            if (host == null || host.Id != hostid)
                                host = dbDomain.getHost(hostid);

                            newRow["CheckInUsername"] = host.Fullname();
                        }
                        catch (Exception ex)
                        {
                            newRow["CheckInUsername"] = "";
                        }


                        if (badgestate == CBadge.BadgeStatus.checkedin)
                        {
                            // A checked-in badge has no actual end yet, so only the end time is
                            // parenthesized.
                            newRow["EndDateTime"] = "(" + tmpEndDate.ToShortDateString() + " " + tmpEndDate.ToShortTimeString() + ")";
                            newRow["state"] = CTools.getTranslation("status_checkedin");
                            newRow["BadgeState"] = "in";
                        }
                        else
                        {
                            newRow["state"] = CTools.getTranslation("status_checkedout");
                            newRow["BadgeState"] = "out";
                            try
                            {
                                // Check-out reads its own host id, which may differ from the
                                // check-in host, and goes through the same one-entry cache.
                                hostid = Convert.ToInt32(dbRow["visit_checkout_host_id"].ToString());
                                if (host == null || host.Id != hostid)
                                    host = dbDomain.getHost(hostid);

                                newRow["CheckOutUsername"] = host.Fullname();
                            }
                            catch (Exception ex)
                            {
                                newRow["CheckOutUsername"] = "";
                            }
                        }
                    }


                    // custom_field is copied as the raw database value, DBNull included, with no
                    // conversion.
                    newRow["custom_field"] = dbRow["custom_field"];

                    registrations.Tables["Registrations"].Rows.Add(newRow);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                }
            }
            // This controller was used in this method only for convertToDateTime calls; it is
            // disposed once every row is handled.
            dbController.Dispose();
            
            return registrations;
        }
    }
}
