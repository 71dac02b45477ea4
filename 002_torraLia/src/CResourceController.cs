/*
 * Maps rows of the item table to CResource objects and reads, lists, updates and inserts them.
 * Each data method creates its own DatabaseController, builds SQL text and closes and disposes the
 * controller in finally, so no connection is shared between calls. RowToObject(DataSet) passes the
 * first row of the first table to RowToObject(DataRow). getResource and newResource turn their
 * query results into objects that way, while getAllResources hands back the DataSet unchanged.
 */
using evmeRo;
using System;
using System.Data;

namespace torraLia
{
    public class CResourceController
    {
        public CResourceController()
        {
        }

        public CResource RowToObject(DataSet pDS)
        {
            // An empty result makes Rows[0] throw, so callers get an exception rather than an
            // empty object.
            return RowToObject(pDS.Tables[0].Rows[0]);
        }

        public CResource RowToObject(DataRow pDR)
        {

            try
            {
                CResource lResource = new CResource();

                // A value that cannot be converted, such as DBNull, throws here and is logged by
                // the catch below.
                lResource.Id = Convert.ToInt32(pDR["item_id"]);
                lResource.Name = pDR["name"].ToString();
                lResource.Deleted = Convert.ToBoolean(pDR["deleted"]);

                return lResource;


            }
            catch (Exception ex)
            {
                CLogger.error("Error reading CResource : " + ex.Message);
                // After logging, a bare throw rethrows the same exception with its stack trace
                // intact.
                throw;
            }


        }
        public CResource getResource(long pResourceId)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            // An id with no matching row reaches the Rows[0] lookup in RowToObject, which throws.
            rSQL = "SELECT * FROM item WHERE item_id = " + pResourceId;
            try
            {
                DataSet rDS = rDBCtrl.getDataSet(rSQL);

                CResource rResource = RowToObject(rDS);
                return rResource;
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                // The finally block runs on success and on failure, so the connection is released
                // either way, after RowToObject has already read the row.
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
        public DataSet getAllResources()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";

            // Only rows with deleted = 0 are listed, so items flagged as deleted are left out. The
            // returned table is named "resources".
            rSQL = "SELECT * FROM item where deleted = 0";

            try
            {
                return rDBCtrl.getDataSet(rSQL, "resources");

            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public void saveResource(CResource pResource)
        {
            DatabaseController rDBCtrl = new DatabaseController();

            try
            {
                string rSQL;

                // Deleted is written as 1 or 0, matching the numeric filter in getAllResources.
                // The name goes through Tools.SQLEncode before it is placed inside quotes.
                rSQL = "update item set "
                        + "name = '" + Tools.SQLEncode(pResource.Name) + "', "
                        + "deleted = " + (pResource.Deleted ? 1 : 0) + "  "
                         + "where item_id = " + pResource.Id;

                rDBCtrl.executeNoneQuery(rSQL);
            }
            catch (Exception ex)
            {
                // Only the original message is carried into the new exception. The original
                // exception is not attached as InnerException.
                throw new Exception("Error saving resource to db [" + ex.Message + "]");

            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }


        public CResource newResource()
        {
            DatabaseController rDBCtrl = new DatabaseController();
            string rSQL = "";
            CResource rResource = null;

            try
            {
                // Inserts a placeholder row named 'new' that is not flagged as deleted. Callers
                // rename it through saveResource.
                rSQL = "insert into item (name,deleted) "
                        + "values ('new',0)";
                rDBCtrl.executeNoneQuery(rSQL);


                // Rows are sorted by item_id in descending order, and RowToObject takes the first
                // one. With ids 3, 7 and 12 in the table, the returned resource is 12.
                rSQL = "Select * from item order by item_id desc";
                DataSet rDS = rDBCtrl.getDataSet(rSQL);

                rResource = RowToObject(rDS);

                return rResource;

            }
            catch (Exception ex)
            {
                throw new Exception("Can not insert into table ITEM (" + ex.Message + ")");
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }

        }
    }
}
