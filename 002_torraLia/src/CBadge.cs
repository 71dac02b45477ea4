/*
 * Carries one badge record in memory: its links to host, participant, reservation, visit and
 * resource, the validity period, the printing and category settings, the Wi-Fi credentials and the
 * check-in state. It has no logic of its own. Every field is read and written through a matching
 * property, and the field defaults define what an unset badge looks like.
 */
using System;
using evmeRo;

namespace torraLia
{
	/// <summary>
	/// Holds the data of a badge: one registration of a guest with a host, from pre-registration to check-out.
	/// </summary>
	public class CBadge
	{
		/// <summary>
		/// The three states of a badge. Free/Given/Used and unknown/checkedin/checkedout are the same states
		/// under the names the scanner and the overview use, so they compare equal.
		/// </summary>
		public enum BadgeStatus
		{
			/// <summary>
			/// Each alias shares its number with one of these three, so a stored 1 cast to
			/// BadgeStatus equals InReg, Given and checkedin alike. A switch on State may name only
			/// one of them per value, because case labels with equal values do not compile.
			/// </summary>
			PreReg = 0, InReg = 1, OutReg = 2,
			Free = PreReg, Given = InReg, Used = OutReg,
			unknown = PreReg, checkedin = InReg, checkedout = OutReg
		}

		/// <summary>
		/// Declaration order gives SingleVisit 0, MultipleVisit 1 and AllTypes 2.
		/// </summary>
		public enum BadgeType { SingleVisit, MultipleVisit, AllTypes }

		private long aId;
		private long aReservationId;
		private long aHostId;
		private long aParticipantId;
		/// <summary>
		/// Strings start as empty text, not null, so callers can compare or concatenate them
		/// without a null check until a setter stores null.
		/// </summary>
		private string aAlternateHostName = "";
		/// <summary>
		/// Start and end dates begin at Tools.NULLDATE, so an unset date is detected by comparing
		/// with that value.
		/// </summary>
		private DateTime aBadgeStartDate = Tools.NULLDATE;
		private DateTime aBadgeEndDate = Tools.NULLDATE;
		private long aExpectedCheckInLocationId;
		private long aGuestCategoryId;
		private long aCardTypeId;
		private string aNote = "";
		private long aResourceId;
		private int aNumbPrintedCards;
		/// <summary>
		/// A new badge starts as PreReg, numeric value 0.
		/// </summary>
		private BadgeStatus aState = BadgeStatus.PreReg;
		private bool aRecurringGuest;
		private bool aShowOnInfoSystem;
		private bool aPrintCustomLabel;
		private string aCustomField = "";
		private int aGroupSize;
		private long aCurrentVisitId;
		private bool aRelatedToReservation;
		/// <summary>
		/// Unlike the other ids, which default to 0, an unset alternate layout company is -1. A
		/// test for "none" must therefore compare with -1.
		/// </summary>
		private long aAlternateLayoutCompanyId = -1;
		private string aWifiUser = "";
		private string aWifiPassword = "";

		public CBadge()
		{
		}

		public long Id { get { return aId; } set { aId = value; } }
		public long ReservationId { get { return aReservationId; } set { aReservationId = value; } }
		public long HostId { get { return aHostId; } set { aHostId = value; } }
		public long ParticipantId { get { return aParticipantId; } set { aParticipantId = value; } }
		public string AlternateHostName { get { return aAlternateHostName; } set { aAlternateHostName = value; } }
		public DateTime BadgeStartDate { get { return aBadgeStartDate; } set { aBadgeStartDate = value; } }
		public DateTime BadgeEndDate { get { return aBadgeEndDate; } set { aBadgeEndDate = value; } }
		public long ExpectedCheckInLocationId { get { return aExpectedCheckInLocationId; } set { aExpectedCheckInLocationId = value; } }
		public long GuestCategoryId { get { return aGuestCategoryId; } set { aGuestCategoryId = value; } }
		public long CardTypeId { get { return aCardTypeId; } set { aCardTypeId = value; } }
		public string Note { get { return aNote; } set { aNote = value; } }
		public long ResourceId { get { return aResourceId; } set { aResourceId = value; } }
		public int NumbPrintedCards { get { return aNumbPrintedCards; } set { aNumbPrintedCards = value; } }
		public BadgeStatus State { get { return aState; } set { aState = value; } }
		public bool RecurringGuest { get { return aRecurringGuest; } set { aRecurringGuest = value; } }
		public bool ShowOnInfoSystem { get { return aShowOnInfoSystem; } set { aShowOnInfoSystem = value; } }
		public bool PrintCustomLabel { get { return aPrintCustomLabel; } set { aPrintCustomLabel = value; } }
		public string CustomField { get { return aCustomField; } set { aCustomField = value; } }
		public int GroupSize { get { return aGroupSize; } set { aGroupSize = value; } }
		public long CurrentVisitId { get { return aCurrentVisitId; } set { aCurrentVisitId = value; } }
		public bool RelatedToReservation { get { return aRelatedToReservation; } set { aRelatedToReservation = value; } }
		public long AlternateLayoutCompanyId { get { return aAlternateLayoutCompanyId; } set { aAlternateLayoutCompanyId = value; } }
		public string WifiUser { get { return aWifiUser; } set { aWifiUser = value; } }
		public string WifiPassword { get { return aWifiPassword; } set { aWifiPassword = value; } }
	}
}
