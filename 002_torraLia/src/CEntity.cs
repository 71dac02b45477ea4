/*
 * Maps rows of the company table to CCompany objects and reads, creates and saves them; it also
 * holds a plain id-and-name entity, a pool of such entities with its own enumerator, and several
 * message-only exception types. getAllCompanies fills Cache.aCompanyDataset on its first call and
 * returns that same DataSet afterwards. getFirstAvailableCompany scans that cached table, and
 * RowToObject converts the chosen row. getCompany, newCompany and saveCompany each open their own
 * DatabaseController and close and dispose it in a finally block, so no connection is shared
 * between calls. None of these methods clears the cached DataSet.
 */
using System;
using System.Data;
using System.Collections;

using evmeRo;

namespace torraLia
{

    /// <summary>
    /// Plain holder of an id and a name; it has no behaviour beyond its two properties.
    /// </summary>
    public class CEntity
    {
        long aId;
        string aName;

         /// <summary>
         /// Starts with Id 0 and an empty Name, so a default-built entity never has a null Name
         /// until a caller sets one.
         /// </summary>
         public CEntity()
         {
             this.Id = 0;
             this.Name = "";
         }

         /// <summary>
         /// Name is assigned before Id, but the two setters are independent, so the order has no
         /// effect.
         /// </summary>
         public CEntity(long pId, string pName)
        {
            this.Name = pName;
            this.Id = pId;
        }
      
        #region Properties
      
        public string Name
        {
            get
            {
                return aName;
            }

            set
            {
                aName = value;
            }
        }

        public long Id
        {
            get
            {
                return aId;
            }

            set
            {
                aId = value;
            }
        }
        #endregion
    }

    #region CompanyPool

    /// <summary>
    /// Keeps entities in a public ArrayList that EntityPoolEnumerator reads directly by index, so
    /// the list and the enumerator must stay in step.
    /// </summary>
    public class EntityPool : System.Collections.IEnumerable
    {
        /// <summary>
        /// Public because EntityPoolEnumerator reads Count and items from it.
        /// </summary>
        public ArrayList aPool;

        public EntityPool()
        {
            aPool = new ArrayList();
        }

        /// <summary>
        /// Duplicates are allowed; adding the same entity twice makes it appear twice in an
        /// enumeration.
        /// </summary>
        public void Add(CEntity pEntity)
        {
            aPool.Add(pEntity);
        }

        /// <summary>
        /// ArrayList.Remove drops only the first match and does nothing if the entity is absent.
        /// CEntity does not override Equals here, so the match is by reference.
        /// </summary>
        public void Remove(CEntity pEntity)
        {
            aPool.Remove(pEntity);
        }


        #region IEnumerable Members

        /// <summary>
        /// Each call returns a fresh enumerator positioned before the first element, so separate
        /// foreach loops do not share a position.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new EntityPoolEnumerator(this);
        }

