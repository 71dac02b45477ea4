/*
 * Carries one visit of a badge in memory: which host and location handled check-in and check-out,
 * when each happened, and whether email and SMS notification apply. It is only fields and
 * properties. A fresh CVisit has every id at 0, both dates at Tools.NULLDATE and both notification
 * flags false.
 */
using System;
using evmeRo;

namespace torraLia
{
	/// <summary>
	/// One visit of a badge: check-in and check-out. VisitId 0 is "not found"; NULLDATE is "not yet".
	/// </summary>
	public class CVisit
	{
		private long aVisitId;
		private long aBadgeId;
		private long aHostCheckInId;
		private long aHostCheckOutId;
		private long aLocationCheckInId;
		private long aLocationCheckOutId;
		/// <summary>
		/// Both dates start at Tools.NULLDATE. Whether a check-in or check-out has been recorded is
		/// therefore found by comparing with that value, not with a default DateTime.
		/// </summary>
		private DateTime aCheckInDate = Tools.NULLDATE;
		private DateTime aCheckOutDate = Tools.NULLDATE;
		/// <summary>
		/// Both flags start false until a caller sets them.
		/// </summary>
		private bool aEmailNotification;
		private bool aSMSNotification;

		public CVisit()
		{
		}

		public long VisitId { get { return aVisitId; } set { aVisitId = value; } }
		public long BadgeId { get { return aBadgeId; } set { aBadgeId = value; } }
		public long HostCheckInId { get { return aHostCheckInId; } set { aHostCheckInId = value; } }
		public long HostCheckOutId { get { return aHostCheckOutId; } set { aHostCheckOutId = value; } }
		public long LocationCheckInId { get { return aLocationCheckInId; } set { aLocationCheckInId = value; } }
		public long LocationCheckOutId { get { return aLocationCheckOutId; } set { aLocationCheckOutId = value; } }
		public DateTime CheckInDate { get { return aCheckInDate; } set { aCheckInDate = value; } }
		public DateTime CheckOutDate { get { return aCheckOutDate; } set { aCheckOutDate = value; } }
		public bool EmailNotification { get { return aEmailNotification; } set { aEmailNotification = value; } }
		public bool SMSNotification { get { return aSMSNotification; } set { aSMSNotification = value; } }
	}
}
