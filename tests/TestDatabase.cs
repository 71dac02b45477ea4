using System;
using System.IO;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A new temporary SQLite database, made by the program's update script, for each test that uses it.
	/// The tests share the process-wide configuration and connection, so they run one at a time.
	/// </summary>
	public class TestDatabase
	{
		public readonly string aFile;

		public TestDatabase()
		{
			aFile = Path.Combine(Path.GetTempPath(), "png_test_" + Guid.NewGuid().ToString("N") + ".db");
			Use();
			// The program's own update, which reads script/ in the working folder.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			Assert.Equal("", TestCtrl.CTools.CheckAndUpdateDatabase(null));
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
