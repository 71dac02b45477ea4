using System;
using System.Data;
using evmeRo;

namespace torraLia
{
	/// <summary>
	/// The licence the program runs with. new CLicense() is the unregistered licence: not valid, no feature
	/// enabled, and the host and location limits of an unregistered install.
	/// </summary>
	public class CLicense
	{
		public enum Feature
		{
			BADGE_PRINTING, PERSON_TYPE_PRINTING, PRINT_MULTIPLE_BADGES, MULTIPLECOMPANIES, MultipleCompanies = MULTIPLECOMPANIES,
			SMSNOTIFICATION, AlertWL, OshaVerification, BarcodeScannerSupport, SettingsPassword, FEATURE_ADVANCEDCHECKIN,
			FEATURE_DATABASECLEANUP, FEATURE_SMS, FEATURE_EMAIL_NOTIFICATION, FEATURE_ROM_INTEGRATION, FEATURE_SAFETY_MODULE,
			FEATURE_CUSTOMER_PRINTTEMPLATE, FEATURE_STANDARD
		}

		public const long UNREGISTERED_MAX_HOSTS = 25;
		public const long UNREGISTERED_MAX_LOCATIONS = 2;

		private DateTime aKeyDate = Tools.NULLDATE;

		public CLicense()
		{
		}

		public bool IsValid { get { return false; } }
		public bool IsUnregistered { get { return true; } }
		public bool IsFree { get { return false; } }
		public bool IsEnterpriseEdition { get { return false; } }
		public string LicenseKey { get { return ""; } }
		public string CompanyName { get { return ""; } }
		public DateTime ExpireDate { get { return DateTime.MaxValue; } }
		public DateTime KeyDate { get { return aKeyDate; } set { aKeyDate = value; } }
		public long MaxHosts { get { return UNREGISTERED_MAX_HOSTS; } }
		public long MaxLocations { get { return UNREGISTERED_MAX_LOCATIONS; } }

		public bool FeatureEnabled(Feature pFeature)
		{
			return false;
		}

		public string LicensText()
		{
			return "NOT REGISTERED";
		}
	}

	/// <summary>
	/// Reads and stores the licence key. The key scheme is not part of this program, so every key is refused.
	/// </summary>
	public class CLicenseController
	{
		public const string LICENSE_FIELD = "PNG_LicenseKey";

		public CLicenseController()
		{
		}

		/// <summary>
		/// The licence stored in the database. Throws DatabaseException when the database fails, and
		/// another exception when no licence is stored or the stored key is refused.
		/// </summary>
		public CLicense getLicense()
		{
			DatabaseController lDB = new DatabaseController();
			try
			{
				DataTable lKey = lDB.getDataSet("SELECT fieldvalue FROM configuration WHERE fieldname = @p0", "license", LICENSE_FIELD).Tables[0];
				if (lKey.Rows.Count == 0)
				{
					throw new Exception("No licence stored");
				}
				return MakeLicenseFromLicenseString(lKey.Rows[0]["fieldvalue"].ToString());
			}
			finally
			{
				lDB.closeConnection();
				lDB.Dispose();
			}
		}

		public void saveLicense(CLicense pLicense)
		{
			DatabaseController lDB = new DatabaseController();
			try
			{
				lDB.executeNoneQuery("DELETE FROM configuration WHERE fieldname = @p0", LICENSE_FIELD);
				lDB.executeNoneQuery("INSERT INTO configuration (fieldname, fieldvalue, deleted) VALUES (@p0, @p1, 0)", LICENSE_FIELD, pLicense.LicenseKey);
			}
			finally
			{
				lDB.closeConnection();
				lDB.Dispose();
			}
		}

		/// <summary>
		/// Refuses every key with LicenseKeyException: no key is accepted by this build.
		/// </summary>
		public static CLicense MakeLicenseFromLicenseString(string pLicenseKey)
		{
			throw new LicenseKeyException("License key not accepted: " + pLicenseKey);
		}
	}
}
