/*
 * Holds process-wide static settings, namely the ClientConfig deserialized from png_config.xml,
 * the culture, the license, the badge layout and the NDA text. readConfiguration is the entry
 * point and must run before these statics hold real values. It locates and deserializes the XML,
 * loads SystemConfig from the database, picks a culture, checks the reception location, chooses
 * between the license in the database and the one in the file, loads the badge layout and reads
 * nda.txt. writeConfiguration serializes clientConfig back to the file that getFileName finds.
 * ClientConfig is serialized through its public a-prefixed fields, and its properties are marked
 * XmlIgnore so that each value appears once in the XML.
 */
using System;

using System.Xml.Serialization;
using System.IO;
using evmeRo;
using System.Globalization;

namespace torraLia
{
    /// <summary>
    /// All members used at runtime are static. Instances carry no state.
    /// </summary>
    public class ConfigurationController
    {
        private static string aConfigFile = "";
        /// <summary>
        /// Stays da-DK until readConfiguration chooses da-DK or en-US from clientConfig.Language.
        /// </summary>
        public static CultureInfo applicationCulture = new CultureInfo("da-DK");
        public static ClientConfig clientConfig = new ClientConfig();
        public static BadgeLayout badgeLayout = new BadgeLayout();
        public static string NDAText = "";
        public static long dbcounter = 0;
        /// <summary>
        /// Holds an empty CLicense until readConfiguration or loadLicenseFromDatabase replaces it;
        /// CCompanyController.getAllCompanies consults it for the MULTIPLECOMPANIES feature.
        /// </summary>
        public static CLicense license = new CLicense();
        /// <summary>
        /// Set to true inside readConfiguration before SystemConfig is built, so it is already true
        /// even if that database load then throws.
        /// </summary>
        public static bool configurationRead = false;



        /// <summary>
        /// Badge_and_App is 0, Badge_only 1, WebService 2 and App_only 3. Client and Database are
        /// aliases, so Client equals Badge_and_App and Database equals App_only in every
        /// comparison.
        /// </summary>
        public enum ConfigType
        {
            Badge_and_App,
            Badge_only,
            WebService,
            App_only,
            /// <summary>
            /// Because this alias shares the value 0, a switch cannot hold separate cases for
            /// Client and Badge_and_App.
            /// </summary>
            Client = Badge_and_App,
            Database = App_only,
        }

        
        /// <summary>
        /// Defaults to 0 (Badge_and_App) and is assigned only inside readConfiguration; getFileName
        /// reads it to decide where to look first.
        /// </summary>
        private static ConfigType aConfigType;

        public ConfigurationController()
        {
        }

        /// <summary>
        /// Returns the first existing png_config.xml from three candidates: the current directory
        /// (or the AppDomain base directory for WebService), a folder under CommonApplicationData,
        /// and the current directory again.
        /// </summary>
        public static string getFileName()
        {            
            string path1 = Path.Combine(System.Environment.CurrentDirectory, "png_config.xml");
            string path2 = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"talleRel visitor\png_config.xml"); 
            string path3 = Path.Combine(System.Environment.CurrentDirectory, "png_config.xml");
            
            // For WebService the first candidate moves to the AppDomain base directory. path3
            // still names the current directory, so that location stays in the search.
            if (aConfigType == ConfigType.WebService)
            {
                // We are in a webservice
                // We need a config file in the root directory
                path1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "png_config.xml");
            }

