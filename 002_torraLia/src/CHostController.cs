/*
 * Reads, searches, imports and saves host records in the AppUser table through a
 * DatabaseController that each method opens and closes itself. Single-host lookups by id go
 * through shared Cache fields: aHost holds the last host, aHostTable maps id to CHost, and
 * aHostDataset holds the full host list that setHostCache builds the table from. Writes go through
 * saveHost, which resets the cached host data and then stores the saved host as aHost. New hosts
 * are made in two steps: newHost inserts a placeholder row whose login is 'new', and saveHost then
 * fills it in. updateHostsFromDataSet merges an imported table into the existing hosts using those
 * two steps and reports progress through HostProgress; afterwards deleteIllegalHosts removes any
 * placeholder rows that were never filled in.
 */
namespace torraLia
{
	using System;
	using evmeRo;
	using System.ComponentModel;
	using System.Data;
	using System.Collections;

	public class CHostController : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components;
		private CLicense aLicense;
		/// <summary>
		/// Called with two running counts from updateHostsFromDataSet: the first counts import rows
		/// merged, the second counts host rows processed in the save pass.
		/// </summary>
		public delegate void HostProgressReport(int loaded, int updated);
		
		/// <summary>
		/// Only invoked when a subscriber has been assigned, so leaving it null turns progress
		/// reporting off.
		/// </summary>
		public HostProgressReport HostProgress;

		/// <summary>
		/// Adding itself to the container means the container's disposal also disposes this
		/// controller.
		/// </summary>
		public CHostController(System.ComponentModel.IContainer container, CLicense pLicense)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();

