using System;
using System.Collections;


namespace torraLia
{
	/// <summary>
	/// This is a helper object for the Registrations
	/// </summary>
	public class CPreRegistration
	{
        private bool aIsReservation;
        private Int64 aReservationId;
        private Int64 aBadgeId;
        private Int64 aParticipantId;

        private DateTime aStartDate ;
        private DateTime aEndDate ;
        
		private string aHostname;
        private string aGuestname;
        private string aCompany;
        private string aTitle;


        /// <summary>
        /// ParticipantId is not set and stays 0. The dates have no initializer, so unset dates are
        /// DateTime.MinValue, not NULLDATE.
        /// </summary>
        public CPreRegistration(bool pIsReservation, Int64 pReservationId, Int64 pBadgeId , DateTime pStartDate, DateTime pEndDate, string pHostname, string pGuestname, string pComany, string pTitle)
		{
            IsReservation = pIsReservation;
            ReservationId = pReservationId;
            BadgeId = pBadgeId;
            StartDate = pStartDate;
            EndDate = pEndDate;
			Hostname = pHostname;
            Guestname = pGuestname;
            Company = pComany;
			Title = pTitle;
		}

        /// <summary>
        /// Leaves every field at its default: nulls, zeros, false and DateTime.MinValue.
        /// </summary>
        public CPreRegistration()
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
            get { return aStartDate; }
            set { aStartDate = value; }
        }

        public DateTime EndDate
        {
            get { return aEndDate; }
            set { aEndDate = value; }
        }

    }

	/// <summary>
	/// Collection of CPreRegistration objects.
	/// </summary>
	public class PreRegistrationPool : IEnumerable
	{
		/// <summary>
		/// Holds CPreRegistration items, added through Add.
		/// </summary>
		public ArrayList aPreRegistrationPool;
		
		public PreRegistrationPool()
		{
			aPreRegistrationPool = new ArrayList();
		}

		/// <summary>
		/// This method adds CPreRegistration to the ArrayList.
		/// </summary>
		/// <param name="pPreRegistration">CPreRegistration to be added.</param>
        public void Add(CPreRegistration pPreRegistration)
		{
            aPreRegistrationPool.Add(pPreRegistration);
		}

		/// <summary>
		/// This method enables us to delete CPreRegistration from the ArrayList.
		/// </summary>
		/// <param name="pPreRegistration">CPreRegistration to be deleted.</param>
        public void Remove(CPreRegistration pPreRegistration)
		{
			aPreRegistrationPool.Remove(pPreRegistration);
		}

		
		public IEnumerator GetEnumerator()
		{
            return new PreRegistrationPoolEnumerator(this);
		}
	}


	/// <summary>
	/// <c>PreRegistrationPoolEnumerator</c> is an Enumerator class which enables us to iterate through
	/// the PreRegistrationPool using the foreach function in Csharp. It implements the IEnumerator
	/// methods which allows us to do it.
	/// </summary>
	class PreRegistrationPoolEnumerator : IEnumerator
    {
        /// <summary>
        /// -1 means before the first item. Current is valid only after MoveNext has returned true.
        /// </summary>
        private int position = -1;

        private PreRegistrationPool aPreRegistrationPool;

        public PreRegistrationPoolEnumerator(PreRegistrationPool pPreRegistrationPool)
		{	aPreRegistrationPool = pPreRegistrationPool;			}

		public bool MoveNext()
		{
            // Count is read on every call, so items added during enumeration are also visited.
            if (position < aPreRegistrationPool.aPreRegistrationPool.Count - 1)
            {
                position++;
				return true;
			}
			else
			{   return false;		}

		}

		public void Reset()
		{ position = -1; 	}

		public Object Current
        { get { return aPreRegistrationPool.aPreRegistrationPool[position]; }			}
	}
}
