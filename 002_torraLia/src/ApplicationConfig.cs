/*
 * Holds the application's settings as public fields with defaults, so an XmlSerializer can write
 * them to and read them from an XML file whose default name is kept in aFilename. Each field has a
 * matching property marked XmlIgnore. The serializer handles public fields and public read/write
 * properties alike, so the ignore markers keep each setting from appearing twice in the XML. The
 * properties only pass values through, except DBFilePath, which also clears the shared SQLite
 * initialization flag in ConnectionContainer so that the next InitializeConnection call opens a
 * connection for the new path.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using belroVel;
using Finisar.SQLite;

// This module is used for serializing to an XML document
// Do not remove or add public properties - donot change data types of the included properties
// Unless the XML configuration is regenerated

namespace torraLia {
	/// <summary>The ApplicationConfig class is a holder for all configuration data relevant to the application</summary>
	public class ApplicationConfig {

		/// <summary>
		/// The field names, types and public visibility define the XML element layout. If a field
		/// is renamed or retyped, a value saved under the old name is not read back into it.
		/// </summary>
		public String aFilename								   = "png_config.xml";
		public String aDBType                                  = "LOCAL";
        public String aDBConnection                            = "";
        public String aDBUsername                              = "";
        public String aDatabasename                            = "";
        public String aDBPassword                              = "";
        public Boolean aIntegratedSecurity                     = false;
        public String aDBFilePath                              = "";
        public String aLicenseKey                              = "";
        public DateTime aKeyDate                               = Tools.NULLDATE;
        public Boolean aAutoCapitalizeName                     = false;
        public String aPrinter                                 = "";
        public Boolean aPreviewPrint                           = false;
        public Int32 aPaperWidth                               = 400;
        public Int32 aPaperHeight                              = 200;
        public String aPaperName                               = "";
        public Int32 aReceptionLocationId                      = 1;
        public Int64 aUserId                                   = 0;
        public Boolean aUsingTalleRelBooking                  = false;
        public String aHostColumn1                             = "_email";
        public String aHostColumn2                             = "_phone";
        public DateTime aLastUpdate                            = Tools.NULLDATE;
        public Int32 aDataUpdateFrequency                      = 10;
        public Boolean aIsConfigured                           = false;
        public Boolean aShowHostInfoOnInregistration           = false;
		/// <summary>
		/// XmlIgnore keeps the logged-in state out of the file, so every loaded configuration
		/// starts with it false, whatever it was before saving.
		/// </summary>
		[XmlIgnore] public Boolean aLoggedin 				   = false;
		public String aLanguage								   = "da-DK";

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object on load, and
		/// the field initializers supply the value of any element the XML lacks.
		/// </summary>
		public ApplicationConfig() {
		}

		/// <summary>
		/// Every property from here on reads and writes the same storage as a public field above.
		/// Without XmlIgnore each value would be serialized a second time under the property name.
		/// </summary>
		[XmlIgnore] public String DBType {
			get { return aDBType; }
			set { aDBType = value; }
		}

		[XmlIgnore] public String DBConnection {
			get { return aDBConnection; }
			set { aDBConnection = value; }
		}

		[XmlIgnore] public String DBUsername {
			get { return aDBUsername; }
			set { aDBUsername = value; }
		}

		[XmlIgnore] public String DBPassword {
			get { return aDBPassword; }
			set { aDBPassword = value; }
		}

		[XmlIgnore] public String Databasename {
			get { return aDatabasename; }
			set { aDatabasename = value; }
		}

		[XmlIgnore] public String XMLFilename {
			get { return aFilename; }
			set { aFilename = value; }
		}

		[XmlIgnore] public String DBFilePath {
			get { return aDBFilePath; }
			// Changing the database file path clears the shared flag, so
			// ConnectionContainer.InitializeConnection opens a new SQLiteConnection on its next
			// call instead of taking the reuse branch. Assigning the same path again also clears
			// it.
			set { aDBFilePath = value;
				  ConnectionContainer.aSQLiteInitialized = false;
                }
		}

        [XmlIgnore]
        public Int32 ReceptionLocationId
        {
            get { return aReceptionLocationId; }
            set { aReceptionLocationId = value; }
        }

        [XmlIgnore]
        public String Printer
        {
            get { return aPrinter; }
            set { aPrinter = value; }
        }

        [XmlIgnore]
        public Int64 UserId
        {
            get { return aUserId; }
            set { aUserId = value; }
        }

        [XmlIgnore]
        public Int32 DataUpdateFrequency
        {
            get { return aDataUpdateFrequency; }
            set { aDataUpdateFrequency = value; }
        }

        [XmlIgnore]
        public DateTime LastUpdate
        {
            get { return aLastUpdate; }
            set { aLastUpdate = value; }
        }

        [XmlIgnore]
        public Boolean UsingTalleRelBooking
        {
            get { return aUsingTalleRelBooking; }
            set { aUsingTalleRelBooking = value; }
        }

        [XmlIgnore]
        public Boolean AutoCapitalizeName
        {
            get { return aAutoCapitalizeName; }
            set { aAutoCapitalizeName = value; }
        }

        [XmlIgnore]
        public Boolean ShowHostInfoOnInregistration
        {
            get { return aShowHostInfoOnInregistration; }
            set { aShowHostInfoOnInregistration = value; }
        }
        [XmlIgnore]
        public Boolean IntegratedSecurity
        {
            get { return aIntegratedSecurity; }
            set { aIntegratedSecurity = value; }
        }
        [XmlIgnore]
        public Boolean PreviewPrint
        {
            get { return aPreviewPrint; }
            set { aPreviewPrint = value; }
        }

        [XmlIgnore]
        public Int32 PaperWidth
        {
            get { return aPaperWidth; }
            set { aPaperWidth = value; }
        }
        [XmlIgnore]
        public Int32 PaperHeight
        {
            get { return aPaperHeight; }
            set { aPaperHeight = value; }
        }

        [XmlIgnore]
        public String PaperName
        {
            get { return aPaperName; }
            set { aPaperName = value; }
        }

        [XmlIgnore]
        public String HostColumn1
        {
            get { return aHostColumn1; }
            set { aHostColumn1 = value; }
        }

        [XmlIgnore]
        public String HostColumn2
        {
            get { return aHostColumn2; }
            set { aHostColumn2 = value; }
        }

        [XmlIgnore]
        public Boolean IsConfigured {
            get { return aIsConfigured; }
            set { aIsConfigured = value; }
        }

        [XmlIgnore]
        public String Language
        {
            get { return aLanguage; }
            set { aLanguage = value; }
        }

        [XmlIgnore]
        public String LicenseKey {
            get { return aLicenseKey; }
            set { aLicenseKey = value; }
        }

        [XmlIgnore]
        public DateTime KeyDate
        {
            get { return aKeyDate; }
            set { aKeyDate = value; }
        }
    }
}
