/*
 * Runs the program's startup path in a fresh working folder that holds a config file naming a
 * database not yet created, plus a copy of the update scripts. Each test first creates the
 * database through the update path, then reads the client configuration, logs in or saves settings
 * as the program does, and reads the results back through new configuration objects. The
 * constructor changes the process's current directory and Dispose restores it, so these tests rely
 * on the database collection running one test at a time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using evmeRo;
using TestCtrl;
using torraLia;
using Xunit;

namespace Tests
{
	[Collection("database")]
	public class StartupTests : IDisposable
	{
		private readonly string aOldDirectory = Environment.CurrentDirectory;
		private readonly string aDir;

		/// <summary>A working folder as the program has it: png_config.xml naming a new database, and script/.</summary>
		public StartupTests()
		{
			aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(aDir, "script"));
			foreach (string lFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "script")))
				File.Copy(lFile, Path.Combine(aDir, "script", Path.GetFileName(lFile)));
			File.WriteAllText(Path.Combine(aDir, "png_config.xml"),
				"<ClientConfig><aDBType>LOCAL</aDBType><aDBFilePath>" + Path.Combine(aDir, "png.db") + "</aDBFilePath><aLanguage>en-US</aLanguage></ClientConfig>");
			Environment.CurrentDirectory = aDir;
			// Replaced so that no configuration from an earlier test is seen.
			ConfigurationController.clientConfig = new ClientConfig();
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = aOldDirectory;
		}

		private void createDatabase()
		{
			// The configured database doesn't exist yet, so reading the configuration throws; an
			// update is then due, and an empty string from CheckAndUpdateDatabase means it ran
			// without error.
			Assert.Throws<DatabaseNotUpToDateException>(() => ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client));
			Assert.True(CTools.CheckForDatabaseUpdate(null));
			Assert.Equal("", CTools.CheckAndUpdateDatabase(null));
		}

		[Fact]
		public void ANewDatabaseIsCreatedByTheUpdateScriptThenTheConfigurationIsRead()
		{
			createDatabase();
			ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);
			Assert.Equal(Path.Combine(aDir, "png.db"), ConfigurationController.clientConfig.DBFilePath);
			SystemConfig lSystem = new SystemConfig();
			Assert.False(lSystem.IsConfigured);
			Assert.Equal("1.0.0.0", lSystem.Version);
			// The update script seeds five hosts.
			Assert.Equal(5, new DomainDataController().getAllHostsDataSet().Tables[0].Rows.Count);
		}

		[Fact]
		public void AnUpdateIsDueOnlyForAnOlderOrUnreadableDatabaseVersion()
		{
			createDatabase();
			SystemConfig lSystem = new SystemConfig();
			// Right after creation the version is current, so no update is due; an older version
			// such as 0.9, or one that can't be read, makes it due, while a newer 2.0 or an empty
			// string doesn't.
			Assert.False(CTools.CheckForDatabaseUpdate(lSystem));
			lSystem.Version = "0.9";
			Assert.True(CTools.CheckForDatabaseUpdate(lSystem));
			lSystem.Version = "not a version";
			Assert.True(CTools.CheckForDatabaseUpdate(lSystem));
			lSystem.Version = "2.0";
			Assert.False(CTools.CheckForDatabaseUpdate(lSystem));
			lSystem.Version = "";
			Assert.False(CTools.CheckForDatabaseUpdate(lSystem));
			// Setting Version above wasn't saved, so a new SystemConfig still reads the created
			// version.
			Assert.Equal("1.0.0.0", new SystemConfig().Version);
		}

		[Fact]
		public void LoggingInAsAHostMakesItTheUser()
		{
			createDatabase();
			ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);
			using (LoginFrm lLogin = new LoginFrm())
			{
				ComboBox lHosts = (ComboBox)typeof(LoginFrm).GetField("hostDD", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lLogin);
				// Shown as the program shows it; the login button is pressed once it is up.
				Timer lPress = new Timer();
				lPress.Interval = 100;
				lPress.Tick += delegate
				{
					lPress.Stop();
					lHosts.SelectedValue = 3L;
					typeof(LoginFrm).GetMethod("loginButton_Click_2", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lLogin, new object[] { null, EventArgs.Empty });
				};
				lPress.Start();
				lLogin.ShowDialog();
			}
			Assert.True(ConfigurationController.clientConfig.aLoggedin);
			Assert.Equal(3, ConfigurationController.clientConfig.UserId);
			// Logging in also writes the user id to png_config.xml.
			Assert.Contains("<aUserId>3</aUserId>", File.ReadAllText(Path.Combine(aDir, "png_config.xml")));
		}
	
		[Fact]
		public void SettingsSavedInTheSettingsDialogAreReadBackAfterARestart()
		{
			createDatabase();
			ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);
			ConfigurationController.clientConfig.UsingTalleRelBooking = true;
			// The shared mail server, set at another desk that has the e-mail feature.
			SystemConfig lShared = new SystemConfig();
			lShared.EMailServer = "mail.example.com";
			lShared.saveConfiguration();
			Form1 lMainForm = (Form1)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Form1));
			using (configForm lSettings = new configForm(lMainForm))
			{
				PanelTests.get<TextBox>(lSettings, "updateFrequence").Text = "25";
				PanelTests.get<CheckBox>(lSettings, "capitalizeNameCB").Checked = true;
				PanelTests.click(lSettings, "saveButton_Click");
			}

			// A new ClientConfig and a fresh read stand for a restart, so only saved values come
			// back.
			ConfigurationController.clientConfig = new ClientConfig();
			ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);
			Assert.Equal(25, ConfigurationController.clientConfig.DataUpdateFrequency);
			Assert.True(ConfigurationController.clientConfig.AutoCapitalizeName);
			// Booking integration needs FEATURE_ROM_INTEGRATION: a saved true comes back false.
			Assert.False(ConfigurationController.clientConfig.UsingTalleRelBooking);
			// The reception location comes back as 1, and the dialog's save leaves the shared mail
			// server as it was.
			Assert.Equal(1, ConfigurationController.clientConfig.ReceptionLocationId);
			Assert.Equal("mail.example.com", new SystemConfig().EMailServer);
			using (configForm lSettings = new configForm(lMainForm))
			{
				Assert.Equal("25", PanelTests.get<TextBox>(lSettings, "updateFrequence").Text);
				CheckBox lBooking = PanelTests.get<CheckBox>(lSettings, "bookingintegrationCHK");
				// Without the feature, the box is both unchecked and disabled when the dialog
				// opens.
				Assert.False(lBooking.Checked || lBooking.Enabled);
			}
		}

		[Fact]
		public void ALicenceKeyTypedInTheSettingsIsRefused()
		{
			createDatabase();
			ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);
			Form1 lMainForm = (Form1)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Form1));
			using (configForm lSettings = new configForm(lMainForm))
			{
				PanelTests.get<TextBox>(lSettings, "licenseKey").Text = "AAAA-BBBB-CCCC";
				PanelTests.click(lSettings, "saveButton_Click");
				// The error label shows the translated invalid-input message for the typed key.
				Assert.Equal(CTools.getTranslation("msg_license_notvalid_input"), PanelTests.get<Label>(lSettings, "licenseErrorLB").Text);
			}
		}
	}
}
