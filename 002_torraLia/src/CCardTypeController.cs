/*
 * Converts cardtype rows to CCardType objects and reads, creates and updates them. The list of
 * undeleted card types is kept in the static Cache.aCardTypeDataset: getAllCardTypesDataSet fills
 * it on first use, and newCardType and saveCardType set it to null after writing so the next list
 * read queries the database again. Each method opens its own DatabaseController and closes and
 * disposes it in finally, even when the SQL throws.
 */
using System;
using System.Data;

namespace torraLia
{
    /// <summary>
    /// Maps rows of the cardtype table to CCardType and reads or writes them; card types are
    /// soft-deleted. The list is cached in Cache.aCardTypeDataset.
    /// </summary>
    public class CCardTypeController
    {
        public CCardTypeController()
        {
        }

        /// <summary>
        /// Expects the columns cardtype_id, name, deleted and design. A DBNull design becomes empty
        /// text through ToString, while a DBNull in deleted makes Convert.ToBoolean throw.
        /// </summary>
        public CCardType RowToObject(DataRow pDR)
        {
            CCardType lCardType = new CCardType(Convert.ToInt64(pDR["cardtype_id"]), pDR["name"].ToString());
            lCardType.Deleted = Convert.ToBoolean(pDR["deleted"]);
            lCardType.Design = pDR["design"].ToString();
            return lCardType;
        }

        public DataSet getAllCardTypesDataSet()
        {
            // Every caller gets the same cached DataSet object, so a change to its rows is seen by
            // all later callers until a write clears the cache.
            if (Cache.aCardTypeDataset == null)
            {
                DatabaseController rDBCtrl = new DatabaseController();
                try
                {
                    Cache.aCardTypeDataset = rDBCtrl.getDataSet("SELECT * FROM cardtype WHERE deleted = 0 ORDER BY name", "CardTypes");
                }
                finally
                {
                    rDBCtrl.closeConnection();
                    rDBCtrl.Dispose();
                }
            }
            return Cache.aCardTypeDataset;
        }

        public CCardType getCardType(long pCardTypeId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Rows[0] is read without a count check, so an unknown id throws
                // IndexOutOfRangeException.
                return RowToObject(rDBCtrl.getDataSet("SELECT * FROM cardtype WHERE cardtype_id = @p0", "CardTypes", pCardTypeId).Tables[0].Rows[0]);
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public CCardType newCardType()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // A new card type starts with the name "new"; the highest id is the new row.
                rDBCtrl.executeNoneQuery("INSERT INTO cardtype (name, deleted) VALUES (@p0, 0)", "new");
                // The cache is cleared so that the next list read includes the new row.
                Cache.aCardTypeDataset = null;
                return RowToObject(rDBCtrl.getDataSet("SELECT * FROM cardtype ORDER BY cardtype_id DESC").Tables[0].Rows[0]);
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public void saveCardType(CCardType pCardType)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Deleted is stored as 1 or 0, and a null Design is stored as empty text. Clearing
                // the cache afterwards lets renamed or deleted types show up in the next list.
                rDBCtrl.executeNoneQuery("UPDATE cardtype SET name = @p0, deleted = @p1, design = @p2 WHERE cardtype_id = @p3",
                    pCardType.Name, pCardType.Deleted ? 1 : 0, pCardType.Design ?? "", pCardType.Id);
                Cache.aCardTypeDataset = null;
            }
            catch (Exception ex)
            {
                // Every failure, including DatabaseException, is rethrown as a plain Exception
                // with the provider text in brackets. Callers of this method therefore cannot
                // catch DatabaseException.
                throw new Exception("Error saving card type to db [" + ex.Message + "]");
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
    }
}
