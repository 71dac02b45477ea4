/*
 * Reads reservations, their bookings and their participants from the booking module tables and
 * returns them as a CReservation, DataSets or a ReservationParticipantPool. Times in these tables
 * are text in TIMEFORMAT. They are parsed with Convert.ToDateTime when read and formatted with
 * TIMEFORMAT when used as query bounds. Because that format has fixed widths from year down to
 * second, comparing the text orders values by time. Each method opens its own DatabaseController
 * and closes and disposes it in finally, even when it throws.
 */
using System;
using System.Data;

namespace torraLia
{
    /// <summary>
    /// Reads the reservations of the booking module (reservation, reservationparticipant, booking tables).
    /// Reservation times are stored as 'yyyy-MM-dd HH:mm:ss' text.
    /// </summary>
    public class CReservationController
    {
        /// <summary>
        /// Fixed two-digit fields keep text order equal to time order: 09:00:00 sorts before
        /// 10:00:00.
        /// </summary>
        public const string TIMEFORMAT = "yyyy-MM-dd HH:mm:ss";

        public CReservationController()
        {
        }

        /// <summary>
        /// Throws when the reservation does not exist.
        /// </summary>
        public CReservation getReservation(long pReservationId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                DataTable lTable = rDBCtrl.getDataSet("SELECT * FROM reservation WHERE reservation_id = @p0", "reservations", pReservationId).Tables[0];
                if (lTable.Rows.Count == 0)
                {
                    throw new Exception("Reservation " + pReservationId + " not found");
                }
                DataRow lRow = lTable.Rows[0];
                // start_time and end_time are turned into text and then parsed. A NULL time
                // becomes empty text, and that, like any other text that is not a date, throws
                // FormatException.
                CReservation rReservation = new CReservation(Convert.ToInt64(lRow["reservation_id"]), lRow["name"].ToString(),
                    Convert.ToInt64(lRow["owner_user_id"]), Convert.ToDateTime(lRow["start_time"].ToString()), Convert.ToDateTime(lRow["end_time"].ToString()));
                // Comment is the only value set after the constructor, and it is taken from the
                // address_note column.
                rReservation.Comment = lRow["address_note"].ToString();
                return rReservation;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        /// <summary>
        /// The reservations a host owns that start within the period.
        /// </summary>
        public DataSet getReservationsForHost(long pHostId, DateTime pStart, DateTime pEnd)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Both bounds are inclusive and apply to start_time only, so a reservation that
                // starts before pStart but runs into the period is not returned.
                return rDBCtrl.getDataSet("SELECT reservation_id, name FROM reservation WHERE owner_user_id = @p0 AND start_time >= @p1 AND start_time <= @p2 ORDER BY start_time",
                    "reservations", pHostId, pStart.ToString(TIMEFORMAT), pEnd.ToString(TIMEFORMAT));
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public DataSet getBookedResourcesForReservation(long pReservationId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // The LEFT JOIN keeps bookings whose item row is missing; their resourcename is
                // then DBNull.
                return rDBCtrl.getDataSet("SELECT item.name AS resourcename, booking.amount AS bookingamount, booking.start_time AS bookingstart, booking.end_time AS bookingend " +
                    "FROM booking LEFT JOIN item ON booking.item_id = item.item_id WHERE booking.reservation_id = @p0 ORDER BY booking.start_time", "bookings", pReservationId);
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
    }

    /// <summary>
    /// Reads the guests booked on reservations.
    /// </summary>
    public class CReservationParticipantController
    {
        public CReservationParticipantController()
        {
        }

        /// <summary>
        /// Builds one entry for each reservation and participant pair: a reservation with three
        /// participants gives three entries with the same Id and times.
        /// </summary>
        public ReservationParticipantPool getReservationParticipantPool()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // The inner joins drop links whose reservation or participant row is missing. The
                // participant id is read back under the name pid.
                DataSet lDS = rDBCtrl.getDataSet("SELECT reservation.*, participant.participant_id AS pid, participant.firstname, participant.lastname, participant.company " +
                    "FROM reservationparticipant JOIN reservation ON reservationparticipant.reservation_id = reservation.reservation_id " +
                    "JOIN participant ON reservationparticipant.participant_id = participant.participant_id", "participants");
                ReservationParticipantPool rPool = new ReservationParticipantPool();
                foreach (DataRow lRow in lDS.Tables[0].Rows)
                {
                    CReservationParticipant lParticipant = new CReservationParticipant();
                    // Id holds the reservation id. The participant's own id goes into
                    // ParticipantId.
                    lParticipant.Id = Convert.ToInt64(lRow["reservation_id"]);
                    lParticipant.Title = lRow["name"].ToString();
                    lParticipant.OwnerId = Convert.ToInt64(lRow["owner_user_id"]);
                    // A NULL or malformed start or end time throws FormatException and aborts the
                    // whole pool.
                    lParticipant.StartDateTime = Convert.ToDateTime(lRow["start_time"].ToString());
                    lParticipant.EndDateTime = Convert.ToDateTime(lRow["end_time"].ToString());
                    lParticipant.ParticipantId = Convert.ToInt64(lRow["pid"]);
                    lParticipant.ParticipantFirstname = lRow["firstname"].ToString();
                    lParticipant.ParticipantLastname = lRow["lastname"].ToString();
                    lParticipant.ParticipantCompany = lRow["company"].ToString();
                    rPool.Add(lParticipant);
                }
                return rPool;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
    }
}
