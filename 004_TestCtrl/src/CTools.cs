/*
 * Gathers static helpers: translated messages from an embedded resource set, normalization of
 * typed times to HH:mm text, splitting a full name into first and last parts, schema updates
 * driven by a SQL script file, and a check of a version file published on the web.
 * CheckAndUpdateDatabase is the entry point for updates. It first calls CheckForDatabaseUpdate,
 * then reads the script through GetDatabaseScript and runs it with RunUpdateOnDatabase, recording
 * the assembly version in SystemConfig only when no error text comes back. The ResourceManager is
 * created on first use and then shared by all callers.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms; 
using System.Drawing.Printing; 
using System.Collections;
using System.Xml;
using torraLia;
using evmeRo;

namespace TestCtrl {
    public class CTools {
        /// <summary>
        /// Sentinel meaning "no date", which the report code compares against by equality, so a
        /// real value must never equal noon on 1 January 1900.
        /// </summary>
        public static System.DateTime NULLDATE = new DateTime(1900, 1, 1, 12, 0, 0, 0);
        /// <summary>
        /// Maximum character counts for the named fields; none of them is read in this file.
        /// </summary>
        public static int MAX_INITIAL_LENGTH = 10;
        public static int MAX_FIRSTNAME_LENGTH = 100;
        public static int MAX_LASTNAME_LENGTH = 100;
        public static int MAX_COMPANY_LENGTH = 100;
        public static int MAX_PHONE_LENGTH = 20;
        public static int MAX_EMAIL_LENGTH = 100;
        public static int MAX_GUESTCATEGORY_LENGTH = 100;
        public static int MAX_CARDTYPE_LENGTH = 100;
        public static int MAX_RESOURCE_LENGTH = 100;
        public static int MAX_NOTE_LENGTH = 250;
        public static int MAX_GROUPSIZE_LENGTH = 3;

        private static System.Resources.ResourceManager _resMan = null;
        
        /// <summary>
        /// Creates the ResourceManager on the first call and reuses it afterwards. GetString looks
        /// the key up for the current UI culture and returns null when the key is missing.
        /// </summary>
        public static string getTranslation( string key )
        {
            if ( _resMan == null )
                _resMan = new System.Resources.ResourceManager("TestCtrl.panels.CustomMessages", System.Reflection.Assembly.GetExecutingAssembly());

            return _resMan.GetString( key );       
        }        
        /// <summary>
        /// Returns true when every character is a digit, so an empty string also yields true.
        /// Char.IsDigit accepts any Unicode decimal digit, not only 0-9. A null argument throws.
        /// </summary>
        public static bool isNumericString( string pString )
        {
            System.Collections.IEnumerator myEnum = pString.GetEnumerator();

            while (myEnum.MoveNext())
            {
                if ( Char.IsDigit((char)myEnum.Current) == false)
                    return false;
            }
           
            return true;
        }
        /// <summary>
        /// Turns loose time input into HH:mm text without range checks, so "25" gives "25:00".
        /// Empty input gives "00:00". All-digit input of one to four digits is read as hours then
        /// minutes: "9" gives "09:00", "930" gives "09:30" and "1230" gives "12:30". Shorter
        /// results are padded with trailing zeros to five characters, so "12:5" becomes "12:50".
        /// </summary>
        public static string formatTime( string pTimeString )
        {
            int count = 0;
            bool separatorFound = false;
            string timeString = "";

            if ( pTimeString == "" )  return "00:00";            
            
            if ( isNumericString(pTimeString) == true ){
                if (pTimeString.Length < 2)
                    timeString = "0" + pTimeString + ":00";

                if ( pTimeString.Length == 2 )
                    timeString = pTimeString + ":00";

                if ( (pTimeString.Length == 3) )
                    timeString = "0" + pTimeString.Substring(0, 1) + ":" + pTimeString.Substring(1, 2);

                if (pTimeString.Length == 4)
                    timeString = pTimeString.Substring(0, 2) + ":" + pTimeString.Substring(2, 2);
            }
            else
            {
                // Mixed input is walked one character at a time. A non-digit becomes the colon,
                // with a leading zero added when fewer than two characters came before it. A third
                // digit arriving before any separator gets a colon inserted ahead of it. For
                // example, "9.30" builds "9", then "09:", then "09:30".
                System.Collections.IEnumerator myEnum = pTimeString.GetEnumerator();

                while (myEnum.MoveNext())
                {
                    if (Char.IsDigit((char)myEnum.Current) == false)
                    {
                        separatorFound = true;
                        
                        if (count < 2)
                            timeString = "0" + timeString + ":";

                        else
                            timeString = timeString + ":";
                    }
                    else
                    {
                        if ( separatorFound == false && count > 1 )
                        {
                            timeString = timeString + ":" + myEnum.Current;
                            separatorFound = true;
                        }
                        else
                            timeString = timeString + myEnum.Current;
                    }

                    count++;
                }
            }

            while (timeString.Length < 5) timeString = timeString + "0";

            return timeString;
        }
        /// <summary>
        /// Splits on single spaces, treating the last piece as the last name and all earlier pieces
        /// as the first name. "A B C" gives ["A B", "C"] and "A" gives ["A", ""]. Consecutive
        /// spaces leave empty pieces, so "A  C" gives ["A ", "C"]. A null argument lands in the
        /// catch and returns [null, ""].
        /// </summary>
        public static string[] SplitFullname( string fullName )
        {
            string[] names = { "", "" };

            try
            {
                char[] separator = { ' ' };
                string[] splitNames = fullName.Split(separator);

                if (splitNames.Length < 2 )
                {
                    names[0] = splitNames[0];
                    names[1] = "";
                }
                else if (splitNames.Length == 2)
                {
                    names[0] = splitNames[0];
                    names[1] = splitNames[1];
                }
                else
                {
                    names[0] = splitNames[0];

                    for (int j = 1; j < splitNames.Length - 1; j++)
                        names[0] = names[0] + " " + splitNames[j];

                    names[1] = splitNames[splitNames.Length - 1];
                }

              

                return names;
            }
            catch (Exception err)
            {
                names[0] = fullName;
                return names;
            }
        }


        /// <summary>
        /// Returns true only when an update is due and a script for the configured engine can be
        /// read. An empty stored version is taken as a fresh database: the assembly version is
        /// stored and saved, and false is returned. A stored version that fails to parse, or a null
        /// sysConfig, throws inside the try and falls through to the script check, so it counts as
        /// due.
        /// </summary>
        public static bool CheckForDatabaseUpdate( SystemConfig sysConfig)
        {
            Version dbVersion = new Version();
            Version currentVersion = new Version();

            currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            try
            {
                if (sysConfig.Version != string.Empty)
                    dbVersion = new Version(sysConfig.Version);
                else
                {
                    sysConfig.Version = currentVersion.ToString();
                    sysConfig.saveConfiguration();
                    CLogger.debug("New db No - need to update database.");
                    return false; 
                }

                if ( dbVersion >= currentVersion)
                {
                    CLogger.debug(String.Format("No need to update database. DbVersion = {0} AppVersion = {1}", dbVersion.ToString(), currentVersion.ToString()));
                    return false;
                }
                else
                    CLogger.debug("Preparing to update database");
            }
            catch (Exception ex)
            {
                CLogger.debug("Preparing to update database");
            }

            string sql = GetDatabaseScript();
            if (sql == string.Empty)
            {
                CLogger.debug(String.Format("No script to update database. DbVersion = {0} AppVersion = {1}", dbVersion.ToString(), currentVersion.ToString()));
                return false; // couldn't read the script file !       
            }
            return true;
            
        }

        /// <summary>
        /// Returns "No need to update db" when CheckForDatabaseUpdate says no, an empty string when
        /// the script cannot be read, or the error text from RunUpdateOnDatabase, where empty means
        /// no statement reported an error. Only on that empty result is the assembly version saved,
        /// so a run with errors is retried on the next call. The version and script are read again
        /// here, separately from the check.
        /// </summary>
        public static string CheckAndUpdateDatabase( SystemConfig sysConfig)
        {
            if ( !CheckForDatabaseUpdate(sysConfig) )
                return "No need to update db";

            Version dbVersion = new Version();
            Version currentVersion = new Version();

            currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            try
            {
                // A stored version that fails to parse only affects the log text below; dbVersion
                // then stays at 0.0.
                if (sysConfig.Version != string.Empty)
                    dbVersion = new Version(sysConfig.Version);
            }
            catch (Exception ex)
            {
            }

            string sql = GetDatabaseScript(); 
            if (sql == string.Empty)
            {
                CLogger.debug(String.Format("No script to update database. DbVersion = {0} AppVersion = {1}", dbVersion.ToString(), currentVersion.ToString()));
                return ""; // couldn't read the script file !       
            }
            
            string result = RunUpdateOnDatabase(sql);
            if (result == string.Empty)
            {
                // sysConfig is null here only if the checks above threw on it and caught the
                // error. A new SystemConfig is then created to hold the version.
                if (sysConfig == null)
                    sysConfig = new SystemConfig();

                sysConfig.Version = currentVersion.ToString();
                sysConfig.saveConfiguration();
                CLogger.debug("Finished updating database - " + currentVersion.ToString());
            }
            return result; 
        }

        /// <summary>
        /// Picks the MSSQL script when the client config names MSSQL and the SQLite script for any
        /// other type. It reads the file from the script folder under the current working directory
        /// as Windows-1252 text and returns an empty string, after logging, when the file cannot be
        /// read.
        /// </summary>
        private static string GetDatabaseScript()
        {
            string script = "";
            try
            {
                string scriptFileName = "update_script_mssql.sql";

                if (torraLia.ConfigurationController.clientConfig.DBType != "MSSQL")
                    scriptFileName = "update_script_sqlite.sql"; 

                StreamReader scriptFile = new StreamReader(Directory.GetCurrentDirectory() + "\\script\\" + scriptFileName, Encoding.GetEncoding(1252));
                script = scriptFile.ReadToEnd();
                scriptFile.Close();
            }
            catch (Exception ex)
            {
                CLogger.debug("Can't load script : " + ex.Message);
            }
            return script; 
        }


        private static string RunUpdateOnDatabase(string sql)
        {
            CLogger.trace("RunSQL: " + sql);

            TimeSpan timer = new TimeSpan(0, 0, 0, 0, 0);
            DatabaseController db = new DatabaseController();
            string delimiter = ";";
            // The script is split on every semicolon and each piece runs as its own command, so no
            // statement in the update script may contain a semicolon inside a literal, except the
            // one before END that closes a trigger body.
            string[] sqlStatements = System.Text.RegularExpressions.Regex.Split(sql, delimiter + @"(?!\s*END\b)");
            System.Collections.IEnumerator myEnum = sqlStatements.GetEnumerator();
            DateTime start = DateTime.Now;
            string errorMessage = "";

            // Statements run in script order, and a failure does not stop the loop, except a
            // permissions error, which returns at once with a fixed message. Errors mentioning
            // duplicates, uniqueness or an existing object are dropped, so rerunning the script on
            // an already updated database reports nothing. Any other message is collected, one per
            // line.
            while (myEnum.MoveNext())
            {
                try
                {
                    string sqlStatement = (string)myEnum.Current;
                    if (sqlStatement != string.Empty)
                        db.executeNoneQuery(sqlStatement);
                }
                catch (Exception ex)
                {
                    CLogger.error(ex.Message);
                    if (ex.Message.Contains("you do not have permissions"))
                        return "You don't have permission to update database - please contact database administrator (you need alter permission on the tables in the database)";

                    if (!ex.Message.Contains("duplicate") && !ex.Message.Contains("must be unique") && !ex.Message.Contains("There is already an object named"))
                        errorMessage = errorMessage + ex.Message + Environment.NewLine;
                }
            }


            // The elapsed time covers every statement, including failed ones, and goes only to the
            // trace log.
            timer = DateTime.Now.Subtract(start);
            CLogger.trace("Execution time: " + timer.TotalMilliseconds + " ms.");


            return errorMessage;
        }
        /// <summary>
        /// Reads a version file from the web and returns the text of its version element as a
        /// System.Version. It returns null when the root element name differs, no version is
        /// present, or any read or parse step throws. DTDs are ignored rather than processed. Each
        /// text node is matched to the most recent start element, and a later version element
        /// overwrites an earlier one.
        /// </summary>
        public static Version getNewestVersionFromWeb()
        {
            string URL = "https://help.example/png/png_version.xml";
            XmlTextReader reader = null;
            Version newVersion = null;
            try
            {
                reader = new XmlTextReader(URL);
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.MoveToContent();
                string elementName = "";
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "ourfancyapp"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            elementName = reader.Name;
                        }
                        else
                        {
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        newVersion = new Version(reader.Value);
                                        break;
                                    case "url":
                                        reader.Value.ToString();
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string err = e.Message;

            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return newVersion;
        }

        /// <summary>
        /// Walks the file the same way as getNewestVersionFromWeb and returns the text of the url
        /// element, or an empty string. A version text that fails to parse throws and ends the
        /// walk, so a url element placed after it is never read.
        /// </summary>
        public static string getNewestVersionLink()
        {
            string URL = "https://help.example/png/png_version.xml";
            XmlTextReader reader = null;
            Version newVersion = null;
            string downloadLink = "";
            try
            {
                reader = new XmlTextReader(URL);
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.MoveToContent();
                string elementName = "";
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "ourfancyapp"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            elementName = reader.Name;
                        }
                        else
                        {
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        newVersion = new Version(reader.Value);
                                        break;
                                    case "url":
                                        downloadLink = reader.Value.ToString();
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string err = e.Message;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return downloadLink;
        }
    }
}
