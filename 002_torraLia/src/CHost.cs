/*
 * Carries one host's name, contact details, login, notification switches, department, location and
 * company in memory. Fullname joins the first and last name. A fresh CHost has all three ids at
 * -1, every string empty, IsActive true and both suppress flags false.
 */
using System;

namespace torraLia
{
	/// <summary>
	/// Holds the data of a host (an employee guests visit). Id -1 is the empty host.
	/// </summary>
	public class CHost
	{
		private long aId = -1;
		private string aFirstname = "";
		private string aLastname = "";
		private string aInitials = "";
		private string aEmail = "";
		private string aPhone = "";
		private string aMobilePhone = "";
		private string aLogin = "";
		private bool aIsActive = true;
		private bool aSuppressEmailNotification;
		private bool aSuppressSMSNotification;
		private string aDepartment = "";
		private long aLocationId = -1;
		/// <summary>
		/// CompanyId is an int while the other ids are long, the same type as
		/// HostNameAndID.aCompanyID.
		/// </summary>
		private int aCompanyId = -1;

		public CHost()
		{
		}

		/// <summary>
		/// Only these five fields are set. The rest keep their defaults, so IsActive stays true and
		/// LocationId and CompanyId stay -1.
		/// </summary>
		public CHost(long pId, string pFirstname, string pLastname, string pInitials, string pMobilePhone)
		{
			Id = pId;
			Firstname = pFirstname;
			Lastname = pLastname;
			Initials = pInitials;
			MobilePhone = pMobilePhone;
		}

		/// <summary>
		/// One space is always inserted: first name "A" and last name "B" give "A B", and an empty
		/// first name gives " B".
		/// </summary>
		public string Fullname()
		{
			return Firstname + " " + Lastname;
		}

		public long Id { get { return aId; } set { aId = value; } }
		public string Firstname { get { return aFirstname; } set { aFirstname = value; } }
		public string Lastname { get { return aLastname; } set { aLastname = value; } }
		public string Initials { get { return aInitials; } set { aInitials = value; } }
		public string Email { get { return aEmail; } set { aEmail = value; } }
		public string Phone { get { return aPhone; } set { aPhone = value; } }
		public string MobilePhone { get { return aMobilePhone; } set { aMobilePhone = value; } }
		public string Login { get { return aLogin; } set { aLogin = value; } }
		public bool IsActive { get { return aIsActive; } set { aIsActive = value; } }
		public bool SuppressEmailNotification { get { return aSuppressEmailNotification; } set { aSuppressEmailNotification = value; } }
		public bool SuppressSMSNotification { get { return aSuppressSMSNotification; } set { aSuppressSMSNotification = value; } }
		public string Department { get { return aDepartment; } set { aDepartment = value; } }
		public long LocationId { get { return aLocationId; } set { aLocationId = value; } }
		public int CompanyId { get { return aCompanyId; } set { aCompanyId = value; } }
	}
}
