using System;
using System.Collections;


namespace torraLia{
	/// <summary>Holds data about a reservation (notice participants not included in this class)</summary>
	public class CReservation{
		
		private Int64 aID;
		private string aTitle;
		private Int64 aOwnerId;
		private string aComment;
		private DateTime aStartDateTime;
		private DateTime aEndDateTime;

		/// <summary>Construtor for the reservation object</summary>
		public CReservation() {
			Title = "";
			Comment = "";
			Id = -1;
			OwnerId = -1;
			
			StartDateTime = DateTime.Now;
			EndDateTime = DateTime.Now;
			
		}

		/// <summary>Construtor for the reservation object</summary>
		/// <param name="pId">id (from Db)</param>
		/// <param name="pTitle">Title fo the reservation</param>
		public CReservation(Int64 pId, string pTitle, Int64 pOwnerId, DateTime pStart, DateTime pEnd) {
			this.Id = pId;
			this.Title = pTitle;
			this.OwnerId = pOwnerId;
			this.StartDateTime = pStart;
			this.EndDateTime = pEnd;
		}

		/// <summary>get/set Id</summary>
		public Int64 Id{
			get{
				return aID;
			}
			set{
				aID = value;
			}
		}

		/// <summary>get/set Title</summary>
		public string Title{
			get{
				return aTitle;
			}
			set{
				aTitle = value;
			}
		}

		/// <summary>get/set Comment</summary>
		public string Comment{
			get{
				return aComment;
			}
			set{
				aComment = value;
			}
		}
		/// <summary>get/set OwnerId</summary>
		public Int64 OwnerId{
			get{
				return aOwnerId;
			}
			set{
				aOwnerId = value;
			}
		}

		/// <summary>get/set StartDateTime</summary>
		public DateTime StartDateTime{
			get{
				return aStartDateTime;
			}
			set{
				aStartDateTime = value;
			}
		}

		/// <summary>get/set EndDateTime</summary>
		public DateTime EndDateTime{
			get{
				return aEndDateTime;
			}
			set{
				aEndDateTime = value;
			}
		}
	} 

	/// <summary>Holds data about a participant attending the reservation</summary>
	public class CReservationParticipant : CReservation {
		private Int64 aParticipantId;
		private string aParticipantFirstname;
		private string aParticipantLastname;
		private string aParticipantCompany;

		/// <summary>Default constructor</summary>
		public CReservationParticipant(){
			
		}

		/// <summary>property ParticipantId</summary>
		public Int64 ParticipantId{
			get{
				return aParticipantId;
			}
			set{
				aParticipantId = value;
			}
		}

		/// <summary>property ParticipantFirstname</summary>
		public string ParticipantFirstname{
			get{
				return aParticipantFirstname;
			}
			set{
				aParticipantFirstname = value;
			}
		}

		/// <summary>property ParticipantLastname</summary>
		public string ParticipantLastname{
			get{
				return aParticipantLastname;
			}
			set{
				aParticipantLastname = value;
			}
		}

		/// <summary>property ParticipantCompany</summary>
		public string ParticipantCompany{
			get{
				return aParticipantCompany;
			}
			set{
				aParticipantCompany = value;
			}
		}

	}


	/// <summary>This class holds a pool of CReservationParticipant objects</summary>
	public class ReservationParticipantPool : IEnumerable {
		public ArrayList aReservationParticipantPool;

		/// <summary>Default constructor</summary>
		public ReservationParticipantPool(){
			aReservationParticipantPool = new ArrayList();			
		}

		/// <summary>Adds an object to the pool</summary>
		/// <param name="pReservationParticipant">The ReservationParticipant objecto to be added</param>
		public void Add(CReservationParticipant pReservationParticipant){
			aReservationParticipantPool.Add(pReservationParticipant);			
		}

		/// <summary>Removes an object to the pool</summary>
		/// <param name="pReservationParticipant">The ReservationParticipant objecto to be removed</param>
		public void Remove(CReservationParticipant pReservationParticipant){
			aReservationParticipantPool.Remove(pReservationParticipant);
		}
		/// <summary>Implementing enumerator</summary>
		/// <returns>An Enumerater for the class</returns>
		public IEnumerator GetEnumerator(){
			return new ReservationParticipantPoolEnumerator(this);
			
		}
	}

	/// <summary>This class is an enumerator used in the ReservationParticipantPool class</summary>
	class ReservationParticipantPoolEnumerator : System.Collections.IEnumerator {
		ReservationParticipantPool aReservationParticipantPool;
		int position = -1;

		/// <summary>Default constructor to the enumerator</summary>
		/// <param name="pReservationParticipantPool">The ReservationParticipantPool object to be enumerated</param>
		public ReservationParticipantPoolEnumerator(ReservationParticipantPool pReservationParticipantPool) {
			aReservationParticipantPool = pReservationParticipantPool;
		}	

		/// <summary>implementing enumerator interface</summary>
		/// <returns>boolean</returns>
		public bool MoveNext(){
			// Position starts at -1, so the first MoveNext moves to index 0; an empty pool returns
			// false at once.
			if (position < (aReservationParticipantPool.aReservationParticipantPool.Count - 1) ){
				position++;
				return true;
			}
			else{
				return false;
			}
		}

		/// <summary>implementing enumerator interface</summary>
		public void Reset(){
			position = -1;
		}

		/// <summary>implementing enumerator interface</summary>
		public object Current{
			// Reading Current before MoveNext or after it has returned false throws, because
			// position is then -1 or past the end.
			get{return aReservationParticipantPool.aReservationParticipantPool[position];}
		}
	}


	/// <summary>This class holds a pool of Reservation objects</summary>
	public class ReservationPool : IEnumerable {
		public ArrayList aReservationPool;

		/// <summary>Default constructor</summary>
		public ReservationPool(){
			aReservationPool = new ArrayList();			
		}

		/// <summary>Adds an object to the pool</summary>
		/// <param name="pReservation">The Reservation objecto to be added</param>
		public void Add(CReservation pReservation){
			aReservationPool.Add(pReservation);			
		}

		/// <summary>Removes an object to the pool</summary>
		/// <param name="pReservation">The Reservation objecto to be removed</param>
		public void Remove(CReservation pReservation){
			aReservationPool.Remove(pReservation);
		}
		/// <summary>Implementing enumerator</summary>
		/// <returns>An Enumerater for the class</returns>
		public IEnumerator GetEnumerator(){
			return new ReservationPoolEnumerator(this);
			
		}
	}

	/// <summary>This class is an enumerator used in the ReservationPool class</summary>
	class ReservationPoolEnumerator : System.Collections.IEnumerator {
		ReservationPool aReservationPool;
		int position = -1;

		/// <summary>Default constructor to the enumerator</summary>
		/// <param name="pReservationPool">The Reservationpool object to be enumerated</param>
		public ReservationPoolEnumerator(ReservationPool pReservationPool) {
			aReservationPool = pReservationPool;
		}	

		/// <summary>implementing enumerator interface</summary>
		/// <returns>boolean</returns>
		public bool MoveNext(){
			if (position < (aReservationPool.aReservationPool.Count - 1) ){
				position++;
				return true;
			}
			else{
				return false;
			}
		}

		/// <summary>implementing enumerator interface</summary>
		public void Reset(){
			position = -1;
		}

		/// <summary>implementing enumerator interface</summary>
		public object Current{
			get{return aReservationPool.aReservationPool[position];}
		}
	}
}
