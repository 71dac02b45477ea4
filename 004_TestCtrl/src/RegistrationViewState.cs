/*
 * Holds the registration screen's working state: the form mode, the visit status, a known-guest
 * flag, the current and previous host, guest and badge, the visit, a linked reservation id and the
 * viewed day. Each property simply reads or writes its private field. ViewDay and aViewDay are
 * both public and share one value. A new instance starts in PreReg mode with reservation id 0.
 */
using System;

namespace TestCtrl
{
	public class RegistrationViewState
	{
		/// <summary>
		/// The values 0, 1 and 2 are fixed explicitly, so the int value for each mode stays the
		/// same if the order of the names changes.
		/// </summary>
		public enum FormModes
		{
			PreReg	=	0,
			InReg	=	1,
			OutReg	=	2
		};

		public FormModes					aFormMode;
		public torraLia.CBadge.BadgeStatus	aVisitStatus;
		public bool							aKnownGuest;


		public int							aLastGuestCategory=0;
		public int							aLastCardType=0;
	
	
		private torraLia.CHost aHost;
		private torraLia.CHost aLastHost;
		private torraLia.CGuest aGuest;
		private torraLia.CBadge aBadge;
		private torraLia.CBadge aLastBadge;
		private torraLia.CVisit aVisit;
		private torraLia.CGuest aLastGuest;
		/// <summary>
		/// The value is 0 until a caller sets ReservationId. The constructor also assigns 0.
		/// </summary>
		private long aReservationId = 0;

		public DateTime aViewDay;

		public RegistrationViewState()
		{
			aFormMode=FormModes.PreReg;
			aReservationId=0;
		}

		public System.DateTime ViewDay
		{
			get{return aViewDay;}
			set{aViewDay=value;}
		}
		public torraLia.CHost Host
		{
			get{ return aHost;}
			set{ aHost = value;}
		}
		public torraLia.CHost LastHost
		{
			get{ return aLastHost;}
			set{ aLastHost = value;}
		}
		public torraLia.CVisit Visit
		{
			get{ return aVisit;}
			set{ aVisit = value;}
		}
		public torraLia.CGuest Guest
		{
			get{ return aGuest;}
			set{ aGuest = value;}
		}
		public torraLia.CGuest LastGuest
		{
			get{ return aLastGuest;}
			set{ aLastGuest = value;}
		}
		public torraLia.CBadge Badge
		{
			get{ return aBadge;}
			set{ aBadge = value;}
		}
		public torraLia.CBadge LastBadge
		{
			get{ return aLastBadge;}
			set{ aLastBadge = value;}
		}
		public long ReservationId
		{
			get{ return aReservationId;}
			set{ aReservationId = value;}
		}
	}
}
