/*
 * Maps rows of the location table to CLocation objects and reads, renames, soft-deletes and
 * inserts locations. Each call opens its own DatabaseController and closes and disposes it in
 * finally. Single-location read failures are rewrapped in new exceptions whose message names the
 * problem. getAllLocations caches the non-deleted list in Cache.aLocationDataset, hands out copies
 * and renames rows beyond the license limit.
 */
using System;
using System.Data;
using System.Data.OleDb;
using evmeRo;

namespace torraLia
{
	/// <summary>
	///	CLocationController is the controller object for the CLocation control object.This object
	///	handles all database CRUD.
	/// </summary>
	public class CLocationController
	{
		public CLocationController()
		{
		}


		public CLocation RowToObject(DataSet pDS )
		{
			// Uses only the first row of the first table; an empty result throws here.
			return RowToObject( pDS.Tables[0].Rows[0]);
		}

		public CLocation RowToObject(DataRow pDR)
		{
			try
			{
				CLocation loc = new CLocation();
				loc.Id = Convert.ToInt32(pDR["location_id"]);
				loc.Name = pDR["name"].ToString();
				// Convert.ToBoolean accepts the numeric 0/1 that deleteLocation writes.
				loc.Deleted = Convert.ToBoolean(pDR["deleted"]);
				return loc;

			}
			catch(Exception ex)
			{
				// Logs the failure, then rethrows the same exception to the caller.
				CLogger.error("Error reading CLocation : " + ex.Message);
				throw;
			}
		}


		public CLocation getFirstLocation()
		{
			DatabaseController c = new DatabaseController();
			// With no WHERE or ORDER BY, the "first" location is whichever row the database
			// returns first, deleted ones included.
			string sql= "SELECT * FROM location" ;
			DataSet ds = null;
			try
			{
				ds = c.getDataSet(sql);
				CLocation loc = RowToObject(ds);
				return loc;
			}
			catch (Exception ex)
			{
				// An empty table surfaces here because RowToObject finds no row.
				throw new Exception("No locations defined - " + ex.Message);
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}


		public CLocation getLocation( Int64 pLocationId)
	        { 
			DatabaseController c = new DatabaseController();
					      
			string sql= "SELECT * FROM location WHERE location_id = " + pLocationId ;
			DataSet ds = null;
			try
			{
				ds = c.getDataSet(sql);
				CLocation loc = RowToObject(ds);
				return loc;
			}
			catch (Exception ex)
			{
				throw new Exception("No such location_id [" + pLocationId + "] - " + ex.Message );
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}

		
		public void saveLocation (CLocation pLocation ) 
		{
			DatabaseController c = new DatabaseController();
			try
			{
				// The name goes through Tools.SQLEncode and the numeric id is appended unquoted.
				string sql = "update location set name = '" + Tools.SQLEncode (pLocation.Name)  +  
									"'  where location_id = " + pLocation.Id ;

				c.executeNoneQuery( sql );
            }
			catch( System.Exception e)
			{
				throw new Exception("Error saving location to db [" + e.Message + "]");
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}

		public void deleteLocation( CLocation pLocation ) 
		{
			DatabaseController c = new DatabaseController();
			try
			{

				// A soft delete: the row stays, getAllLocations filters it out by deleted = 0,
				// while getLocation still returns it.
				String sql = "update location set deleted = 1 where location_id = " + pLocation.Id;

				c.executeNoneQuery( sql );
            }
			catch( System.Exception e)
			{
				throw new Exception("Error deleting location to db [" + e.Message + "]");
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}


		public DataSet 	getAllLocations( )
		{
			// The cache is filled once; none of the methods here reset it, so later saves, deletes
			// or inserts do not appear in this list.
			if (Cache.aLocationDataset == null)
			{
				DatabaseController c = new DatabaseController();
				string sql= "SELECT * FROM location where deleted = 0 order by name" ;

				try
				{
					DataSet ds = c.getDataSet( sql, "locations");

                    // Apply license restrictions
                    long maxLocation = ConfigurationController.license.MaxLocations;
					// With MaxLocations 3 and 5 rows, rows at index 3 and 4 in name order get the
					// placeholder name and the first three keep theirs. Only the name column of
					// the cached set changes.
					if (ds.Tables[0].Rows.Count > maxLocation)
					{
						int i = 0;
						foreach (DataRow lDR in ds.Tables[0].Rows)
						{
							if (i >= maxLocation)
							{
								lDR["name"] = "TOO MANY LOCATIONS";
							}
							i++;
						}
					}
					Cache.aLocationDataset = ds;
				}
				catch( System.Exception )
				{
					throw;
				}
				finally
				{
					c.closeConnection();
					c.Dispose();
				}
			}
			// Returning a copy keeps callers' edits out of the cached dataset.
			return Cache.aLocationDataset.Copy();
		}

		public DataSet 	getAllLocationsIncludingDeleted( )
		{
			DatabaseController c = new DatabaseController();
			string sql= "SELECT * FROM location order by name" ;

			try
			{
				DataSet ds = c.getDataSet( sql, "locations");

				return ds;
			}
			catch( System.Exception )
			{
				throw;
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}

		public CLocation newLocation()
		{

			DatabaseController c = new DatabaseController();
			try
			{
				string sql = "insert into location (name,deleted) values ('new',0)";
				c.executeNoneQuery(sql);

				// Reads back the row with the highest location_id as the location just inserted.
				string sql2 = "Select * from location order by location_id desc" ;
				DataSet ds = c.getDataSet( sql2 );

                return this.RowToObject(ds);
			}
			catch( System.Exception )
			{
				throw;
			}
			finally
			{
				c.closeConnection();
				c.Dispose();
			}
		}
	}
}
