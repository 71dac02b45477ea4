/*
 * Converts guestcategory rows to CGuestCategory objects and reads, creates and updates them.
 * Deleting a category only sets its deleted flag. Nothing is cached, so every list read queries
 * the database. Each method opens its own DatabaseController and closes and disposes it in
 * finally, also when the statement throws.
 */
using System;
using System.Data;

namespace torraLia
{
    /// <summary>
    /// Maps rows of the guestcategory table to CGuestCategory and reads or writes them; categories
    /// are soft-deleted.
    /// </summary>
    public class CGuestCategoryController
    {
        public CGuestCategoryController()
        {
        }

        public CGuestCategory RowToObject(DataRow pDR)
        {
            // A DBNull in the deleted column makes Convert.ToBoolean throw.
            CGuestCategory lCategory = new CGuestCategory(Convert.ToInt64(pDR["guestcategory_id"]), pDR["name"].ToString());
            lCategory.Deleted = Convert.ToBoolean(pDR["deleted"]);
            return lCategory;
        }

        public DataSet getGuestCategoryDataSet()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Only undeleted categories are returned, sorted by name, in a table named
                // guestcategories.
                return rDBCtrl.getDataSet("SELECT * FROM guestcategory WHERE deleted = 0 ORDER BY name", "guestcategories");
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public CGuestCategory getGuestCategory(long pCategoryId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Rows[0] is read without a count check, so an unknown id throws
                // IndexOutOfRangeException.
                return RowToObject(rDBCtrl.getDataSet("SELECT * FROM guestcategory WHERE guestcategory_id = @p0", "guestcategories", pCategoryId).Tables[0].Rows[0]);
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public CGuestCategory newGuestCategory()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                rDBCtrl.executeNoneQuery("INSERT INTO guestcategory (name, deleted) VALUES (@p0, 0)", "new");
                // The row with the highest guestcategory_id is taken as the one just inserted. It
                // has the name "new" and deleted 0.
                return RowToObject(rDBCtrl.getDataSet("SELECT * FROM guestcategory ORDER BY guestcategory_id DESC").Tables[0].Rows[0]);
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public void saveGuestCategory(CGuestCategory pGuestCategory)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                rDBCtrl.executeNoneQuery("UPDATE guestcategory SET name = @p0, deleted = @p1 WHERE guestcategory_id = @p2",
                    pGuestCategory.Name, pGuestCategory.Deleted ? 1 : 0, pGuestCategory.Id);
            }
            catch (Exception ex)
            {
                // Any failure, DatabaseException included, becomes a plain Exception with the
                // provider text in brackets.
                throw new Exception("Error saving guest category to db [" + ex.Message + "]");
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
    }
}
