/*
 * Persists visits in the visit table. It loads a visit by id, by badge and day, or as the latest
 * visit for a badge, and it also creates visits, saves them and clears the table. Each data method
 * opens its own DatabaseController and closes and disposes it. RowToObject turns the first row of
 * a result into a CVisit and returns a blank CVisit when there is no row, so callers check for
 * VisitId == 0. Dates are stored as unquoted yyyyMMddHHmmss numbers. makeVisitForBadge calls
 * newVisit before saveVisit, because saveVisit can only update a row that already exists.
 */
using evmeRo;
using System;
using System.Data;

namespace torraLia
{
    public class CVisitController
    {
        public CVisitController()
        {
        }

        public CVisit RowToObject( DataSet pDS)
        {
            
            try
            {
                CVisit lVisit = new CVisit();

                //Note: Using new DatabaseController here otherwise, any calle of RowtoObject() will reset the connection !!
                DatabaseController rDBCtrl = new DatabaseController(false);

                // For an empty result, this returns a blank CVisit with VisitId 0.
                // getLastVisitForBadge relies on that value to detect that no visit exists.
                if (pDS.Tables[0].Rows.Count == 0)
                {
                    return lVisit;
                }

                // Only the first row is read, so the ORDER BY in each caller decides which visit
                // is returned.
                DataRow rDR = pDS.Tables[0].Rows[0];

                // A failed integer conversion on any of these columns aborts the read, and the
                // catch below logs and rethrows it.
                lVisit.VisitId = Convert.ToInt32(rDR["id"]);
                lVisit.BadgeId = Convert.ToInt32(rDR["badge_id"]);
                lVisit.HostCheckInId = Convert.ToInt32(rDR["checkin_host_id"]);
                lVisit.HostCheckOutId = Convert.ToInt32(rDR["checkout_host_id"]);
                lVisit.LocationCheckInId = Convert.ToInt32(rDR["checkin_location_id"]);
                lVisit.LocationCheckOutId = Convert.ToInt32(rDR["checkout_location_id"]);
                // Each notification flag is read in its own try block, so a missing column leaves
                // that flag as the new CVisit had it instead of failing the whole read. Any stored
                // value other than "1" gives false.
                try
                {
                    lVisit.SMSNotification = rDR["checkin_sms_notification"].ToString() == "1";
                }
                catch (Exception)
                {
                }
                try
                {
                    lVisit.EmailNotification = rDR["checkin_email_notification"].ToString() == "1";
                }
                catch (Exception)
                {
                }
                // Both dates are passed as strings to the extra controller's convertToDateTime.
                lVisit.CheckInDate = rDBCtrl.convertToDateTime(rDR["checkin_date"].ToString());
                lVisit.CheckOutDate = rDBCtrl.convertToDateTime(rDR["checkout_date"].ToString());

                return lVisit;


            }
            catch (Exception ex)
            {
                CLogger.error("Error reading CVisit : " + ex.Message);
                throw;
            }


        }

