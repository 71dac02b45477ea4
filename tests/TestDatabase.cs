using System;
using System.IO;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A new temporary SQLite database, made by the program's update script, for each test class that uses it.
	/// The tests share the process-wide configuration and connection, so they run one at a time.
	/// </summary>
	public class TestDatabase
	{
		public readonly string aFile;

		public TestDatabase()
		{
			aFile = Path.Combine(Path.GetTempPath(), "png_test_" + Guid.NewGuid().ToString("N") + ".db");
			Use();
			DatabaseController lDB = new DatabaseController();
			string lScript = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "script", "update_script_sqlite.sql"));
			foreach (string lStatement in lScript.Split(';'))
				lDB.executeNoneQuery(lStatement);
		}

		/// <summary>Points the program's configuration at this database.</summary>
		public void Use()
		{
			ConfigurationController.clientConfig = new ClientConfig();
			ConfigurationController.clientConfig.aDBFilePath = aFile;
			ConfigurationController.clientConfig.aLanguage = "en-US";
			ConfigurationController.license = new CLicense();
			Cache.ResetHostData();
			Cache.aGuest = null;
			Cache.aCompanyDataset = null;
			Cache.aLocationDataset = null;
			Cache.aCardTypeDataset = null;
		}
	}

	[CollectionDefinition("database", DisableParallelization = true)]
	public class DatabaseCollection { }
}
