/*
 * Holds one row of the registration view: reservation and badge ids, planned start and end,
 * check-in and check-out times, host, guest, company, title and state. RegistrationRowPool keeps
 * these rows in a public ArrayList with its own enumerator. CRegistrationComparer sorts them by
 * Hostname, Guestname or CheckOutDate in either direction. Date fields hold Tools.NULLDATE until
 * set.
 */
using System;
using System.Collections;
using evmeRo;


namespace torraLia
{
	/// <summary>
	/// This is a helper object for the Regitrations
	/// </summary>
	public class CRegistrationRow
	{
        private bool aIsReservation;
        private Int64 aReservationId;
        private Int64 aBadgeId;
        /// <summary>
        /// Not set by the full constructor; it stays 0 unless assigned afterwards.
        /// </summary>
        private Int64 aParticipantId;

        /// <summary>
        /// Unset dates hold Tools.NULLDATE, so callers can test them against that value.
        /// </summary>
        private DateTime aStartDate = Tools.NULLDATE;
        private DateTime aEndDate = Tools.NULLDATE;
        private DateTime aCheckInDate = Tools.NULLDATE;
        private DateTime aCheckOutDate = Tools.NULLDATE;

        private string aHostname;
		private string aGuestname;
		private string aCompany;
		private string aTitle;
        /// <summary>
        /// Not set by either constructor; null until assigned.
        /// </summary>
        private string aState;


        public CRegistrationRow(bool pIsReservation, Int64 pReservationId, Int64 pBadgeId, 
            DateTime pStartDate, DateTime pEndDate, DateTime pCheckInDate, DateTime pCheckOutDate,
            string pHostname, string pGuestname, string pComany, string pTitle)
		{
            IsReservation = pIsReservation;
            ReservationId = pReservationId;
            BadgeId = pBadgeId;
            StartDate = pStartDate ;
            EndDate = pEndDate;
            CheckInDate = pCheckInDate;
            CheckOutDate = pCheckOutDate;
			Hostname = pHostname;
            Guestname = pGuestname;
            Company = pComany;
			Title = pTitle;
		}
        public CRegistrationRow()
        { }

        public bool IsReservation
        {
            get{ return aIsReservation;}
            set{ aIsReservation = value;}
        }

        public Int64 ReservationId
        {
            get{ return aReservationId;}
            set{ aReservationId = value;}
        }

        public Int64 BadgeId
        {
            get{ return aBadgeId;}
            set{ aBadgeId = value;}
        }
        public Int64 ParticipantId
        {
            get{ return aParticipantId;}
            set{ aParticipantId = value;}
        }

        public string Hostname
		{
			get{ return aHostname;}
			set{ aHostname = value;}
		}

        public string Guestname
        {
            get{ return aGuestname;}
            set{ aGuestname = value;}
        }

        public string Company
        {
            get{ return aCompany;}
            set{ aCompany = value;}
        }

		public string Title
		{
			get{ return aTitle;}
			set{ aTitle = value;}
		}

        public DateTime StartDate
        {
            get { return aStartDate ;}
            set { aStartDate = value; }
        }

        public DateTime EndDate
        {
            get { return aEndDate; }
            set { aEndDate = value; }
        }

        public DateTime CheckInDate
        {
            get { return aCheckInDate; }
            set { aCheckInDate = value; }
        }

        public DateTime CheckOutDate
        {
            get { return aCheckOutDate; }
            set { aCheckOutDate = value; }
        }
        public string State
        {
            get { return aState; }
            set { aState = value; }
        }
    }

	/// <summary>
	/// Collection of CRegistrationRow objects.
	/// </summary>
	public class RegistrationRowPool : IEnumerable
	{
		/// <summary>
		/// Public, so code can add or remove entries directly without going through Add and Remove.
		/// </summary>
		public ArrayList aRegistrationRowPool;
		
		public RegistrationRowPool()
		{
			aRegistrationRowPool = new ArrayList();
		}

		/// <summary>
		/// This method adds CRegistrationRow to the ArrayList.
		/// </summary>
		/// <param name="pRegistrationRow">CRegistrationRow to be added.</param>
        public void Add(CRegistrationRow pRegistrationRow)
		{
            aRegistrationRowPool.Add(pRegistrationRow);
		}

		/// <summary>
		/// This method enables us to delete CRegistrationRow from the ArrayList.
		/// </summary>
		/// <param name="pRegistrationRow">CRegistrationRow to be deleted.</param>
        public void Remove(CRegistrationRow pRegistrationRow)
		{
			// ArrayList.Remove drops the first entry equal to the argument, which is reference
			// equality for this class; an absent row is ignored.
			aRegistrationRowPool.Remove(pRegistrationRow);
		}

		
		public IEnumerator GetEnumerator()
		{
            // Each call returns a new enumerator positioned before the first row.
            return new RegistrationRowPoolEnumerator(this);
		}
	}


	/// <summary>
	/// <c>RegistrationRowPoolEnumerator</c> is an Enumerator class which enables us to iterate through
	/// the RegistrationRowPool using the foreach function in Csharp. It implements the IEnumerator
	/// methods which allows us to do it.
	/// </summary>
	class RegistrationRowPoolEnumerator : IEnumerator
    {
        private int position = -1;

        private RegistrationRowPool aRegistrationRowPool;

        public RegistrationRowPoolEnumerator( RegistrationRowPool pRegistrationRowPool )
		{	aRegistrationRowPool = pRegistrationRowPool;			}

		public bool MoveNext()
		{
            // The live Count is read on every step, so rows added during a foreach are visited
            // too.
            if (position < aRegistrationRowPool.aRegistrationRowPool.Count - 1)
            {
                position++;
				return true;
			}
			else
			{   return false;		}

		}

		public void Reset()
		{ position = -1; 	}

		/// <summary>
		/// Reading Current before the first MoveNext (position -1) or after the last row makes the
		/// ArrayList indexer throw.
		/// </summary>
		public Object Current
        { get { return aRegistrationRowPool.aRegistrationRowPool[position]; }			}
	}



	public class CRegistrationComparer : IComparer
	{
		public string aSortBy ;
		public SortDirection aSortDirection;

		public CRegistrationComparer(string pSortBy ,SortDirection pSortDirection)
		{
			aSortBy = pSortBy;
			aSortDirection = pSortDirection;
		}
		public int Compare(Object x, Object y)
		{
			CRegistrationRow lRegistration1 = (CRegistrationRow)x;
			CRegistrationRow lRegistration2 = (CRegistrationRow)y;

			int i = 0;

			// Any other aSortBy value leaves i at 0, so every pair compares equal and
			// ArrayList.Sort may leave the rows in any order.
			if (aSortBy == "Hostname")
			{
					// CaseInsensitiveComparer ignores case and sorts a null name before any
					// string.
					i = new CaseInsensitiveComparer().Compare (lRegistration1.Hostname, lRegistration2.Hostname );
			}
			if (aSortBy == "Guestname")
			{
				i = new CaseInsensitiveComparer().Compare (lRegistration1.Guestname, lRegistration2.Guestname );
			}
			if (aSortBy == "CheckOutDate")
            {
                // Rows never checked out carry Tools.NULLDATE and sort by that value like any
                // other date.
                i = DateTime.Compare(lRegistration1.CheckOutDate, lRegistration2.CheckOutDate);
			}


			// Descending order negates the result: for hosts "anna" and "Bo", i is negative, so
			// ascending puts anna first and descending puts Bo first.
			return aSortDirection == SortDirection.Descending ? -i : i;
		}
	}
}
