using System;

namespace torraLia
{
	/// <summary>
	/// Holds the data of a guest.
	/// </summary>
	public class CGuest
	{
		// Fields
		private Int64 aID;
		private string aFirstname;
		private string aLastname;
		private string aCompany;
		private bool aDeleted;
		private bool aExternal;
		private string aEmail;
		private string aMobilePhone;
		private bool aAllowQuickRegistration;
		private byte[] aOldImage;
		/// <summary>
		/// This public field is the same store as the Image property.
		/// </summary>
		public System.Drawing.Image aImage;
		private string aNotificationAlert;
		/// <summary>
		/// NULLDATE stands for "no verification date".
		/// </summary>
		private DateTime aVerificationDate = evmeRo.Tools.NULLDATE;
		
		
		/// <summary>
		/// Id starts at -1 and External at true. MobilePhone stays null here, unlike the other text
		/// fields, which start empty.
		/// </summary>
		public CGuest()
		{
			// These go through the setters, so the auto-capitalize setting applies even here.
			Firstname = "";
			Lastname = "";
			Company = "";
			Email = "";
			Id = -1;
			External = true;
			NotificationAlert = "";
			VerificationDate = evmeRo.Tools.NULLDATE;
			AllowQuickRegistration = false;
		}

		/// <summary>
		/// Email is set to an empty string.
		/// </summary>
		public CGuest( Int64 pId, string pFirstname, string pLastname, string pCompany, string pMobilePhone)
			: this(pId, pFirstname,pLastname ,pCompany, "" , pMobilePhone)
		{
			
		}

		/// <summary>
		/// This is the guest constructor
		/// </summary>
		/// <param name="pId">The id of the guest.</param>
		/// <param name="pFirstname">The firstname of the guest.</param>
		/// <param name="pLastname">The lastname of the guest.</param>
		/// <param name="pEmail">The email of the guest.</param>
		/// <param name="pCompany">The company of the guest.</param>
		/// <param name="pMobilePhone">The mobile phone of the guest.</param>
		public CGuest(Int64 pId, string pFirstname, string pLastname, string pCompany, string pEmail, string pMobilePhone)
		{
			// The name setters may capitalize, so the stored names can differ from the arguments.
			// NotificationAlert stays null, and VerificationDate keeps its NULLDATE initializer.
			Firstname = pFirstname;
			Lastname = pLastname;
			Company = pCompany;
			Email = pEmail;
			Id = pId;
			MobilePhone = pMobilePhone;
			AllowQuickRegistration = false;
			Deleted = false;
			External = true;

		}


		/// <summary>
		/// This property holds the Firstname of the guest.
		/// </summary>
		public string Firstname
		{
			get{ return aFirstname;}
			set {
					// The setting is read on each set. Switching it later does not re-case names
					// that are already stored.
					if (ConfigurationController.clientConfig.aAutoCapitalizeName)
					{
						aFirstname = evmeRo.Tools.CapitalizeEachWord(value);}
					else
					{
						aFirstname = value ;
					}
				}
		}


		/// <summary>
		/// This property holds the Lastname of the guest.
		/// </summary>
		public string Lastname
		{
			get{ return aLastname;}
			set
				{
					if (ConfigurationController.clientConfig.aAutoCapitalizeName)
					{
						aLastname = evmeRo.Tools.CapitalizeEachWord(value);
					}
					else
					{
						aLastname = value ;
					}
				}
		}

		// Helper method
		public string Fullname()
		{
			// Capitalizes again at read time, so names stored while the setting was off still come
			// out capitalized once it is on.
			string fullName = Firstname + " " + Lastname;
			if (ConfigurationController.clientConfig.aAutoCapitalizeName)
			{
				return evmeRo.Tools.CapitalizeEachWord(fullName);
			}
			else
			{
				return  fullName ;
			}
		}

		// Helper method
		public string FullnameInReverse()
		{
			// Example: "Smith, John".
			string fullName = Lastname + ", " + Firstname ;
			if (ConfigurationController.clientConfig.aAutoCapitalizeName)
			{
				return evmeRo.Tools.CapitalizeEachWord(fullName);
			}
			else
			{
				return  fullName ;
			}
		}

		/// <summary>
		/// This property holds the Company of the guest.
		/// </summary>
		public string Company
		{
			get{ return aCompany;}
			set{ aCompany = value;}
		}

		/// <summary>
		/// This property holds the Email of the guest.
		/// </summary>
		public string Email
		{
			get{ return aEmail;}
			set{ aEmail = value;}
		}

		public string MobilePhone
		{
			get{ return aMobilePhone;}
			set{ aMobilePhone = value;}
		}

		/// <summary>
		/// This property holds the ID of the guest. The id is being used as a key between the 
		/// Guest and the GuestPool as well as a foreign key in the Series, and Badge.
		/// </summary>
		public Int64 Id
		{
			get{ return aID;}
			set{ aID = value;}
		}

		/// <summary>
		/// This property tell if the guest has been deleted
		/// </summary>
		public bool Deleted
		{
			get{ return aDeleted;}
			set{aDeleted = value;}
		}

		/// <summary>
		/// This property tell if the guest is an external guest
		/// </summary>
		public bool External
		{
			get{ return aExternal;}
			set{aExternal = value;}
		}


		public bool AllowQuickRegistration
		{
			get{ return aAllowQuickRegistration;}
			set{aAllowQuickRegistration = value;}
		}

		public byte[] OldImage
		{
			get{ return aOldImage;}
			set{aOldImage = value;}
		}

		public System.Drawing.Image Image
		{
			get{ return aImage;}
			set{aImage = value;}
		}

		public string NotificationAlert
		{
			get { return aNotificationAlert;  }
			set { aNotificationAlert = value; }
		}

		public DateTime VerificationDate
		{
			get { return aVerificationDate; }
			set { aVerificationDate = value; }
		}

	}
}