			aLicense = pLicense;
		}

		public CHostController()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();

		}

		#region get host(s)
		/// <summary>
		/// A -1 id returns a fresh CHost without touching the database. Otherwise a cached aHost
		/// with the same id is returned as is. On a miss, the id-to-host table is built once from
		/// the full active host list and looked up. An id that is absent, including any deleted
		/// host, gives null from the Hashtable indexer, and that null also replaces aHost.
		/// </summary>
		public CHost getHost(long pHostId)
		{
			if (pHostId == -1)
			{
				return new CHost();
			}

			if (Cache.aHost == null || Cache.aHost.Id != pHostId)
			{
			    DatabaseController lDBC = new DatabaseController();
				try
				{
					if (Cache.aHostTable == null)
					{
						setHostCache();
					}

					CHost lHost = (CHost)Cache.aHostTable[pHostId];
					Cache.aHost = lHost;
					return lHost;
				}
				catch (Exception E)
				{
					// The original exception survives only as text inside the new message.
					throw new Exception("Exception in getHost [" + 
						E.Message + "]" );
				}
				finally
				{
					lDBC.closeConnection();
					lDBC.Dispose();
				}
			}
			else
			{
				return Cache.aHost;
			}
		}

		/// <summary>
		/// Returns the first active host whose login matches. When no row matches,
		/// RowToObject(DataSet) reads Rows[0] and throws, and that exception reaches the caller.
		/// </summary>
		public CHost getHost(string pUsername)
		{
			DatabaseController lDBC = new DatabaseController();
			try
			{
				String lSQL1 = "SELECT * " +
					"FROM AppUser " +
					"WHERE login = '" + Tools.SQLEncode(pUsername) + "' " +
					"AND deleted = 0";

				DataSet lDS = lDBC.getDataSet(lSQL1, "hosts");
				
				CHost lHost = RowToObject(lDS);
				return lHost;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// Same lookup as the login overload, matched on email instead. It also returns the first
		/// match, and throws when none exists.
		/// </summary>
		public CHost getHostOnEmail(string pEmail)
		{
			DatabaseController lDBC = new DatabaseController();
			try
			{
				String lSQL1 = "SELECT * " +
					"FROM AppUser " +
					"WHERE email = '" + Tools.SQLEncode(pEmail) + "' " +
					"AND deleted = 0";

				DataSet lDS = lDBC.getDataSet(lSQL1, "hosts");
				
				CHost lHost = RowToObject(lDS);
				return lHost;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// Reads one column of one host as text. Because the column name goes into the SQL
		/// unquoted, any name containing a character other than a letter, digit or underscore gives
		/// "?" before any query runs. For example, "first name" returns "?". A missing row or
		/// column also ends as "?", but a failing query throws.
		/// </summary>
		public string getFieldForHostAsString(long pHostId, string pFieldName)
		{
			if (pFieldName != null)
			{
				foreach (char lChar in pFieldName)
				{
					if (!Char.IsLetterOrDigit(lChar) && lChar != '_')
					{
						return "?";
					}
				}
			}

			DatabaseController lDBC = new DatabaseController();
			string lSQL = "Select " + pFieldName + " From appuser where user_id = " + pHostId;
			DataSet lDS;
			try
			{
				lDS = lDBC.getDataSet(lSQL);
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
			string lRetur;

			try
			{
				lRetur = Convert.ToString(lDS.Tables[0].Rows[0][pFieldName]);
			}
			catch (Exception)
			{
				lRetur = "?";
			}
			return lRetur;
		}
		
		/// <summary>
		/// pName is used directly as the LIKE pattern against "firstname lastname". Without
		/// wildcards it therefore matches only the exact full name, such as "Ann Lee". SQLite joins
		/// strings with ||, the other database with +, so each branch builds its own SQL.
		/// </summary>
		public ArrayList getMultipleHostsOnName(string pName, int pCompanyId)
		{
			DatabaseController lDBC = new DatabaseController();
			ArrayList al = new ArrayList();
            
			try
			{
				String lSQL;
				if (lDBC.UsingSQLLite())
				{
					lSQL = "SELECT * " +
						"FROM AppUser " +
						"WHERE firstname || ' ' || lastname LIKE '" + Tools.SQLEncode(pName) + "' " +
						"AND deleted = 0 " +
						"order by firstname, lastname";
				}
				else
				{
					lSQL = "SELECT * " +
						"FROM AppUser " +
						"WHERE firstname + ' ' + lastname LIKE '" + Tools.SQLEncode(pName) + "' " +
						"AND deleted = 0 " +
						"order by firstname, lastname";
				}
				
				// A positive company id rebuilds the whole statement with a company_id filter.
				// Zero or a negative id searches across all companies.
				if (pCompanyId > 0)
				{
					if (lDBC.UsingSQLLite())
					{
						lSQL = "SELECT * " +
							"FROM AppUser " +
							"WHERE firstname || ' ' || lastname LIKE '" + Tools.SQLEncode(pName) + "' " +
							"AND deleted = 0 AND company_id = " + pCompanyId.ToString() + 
							" order by firstname, lastname";
					}
					else
					{
						lSQL = "SELECT * " +
							"FROM AppUser " +
							"WHERE firstname + ' ' + lastname LIKE '" + Tools.SQLEncode(pName) + "' " +
							"AND deleted = 0 AND company_id = " + pCompanyId.ToString() + 
							" order by firstname, lastname";
					}
					
				}

				DataSet lDS = lDBC.getDataSet(lSQL);

				foreach (DataRow lDR in lDS.Tables[0].Rows)
				{
					al.Add(RowToObject(lDR));
				}
			}
			catch (Exception E)
			{
				CLogger.error("GetMultipleHostsOnName : " + E);
				throw;
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
			return al;
			
		
		}

		/// <summary>
		/// Only the keys of pNames are used. Each key is trimmed and encoded, then OR-ed as a
		/// contains match. Keys "ann" and "lee" give (full name LIKE '%ann%' OR full name LIKE
		/// '%lee%') AND deleted = 0. The company filter is added whatever the value of pCompanyId.
		/// </summary>
		public ArrayList getHostsOnPhoneticNames(Hashtable pNames, int pCompanyId) 
		{
			DatabaseController lDBC = new DatabaseController();
			ArrayList lRetur = new ArrayList();
            
			try
			{
				IEnumerator lIt = pNames.GetEnumerator();
				String lCondition = "";
                
				while (lIt.MoveNext())
				{
					DictionaryEntry de = (DictionaryEntry) lIt.Current;
                    
					String lName = (string) de.Key;
					lName = Tools.SQLEncode(lName.Trim());
					if (lCondition.Length > 0)
						lCondition = lCondition + " OR ";
					if (lDBC.UsingSQLLite())
					{
						lCondition = lCondition + " firstname || ' ' || lastname LIKE '%" + lName + "%'";
					}
					else
					{
						lCondition = lCondition + " firstname + ' ' + lastname LIKE '%" + lName + "%'";
					}
				}

				if (lCondition.Length > 0) 
				{
					lCondition = " (" + lCondition + ") AND deleted = 0 ";
				}

				DataSet lDS = lDBC.getDataSet("SELECT * FROM AppUser WHERE " + lCondition + " AND company_id = " + pCompanyId.ToString() + " order by firstname, lastname");

				IEnumerator lIt2 = lDS.Tables[0].Rows.GetEnumerator();
                    
				while (lIt2.MoveNext())
				{
					lRetur.Add(RowToObject((DataRow) lIt2.Current));
				}

			}
			catch (Exception E)
			{
				CLogger.error("getHostsOnPhoneticNames : " + E.Message);
				throw;
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}

			return lRetur;
		}

		/// <summary>
		/// Returns every active host as a HostNameAndID entry (id, "first last" name, company),
		/// sorted by name without regard to case.
		/// </summary>
		public ArrayList findHostOnPhoneticNames(Hashtable pNames) 
		{
			DatabaseController lDBC = new DatabaseController();

			try
			{
				string lSQL = "SELECT user_id, firstname, lastname, company_id FROM AppUser where AppUser.deleted = 0";
			
				DataSet lDS = lDBC.getDataSet(lSQL);

				ArrayList lNames = new ArrayList();
				foreach (DataRow lDR in lDS.Tables[0].Rows)
				{
					HostNameAndID lEntry;

					lEntry.aId = Convert.ToInt32(lDR["user_id"].ToString());
					// A NULL company_id becomes DBNull, whose text is empty, so the entry gets -1
					// in place of a conversion error.
					lEntry.aCompanyID = lDR["company_id"].ToString() == "" ? -1 : Convert.ToInt32(lDR["company_id"].ToString());
					lEntry.aName = lDR["firstname"].ToString() + " " + lDR["lastname"].ToString();

					lNames.Add(lEntry);
				}
				lNames.Sort(new HostNameAndIDComparer());

				return lNames;
			}
			catch (Exception E)
			{
				throw E;
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}

		}

		/// <summary>
		/// A soft delete: the row stays but is saved as deleted = 1. Both cache fields are cleared
		/// after saveHost, because saveHost stores the host itself as aHost. Clearing them makes
		/// the next getHost reload the table, which excludes deleted rows.
		/// </summary>
		public void deleteHost(CHost pHost)
		{
			pHost.IsActive = false;
			saveHost(pHost);
			Cache.aHost = null;
			Cache.aHostTable = null;
		}

		/// <summary>
		/// Maps only the first row of the first table; an empty result throws.
		/// </summary>
		public CHost RowToObject(DataSet pDS)
		{
			return RowToObject(pDS.Tables[0].Rows[0]);
		}

		/// <summary>
		/// Builds a CHost from one AppUser row. IsActive is true only when deleted reads "0", and
		/// each suppress flag is true only when it reads "1". Department, location_id and
		/// company_id are each read in their own try, so a row that lacks them still produces a
		/// host with "" or -1.
		/// </summary>
		public CHost RowToObject(DataRow pDR)
		{
			try 
			{
				CHost lRetur = new CHost();

				lRetur.Id = Convert.ToInt32(pDR["user_id"]);
				lRetur.Firstname = pDR["firstname"].ToString();
				lRetur.Lastname = pDR["lastname"].ToString();
				lRetur.Initials = pDR["initial"].ToString();
				lRetur.Email = pDR["email"].ToString();
				lRetur.Phone = pDR["phone"].ToString();
				lRetur.MobilePhone = pDR["mobilephone"].ToString();
				lRetur.Login = pDR["login"].ToString();
				lRetur.IsActive = pDR["deleted"].ToString().Equals("0");
				lRetur.SuppressEmailNotification = pDR["suppress_email_notification"].ToString().Equals("1");
				lRetur.SuppressSMSNotification = pDR["suppress_sms_notification"].ToString().Equals("1");

				try
				{
					lRetur.Department = "";
					if(pDR["department"] != null)
					{
						lRetur.Department = pDR["department"].ToString();
					}
				}
				catch (Exception)
				{
					pDR["department"].ToString();
					CLogger.error("Error reading CHost : ");
				}

				try
				{
					lRetur.LocationId = -1;
					// A NULL column comes back as DBNull rather than null, so the empty-text test
					// is what keeps the -1 default.
					if(pDR["location_id"] != null && !pDR["location_id"].ToString().Equals(String.Empty))
					{
						lRetur.LocationId = Convert.ToInt64(pDR["location_id"]);
					}
				}
				catch (Exception)
				{
				}

				try
				{
					lRetur.CompanyId = -1;
					if(pDR["company_id"] != null && !pDR["company_id"].ToString().Equals(String.Empty))
					{
						lRetur.CompanyId = Convert.ToInt32(pDR["company_id"]);
					}
				}
				catch (Exception)
				{
				}

				return lRetur;
			}
			catch (Exception E)
			{
				CLogger.error("Error reading CHost : " + E.Message);
				throw;
			}

		}

		/// <summary>
		/// Prefix search over active hosts: each non-empty argument adds an AND with a trailing %.
		/// For example, firstname "Jo" and the rest empty gives "deleted = 0  AND firstname like
		/// 'Jo%'". A null argument throws on Length.
		/// </summary>
		public DataSet getAllMatchingHostsDataSet(string pFirstname, string pLastname, string pInitials, string pPhone, string pEmail)
		{
			DatabaseController lDBC = new DatabaseController();

			string lCondition = "";

			lCondition = "deleted = 0 ";

			if (pFirstname.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "firstname like '" + Tools.SQLEncode(pFirstname) + "%'";
			}

			if (pLastname.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "lastname like '" + Tools.SQLEncode(pLastname) + "%'";
			}

			if (pEmail.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "email like '" + Tools.SQLEncode(pEmail) + "%'";
			}

			if (pInitials.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "initial like '" + Tools.SQLEncode(pInitials) + "%'";
			}

			if (pPhone.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "phone like '" + Tools.SQLEncode(pPhone) + "%'";
			}

			if (lCondition.Length == 0)
			{
				lCondition = "SELECT * FROM AppUser order by firstname, lastname";
			}
			else
			{
				lCondition = "SELECT * FROM AppUser WHERE " + lCondition + " order by firstname, lastname";
			}
			
			try
			{
				return lDBC.getDataSet(lCondition, "hosts");
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// Matches the display form "firstname lastname (initial)", for example "Ann Lee (AL)",
		/// against all rows, deleted ones included. It returns the first match and throws when
		/// there is none.
		/// </summary>
		public CHost getHostFromAutoComplete(string hostDDItem)
		{
			DatabaseController lDBC = new DatabaseController();
			string ourSQL = "";
			if(lDBC.UsingSQLLite())
			{
				ourSQL = "SELECT * FROM AppUser WHERE (firstname || ' ' || lastname || ' (' || initial || ')' like '"+Tools.SQLEncode(hostDDItem)+"')";
			}
			else
			{
				ourSQL = "SELECT * FROM AppUser WHERE (firstname + ' ' + lastname + ' (' + initial + ')' like '"+Tools.SQLEncode(hostDDItem)+"')";
				
			}
			DataSet lDS = lDBC.getDataSet(ourSQL, "hosts");
			CHost lHost = RowToObject(lDS.Tables[0].Rows[0]);

			lDBC.closeConnection();
			lDBC.Dispose();

			return lHost;
		}


		/// <summary>
		/// Firstname and lastname match as prefixes. Initials get no added %, so they match exactly
		/// unless the value contains wildcards itself. Only active rows are searched, and the first
		/// match is returned.
		/// </summary>
		public CHost lookUpHost(CHost pHost)
		{
			DatabaseController lDBC = new DatabaseController();

			string lCondition = "";

			lCondition = "deleted = 0 ";

			if (pHost.Firstname.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "firstname like '" + Tools.SQLEncode(pHost.Firstname) + "%'";
			}

			if (pHost.Lastname.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "lastname like '" + Tools.SQLEncode(pHost.Lastname) + "%'";
			}

			if (pHost.Initials.Length > 0)
			{
				lCondition = lCondition + " AND ";
				lCondition = lCondition + "initial like '" + Tools.SQLEncode(pHost.Initials) + "'";
			}

			if (lCondition.Length == 0) 
			{
				throw new Exception("no such user");
			}

			lCondition = "SELECT * FROM AppUser WHERE " + lCondition;

			DataSet lDS = lDBC.getDataSet(lCondition, "hosts");
			CHost lHost = RowToObject(lDS.Tables[0].Rows[0]);

			lDBC.closeConnection();
			lDBC.Dispose();

			return lHost;
		}

		/// <summary>
		/// Assigns every AppUser row, deleted ones included, to the given company. A non-positive
		/// id does nothing. Afterwards the cache is reset and the id table is rebuilt, so later
		/// getHost calls see the new company.
		/// </summary>
		public void addAllHostsToCompany(int companyId)
		{
			if(companyId <= 0)
			{
				return;
			}
			DatabaseController lDBC = new DatabaseController();

			try
			{
				string lSQL = "UPDATE APPUSER SET company_id = " + companyId.ToString();
				lDBC.executeNoneQuery(lSQL);
				Cache.ResetHostData();
				setHostCache();
			}
			catch (Exception E)
			{
				throw new Exception("Error cleaning illegal hosts from db [" + 
					E.Message + "]");

			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}

		}

		/// <summary>
		/// Replaces aHostTable with an id-to-CHost map of the active host list. Rows renamed by the
		/// licence limit are stored with those placeholder names. A repeated id would make
		/// Hashtable.Add throw.
		/// </summary>
		private void setHostCache()
		{
			Cache.aHostTable = new Hashtable();
			foreach (DataRow lDR in getAllHostsDataSet().Tables[0].Rows)
			{
				CHost lHost = RowToObject(lDR);
				Cache.aHostTable.Add(lHost.Id, lHost);
			}
		}
		#endregion


		#region all hosts
		/// <summary>
		/// Serves a copy of the cached list once one exists. Otherwise it loads active hosts in
		/// name order and caches the result.
		/// </summary>
		public DataSet getAllHostsDataSet() 
		{
            
			if (Cache.aHostDataset != null) 
			{
				return Cache.aHostDataset.Copy();
			}

			DatabaseController lDBC = new DatabaseController();

			String lSQL = "SELECT * FROM AppUser where deleted = 0 order by firstname,lastname";
			DataSet lDS = lDBC.getDataSet(lSQL, "hosts");
			long lMaxHosts = ConfigurationController.license.MaxHosts;
			// Rows beyond the licence's MaxHosts keep their ids but get placeholder names. With
			// MaxHosts 10 and 12 rows, the rows at positions 10 and 11 (the 11th and 12th by name)
			// become "TOO MANY HOSTS ***".
			if (lDS.Tables[0].Rows.Count > lMaxHosts) 
			{
				int myCounter = 0;
				foreach(DataRow lDR in lDS.Tables[0].Rows)
				{
					if(myCounter >= lMaxHosts)
					{
						lDR["firstname"] = "TOO MANY";
						lDR["lastname"] = "HOSTS";
						lDR["initial"] = "***";
					}
					myCounter ++;
				}
			}
			Cache.aHostDataset = lDS;
			return lDS;

		}

		/// <summary>
		/// Joins each active host to its company row. Hosts whose company_id has no company row
		/// drop out of the result. The licence masking is applied as in getAllHostsDataSet, but
		/// nothing is cached.
		/// </summary>
		public DataSet getAllHostsWithCompanyAsDataSet() 
		{

			DatabaseController lDBC = new DatabaseController();
			string lSQL = "SELECT AppUser.*, company.name, company.deleted FROM AppUser, company " + 
				" where company.company_id = appuser.company_id and appuser.deleted = 0 order by firstname,lastname";
			DataSet lDS;
			try
			{
				lDS = lDBC.getDataSet(lSQL, "hosts");
			}
			finally
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
			long lMaxHosts = ConfigurationController.license.MaxHosts;
			if (lDS.Tables[0].Rows.Count > lMaxHosts)
			{
				int myCounter = 0;
				foreach(DataRow lDR in lDS.Tables[0].Rows)
				{
					if(myCounter >= lMaxHosts)
					{
						lDR["firstname"] = "TOO MANY";
						lDR["lastname"] = "HOSTS";
						lDR["initial"] = "***";
					}
					myCounter++;
				}
			}

			return lDS;

		}

		/// <summary>
		/// Merges pDataSet's "hosts" table into the existing active hosts that have a real login,
		/// limited to one company unless pCompanyID is -1. Matched hosts are updated, new logins
		/// are created, and every existing host not in the import is saved as deleted. The first
		/// pass merges rows in memory; the second pass writes Added and Modified rows through
		/// newHost and saveHost.
		/// </summary>
		public bool updateHostsFromDataSet(DataSet pDataSet, int pCompanyID)
		{
			DatabaseController lDBC = new DatabaseController();

			try
			{
				
				int myOldProgress = 0;
				int myCounter = 0;
				

				DataTable lTable = pDataSet.Tables["hosts"];
				DataSet lhosts;
				if(pCompanyID == -1)
				{
					lhosts = lDBC.getDataSet("select * from appuser where login is not null and login <> '' and login <> 'new' and NOT deleted = 1", "hosts");
				}
				else
				{
					lhosts = lDBC.getDataSet("select * from appuser where company_id = " + pCompanyID + " AND login is not null and login <> '' and login <> 'new' and NOT deleted = 1", "hosts");
				}
				DataTable lHostTable = lhosts.Tables["hosts"];

				// The second argument makes login the primary key, so importing a login that
				// already exists raises ConstraintException. That exception is what routes a row
				// to the update path.
				UniqueConstraint uc = new UniqueConstraint(lHostTable.Columns["login"], true);
								
				lHostTable.Constraints.Add(uc);
				
				// Accepting changes marks all loaded rows Unchanged. Afterwards, rows edited below
				// read as Modified and imported rows as Added, which is what the save pass
				// switches on.
				lHostTable.AcceptChanges();

				lHostTable.Columns.Add("fullname");

				// Every existing host starts out marked deleted. Only hosts that reappear in the
				// import are reset to "0", so the rest are saved as inactive in the second pass.
				foreach(DataRow ldr in lHostTable.Rows)
				{
					ldr["deleted"] = "1";
				}

				lTable.Columns.Add(new DataColumn("deleted", lHostTable.Columns["deleted"].DataType));
				if(lTable.Columns.IndexOf("initial") == -1)
				{
					lTable.Columns.Add(new DataColumn("initial", lHostTable.Columns["initial"].DataType));
				}
				foreach (DataRow ldr in lTable.Rows)
				{
					try
					{
						ldr["login"].ToString();
                       
						ldr["deleted"] = "0";
						// An import row without initials takes its login as initials. A row is
						// then skipped in the save pass only when both are empty.
						if(ldr["initial"].ToString().Equals("") && !ldr["login"].ToString().Equals(""))
						{
							ldr["initial"] = ldr["login"];
						}
						
						lHostTable.ImportRow(ldr);
						
					}
					catch (ConstraintException E)
					{
						// The login already exists, so the import row's columns are copied over
						// the existing row, including deleted = "0". Every column of the import
						// table must also exist in the host table.
						DataRow ldh;
                        
						if (pCompanyID == -1)
						{
							ldh = lHostTable.Select("login =" + "'" + EscapeFilterValue(Convert.ToString(ldr["login"])) + "'")[0];
						}
						else
						{
							ldh = lHostTable.Select("login =" + "'" + EscapeFilterValue(Convert.ToString(ldr["login"])) + "' AND company_id = " + pCompanyID)[0];
						}
					
						if(ldh != null)
						{
							foreach (DataColumn ldc in lTable.Columns)
							{
								ldh[ldc.ColumnName] = ldr[ldc.ColumnName];
							}
							// A full name is split on single spaces: the last word becomes
							// lastname and the words before it make up firstname. "Anna Maria Lee"
							// gives "Anna Maria" and "Lee". A single word such as "Lee" sets only
							// firstname.
							if(lTable.Columns.IndexOf("fullname") != -1 && Convert.ToString(ldr["fullname"]) != "")
							{
								string fullname = Convert.ToString(ldr["fullname"]);
								char[] space = {' '};
								string[] names = fullname.Split(space);

								if(names.Length < 2) 
								{
									ldh["firstname"] = ldr["fullname"];
								}
								else if (names.Length == 2)
								{
									ldh["firstname"] = names[0];
									ldh["lastname"] = names[1];
								}
								else 
								{
									ldh["firstname"] = names[0];
									for (int i = 1; i < names.Length-1; i++)
									{
										ldh["firstname"] = ldh["firstname"] + " " + names[i];
									}
									ldh["lastname"] = names[names.Length-1];
								}
							}
						}
						else
						{
							throw new Exception("Import aborted duplicate login/initial - '" + ldr["login"] + "': " + E.Message);
						}
					}
					catch (Exception E)
					{
						throw new Exception("Import aborted there are duplicate login for users in the database: " + E.Message);
					}
					if(HostProgress != null)
					{
						HostProgress(++myOldProgress, myCounter);
					}
				}
                
				foreach (DataRow ldr in lHostTable.Rows)
				{
					// New rows are created as placeholders and then saved. Their login falls back
					// to initials. When pCompanyID is not positive, CompanyId is -1, so saveHost
					// leaves company_id unset.
					if (ldr.RowState == DataRowState.Added)
					{
						if(Convert.ToString(ldr["initial"]) != "")
						{
							CHost lNewHost = newHost();
							if(Convert.ToString(ldr["fullname"]) != "")
							{
								string fullname = Convert.ToString(ldr["fullname"]);
								char[] space = {' '};
								string[] names = fullname.Split(space);

								if(names.Length < 2) 
								{
									ldr["firstname"] = ldr["fullname"];
								}
								else if (names.Length == 2)
								{
									ldr["firstname"] = names[0];
									ldr["lastname"] = names[1];
								}
								else 
								{
									ldr["firstname"] = names[0];
									for (int i = 1; i < names.Length-1; i++)
									{
										ldr["firstname"] = ldr["firstname"] + " " + names[i];
									}
									ldr["lastname"] = names[names.Length-1];
								}
							}
							lNewHost.Firstname = Convert.ToString(ldr["firstname"]);
							lNewHost.Lastname = Convert.ToString(ldr["lastname"]);
							lNewHost.Email = Convert.ToString(ldr["email"]);
							lNewHost.Initials = Convert.ToString(ldr["initial"]);
							lNewHost.Phone = Convert.ToString(ldr["phone"]);
							lNewHost.IsActive = Convert.ToString(ldr["deleted"]).Equals("0");
							lNewHost.Department = Convert.ToString(ldr["department"]);
							if (Convert.ToString(ldr["login"]) != "") 
							{
								lNewHost.Login = Convert.ToString(ldr["login"]);
							}
							else
							{
								lNewHost.Login = Convert.ToString(ldr["initial"]);
							}
                        
							if (pCompanyID > 0) 
							{
								lNewHost.CompanyId = pCompanyID;
							} 
							else 
							{
								lNewHost.CompanyId = -1;
							}
                        
							saveHost (lNewHost);
						}
					} 
					else if (ldr.RowState == DataRowState.Modified)
					{
						// Updated rows, and rows left marked deleted, are saved through
						// RowToObject. With a non-positive pCompanyID, CompanyId -1 makes saveHost
						// keep the stored company.
						CHost lHost = RowToObject(ldr);
						if (pCompanyID > 0) 
						{
							lHost.CompanyId = pCompanyID;
						} 
						else 
						{
							lHost.CompanyId = -1;
						}
						saveHost (lHost);
					}
					if(HostProgress != null)
					{
						HostProgress(myOldProgress, ++myCounter);
					}
				}
			}
			catch (Exception E)
			{
				CLogger.error(E.Message);
				throw;
			}
			finally 
			{
				// Runs whether or not the import succeeded. It removes placeholder rows that
				// newHost inserted but that were never saved under a real login.
				deleteIllegalHosts();
				lDBC.closeConnection();
				lDBC.Dispose();
			}

			return true;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted DataTable.Select filter;
		/// "O'Neil" becomes "O''Neil". Null becomes "".
		/// </summary>
		private static string EscapeFilterValue(string pValue)
		{
			return pValue == null ? "" : pValue.Replace("'", "''");
		}

		/// <summary>
		/// Deletes every row still carrying the 'new' login that newHost gives its placeholder
		/// rows.
		/// </summary>
		private void deleteIllegalHosts()
		{
			DatabaseController lDBC = new DatabaseController();

			try
			{
				string lSQL = "DELETE FROM APPUSER WHERE login = 'new'";
				lDBC.executeNoneQuery(lSQL);
			}
			catch (Exception E)
			{
				throw new Exception("Error cleaning illegal hosts from db [" + 
					E.Message + "]");

			}
			finally 
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// Returns the same sorted id, name and company list as findHostOnPhoneticNames. Here any
		/// company_id that fails to convert gives -1.
		/// </summary>
		public ArrayList getAllGuestsNameAndIds()
		{
			DatabaseController lDBC = new DatabaseController();
            
			try
			{
				string lSQL1 = "SELECT user_id, firstname, lastname, company_id FROM AppUser where AppUser.deleted = 0";
			
				DataSet lDS = lDBC.getDataSet(lSQL1);

				ArrayList lNames = new ArrayList();
				foreach (DataRow lDR in lDS.Tables[0].Rows)
				{
					HostNameAndID lEntry;

					lEntry.aId = Convert.ToInt32(lDR["user_id"].ToString());
					try
					{
						lEntry.aCompanyID = Convert.ToInt32(lDR["company_id"].ToString());
					}
					catch(Exception)
					{
						lEntry.aCompanyID = -1;
					}
					lEntry.aName = lDR["firstname"].ToString() + " " + lDR["lastname"].ToString();

					lNames.Add(lEntry);
				}
				lNames.Sort(new HostNameAndIDComparer());

				return lNames;
			}
			catch (Exception E)
			{
				throw E;
			}
			finally 
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// A host with id -1 has no row and is not saved. Login is written only when Initials is
		/// non-empty. location_id and company_id are written only when positive, so saving -1 keeps
		/// the stored value. Afterwards the cached host data is reset and aHost is set to this
		/// host, so getHost for its id returns this object.
		/// </summary>
		public void saveHost(CHost pHost)
		{
			if (pHost.Id == -1)
			{
				// no gest to save...
				return;
			}
			
			DatabaseController lDBC = new DatabaseController();
			
			try
			{
				String lSQL = "update appuser " + 
					"set firstname = '" + Tools.SQLEncode(pHost.Firstname) + "', " + 
					"email = '" + Tools.SQLEncode(pHost.Email) + "', " + 
					"lastname = '" + Tools.SQLEncode(pHost.Lastname) + "', " + 
					"phone = '" + Tools.SQLEncode(pHost.Phone) + "', " + 
					"mobilephone = '" + Tools.SQLEncode(pHost.MobilePhone) + "', " + 
					"initial = '" + Tools.SQLEncode(pHost.Initials) + "', " + 
					"department = '" + Tools.SQLEncode(pHost.Department) + "', " +
					(pHost.Initials.ToString() == string.Empty ? "" : "login = '" + Tools.SQLEncode(pHost.Login) + "', ") +
					"deleted = " + (pHost.IsActive==true?0:1) + ", " + 
					"suppress_email_notification = " + (pHost.SuppressEmailNotification==true?"1":"0") + ", " + 
					"suppress_sms_notification = " + (pHost.SuppressSMSNotification==true?"1":"0") + " " + 
					(pHost.LocationId > 0 ? ",location_id = " + pHost.LocationId : "") + 
					(pHost.CompanyId > 0 ? ",company_id = " + pHost.CompanyId : "") + 
					" where user_id = " + pHost.Id;

				lDBC.executeNoneQuery(lSQL);
                
				Cache.ResetHostData();
				Cache.aHost = pHost;
			}
			catch (Exception E)
			{
				throw new Exception("Error saving host to db [" + 
					E.Message + "]"); 
			}
			finally 
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		#endregion
		#region new host
		/// <summary>
		/// Inserts a placeholder row (firstname and login 'new', active), then reads the new id and
		/// loads the host. The cache is reset before the read so that getHost rebuilds its table
		/// including the new row. The caller must fill in the host and call saveHost, or
		/// deleteIllegalHosts will remove it.
		/// </summary>
		public CHost newHost()
		{
			DatabaseController lDBC = new DatabaseController();

			try
			{
				String lSQL = "insert into appuser (firstname,login,deleted) values ('new','new',0)";
				lDBC.executeNoneQuery(lSQL);

				Cache.ResetHostData();

				String lSQL2 = "Select [LASTINSERTID] as user_id";

				DataSet lDS = lDBC.getDataSet(lSQL2, "hosts");
				CHost lHost = getHost(Convert.ToInt32(lDS.Tables[0].Rows[0]["user_id"]));
				Cache.aHost = lHost;
				return lHost;
			}
			catch (Exception)
			{
				throw;
			}
			finally 
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}
		#endregion
		#region DEMO
		/// <summary>
		/// Removes every AppUser row, deleted ones included, then creates twelve sample hosts. Any
		/// failure is rethrown with the original message embedded.
		/// </summary>
		public void prepareDemoHosts()
		{
			DatabaseController lDBC = new DatabaseController();

			try 
			{

				string lSQL = "delete from appuser";
				lDBC.executeNoneQuery(lSQL);

				insertDemoHost("firstname_A", "lastname_A", "email_A", "initial_A", "phone_A");
				insertDemoHost("firstname_B", "lastname_B", "email_B", "initial_B", "phone_B");
				insertDemoHost("firstname_C", "lastname_C", "email_C", "initial_C", "phone_C");
				insertDemoHost("firstname_D", "lastname_D", "email_D", "initial_D", "phone_D");
				insertDemoHost("firstname_E", "lastname_E", "email_E", "initial_E", "phone_E");
				insertDemoHost("firstname_F", "lastname_F", "email_F", "initial_F", "phone_F");
				insertDemoHost("firstname_G", "lastname_G", "email_G", "initial_G", "phone_G");
				insertDemoHost("firstname_H", "lastname_H", "email_H", "initial_H", "phone_H");
				insertDemoHost("firstname_I", "lastname_I", "email_I", "initial_I", "phone_I");
				insertDemoHost("firstname_J", "lastname_J", "email_J", "initial_J", "phone_J");
				insertDemoHost("firstname_K", "lastname_K", "email_K", "initial_K", "phone_K");
				insertDemoHost("firstname_L", "lastname_L", "email_L", "initial_L", "phone_L");
			} 
			catch(Exception E) 
			{
				throw new Exception("Error prepareing demo [" + E.Message + "]");
			}
			finally 
			{
				lDBC.closeConnection();
				lDBC.Dispose();
			}
		}

		/// <summary>
		/// Uses the same create-then-save sequence as the import: newHost supplies the row and id,
		/// and saveHost writes the supplied fields and marks the host active.
		/// </summary>
		private void insertDemoHost(string pFirstname, string pLastname, string pEmail, string pInitial, string pPhone)
		{
			CHost lHost = newHost();
			lHost.Firstname = pFirstname;
			lHost.Lastname = pLastname;
			lHost.Email = pEmail;
			lHost.Initials = pInitial;
			lHost.Phone = pPhone;
			lHost.IsActive = true;
			saveHost(lHost);
		}
		#endregion

		/// <summary>
		/// Standard component disposal: the designer container is disposed only on an explicit
		/// Dispose, not during finalization.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

	}

	/// <summary>
	/// Orders HostNameAndID entries by name without regard to case; both name lists are sorted with
	/// it. Any other object type fails the cast.
	/// </summary>
	internal class HostNameAndIDComparer : System.Collections.IComparer 
	{
		public int Compare(object pX, object pY) 
		{
			HostNameAndID lX = (HostNameAndID) pX;
			HostNameAndID lY = (HostNameAndID) pY;
			return String.Compare(lX.aName, lY.aName, true);
		}
	}
}