            if (File.Exists(path1))
            {
                return path1;
            }
            if (File.Exists(path2))
            {
                return path2;
            }
            // Outside WebService, path3 equals path1, so this check can only succeed for
            // WebService.
            if (File.Exists(path3))
            {
                return path3;
            }
            else
            {
                throw new Exception("png_config.xml can't be located - looked in : " + path1 + " AND " + path2 + " Could be " + path3);
            }
        }


        /// <summary>
        /// Loads all settings in a fixed order, and each later step depends on the earlier ones.
        /// Errors in the XML, in the database-backed SystemConfig and in the badge layout
        /// propagate. Location and NDA errors are swallowed. License errors other than
        /// DatabaseException and ConfigurationFileErrorException fall back to an empty license.
        /// </summary>
        public static void readConfiguration(ConfigType pConfigType)
        {
            #region Init
            CultureInfo us_culture = new CultureInfo("en-US");
            CultureInfo da_culture = new CultureInfo("da-DK");

            XmlSerializer reader = null;
            TextReader textReader = null;
            try
            {
                // getFileName runs before aConfigType is assigned below, so this lookup uses the
                // type from an earlier call, or Badge_and_App on the first call.
                reader = new XmlSerializer(typeof(ClientConfig));
                textReader = new StreamReader(getFileName());
                clientConfig = (ClientConfig)reader.Deserialize(textReader);
                textReader.Close();
            }
            catch (Exception exx)
            {
                // The file name is added only when the file was found; a missing file's message
                // already lists the places looked in.
                if (textReader != null)
                    textReader.Close();
                String errorMeldelse = "Error reading conf. - " + exx.Message + (textReader != null ? "-" + getFileName() : "");
                CLogger.error(errorMeldelse + " - please check png_config.xml that it contains ClientConfig tag");
                // The caller gets a plain Exception whose message names the error and, when the
                // file was opened, its path. The log line also adds a hint about the ClientConfig
                // element.
                throw new Exception(errorMeldelse);
            }

            // From here on, getFileName, and therefore writeConfiguration, uses this call's type.
            aConfigType = pConfigType;

            SystemConfig aSystemConfig = null;            
            try
            {
                // The flag is set before the SystemConfig constructor touches the database.
                configurationRead = true;
                // The SystemConfig constructor queries the configuration table; DatabaseLoginError
                // or DatabaseNotUpToDateException from it propagate out of readConfiguration.
                aSystemConfig = new SystemConfig();
            }
            catch (Exception )
            {
                throw;
            }

            switch (pConfigType)
            {
                case ConfigType.Badge_and_App:
                    break;
                case ConfigType.App_only:
                    break;
            }

            // Cultures
            try
            {
                // Only the exact string da-DK selects Danish. Any other value, for example de-DE
                // or an empty string, falls back to en-US, and aLanguage is rewritten to match.
                if (clientConfig.Language == "da-DK")
                {
                    // Set danish culture as default
                    applicationCulture = da_culture;                    
                }
                else
                {
                    // The rewritten language reaches png_config.xml only if writeConfiguration
                    // runs later.
                    applicationCulture = us_culture;
                    clientConfig.aLanguage = "en-US";
                }
            }
            catch (Exception)
            {
                CLogger.error("error setting applicationculture");
                throw new Exception("Error setting application language");
            }

            if (pConfigType == ConfigType.Badge_and_App ||pConfigType == ConfigType.Badge_only )
            {
                // The location check needs a configured database, so an unconfigured system keeps
                // the reception location id from the file.
                if (aSystemConfig.IsConfigured)
                {
                    try
                    {
                        DomainDataController d = new DomainDataController();
                        // Used only as a check: if loading the configured location throws, the
                        // catch below swaps in the first location.
                        d.getLocation(clientConfig.aReceptionLocationId);
                    }
                    catch (Exception)
                    {
                        // If looking up the first location also fails, the inner catch leaves
                        // aReceptionLocationId unchanged without reporting anything.
                        try
                        {
                            DomainDataController d = new DomainDataController();
                            CLocation aLoc = d.getFirstLocation();
                            // The location id is narrowed with Convert.ToInt32, which throws for
                            // an id outside the Int32 range; that throw lands in the silent inner
                            // catch.
                            clientConfig.aReceptionLocationId = System.Convert.ToInt32(aLoc.Id);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            #endregion

            if (pConfigType != ConfigType.App_only)
            {
                #region Licences
                try
                {
                    CLicense dbLicense = null;
                    CLicense configLicense = null;

                    // The database license is read only when the system is configured; otherwise
                    // dbLicense stays null and only the file's license can win.
                    if (aSystemConfig.IsConfigured)
                    {
                        try
                        {
                            CLicenseController aLicenseController = new CLicenseController();
                            dbLicense = aLicenseController.getLicense();
                        }
                        catch (DatabaseException)
                        {
                            // A DatabaseException is rethrown, while any other failure simply
                            // counts as having no database license.
                            throw;
                        }
                        catch (Exception)
                        {
                            dbLicense = null;
                        }

                    }

                    try
                    {
                        // Builds a license from the key stored in the XML and takes its KeyDate
                        // from the XML as well; any failure leaves configLicense null.
                        configLicense = CLicenseController.MakeLicenseFromLicenseString(ConfigurationController.clientConfig.LicenseKey);
                        configLicense.KeyDate = ConfigurationController.clientConfig.KeyDate;
                    }
                    catch (Exception)
                    {
                        configLicense = null;
                    }

                    // The database license wins when it is valid and the file license is missing,
                    // invalid, or not newer. Equal KeyDates favour the database. If configLicense
                    // is null and the first clause is false, reading configLicense.IsValid throws
                    // NullReferenceException, and the generic catch below turns that into an empty
                    // license.
                    if (configLicense == null && dbLicense != null && dbLicense.IsValid || (!configLicense.IsValid && dbLicense != null && dbLicense.IsValid ||
                        dbLicense != null && dbLicense.IsValid && dbLicense.KeyDate >= configLicense.KeyDate))
                    {
                        license = dbLicense;
                        // Copies the winning database key and date into clientConfig so that the
                        // file matches the database.
                        ConfigurationController.clientConfig.LicenseKey = license.LicenseKey;
                        ConfigurationController.clientConfig.KeyDate = license.KeyDate;
                        // A write failure raises ConfigurationFileErrorException, which the catch
                        // below rethrows instead of falling back to an empty license.
                        ConfigurationController.writeConfiguration();
                    }
                    else if (configLicense != null && configLicense.IsValid && dbLicense == null ||
                       (configLicense != null && configLicense.IsValid && dbLicense != null && !dbLicense.IsValid) ||
                       configLicense != null && configLicense.IsValid && dbLicense != null && dbLicense.IsValid && configLicense.KeyDate > dbLicense.KeyDate)
                    {
                        // The file license wins when it is valid and the database license is
                        // missing or invalid, or when both are valid and the file's KeyDate is
                        // strictly later.
                        license = configLicense;
                        // Save to database
                        if (aSystemConfig.IsConfigured)
                        {
                            DomainDataController d = new DomainDataController();
                            // Stores the file license in the database only when the system is
                            // configured.
                            d.saveLicenseToDatabase(license);
                        }
                    }
                    else
                    {
                        // Ingen licens fundet
                        throw new Exception();
                    }
                }
                catch (ConfigurationFileErrorException)
                {
                    throw;
                }
                catch (DatabaseException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // Reached when neither license qualifies or an unexpected error occurs; the
                    // empty license carries KeyDate set to Tools.NULLDATE.
                    license = new CLicense();
                    license.KeyDate = Tools.NULLDATE;
                }
                #endregion
            }
            else
            {
                // App_only never looks at either license and always runs with an empty one.
                license = new CLicense();
                license.KeyDate = Tools.NULLDATE;
            }

            if (pConfigType == ConfigType.Badge_and_App ||
                        pConfigType == ConfigType.Badge_only )
            {

                #region Badgelayout
                try
                {
                    // Only badge-capable types load the layout, and a failure here propagates to
                    // the caller.
                    badgeLayout = new BadgeLayout();
                    badgeLayout.readConfiguration();
                }
                catch (Exception)
                {
                    throw;
                }

                #endregion
            }

            // Now read NDA
            try
            {
                // Looks for nda.txt in a folder under CommonApplicationData, or in the current
                // directory when that folder does not exist.
                string NDAPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\talleRel Visitor";
                if (!Directory.Exists(NDAPath))
                {
                    NDAPath = System.Environment.CurrentDirectory;
                }

                // The NDA file is optional. When it is absent, or reading it fails, NDAText keeps
                // its earlier value, which starts empty.
                if (File.Exists(NDAPath + "\\nda.txt"))
                {
                    TextReader NDAreader = new StreamReader(NDAPath + "\\nda.txt");   
                    NDAText = NDAreader.ReadToEnd();
                    NDAreader.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Replaces the static license with the database one without checking IsValid and without
        /// updating png_config.xml.
        /// </summary>
        public static void loadLicenseFromDatabase()
        {
            try
            {
                CLicenseController aLicenseController = new CLicenseController();
                license = aLicenseController.getLicense();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Saves clientConfig over the file that getFileName locates. If no png_config.xml exists
        /// yet, getFileName throws, so this method cannot create the file.
        /// </summary>
        public static void writeConfiguration()
        {
            try
            {
                XmlSerializer writer = new XmlSerializer(typeof(ClientConfig));
                // StreamWriter overwrites the existing file rather than appending to it.
                TextWriter textWriter = new StreamWriter(getFileName());
                writer.Serialize(textWriter, clientConfig);
                textWriter.Close();
            }
            catch (Exception exx)
            {
                CLogger.error("error WritingConfig x : " + exx.Message);
                // Every failure is logged and reported as ConfigurationFileErrorException, which
                // readConfiguration's license block rethrows.
                throw new ConfigurationFileErrorException(exx.Message);
            }
        }
    }

        
    /// <summary>
    /// XmlSerializer reads and writes the public fields under their own names. A field missing from
    /// the XML keeps the default set here, and the parameterless constructor is required for
    /// deserialization.
    /// </summary>
    public class ClientConfig
    {
        #region Declarations
        
        /// <summary>
        /// Each setting below has a property with the same value and no a prefix; the properties
        /// are XmlIgnore, so the XML holds only these field names.
        /// </summary>
        public bool aIntegratedSecurity = false;
        public string aFilename = "png_config.xml";
        public bool aAutoCapitalizeName = false;
        public bool aAutoSMSNotification = false;
        public bool aAutoEMailNotification = false;
        public bool aPreviewPrint = false;
        public string aDBType = "LOCAL";
        public string aDBConnection = "";
        public string aDBUsername = "";
        public string aDatabasename = "";
        public string aDBPassword = "";
        public string aDBFilePath = "";
        public string aLicenseKey = "";
        /// <summary>
        /// Tools.NULLDATE marks "no key date" and is compared against the database license's
        /// KeyDate in readConfiguration.
        /// </summary>
        public DateTime aKeyDate = Tools.NULLDATE;
        public bool aAutoCapitalizeCompany = true;        
        public string aUpdatePath = "";
        public string aPrinter = "";
        public string aCustomPrinters = "";
        /// <summary>
        /// Defaults to 1; readConfiguration replaces it with the first location's id when this id
        /// cannot be loaded.
        /// </summary>
        public int aReceptionLocationId = 1;
        public long aUserId = 0;

        // PNG-134 Host lookup from Admin
        public string aHostColumn1 = "_email";
        public string aHostColumn2 = "_phone";

        public bool aUsingTalleRelBooking = false;
        public bool aAllowDeletingBookingGuest = false;

        // PNG-136
        public bool aShowHostInfoOnInregistration = false;
        

        public DateTime aLastUpdate = Tools.NULLDATE;
        public int aDataUpdateFrequency = 10;
        /// <summary>
        /// readConfiguration keeps this only if it is exactly da-DK and otherwise rewrites it to
        /// en-US.
        /// </summary>
        public string aLanguage = "da-DK";

        /// <summary>
        /// XmlIgnore keeps the login flag out of png_config.xml, so it starts false after every
        /// read.
        /// </summary>
        [XmlIgnore]
        public bool aLoggedin = false;

        public bool aFieldsEnabled = false;
        public bool aSyncStartEndDate = false;

        //PNG-157

        public bool aShowAllPreRegistrations = false;

        public bool aShowOnInfoSystem = true;
        public bool aScannerEnabled = false;
        #endregion

        // PNG-197
        public bool aPrintCustomLabel = false;
        
        // QuickCheckIn
        public bool aQuickCheckInEnabled = false;

        /// <summary>
        /// Kept parameterless because XmlSerializer creates the object before filling its fields.
        /// </summary>
        public ClientConfig()
        {
        }

        #region Properties

        /// <summary>
        /// XmlIgnore on this and every property below stops the serializer from writing each value
        /// a second time under the property name.
        /// </summary>
        [XmlIgnore]
        public string DBType
        {
            get
            {
                return aDBType;
            }
            set
            {
                aDBType = value;
            }
        }

        [XmlIgnore]
        public string DBConnection
        {
            get
            {
                return aDBConnection;
            }
            set
            {
                aDBConnection = value;
            }
        }

        [XmlIgnore]
        public string DBUsername
        {
            get
            {
                return aDBUsername;
            }
            set
            {
                aDBUsername = value;
            }
        }

        [XmlIgnore]
        public string DBPassword
        {
            get
            {
                return aDBPassword;
            }
            set
            {
                aDBPassword = value;
            }
        }

        [XmlIgnore]
        public string Databasename
        {
            get
            {
                return aDatabasename;
            }
            set
            {
                aDatabasename = value;
            }
        }

        [XmlIgnore]
        public string UpdatePath
        {
            get
            {
                return aUpdatePath;
            }
            set
            {
                aUpdatePath = value;
            }
        }

        [XmlIgnore]
        public string XMLFilename
        {
            get
            {
                return aFilename;
            }
            set
            {
                aFilename = value;
            }
        }

        [XmlIgnore]
        public string DBFilePath
        {
            get
            {
                return aDBFilePath;
            }
            set
            {
                aDBFilePath = value;
            }
        }

        [XmlIgnore]
        public int ReceptionLocationId
        {
            get
            {
                return aReceptionLocationId;
            }
            set
            {
                aReceptionLocationId = value;
            }
        }

        [XmlIgnore]
        public string Printer
        {
            get
            {
                return aPrinter;
            }
            set
            {
                aPrinter = value;
            }
        }

        [XmlIgnore]
        public long UserId
        {
            get
            {
                return aUserId;
            }
            set
            {
                aUserId = value;
            }
        }

        [XmlIgnore]
        public int DataUpdateFrequency
        {
            get
            {
                return aDataUpdateFrequency;
            }
            set
            {
                aDataUpdateFrequency = value;
            }
        }

        [XmlIgnore]
        public DateTime LastUpdate
        {
            get
            {
                return aLastUpdate;
            }
            set
            {
                aLastUpdate = value;
            }
        }

        [XmlIgnore]
        public bool UsingTalleRelBooking
        {
            get
            {
                return aUsingTalleRelBooking;
            }
            set
            {
                aUsingTalleRelBooking = value;
            }
        }

        [XmlIgnore]
        public bool AllowDeletingBookingGuest
        {
            get
            {
                return aAllowDeletingBookingGuest;
            }
            set
            {
                aAllowDeletingBookingGuest = value;
            }
        }

        [XmlIgnore]
        public bool AutoCapitalizeName
        {
            get
            {
                return aAutoCapitalizeName;
            }
            set
            {
                aAutoCapitalizeName = value;
            }
        }


        [XmlIgnore]
        public bool AutoCapitalizeCompany
        {
            get
            {
                return aAutoCapitalizeCompany;
            }
            set
            {
                aAutoCapitalizeCompany = value;
            }
        }


        [XmlIgnore]
        public bool AutoSMSNotification
        {
            get
            {
                return aAutoSMSNotification;
            }
            set
            {
                aAutoSMSNotification = value;
            }
        }

        [XmlIgnore]
        public bool AutoEmailNotification
        {
            get
            {
                return aAutoEMailNotification;
            }
            set
            {
                aAutoEMailNotification = value;
            }
        }

        
        [XmlIgnore]
        public bool ShowHostInfoOnInregistration
        {
            get
            {
                return aShowHostInfoOnInregistration;
            }
            set
            {
                aShowHostInfoOnInregistration = value;
            }
        }


        [XmlIgnore]
        public bool IntegratedSecurity
        {
            get
            {
                return aIntegratedSecurity;
            }
            set
            {
                aIntegratedSecurity = value;
            }
        }

        [XmlIgnore]
        public bool PreviewPrint 
        {
            get
            {
                return aPreviewPrint;
            }
            set
            {
                aPreviewPrint = value;
            }
        }


        // PNG-134 Host lookup from Admin
        [XmlIgnore]
        public string HostColumn1
        {
            get
            {
                return aHostColumn1;
            }
            set
            {
                aHostColumn1 = value;
            }
        }
        [XmlIgnore]
        public string HostColumn2
        {
            get
            {
                return aHostColumn2;
            }
            set
            {
                aHostColumn2 = value;
            }
        }


        // PNG-197
        [XmlIgnore]
        public bool PrintCustomLabel
        {
            get
            {
                return aPrintCustomLabel;
            }
            set
            {
                aPrintCustomLabel = value;
            }
        }
        
        //QuickCheckIn
        [XmlIgnore]
        public bool QuickCheckInEnabled
        {
            get
            {
                return aQuickCheckInEnabled;
            }
            set
            {
                aQuickCheckInEnabled = value;
            }
        }

        /// <summary>
        /// readConfiguration reads this to choose applicationCulture.
        /// </summary>
        [XmlIgnore]
        public string Language
        {
            get
            {
                return aLanguage;
            }
            set
            {
                aLanguage = value;
            }
        }

        [XmlIgnore]
        public bool SyncStartEndDate
        {
            get
            {
                return aSyncStartEndDate;
            }
            set
            {
                aSyncStartEndDate = value;
            }
        }

        //PNG-157
        [XmlIgnore]
        public bool ShowAllPreRegistrations 
        {
            get
            {
                return aShowAllPreRegistrations;
            }
            set
            {
                aShowAllPreRegistrations = value;
            }
        }

        [XmlIgnore]
        public bool ShowOnInfoSystem
        {
            get
            {
                return aShowOnInfoSystem;
            }
            set
            {
                aShowOnInfoSystem = value;
            }
        }
        [XmlIgnore]
        public bool ScannerEnabled
        {
            get
            {
                return aScannerEnabled;
            }
            set
            {
                aScannerEnabled = value;
            }
        }
        /// <summary>
        /// readConfiguration parses this key into a license and may overwrite it with the database
        /// key.
        /// </summary>
        [XmlIgnore]
        public string LicenseKey
        {
            get
            {
                return aLicenseKey;
            }
            set
            {
                aLicenseKey = value;
            }
        }
        /// <summary>
        /// Compared with the database license's KeyDate; a strictly later date here is what lets
        /// the file license win.
        /// </summary>
        [XmlIgnore]
        public DateTime KeyDate
        {
            get
            {
                return aKeyDate;
            }
            set
            {
                aKeyDate = value;
            }
        }
        #endregion
    }
}