        #endregion
    }
    #endregion

    #region CompanyPoolEnumerator

    /// <summary>
    /// Walks the pool's list by index, starting at -1 so that the first MoveNext lands on index 0.
    /// </summary>
    class EntityPoolEnumerator : System.Collections.IEnumerator
    {
        EntityPool aPool;
        /// <summary>
        /// -1 means "before the first element"; Reset returns it here.
        /// </summary>
        int position = -1;

        //constructor
        public EntityPoolEnumerator(EntityPool pPool)
        {
            aPool = pPool;
        }

        #region IEnumerator Members

        /// <summary>
        /// Advances only while another element exists. With 3 items the positions go 0, 1, 2, and
        /// the fourth call returns false. With an empty pool the check -1 &lt; -1 fails at once.
        /// </summary>
        public bool MoveNext()
        {
            // Count is read on every call, so items added or removed during enumeration change
            // where the walk stops.
            if (position < aPool.aPool.Count - 1)
            {
                position++;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Reset()
        {
            position = -1;
        }

        public object Current
        {
            get
            {
                // Reading Current before the first MoveNext uses index -1, and ArrayList then
                // throws ArgumentOutOfRangeException.
                return aPool.aPool[position];
            }
        }

        #endregion
    }
    #endregion
    


    /// <summary>
    /// Stateless; every method builds what it needs, and the shared state lives in
    /// Cache.aCompanyDataset.
    /// </summary>
    public class CCompanyController
    {

        public CCompanyController()
        {
        }

        #region hole company functions
        /// <summary>
        /// Builds a CCompany from a row of the company table. Any conversion error is logged with
        /// CLogger.error and rethrown unchanged.
        /// </summary>
        public CCompany RowToObject(DataRow pDR)
        {
            try
            {
                CCompany aCompany = new CCompany();
                // company_id goes through its string form into Convert.ToInt32. A value outside
                // the Int32 range or one that is not numeric throws and ends in the catch below.
                aCompany.Id = Convert.ToInt32(pDR["company_id"].ToString());
                aCompany.Name = pDR["name"].ToString();
                aCompany.DisplayName = pDR["display_name"].ToString();

                // A deleted value that converts to 1 marks the company deleted, and any other
                // number leaves it undeleted. For example, 0 or 2 both give false. A value
                // Convert.ToInt32 cannot convert ends in the catch.
                if (pDR["deleted"] == null)
                {
                    aCompany.Deleted = false;
                }
                else if (Convert.ToInt32(pDR["deleted"]) == 1)
                {
                    aCompany.Deleted = true;
                }
                else
                {
                    aCompany.Deleted = false;
                }
                return aCompany;
            }
            catch (Exception exx)
            {
                // Logs the error and then rethrows, so callers still see the original exception
                // type.
                CLogger.error("Error reading CCompany : " + exx.Message);
                throw;
            }
        }


        /// <summary>
        /// Reads one company by id; the id is a long, so only digits are concatenated into the SQL.
        /// </summary>
        public CCompany getCompany(long pCompanyId)
        {
            DatabaseController aDatabaseController = new DatabaseController();
            string sqlText = "SELECT * FROM company WHERE company_id = " + pCompanyId;
            try
            {
                DataSet aDS = aDatabaseController.getDataSet(sqlText);
                // If no row has that id, Rows[0] throws. The exception propagates after the
                // finally block has closed the connection.
                return RowToObject(aDS.Tables[0].Rows[0]);
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                // Runs on success and on failure, so every call releases its own connection.
                aDatabaseController.closeConnection();
                aDatabaseController.Dispose();
            }
        }


        /// <summary>
        /// Returns the first company in table order that is not marked deleted, reading the cached
        /// DataSet rather than querying again.
        /// </summary>
        public CCompany getFirstAvailableCompany()
        {
            DataSet aDS = getAllCompanies();

            // Without multiple-company licensing, rows after the first carry a replaced name (see
            // getAllCompanies), but they can still be returned here.
            foreach (DataRow aDR in aDS.Tables[0].Rows)
            {
                    // An empty deleted value counts as not deleted.
                    if (aDR["deleted"] == DBNull.Value || Convert.ToInt32(aDR["deleted"]) == 0)
                    {
                        return RowToObject(aDR);
                    }
            }

            // Reached when the table is empty or every row is marked deleted.
            throw new Exception("No available companies defined");
        }

        #endregion

        #region holde liste over hole companies
        /// <summary>
        /// Loads the whole company table once into Cache.aCompanyDataset; later calls return that
        /// same DataSet instance without touching the database.
        /// </summary>
        public DataSet getAllCompanies()
        {
            DatabaseController aDatabaseController = new DatabaseController();

            // The cache is filled only when it is null. The license check below therefore runs
            // only on the loading call, using whatever ConfigurationController.license holds at
            // that moment, so readConfiguration has to run first.
            if (Cache.aCompanyDataset == null)
            {
                try
                {
                    string sqlText = "SELECT * FROM company";
                    Cache.aCompanyDataset = aDatabaseController.getDataSet(sqlText, "companies");

                    // Without the MULTIPLECOMPANIES feature, every row after the first is renamed
                    // in memory only, and nothing is written back. With 3 rows, rows two and three
                    // show the replacement name, while row one keeps its own.
                    if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.MULTIPLECOMPANIES) == false)
                    {
                        if (Cache.aCompanyDataset.Tables[0].Rows.Count > 1)
                        {
                            int count = 0;
                            foreach (DataRow aDR in Cache.aCompanyDataset.Tables[0].Rows)
                            {
                                if (count >= 1)
                                {
                                    // The row was loaded into the DataSet, so this change marks it
                                    // modified only inside the cache.
                                    aDR["name"] = "TOO MANY COMPANIES";
                                }
                                count++;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    aDatabaseController.closeConnection();
                    aDatabaseController.Dispose();
                }
            }

            // Callers receive the cached instance itself, so any edit they make to its rows is
            // seen by every later caller.
            return Cache.aCompanyDataset;
        }
        #endregion

        #region new company
        /// <summary>
        /// Inserts a placeholder company and returns it as a CCompany read back from the table.
        /// </summary>
        public CCompany newCompany()
        {
            DatabaseController aDatabaseController = new DatabaseController();
            try
            {
                // The new row starts with name and display_name set to the placeholder text and
                // deleted set to 0; callers are expected to rename it through saveCompany.
                string sqlText = "insert into company (name, display_name,deleted) values ('new','new',0)";
                
                aDatabaseController.executeNoneQuery(sqlText);

                // Takes the row with the highest company_id to be the one just inserted, so it
                // depends on ids increasing with each insert.
                string sqlSearchText = "Select * from company order by company_id desc";
                DataSet aDS = aDatabaseController.getDataSet(sqlSearchText);

                // Both statements run on the same DatabaseController before the finally block
                // closes it.
                return RowToObject(aDS.Tables[0].Rows[0]);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                aDatabaseController.closeConnection();
                aDatabaseController.Dispose();
            }
        }
        #endregion

        #region gemme company
        /// <summary>
        /// The update always sets deleted to 0 or 1.
        /// </summary>
        public void saveCompany(CCompany pCompany)
        {
            // Overwrites name, display_name and deleted for one company id; a company id that
            // matches no row updates nothing and raises no error here.
            DatabaseController aDatabaseController = new DatabaseController();
            try
            {
                // Text values pass through Tools.SQLEncode before being quoted into the statement,
                // while the numeric id is concatenated as is.
                string sqlText = "update company set name = '" + Tools.SQLEncode(pCompany.Name) +
                        "', display_name = '" + Tools.SQLEncode(pCompany.DisplayName) +
                        "',  deleted = " + (pCompany.Deleted ? 1 : 0) + "  where company_id = " + pCompany.Id;
                aDatabaseController.executeNoneQuery(sqlText);
                return;
            }
            catch (Exception exx)
            {
                // The failure is wrapped in a plain Exception whose message holds the original
                // message in brackets, so callers lose the original exception type.
                throw new Exception("Error saving company to db [" + exx.Message + "]");
            }
            finally
            {
                aDatabaseController.closeConnection();
                aDatabaseController.Dispose();
            }
        }
        #endregion
    }

    /// <summary>
    /// The badge is active in the system
    /// </summary>
    public class BadgeActiveException : Exception
    {
       /// <summary>
       /// Only passes the message to Exception; the other exception types below are built the same
       /// way.
       /// </summary>
       public BadgeActiveException(string pString)
           : base(pString)
        {
        }
    }

    /// <summary>
    /// The badge in already inregistrated
    /// </summary>
    public class BadgeIsAlreadyInregistrated : Exception
    {
        public BadgeIsAlreadyInregistrated(string pString)
            : base(pString)
        {
        }
    }

    /// <summary>
    /// The inregistration was cancelled
    /// </summary>
    public class InRegistrationCancelled : Exception
    {
        public InRegistrationCancelled(string pString)
            : base(pString)
        {
        }
    }

    /// <summary>
    /// The badge is in an illegal state
    /// </summary>
    public class BadgeIllegalStateException : Exception
    {
        public BadgeIllegalStateException(string pString)
            : base(pString)
        {
        }
    }

    /// <summary>
    /// The badge is related to a reservation
    /// </summary>
    public class BadgeRelatedToReservationException : Exception
    {
        public BadgeRelatedToReservationException(string pString)
            : base(pString)
        {
        }
    }
}
