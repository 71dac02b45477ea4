using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text.RegularExpressions;
using Finisar.SQLite;
using evmeRo;

namespace torraLia
{
	/// <summary>
	/// Runs SQL on the configured database: LOCAL is SQLite through ConnectionContainer's shared
	/// connection, MSSQL is OleDb. Values of new SQL are passed as parameters named @p0, @p1, ...
	/// Every failure is thrown as DatabaseException carrying the provider's text.
	/// </summary>
	public class DatabaseController : IDisposable
	{
		public const string DATEFORMAT = "yyyyMMddHHmmss";

		public OleDbConnection aOleConnection;
		private readonly bool aUsingSQLite;

		// The shared SQLite connection is used from the UI and from background workers.
		private static readonly object aLock = new object();
		private static string aSQLiteConnectionString;

		public DatabaseController() : this(true)
		{
		}

		/// <summary>
		/// With pConnect false no connection is made; the controller then only converts dates.
		/// </summary>
		public DatabaseController(bool pConnect)
		{
			aUsingSQLite = ConfigurationController.clientConfig.DBType != "MSSQL";
			if (pConnect)
			{
				try
				{
					if (aUsingSQLite)
						openSQLite();
					else
					{
						aOleConnection = new OleDbConnection(mssqlConnectionString());
						aOleConnection.Open();
					}
				}
				catch (DatabaseException)
				{
					throw;
				}
				catch (Exception ex)
				{
					throw new DatabaseException(ex.Message);
				}
			}
		}

		private static void openSQLite()
		{
			string lConnectionString = "Data Source=" + ConfigurationController.clientConfig.DBFilePath + ";Version=3;";
			lock (aLock)
			{
				// A changed file, or a connection that failed or was closed, is opened anew.
				if (ConnectionContainer.aSQLiteInitialized && (lConnectionString != aSQLiteConnectionString ||
					ConnectionContainer.aSQLiteConnection == null || ConnectionContainer.aSQLiteConnection.State != ConnectionState.Open))
				{
					if (ConnectionContainer.aSQLiteConnection != null)
						ConnectionContainer.aSQLiteConnection.Close();
					ConnectionContainer.aSQLiteInitialized = false;
				}
				aSQLiteConnectionString = lConnectionString;
				ConnectionContainer.InitializeConnection(lConnectionString);
				if (ConnectionContainer.aSQLiteConnection.State != ConnectionState.Open)
					throw new DatabaseException("Unable to open the database " + ConfigurationController.clientConfig.DBFilePath);
			}
		}

		private static string mssqlConnectionString()
		{
			ClientConfig lConfig = ConfigurationController.clientConfig;
			return "Provider=SQLOLEDB;Data Source=" + lConfig.DBConnection + ";Initial Catalog=" + lConfig.Databasename + ";" +
				(lConfig.IntegratedSecurity ? "Integrated Security=SSPI;" : "User ID=" + lConfig.DBUsername + ";Password=" + lConfig.DBPassword + ";");
		}

		public bool UsingSQLLite()
		{
			return aUsingSQLite;
		}

		/// <summary>Puts each engine's own syntax in place of [CONCATOPERATOR] and [LASTINSERTID], the id this connection's last insert was given.</summary>
		private string prepare(string pSql)
		{
			return pSql.Replace("[CONCATOPERATOR]", aUsingSQLite ? "||" : "+").Replace("[LASTINSERTID]", aUsingSQLite ? "last_insert_rowid()" : "@@IDENTITY");
		}

		public DataSet getDataSet(string pSql)
		{
			return getDataSet(pSql, null, new object[0]);
		}

		public DataSet getDataSet(string pSql, string pTableName)
		{
			return getDataSet(pSql, pTableName, new object[0]);
		}

		public DataSet getDataSet(string pSql, string pTableName, params object[] pValues)
		{
			DataSet rDS = new DataSet();
			try
			{
				if (aUsingSQLite)
				{
					lock (aLock)
					{
						new SQLiteDataAdapter(sqliteCommand(pSql, pValues)).Fill(rDS);
					}
				}
				else
				{
					OleDbCommand lCmd = oleCommand(pSql, pValues);
					new OleDbDataAdapter(lCmd).Fill(rDS);
				}
			}
			catch (Exception ex)
			{
				CLogger.error("SQL failed: " + pSql + " : " + ex.Message);
				throw new DatabaseException(ex.Message);
			}
			if (pTableName != null && rDS.Tables.Count > 0)
				rDS.Tables[0].TableName = pTableName;
			return rDS;
		}

		public void executeNoneQuery(string pSql, params object[] pValues)
		{
			if (pSql.Trim() == "")
				return;
			try
			{
				if (aUsingSQLite)
				{
					lock (aLock)
					{
						sqliteCommand(pSql, pValues).ExecuteNonQuery();
					}
				}
				else
					oleCommand(pSql, pValues).ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				CLogger.error("SQL failed: " + pSql + " : " + ex.Message);
				throw new DatabaseException(ex.Message);
			}
		}

		/// <summary>
		/// Runs a prepared OleDb command on this controller's connection (MSSQL only).
		/// </summary>
		public void executeNoneQuery(OleDbCommand pCommand)
		{
			try
			{
				pCommand.Connection = aOleConnection;
				pCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw new DatabaseException(ex.Message);
			}
		}

		private SQLiteCommand sqliteCommand(string pSql, object[] pValues)
		{
			SQLiteCommand lCmd = new SQLiteCommand(prepare(pSql), ConnectionContainer.aSQLiteConnection);
			bind(lCmd.Parameters, lCmd.CreateParameter, pValues);
			return lCmd;
		}

		private OleDbCommand oleCommand(string pSql, object[] pValues)
		{
			// OleDb parameters are positional.
			OleDbCommand lCmd = new OleDbCommand(Regex.Replace(prepare(pSql), "@p[0-9]+", "?"), aOleConnection);
			bind(lCmd.Parameters, lCmd.CreateParameter, pValues);
			return lCmd;
		}

		private static void bind(IDataParameterCollection pParameters, Func<IDbDataParameter> pCreate, object[] pValues)
		{
			for (int i = 0; i < pValues.Length; i++)
			{
				IDbDataParameter lParameter = pCreate();
				lParameter.ParameterName = "@p" + i;
				lParameter.Value = pValues[i] ?? DBNull.Value;
				pParameters.Add(lParameter);
			}
		}

		/// <summary>
		/// The shared SQLite connection stays open for the other controllers; an OleDb connection is closed.
		/// </summary>
		public void closeConnection()
		{
			if (aOleConnection != null)
				aOleConnection.Close();
		}

		public void Dispose()
		{
			closeConnection();
			if (aOleConnection != null)
			{
				aOleConnection.Dispose();
				aOleConnection = null;
			}
		}

		/// <summary>
		/// Reads a yyyyMMddHHmmss date as stored in the database; throws on anything else.
		/// </summary>
		public DateTime convertToDateTime(string pDate)
		{
			return DateTime.ParseExact(pDate, DATEFORMAT, CultureInfo.InvariantCulture);
		}
	}
}
