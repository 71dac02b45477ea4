/*
 * Runs SQL against the database through a fresh DatabaseController per call. It lists items not
 * held by an 'in' badge, lists one day's reservation guests with their hosts, purges old badge,
 * visit and participant rows, and executes caller-supplied statements. Each method runs its
 * statements and closes and disposes the controller in a finally block, rethrowing any exception
 * unchanged. The component plumbing only creates an empty container that is disposed with this
 * component.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using evmeRo;


namespace torraLia
{
	/// <summary>
	/// Database queries for resources, guest lists and database maintenance.
	/// </summary>
	public class CAdvancedDataController : System.ComponentModel.Component
	{
		/// <summary>
		/// Created by InitializeComponent and disposed only from Dispose(true).
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Adding itself to the container lets that container dispose this component along with its
		/// other members.
		/// </summary>
		public CAdvancedDataController(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

        public CAdvancedDataController()
        {
            InitializeComponent();
        }

        
		/// <summary>
		/// The child container is disposed only when called from code (disposing true); the
		/// finalizer path skips managed objects and goes straight to the base class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		public DataSet getAllAvailableResources()
		{
			DatabaseController c = new DatabaseController();

			// Deleted items are excluded, and so is any item joined to a badge whose state is
			// 'in'; the remaining rows come back sorted by name in a table called "resources".
			string sql= "SELECT * FROM item " +
													"WHERE deleted = 0 " +
													"AND item_id NOT IN (" +
																			"SELECT item.item_id " +
																			"FROM item,badge " + 
																			"WHERE item.item_id = badge.item_id " +
																			"AND badge.state = 'in')" +
													"ORDER BY name";
			try
			{
				return c.getDataSet( sql , "resources");

			}
			catch( System.Exception ) 
			{
				// A bare throw keeps the original stack trace, and the finally block still runs
				// before the exception leaves.
				throw; 
			}
			finally 
			{
				// Runs on success and on failure, so a connection never stays open past the call.
				c.closeConnection();
				c.Dispose();
			}
		}
        /// <summary>
        /// Get the current visitors and the associated host
        /// </summary>
        public DataSet getGuestListAndHosts(DateTime pStartTime)
        {
            DatabaseController c = new DatabaseController();
            string sql;

           

            try
            {
                // Only the date part of pStartTime reaches the SQL: both bounds use the same day,
                // written with the invariant culture. start_time must be strictly after 00:00:00
                // and end_time strictly before 23:59:00, so a reservation starting exactly at
                // midnight or ending at 23:59:30 is not listed. The right join keeps links without
                // a participant row; the Is Not Null test then drops links without a reservation.
                sql =  "SELECT Reservation.name as Arrangement, (AppUser.Firstname [CONCATOPERATOR] ' ' [CONCATOPERATOR] Appuser.Lastname) as Arrangør, (Participant.firstname [CONCATOPERATOR] ' ' [CONCATOPERATOR] Participant.lastname) as Gæst, Participant.company as Firma, reservation.start_time as start_time, reservation.address_note " +
                        "FROM ((Participant RIGHT JOIN ReservationParticipant ON Participant.participant_id = ReservationParticipant.participant_id) LEFT JOIN Reservation ON ReservationParticipant.reservation_id = Reservation.reservation_id) LEFT JOIN AppUser ON Reservation.owner_user_id = AppUser.user_id " +
                        "WHERE (((Reservation.reservation_id) Is Not Null)) AND  reservation.start_time > '" + pStartTime.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture) + "' " +
                        "AND  reservation.end_time < '" + pStartTime.ToString("yyyy-MM-dd 23:59:00", CultureInfo.InvariantCulture) + "' " +
                        "ORDER BY  reservation.start_time, reservation.name";
                

                // The caller reads the rows from the table named "participants".
                DataSet ds = c.getDataSet(sql, "participants");

                return ds;
            }
            catch
            {
                throw;
            }
            finally
            {
                c.closeConnection();
                c.Dispose();
            }
        }

        /// <summary>
        /// Cleanup the database
        /// </summary>
        public void CleanupDatabase(DateTime dateLimit)
        {
            // The order matters: badges go first, so the visit and participant deletes below see
            // the already-reduced badge table. Run in reverse, visits of badges removed in this
            // call would survive until a later cleanup.
            DatabaseController c = new DatabaseController();
            try
            {
                //Delete from badge Where end_date < dateLimit
                string sql = "DELETE FROM badge WHERE end_date < " + dateLimit.ToString("yyyyMMddHHmmss");
                // The limit is written unquoted as a 14-digit number, so end_date is compared
                // numerically in yyyyMMddHHmmss form. A limit at 14:05:09 becomes a value ending
                // in 140509, and only badges ending strictly before it are deleted.
                c.executeNoneQuery(sql);

                //Delete from badge where participant_id is Null
                sql = "DELETE FROM badge WHERE participant_id is null";
                c.executeNoneQuery(sql);


                //Delete from Visit where badge_id not in (select id from badge)
                sql = "DELETE FROM visit WHERE badge_id not in (select id from badge)";
                // Removes visits whose badge no longer exists, including those whose badges were
                // deleted by the two statements above.
                c.executeNoneQuery(sql);


                //Delete from participant where participant_id not in (select participant_id from badge)
                sql = "DELETE FROM participant WHERE participant_id not in (select participant_id from badge) AND participant_id not in (select participant_id from reservationparticipant)";
                // Removes every participant without a remaining badge, including participants that
                // never had one, unless a reservation still names them.
                c.executeNoneQuery(sql);

            }
            catch
            {
                throw;
            }
            finally
            {
                c.closeConnection();
                c.Dispose();
            }
        }
        /// <summary>
        /// Update the talleRel database
        /// </summary>
        public void UpdateDatabase(string pSQL)
        {
            // Runs the caller's statement verbatim and returns nothing, so the affected-row count
            // is not reported.
            DatabaseController c = new DatabaseController();
            try
            {
                c.executeNoneQuery(pSQL);
            }
            catch
            {
                throw;
            }
            finally
            {
                c.closeConnection();
                c.Dispose();
            }
        }
        

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
