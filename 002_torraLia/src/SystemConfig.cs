/*
 * Loads name/value pairs from the configuration table at construction, copies the known keys into
 * typed fields, and inserts an empty row for each known key that is missing. Properties only
 * change fields in memory. saveConfiguration writes the fields back with one UPDATE per key, and
 * savePassword handles the password row with its own update-or-insert. Every database action opens
 * its own DatabaseController and closes and disposes it in finally, and many write paths swallow
 * errors without reporting them.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Data;
using evmeRo;

namespace torraLia
{
    /// <summary>
    /// Building an instance always queries the database, so the constructor throws whenever
    /// loadConfiguration does.
    /// </summary>
    public class SystemConfig
    {
        private bool is_configured = false;
        private string smtp_host = "";		
        private string smtp_port = "";		
        private string smtp_sender = "";		
        private string version = "";
        private string host_notification_email_template = "";
        private string host_notification_sms_template = "";
        private string custom_field_name = "";
        private string SMSGatewayWSPath = "";
        /// <summary>
        /// The default is kept only when the table has no PNG_Password row. An existing row, even
        /// an empty one, replaces it.
        /// </summary>
        private string password = "123456";
        /// <summary>
        /// -1 stays when the key is missing or its value is not a valid integer.
        /// </summary>
        private int guest_verification_interval = -1;
        private int requiredSafetyGuestCategory_id = -1;     

        /// <summary>
        /// Raw fieldname-to-fieldvalue strings from the table. Hashtable.Add throws on a repeated
        /// fieldname, and that throw is swallowed, so the first row with a given name wins.
        /// </summary>
        private Hashtable configurationValues = new Hashtable();
        /// <summary>
        /// Records the latest value passed to saveConfigurationItem for each key.
        /// </summary>
        private Hashtable aConfigurationMap = new Hashtable();

        /// <summary>
        /// Loading happens here, so the fields hold database values as soon as construction
        /// succeeds.
        /// </summary>
        public SystemConfig()
        {
            loadConfiguration();            
        }

        public void loadConfiguration()
        {
            DatabaseController db = new DatabaseController();
            try
            {
                string sqlText = "SELECT * FROM configuration";
                DataSet ds = null;
                try
                {
                    // Any query failure is translated into one of two exception types before it
                    // leaves this method.
                    ds = db.getDataSet(sqlText);
                }
                catch (Exception exx)
                {
                    // A message containing "login failed" in any letter case becomes
                    // DatabaseLoginError. Every other failure is reported as a missing
                    // configuration table.
                    if (exx.Message.ToLower().Contains("login failed"))
                    {
                        throw new DatabaseLoginError(exx.Message);
                    }
                    else
                    {
                        throw new DatabaseNotUpToDateException("database not updated - table CONFIGURATION is missing!");
                    }
                }

                // ds cannot be null here, because every failure of the query above throws.
                foreach (DataRow aRow in ds.Tables[0].Rows)
                {
                    try
                    {
                        // Both name and value are stored as strings, so a database NULL becomes an
                        // empty string.
                        configurationValues.Add(aRow["fieldname"].ToString(), aRow["fieldvalue"].ToString());
                    }
                    catch (Exception)
                    {
                    }
                }

                if (configurationValues.ContainsKey("EmailSender"))
                {
                    smtp_sender = this.configurationValues["EmailSender"].ToString();
                }
                else
                {
                   // The row is created with an empty value while the field keeps its default, so
                   // the next load reads the empty string instead.
                   createConfigurationItem("EmailSender","");  
                }

                if (configurationValues.ContainsKey("EmailServer"))
                {
                    smtp_host = this.configurationValues["EmailServer"].ToString();
                }
                else
                {
                    createConfigurationItem("EmailServer","");                        
                }

                if (configurationValues.ContainsKey("EmailPort"))
                {
                    smtp_port = this.configurationValues["EmailPort"].ToString();
                }
                else
                {
                    createConfigurationItem("EmailPort","");
                }

                if (configurationValues.ContainsKey("HostNotificationEmailTemplate"))
                {
                    host_notification_email_template = this.configurationValues["HostNotificationEmailTemplate"].ToString();
                }
                else
                {
                    createConfigurationItem("HostNotificationEmailTemplate","");
                }

                if (configurationValues.ContainsKey("HostNotificationSMSTemplate"))
                {
                    host_notification_sms_template = this.configurationValues["HostNotificationSMSTemplate"].ToString();
                }
                else
                {
                    createConfigurationItem("HostNotificationSMSTemplate","");
                }

                // Worked case: with no row, the password keeps its default and an empty row is
                // inserted. On the next load that empty row is found, and the password becomes
                // empty.
                if (configurationValues.ContainsKey("PNG_Password"))
                {
                    this.password = this.configurationValues["PNG_Password"].ToString();
                }
                else
                {
                    createConfigurationItem("PNG_Password","");
                }

                if (configurationValues.ContainsKey("SMS_WebServce"))
                {
                    SMSGatewayWSPath = this.configurationValues["SMS_WebServce"].ToString();
                }
                else
                {
                    createConfigurationItem("SMS_WebServce","");
                }
               
                if (configurationValues.ContainsKey("PNG_CustomFieldName"))
                {
                    custom_field_name = this.configurationValues["PNG_CustomFieldName"].ToString();
                }
                else
                {
                    createConfigurationItem("PNG_CustomFieldName","");
                }

                if (configurationValues.ContainsKey("PNG_Version"))
                {
                    version = this.configurationValues["PNG_Version"].ToString();
                }
                else
                {
                    createConfigurationItem("PNG_Version","");
                }

                try
                {
                    // A missing key leaves is_configured false and creates an empty row for it.
                    if (configurationValues.ContainsKey("Is_configured"))
                    {
                        is_configured = Convert.ToBoolean(configurationValues["Is_configured"].ToString());
                    }
                    else
                    {
                        createConfigurationItem("Is_configured","");
                    }
                }
                catch (Exception)
                {
                    // Convert.ToBoolean accepts only True or False in any letter case. The empty
                    // row created above makes the next load land here and treat the system as
                    // configured.
                    is_configured = true;
                }

                try
                {
                    if (configurationValues.Contains("Guest_verification_interval"))
                    {
                        // A stored 15 becomes 15. An empty or non-numeric value throws, and the
                        // swallowed error leaves -1.
                        guest_verification_interval = Convert.ToInt32(this.configurationValues["Guest_verification_interval"]);
                    }
                    else
                    {
                        createConfigurationItem("Guest_verification_interval","");
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    if (configurationValues.Contains("required_safety_guest_category"))
                    {
                        // Parsed the same way as the verification interval, so an empty or invalid
                        // value leaves -1.
                        requiredSafetyGuestCategory_id = Convert.ToInt32(this.configurationValues["required_safety_guest_category"]);
                    }
                    else
                    {
                        createConfigurationItem("required_safety_guest_category","");
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.closeConnection();
                db.Dispose();
            }
        }

        /// <summary>
        /// Writes the in-memory password to its row, updating the row if one exists and inserting
        /// it otherwise; every error is swallowed.
        /// </summary>
        public void savePassword()
        {
            DatabaseController db = new DatabaseController();
            try
            {
                string sqlText = "SELECT fieldvalue FROM configuration WHERE fieldname = 'PNG_Password'";
                // A row with an empty value still counts as existing and is therefore updated
                // rather than inserted.
                Boolean somevalueExists = 0 < db.getDataSet(sqlText).Tables[0].Rows.Count;
                db.closeConnection();
                db.Dispose();
                // A fresh controller is used for the write after the lookup connection has been
                // closed and disposed.
                db = new DatabaseController();
                if (somevalueExists)
                {
                    db.executeNoneQuery("UPDATE configuration SET fieldvalue = '" + Tools.SQLEncode(this.password) + "' WHERE fieldname = 'PNG_Password'");
                }
                else
                {
                    // The inserted row gets deleted set to 0, matching rows made by
                    // createConfigurationItem.
                    db.executeNoneQuery("INSERT INTO configuration (fieldname, fieldvalue, deleted) VALUES ('PNG_Password','" + Tools.SQLEncode(this.password) + "',0)");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                db.closeConnection();
                db.Dispose();
            }
        }

        public string CustomFieldName
        {       
            get
            {
                return this.custom_field_name;
            }
            set
            {
                this.custom_field_name = value;
            }
        }

        public bool IsConfigured
        {
            get
            {
                return is_configured;
            }
            set
            {
                is_configured = value;
            }
        }
        
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
        
        public string EmailSender
        {
            get
            {
                return this.smtp_sender;
            }
            set
            {
                this.smtp_sender = value;
            }
        }

        public string EMailServer
        {
            get
            {
                return this.smtp_host;
            }
            set
            {
                this.smtp_host = value;
            }
        }

        public int GuestVerificationInterval
        {
            get
            {
                return this.guest_verification_interval;
            }
            set
            {
                this.guest_verification_interval = value;
            }
        }

        public int RequiredSafetyGuestCategory
        {
            get
            {
                return requiredSafetyGuestCategory_id;
            }
            set
            {
                requiredSafetyGuestCategory_id = value;
            }
        }

        /// <summary>
        /// Stored as a string and parsed on every read; an empty or non-numeric value reads back as
        /// -1.
        /// </summary>
        public int EmailServerPort
        {
            get
            {
                try
                {
                    // For example, a stored 25 returns 25, while an empty string throws and yields
                    // -1.
                    return System.Convert.ToInt32(this.smtp_port);
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            set
            {
                try
                {
                    // Values below 1, such as 0 or -1, are stored as an empty string, which the
                    // getter then reads back as -1.
                    if (value < 1)
                    {
                        this.smtp_port = "";
                    }
                    else
                    {
                        this.smtp_port = value.ToString();
                    }
                }
                catch (Exception)
                {
                    this.smtp_port = "";
                }
            }
        }

        public string HostNotificationEmailTemplate
        {
            get
            {
                return this.host_notification_email_template;
            }
            set
            {
                this.host_notification_email_template = value;
            }
        }

        public string HostNotificationSMSTemplate
        {
            get
            {
                return this.host_notification_sms_template;
            }
            set
            {
                this.host_notification_sms_template = value;
            }
        }

        /// <summary>
        /// Read-only, so saveConfiguration writes back the value that was loaded.
        /// </summary>
        public string SMSWebServicepath
        {
            get
            {
                return this.SMSGatewayWSPath;
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// Issues UPDATE statements only; a key whose row does not exist changes nothing. It relies
        /// on the rows loadConfiguration inserts for missing keys. The password is excluded and
        /// goes through savePassword.
        /// </summary>
        public void saveConfiguration()
        {
            saveConfigurationItem("EmailSender",smtp_sender);
            saveConfigurationItem("EmailServer",smtp_host);		
            saveConfigurationItem("EmailPort",smtp_port);
            saveConfigurationItem("HostNotificationEmailTemplate",host_notification_email_template);
            saveConfigurationItem("HostNotificationSMSTemplate",host_notification_sms_template);
            saveConfigurationItem("SMS_WebServce",SMSGatewayWSPath);
            saveConfigurationItem("PNG_CustomFieldName",CustomFieldName);
            saveConfigurationItem("PNG_Version",version);
            // bool.ToString gives True or False, which Convert.ToBoolean reads back correctly on
            // the next load.
            saveConfigurationItem("Is_configured",is_configured.ToString());
            saveConfigurationItem("Guest_verification_interval",guest_verification_interval.ToString());
            saveConfigurationItem("required_safety_guest_category",requiredSafetyGuestCategory_id.ToString());     
        }

        /// <summary>
        /// Inserts one row with deleted set to 0; a failed insert is ignored, and the same key is
        /// tried again on the next load.
        /// </summary>
        private void createConfigurationItem(string key, string value)
        {
            DatabaseController db = new DatabaseController();
            try
            {
                db = new DatabaseController();
                // Key and value both pass through Tools.SQLEncode before being quoted into the
                // statement.
                db.executeNoneQuery("INSERT INTO configuration (fieldname, fieldvalue, deleted) VALUES ('" + Tools.SQLEncode(key) + "','" + Tools.SQLEncode(value) + "',0)");
            }
            catch (Exception)
            {
            }
            finally
            {
                db.closeConnection();
                db.Dispose();
            }
            return;
        }

        /// <summary>
        /// Replaces any earlier map entry for the key and then updates the database row; a failed
        /// update is ignored.
        /// </summary>
        private void saveConfigurationItem(string key, string value)
        {
            if (aConfigurationMap.ContainsKey(key))
            {
                aConfigurationMap.Remove(key);
            }           
            aConfigurationMap.Add(key, value);
            DatabaseController db = new DatabaseController();
            try
            {
                db = new DatabaseController();
                // Matches the row by fieldname, so a repeated fieldname in the table would have
                // all of its rows updated.
                db.executeNoneQuery("UPDATE configuration SET fieldvalue = '" + Tools.SQLEncode(value) + "' WHERE fieldname = '" + Tools.SQLEncode(key) + "'");
            }
            catch (Exception)
            {
            }
            finally
            {
                db.closeConnection();
                db.Dispose();
            }
        }
    }
}
