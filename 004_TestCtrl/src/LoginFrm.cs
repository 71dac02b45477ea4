/*
 * The login form that lets the user pick a host, warns about licence expiry, and edits the
 * database connection (a local file or MSSQL) in a panel that expands and collapses. The
 * constructor checks the licence, fills the host list, and probes the database to choose the
 * expanded or collapsed layout. It then starts the background version check and only afterwards
 * wires the change handlers. Edits set _dataChanged. The login handler saves the settings only
 * when that flag is set, and saveConfiguration clears it. Settings move between the fields and
 * ConfigurationController.clientConfig through showConfiguration (load) and saveConfiguration
 * (store).
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MyXPButton;
using evmeRo;
using torraLia;

namespace TestCtrl {
	public partial class LoginFrm : Form
	{
		/// <summary>
		/// Set by any edit to the connection fields or the database-type radios, and cleared after
		/// a successful saveConfiguration; login calls saveConfiguration only while this is true.
		/// </summary>
		private bool _dataChanged;
		public LoginFrm() {
			InitializeComponent();

			// TimeSpan.Days truncates toward zero. With 99.9 days left it gives 99, so the warning
			// shows. Half a day after expiry gives 0, so the count only goes negative once a full
			// day has passed.
			try {
				CLicense license = ConfigurationController.license;
				// The change handlers are not attached yet, so forcing the local radio here does
				// not set _dataChanged.
				if (!license.IsEnterpriseEdition || !license.IsValid) {
					localDB.Checked = true;
					setTextFieldStatus();
				}
				if (license.ExpireDate.Subtract(DateTime.Now).Days < 100) {
					lb_LicenseWarning1.Visible = true;
					lb_LicenseWarning2.Visible = true;
					lb_LicenseWarningDays.Text = Convert.ToString(
						license.ExpireDate.Subtract(DateTime.Now).Days);
					// Clamps the displayed count to 0 once expiry is more than a day past; the
					// warning labels stay visible.
					if (license.ExpireDate.Subtract(DateTime.Now).Days < 0) {
						lb_LicenseWarningDays.Text = "0";
					}
					lb_LicenseWarningDays.Visible = true;
				}
				if (license.ExpireDate.Subtract(DateTime.Now).Days < 7) {
					// Days of 0 to 6 pop the message, including the part of the first day after
					// expiry that still truncates to 0.
					if (license.ExpireDate.Subtract(DateTime.Now).Days > -1) {
						string message = CTools.getTranslation(
							"msg_license_to_expires_soon").ToString();
						string caption = CTools.getTranslation(
							"title_warning").ToString();
						MessageBox.Show(message, caption);
					}
				}
			} catch (Exception) {
			}


			try {
				DomainDataController dataController = new DomainDataController();

				// populateHostDD rethrows on failure, which skips the database probe below and
				// lands in the catch that shows the configuration.
				populateHostDD();

				if (!dataController.isDatabaseAlive()) {
					showConfiguration();
				} else {
					hideConfiguration();
				}
			} catch (Exception) {
				// We might not have a user yet.
				// Even at the load of the screen - we need to show the configuration if no user is found.
				showConfiguration();
			}

			// Stays hidden until updateWorker_RunWorkerCompleted finds a newer online version.
			newerversionLL.Visible = false;
			// Run update thread
			if (!updateWorker.IsBusy) {
				updateWorker.RunWorkerAsync();
			}

			// Add Event listeners
			databaseFilePath.TextChanged += new EventHandler(this.dataChanged);
			// Handlers are attached only after showConfiguration has loaded the stored values, so
			// that loading does not count as a user edit.
			localDB.CheckedChanged += new EventHandler(this.accessDB_CheckedChanged);
			mssqlDb.CheckedChanged += new EventHandler(this.mssqlDb_CheckedChanged);
			sqluserFld.TextChanged += new EventHandler(this.dataChanged);
			sqlpasswdFld.TextChanged += new EventHandler(this.dataChanged);
			sqlDatabaseFld.TextChanged += new EventHandler(this.dataChanged);
			sqlServerFld.TextChanged += new EventHandler(this.dataChanged);
		}

		/// <summary>
		/// Expands the form to full height and loads every field from clientConfig. An empty
		/// DBFilePath is replaced by a default under CommonApplicationData and written back to
		/// clientConfig.
		/// </summary>
		private void showConfiguration() {
			pictureCollaps.Visible = false;
			pictureExpand.Visible = true;

			if (ConfigurationController.clientConfig.DBFilePath == "") {
				ConfigurationController.clientConfig.DBFilePath =
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
					"\\tallerel visitor\\" + "png.db";
			}
			databaseFilePath.Text = ConfigurationController.clientConfig.DBFilePath;
			sqlDatabaseFld.Text = ConfigurationController.clientConfig.Databasename;
			sqlpasswdFld.Text = ConfigurationController.clientConfig.DBPassword;
			sqlServerFld.Text = ConfigurationController.clientConfig.DBConnection;
			sqluserFld.Text = ConfigurationController.clientConfig.DBUsername;
			integratedSecurityChkBox.Checked = ConfigurationController.clientConfig.IntegratedSecurity;

			// Any DBType other than exactly "MSSQL" selects the local file option.
			if (ConfigurationController.clientConfig.DBType == "MSSQL") {
				mssqlDb.Checked = true;
			} else {
				localDB.Checked = true;
			}

			this.Size = new System.Drawing.Size(356, 433);
		}

		/// <summary>
		/// The collapse icon being visible is the collapsed state, which collapsExpand_Click tests
		/// to decide which way to toggle.
		/// </summary>
		private void hideConfiguration() {
			pictureCollaps.Visible = true;
			pictureExpand.Visible = false;
			this.Size = new System.Drawing.Size(356, 238);
		}


		private void saveSelectHost() {
			ConfigurationController.writeConfiguration();
		}

		private void saveConfiguration() {
			// A path that does not exist as typed is retried relative to the current directory.
			// With "png.db" typed and a current directory of C:\App, C:\App\png.db replaces the
			// text if that file exists; otherwise the text is kept as typed.
			if (!System.IO.File.Exists(databaseFilePath.Text)) {
				string filePrefix = System.IO.Directory.GetCurrentDirectory() + "\\" + databaseFilePath.Text;
				if (System.IO.File.Exists(filePrefix)) {
					databaseFilePath.Text = filePrefix;
				}
			}
			ConfigurationController.clientConfig.DBFilePath = databaseFilePath.Text;
			ConfigurationController.clientConfig.Databasename = sqlDatabaseFld.Text;
			ConfigurationController.clientConfig.DBPassword = sqlpasswdFld.Text;
			ConfigurationController.clientConfig.DBConnection = sqlServerFld.Text;
			ConfigurationController.clientConfig.DBUsername = sqluserFld.Text;
		    ConfigurationController.clientConfig.IntegratedSecurity = integratedSecurityChkBox.Checked;

		    if(mssqlDb.Checked) {
				ConfigurationController.clientConfig.DBType = "MSSQL";
			} else {
				ConfigurationController.clientConfig.DBType = "LOCAL";
			}

			// If this throws, the new values stay in clientConfig but are not written, and
			// _dataChanged stays true.
			populateHostDD();
			ConfigurationController.writeConfiguration();
			_dataChanged = false;
		}

		private void populateHostDD() {
			try {
				DomainDataController dataController = new DomainDataController();
				// Works on a copy so that merging the names below does not alter the controller's
				// DataSet.
				DataSet data = dataController.getAllHostsDataSet().Copy();

				foreach (System.Data.DataRow row in data.Tables[0].Rows) {
					// Joins the first and last name into the display column, for example "Ann" and
					// "Lee" become "Ann Lee".
					row["firstname"] = row["firstname"].ToString() + " " + row["lastname"].ToString();
				}
				hostDD.DataSource = data.Tables[0].DefaultView;
				hostDD.DisplayMember = "firstname";
				hostDD.ValueMember = "user_id";
				// Preselects the host whose user_id matches the stored UserId.
				hostDD.SelectedValue = ConfigurationController.clientConfig.UserId;
			} catch (Exception ex) {
				CLogger.debug("Error populateHostDD : " + ex.Message);
				throw;
			}
		}

		private void populateHostDDx() {
			try {
				DomainDataController dataController = new DomainDataController();
				DataSet data = dataController.getAllHostsDataSet();

				// An empty host table is treated as an error and reaches the outer catch, which
				// logs and rethrows.
				if (data.Tables[0].Rows.Count == 0) {
					throw new Exception("Database error - please update database");
				}

				try {
					CHost host = dataController.getHost(ConfigurationController.clientConfig.UserId);
					// Shows the stored host as "Full name (Initials)". A lookup failure leaves the
					// text unchanged so the placeholder below can apply.
					hostDD.Text = host.Fullname() + " (" + host.Initials + ")";
				} catch (Exception) {
					// No previous user id saved. 
				}

				if (hostDD.Text == string.Empty) {
					// If the User ID isn't found, set the dropdown to "Please choose a host",
					// don't select the last host in the list.
					hostDD.Text = "Please choose a host";
				}
			} catch (Exception ex) {
				CLogger.debug("Error populateHostDD : " + ex.Message);
				throw;
			}
		}

		private AutoCompleteStringCollection GetAutoSourceCollectionFromTable(DataTable table) {
			AutoCompleteStringCollection col = new AutoCompleteStringCollection();

			foreach (DataRow row in table.Rows) {
				// Uses columns by position: 2 and 3 joined by a space, then 1 in parentheses. A
				// row of [x, "AL", "Ann", "Lee"] gives "Ann Lee (AL)".
				col.Add(row[2].ToString() + " " + row[3].ToString() + " (" + row[1].ToString() + ")");
			}

			return col;
		}


		private void loginButton_Click_2(object sender, EventArgs e) {
			// The Free edition only shows a notice here; the login continues afterwards.
			if (ConfigurationController.license.CompanyName == "Free") {
				string message = CTools.getTranslation("msg_choose_host");
				const ICON icon = ICON.Warning;
				MessageForm frm = new MessageForm(message, icon);
				frm.ShowDialog();
			}

			// The form stays hidden while logging in. The finally block shows it again on every
			// path but a login, which has closed it.
			Visible = false;
			try {
				DomainDataController dataController = new DomainDataController();
				if (dataController.isDatabaseAlive()) {
					if (_dataChanged) {
						saveConfiguration();
					}
					// -1 means no host is selected in the list.
					int slist = hostDD.SelectedIndex;
					if (slist != -1) {
						ConfigurationController.clientConfig.aUserId = Convert.ToInt64(hostDD.SelectedValue);
						ConfigurationController.clientConfig.aLoggedin = true;
						saveSelectHost();
						// Stop update thread if its running
						if (updateWorker.IsBusy)
							updateWorker.CancelAsync();
						// Close disposes a form shown modelessly and sets DialogResult on a modal
						// one, so the finally block leaves the form hidden.
						this.Close();
					} else {
						this.Visible = false;
						populateHostDD();
						string message = CTools.getTranslation("msg_choose_host");
						const ICON icon = ICON.Warning;
						MessageForm frm = new MessageForm(message, icon);
						frm.ShowDialog();
						this.Visible = true;
					}
				} else {
					this.Visible = false;
					showConfiguration();
					CLogger.error("Can't locate database on login");
					string message = CTools.getTranslation("msg_cant_locate_database");
					const ICON icon = ICON.Warning;
					MessageForm frm = new MessageForm(message, icon);
					frm.ShowDialog();
					this.Visible = true;
				}
			} catch (Exception ex) {
				// Any failure, including one from saveConfiguration or populateHostDD, ends up
				// with the same choose-host warning.
				CLogger.debug("Login failed : " + ex.Message);
				string message = CTools.getTranslation("msg_choose_host");
				const ICON icon = ICON.Warning;
				MessageForm frm = new MessageForm(message, icon);
				frm.ShowDialog();
			} finally {
				if (!IsDisposed && DialogResult == DialogResult.None)
					Visible = true;
			}
		}

		private void collapsExpand_Click(object sender, EventArgs e) {
			if (!pictureCollaps.Visible) {
				hideConfiguration();
			} else {
				showConfiguration();
			}
		}

		private void button1_Click(object sender, EventArgs e) {
			saveConfiguration();
		}

		private void mssqlDb_CheckedChanged(object sender, EventArgs e) {
			setTextFieldStatus();
			_dataChanged = true;
		}

		private void accessDB_CheckedChanged(object sender, EventArgs e) {
			setTextFieldStatus();
			_dataChanged = true;
		}

		/// <summary>
		/// When disabled, all four SQL fields are locked. When enabled, integrated security locks
		/// and empties the user and password fields. Once the handlers are attached, emptying those
		/// fields marks the data as changed through TextChanged.
		/// </summary>
		private void enableMSSQL(bool pEnable) {
			if (pEnable) {
				sqlServerFld.ReadOnly = false;
				sqlDatabaseFld.ReadOnly = false;
				sqlpasswdFld.ReadOnly = false;
				sqluserFld.ReadOnly = false;
			} else {
				sqlServerFld.ReadOnly = true;
				sqlDatabaseFld.ReadOnly = true;
				sqlpasswdFld.ReadOnly = true;
				sqluserFld.ReadOnly = true;
			}

			if (!pEnable) return;

			if (integratedSecurityChkBox.Checked) {
				sqlpasswdFld.ReadOnly = true;
				sqluserFld.ReadOnly = true;
				sqlpasswdFld.Text = "";
				sqluserFld.Text = "";
			}
			else {
				sqlpasswdFld.ReadOnly = false;
				sqluserFld.ReadOnly = false;
			}
		}

		private void enableSQLLITE(bool pEnable) {
			if (pEnable) {
				databaseFilePath.ReadOnly = false;
			} else {
				databaseFilePath.ReadOnly = true;
			}
		}

		/// <summary>
		/// Exactly one set of fields is editable: the file path for the local database, or the SQL
		/// fields otherwise.
		/// </summary>
		private void setTextFieldStatus() {
			if (localDB.Checked) {
				enableMSSQL(false);
				enableSQLLITE(true);
			} else {
				enableMSSQL(true);
				enableSQLLITE(false);
			}
		}

		private void integratedSecurityChkBox_CheckedChanged(object sender, EventArgs e) {
			setTextFieldStatus();
		}

		private void saveButton_Click(object sender, EventArgs e) {
			try {
				// Save data keyed in
				saveConfiguration();

				// Mark the system as configured, updating the database first if needed
				SystemConfig systemConfig = null;
				// If the constructor throws DatabaseNotUpToDateException, the database update runs
				// and construction is retried once; a second throw reaches the outer catch.
				try {
					systemConfig = new SystemConfig();
				} catch (DatabaseNotUpToDateException) {
					CTools.CheckAndUpdateDatabase(systemConfig);
					systemConfig = new SystemConfig();
				}
				systemConfig.IsConfigured = true;
				systemConfig.saveConfiguration();

				// Reset cache to get host data
				Cache.ResetHostData();

				// Repopulate database with host data
				populateHostDD();
				// Clears the list text after reloading so that no host appears chosen.
				hostDD.Text = ""; // Blank out the other host entry

			} catch (Exception ex) {
				string message = "";

				// The message depends on the selected database type, and the exception text is
				// appended directly to it.
				if (localDB.Checked) {
					message = CTools.getTranslation("msg_cant_locate_database_file");
				} else {
					message = CTools.getTranslation("msg_cant_log_onto_database");
				}
				CLogger.debug("SaveButton error : " + ex.Message);
				MessageBox.Show(message + ex.Message);
			}
		}

		private void dataChanged(object sender, EventArgs e) {
			_dataChanged = true;
		}

		private void searchDatabaseButton_Click(object sender, EventArgs e) {
			// The dialog can change the process's current directory. Restoring it before
			// saveConfiguration keeps that method's relative-path lookup based on the original
			// directory.
			String wd = System.IO.Directory.GetCurrentDirectory();
			try {
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.Title = "Open text file";
				
				if (databaseFilePath.Text.Length != 0) {
					// Uses the full file path text as the starting folder.
					openFileDialog1.InitialDirectory = databaseFilePath.Text;
				} else {
					openFileDialog1.InitialDirectory = "c:\\";
				}
				openFileDialog1.Filter = "db files (*.db)|*.db|All files (*.*)|*.*";
				if (openFileDialog1.ShowDialog() == DialogResult.OK) {
					databaseFilePath.Text = openFileDialog1.FileName.ToString();
					System.IO.Directory.SetCurrentDirectory(wd);
					saveConfiguration();
				}

			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				CLogger.error("Error Search DB : " + ex.Message);
			} finally {
				System.IO.Directory.SetCurrentDirectory(wd);
			}
		}

		private void hostnamedd_KeyDown(object sender, KeyEventArgs e) {
			// The Return key acts like pressing the login button.
			if (e.KeyCode == Keys.Return) {
				loginButton.Focus();
				loginButton_Click_2(sender, e);
			}
		}

		private void guestAutoCompleteCB_SelectedIndexChanged(object sender, EventArgs e) {

		}

		#region Software update routines
	
		// Check for newer software online
		private void newerversionLL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			string updateLink = CTools.getNewestVersionLink();
			System.Diagnostics.Process.Start(updateLink);
		}

		private void updateWorker_DoWork(object sender, DoWorkEventArgs e) {
			// Runs on the worker thread; cancellation is noticed only after this call returns.
			Version newVersion = CTools.getNewestVersionFromWeb();
			if (updateWorker.CancellationPending) {
				e.Cancel = true;
			} else {
				e.Result = newVersion;
			}
		}

		/// <summary>
		/// Runs on the UI thread. A null result leaves the link unchanged.
		/// </summary>
		private void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if(e.Cancelled) {
				return;
			}
			Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;
			Version onlineVersion = (Version)(e.Result);
			if(e.Result != null) {
				if(appVersion < onlineVersion) {
					newerversionLL.Visible = true;
					newerversionLL.Text = newerversionLL.Text + " (" + onlineVersion.ToString() + ")";
				} else {
					newerversionLL.Visible = false;
				}
			}
		}
		#endregion

		private void LoginFrm_Load(object sender, EventArgs e) {

		}
	}
}