        public CVisit getVisit( long pVisitId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            rSQL = "SELECT * FROM visit where id = " + pVisitId;
            try
            {
                DataSet rDS = rDBCtrl.getDataSet(rSQL);
                return RowToObject(rDS);
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public CVisit getVisitForDay(long pBadgeId, DateTime pVisitDay)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            DateTime dtFROM = pVisitDay;
            DateTime dtTO = pVisitDay;

            // A call at 14:37:25 gives a window from 00:00:00 to 23:59:59 of that day.
            dtFROM = Tools.findDayStart(dtFROM);
            dtTO = Tools.findDayEnd(dtTO).AddSeconds(59);

            // The bounds are 14-digit yyyyMMddHHmmss numbers, so numeric order matches time order.
            // ORDER BY id DESC makes RowToObject return the visit created last on that day.
            rSQL = "SELECT * FROM visit where badge_id = " + pBadgeId + " AND  ( checkin_date >= " + dtFROM.ToString("yyyyMMddHHmmss") + "   AND checkin_date <= " + dtTO.ToString("yyyyMMddHHmmss") + ") ORDER BY id DESC";

            try
            {
                DataSet rDS = rDBCtrl.getDataSet(rSQL);
                return RowToObject(rDS);

            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public void saveVisit(CVisit pVisit)
        {
            DatabaseController rDBCtrl = new DatabaseController();

            try
            {
                string rSQL;

                // Every column is rewritten from the object. The flags are written as "1" or "0",
                // matching the "1" check in RowToObject, and both dates are written as 14-digit
                // numbers.
                rSQL = "update visit set "
                        + "badge_id = " + pVisit.BadgeId + ", "
                        + "checkin_host_id = " + pVisit.HostCheckInId + ","
                        + "checkout_host_id = " + pVisit.HostCheckOutId + ","
                        + "checkin_location_id = " + pVisit.LocationCheckInId + ","
                        + "checkout_location_id = " + pVisit.LocationCheckOutId + ", "
                        + "checkin_email_notification = " + (pVisit.EmailNotification ? "1" : "0") + ","
                        + "checkin_sms_notification = " + (pVisit.SMSNotification ? "1" : "0") + ","
                        + "checkin_date = " + pVisit.CheckInDate.ToString("yyyyMMddHHmmss") + ", "
                        + "checkout_date = " + pVisit.CheckOutDate.ToString("yyyyMMddHHmmss")
                        + " where id = " + pVisit.VisitId;

                // If VisitId matches no row, the UPDATE changes nothing and no visit is created.
                rDBCtrl.executeNoneQuery(rSQL);
            }
            catch (Exception ex)
            {
                // Only the message of the original error survives in the new exception.
                throw new Exception("Error saving visit to db [" + ex.Message + "]");

            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }


        /// <summary>
        /// Makes a new ID and inserts it into the database.
        /// </summary>
        /// <returns></returns>
        private CVisit newVisit()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            // The placeholder row keeps badge_id -1 until saveVisit writes the real values;
            // the id given to this connection's insert is then read back as the new id.
            rSQL = "insert into visit (badge_id) "
                    + "values (-1)";
            rDBCtrl.executeNoneQuery(rSQL);


            rSQL = "Select [LASTINSERTID] AS max_id";
            DataSet rDS = rDBCtrl.getDataSet(rSQL);

            // The single result row holds the new id in the max_id column.
            DataRow rDR = rDS.Tables[0].Rows[0];
            
            CVisit rVisit = new CVisit();
            // The value is converted to text and then parsed as an int.
            rVisit.VisitId = System.Convert.ToInt32(rDR["max_id"].ToString());
            rDBCtrl.closeConnection();
            rDBCtrl.Dispose();

            return rVisit;

        }

        /// <summary>
        /// Creates a placeholder row, fills in the check-in data and writes it back with saveVisit.
        /// The order matters, because saveVisit updates by VisitId only.
        /// </summary>
        public CVisit makeVisitForBadge(long pBadgeId, long pCheckInLocationId, long pCheckInHostId)
        {
            CVisit rVisit = this.newVisit();
            rVisit.BadgeId = pBadgeId;
            // Check-in uses local time. The checkout fields are not set here, so saveVisit writes
            // whatever CVisit holds for them by default.
            rVisit.CheckInDate = DateTime.Now;
            rVisit.LocationCheckInId = pCheckInLocationId;
            rVisit.HostCheckInId = pCheckInHostId;
            saveVisit(rVisit);
            return rVisit;
        }


        public CVisit getLastVisitForBadge(long pBadgeId)
        {
            DatabaseController rDBCtrl = new DatabaseController();

            // Sorting by checkin_date in descending order makes the most recent check-in the one
            // RowToObject reads.
            string rSQL = "Select * from visit where badge_id = " + pBadgeId + " order by checkin_date desc";

            CVisit rVisit;
            try
            {
                DataSet rDS = rDBCtrl.getDataSet(rSQL);
                rVisit = RowToObject(rDS);
                // VisitId 0 is the blank object RowToObject returns for no rows. Here it becomes a
                // "No such visit" exception, so callers never receive a blank visit.
                if (rVisit.VisitId == 0)
                {
                    throw new Exception("No such visit");
                }


            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
            return rVisit;

        }


        /// <summary>
        /// Deletes all visits so it is prepared for demo
        /// </summary>
        public void prepareDemo()
        {
            // The DELETE has no WHERE clause, so it removes every row in the visit table.
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            try
            {
                rSQL = "Delete from visit";
                rDBCtrl.executeNoneQuery(rSQL);

            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

    }
}
