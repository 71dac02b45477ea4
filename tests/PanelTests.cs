/*
 * Drives the setup panels through their own private handlers and fields, reached by reflection,
 * and checks the results by reading back through DomainDataController against a fresh test
 * database. Each test gets a new database and a main window built without its constructor, holding
 * only the panels set here, so panel code that calls into the main window finds them. The get and
 * click helpers are also used by the startup tests. A test that makes a handler show a modal box
 * must call answer before that handler, because the handler blocks until the box closes.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using TestCtrl;
using TestCtrl.panels;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The setup panels driven as a user drives them: their own handlers, on a main window that holds
	/// the panels its BaseDataChanged refreshes.
	/// </summary>
	[Collection("database")]
	public class PanelTests
	{
		/// <summary>
		/// Built anew for each test, since xUnit creates a new instance of the class per test, so
		/// no panel state carries over between tests.
		/// </summary>
		private readonly Form1 aMainForm;
		private readonly DomainDataController aDDC = new DomainDataController();

		public PanelTests()
		{
			// Resets the process-wide configuration and caches and fills a new database, so it has
			// to run before any panel is built.
			new TestDatabase();
			aMainForm = mainFormWithPanels();
		}

		/// <summary>A main window holding the badge panel and the overview panels, as its constructor leaves them.</summary>
		internal static Form1 mainFormWithPanels()
		{
			// GetUninitializedObject skips the Form1 constructor, so no window handle or designer
			// controls exist; every field stays null except the panel fields set below.
			Form1 lMainForm = (Form1)FormatterServices.GetUninitializedObject(typeof(Form1));
			set(lMainForm, "badgePanel1", new badgePanel(lMainForm));
			set(lMainForm, "preRegistrationsOverPanel1", new preRegistrationsOverPanel(lMainForm));
			set(lMainForm, "inRegistrationsOverPanel1", new InRegistrationsOverPanel(lMainForm));
			set(lMainForm, "outRegistrationsOverPanel1", new OutRegistrationsOverPanel(lMainForm));
			set(lMainForm, "allRegistrationsOverPanel1", new allRegistrationsOverviewPanel(lMainForm));
			return lMainForm;
		}

		internal static void set(object pTarget, string pField, object pValue)
		{
			// Only non-public instance fields of the runtime type are searched; if the name isn't
			// found, GetField returns null and SetValue then throws a NullReferenceException.
			pTarget.GetType().GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pTarget, pValue);
		}

		internal static T get<T>(object pTarget, string pField)
		{
			// Public fields are searched too; the cast throws InvalidCastException when the field
			// holds another type, for example asking for a TextBox from a combo box field.
			return (T)pTarget.GetType().GetField(pField, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(pTarget);
		}

		internal static void click(object pTarget, string pHandler)
		{
			// Calls a non-public handler as a click would, with a null sender and EventArgs.Empty;
			// any exception from the handler arrives wrapped in a TargetInvocationException.
			pTarget.GetType().GetMethod(pHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pTarget, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Answers the next modal box the code shows, as a user's click would.</summary>
		internal static void answer(DialogResult pAnswer)
		{
			// A Windows Forms timer ticks on this thread's message loop, and a modal ShowDialog
			// keeps that loop running, so the tick fires while the box is open and the test is
			// blocked inside the handler.
			Timer lTimer = new Timer();
			lTimer.Interval = 100;
			lTimer.Tick += delegate
			{
				// OpenForms is copied first because setting DialogResult closes the form and
				// changes the collection during the loop.
				foreach (Form lForm in new System.Collections.ArrayList(Application.OpenForms))
					if (lForm.Modal)
					{
						// Stops on the first tick that finds a modal form, so a later box needs
						// its own call to answer.
						lTimer.Stop();
						lForm.DialogResult = pAnswer;
					}
			};
			lTimer.Start();
		}

		/// <summary>
		/// Only the first table is searched; cells are compared as strings, so a DBNull cell
		/// matches only an empty pValue.
		/// </summary>
		internal static bool listed(DataSet pDS, string pColumn, string pValue)
		{
			foreach (DataRow lRow in pDS.Tables[0].Rows)
				if (lRow[pColumn].ToString() == pValue) return true;
			return false;
		}

		[Fact]
		public void AHostIsCreatedInTheHostPanelAndListedWithItsCompany()
		{
			CCompany lOther = aDDC.createCompany();
			lOther.Name = "Other Ltd";
			aDDC.saveCompany(lOther);
			// The company is saved before the panel is built, and the cached company set is
			// cleared so it is read again with that company in it; selecting its id later depends
			// on this.
			Cache.aCompanyDataset = null;
			hostListPanel lPanel = new hostListPanel(aMainForm);
			lPanel.ShowHostListEditMode();
			click(lPanel, "newButton_Click");
			get<TextBox>(lPanel, "firstname").Text = "Hugo";
			get<TextBox>(lPanel, "lastname").Text = "Host";
			get<TextBox>(lPanel, "initials").Text = "HUH";
			// Company 1 of the seeded database; both the grid row and the stored host are checked
			// against it below.
			get<Joaqs.UI.XpComboBox>(lPanel, "dd_Company").SelectedValue = 1;
			click(lPanel, "saveButton_Click");

			Assert.True(listed(aDDC.getAllHostsDataSet(), "initial", "HUH"));
			DataSet lGrid = get<DataSet>(lPanel, "GridDataSet");
			// The grid row is found by its initials and has to carry the company's name, not only
			// its id.
			Assert.Equal("Our company", lGrid.Tables["Hosts"].Select("initial = 'HUH'")[0]["company_name"]);
			Assert.Equal(1, aDDC.getHost(lPanel.Host.Id).CompanyId);

			// Hidden and shown again, the panel keeps the chosen company.
			get<Joaqs.UI.XpComboBox>(lPanel, "dd_Company").SelectedValue = (int)lOther.Id;
			// Hiding and showing the panel again runs its visibility handling, and the combo box
			// must still hold the second company afterwards.
			lPanel.Visible = false;
			lPanel.Visible = true;
			// SelectedValue is converted because it may come back boxed as another integer type
			// than the long Id.
			Assert.Equal(lOther.Id, Convert.ToInt64(get<Joaqs.UI.XpComboBox>(lPanel, "dd_Company").SelectedValue));
			// Removes the host so later tests see the seeded host list; the null read confirms the
			// delete.
			aDDC.deleteHost(aDDC.getHost(lPanel.Host.Id));
			Assert.Null(aDDC.getHost(lPanel.Host.Id));
		}

		[Fact]
		public void AGuestIsCreatedInTheGuestPanel()
		{
			guestListPanel lPanel = new guestListPanel(aMainForm);
			lPanel.PrepareGuestList(true);
			click(lPanel, "newButton_Click");
			get<TextBox>(lPanel, "firstname").Text = "Gina";
			get<TextBox>(lPanel, "lastname").Text = "Guest";
			get<TextBox>(lPanel, "company").Text = "Test Ltd";
			click(lPanel, "saveButton_Click");
			Assert.True(listed(aDDC.getAllGuestsDataSet(), "lastname", "Guest"));
			aDDC.deleteGuest(lPanel.Guest);
			Assert.False(listed(aDDC.getAllGuestsDataSet(), "lastname", "Guest"));
		}

		[Fact]
		public void AGuestKeptAtTheDeleteQuestionIsSavedAsItWas()
		{
			guestListPanel lPanel = new guestListPanel(aMainForm);
			lPanel.PrepareGuestList(true);
			lPanel.Guest = aDDC.getGuest(1);
			// Queued before the click because the delete handler's box blocks it; No keeps the
			// guest, and the save that follows has to write it back unchanged.
			answer(DialogResult.No);
			click(lPanel, "deleteButton_Click");
			click(lPanel, "saveButton_Click");
			// A new controller reads the guest back from the database with its seeded full name.
			Assert.Equal("John Smith", new DomainDataController().getGuest(1).Fullname());
		}

		[Fact]
		public void ALocationIsCreatedAndDeletedInTheLocationPanelWithinTheLicence()
		{
			locationPanel lPanel = new locationPanel(aMainForm);
			click(lPanel, "newButton_Click");
			get<TextBox>(lPanel, "locationName").Text = "Gate 2";
			click(lPanel, "saveButton_Click");
			Assert.True(listed(aDDC.getAllLocations(), "name", "Gate 2"));
			// The delete acts on the location the panel holds after its save, with no row chosen
			// in between.
			click(lPanel, "deleteButton_Click");
			Assert.False(listed(aDDC.getAllLocations(), "name", "Gate 2"));
		}

		[Fact]
		public void ACardTypeIsCreatedAndDeletedInTheCardTypePanel()
		{
			cardTypePanel lPanel = new cardTypePanel(aMainForm);
			click(lPanel, "newButton_Click");
			get<TextBox>(lPanel, "cardName").Text = "Day pass";
			click(lPanel, "saveButton_Click");
			Assert.True(listed(aDDC.getAllCardTypesDataSet(), "name", "Day pass"));
			click(lPanel, "deleteButton_Click");
			Assert.False(listed(aDDC.getAllCardTypesDataSet(), "name", "Day pass"));
		}

		[Fact]
		public void GuestCategoriesAndResourcesAreCreatedRenamedAndDeletedInTheirPanels()
		{
			// Both panels derive from entityListPanel, so the same create, rename and delete steps
			// run on each.
			foreach (entityListPanel lPanel in new entityListPanel[] { new guestCategoryPanel(aMainForm), new resourceListPanel(aMainForm) })
			{
				// A null Entity makes the next save create a row; the second save, with that
				// entity still held, must update it under the same id.
				lPanel.Entity = null;
				get<TextBox>(lPanel, "nameTB").Text = "First";
				lPanel.saveEntity();
				long lId = lPanel.Entity.Id;
				get<TextBox>(lPanel, "nameTB").Text = "Renamed";
				lPanel.saveEntity();
				Assert.Equal(lId, lPanel.Entity.Id);
				Assert.True(listed(lPanel is guestCategoryPanel ? aDDC.getAllGuestCategoriesDataSet() : aDDC.getAllResourcesDataSet(), "name", "Renamed"));
				lPanel.deleteEntity();
				Assert.False(listed(lPanel is guestCategoryPanel ? aDDC.getAllGuestCategoriesDataSet() : aDDC.getAllResourcesDataSet(), "name", "Renamed"));
			}
		}

		[Fact]
		public void NoRowStaysSelectedInAListAfterADelete()
		{
			resourceListPanel lPanel = new resourceListPanel(aMainForm);
			// The panel is placed on a shown form so its grid is created and bound and can hold a
			// selection.
			using (Form lForm = new Form())
			{
				lForm.Controls.Add(lPanel);
				lForm.Show();
				evmeRo.Misc.ReadOnlyGrid lGrid = get<evmeRo.Misc.ReadOnlyGrid>(lPanel, "dataGrid1");
				// The first row clicked: the grid selects it and the panel takes its resource.
				lGrid.CurrentCell = new DataGridCell(0, 1);
				lGrid.Select(0);
				// Looked up on entityListPanel because reflection on the derived type doesn't
				// return a base class's private methods; the handler takes no arguments.
				typeof(entityListPanel).GetMethod("dataGrid1_singleClickHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lPanel, null);
				lPanel.deleteEntity();

				// One seeded resource is left after the delete, and no grid row may remain
				// selected.
				Assert.Equal(1, aDDC.getAllResourcesDataSet().Tables[0].Rows.Count);
				Assert.False(lGrid.IsSelected(0));
			}
		}

		[Fact]
		public void ACompanyIsRenamedInTheCompaniesPanel()
		{
			CompaniesPanel lPanel = new CompaniesPanel(aMainForm);
			// Unlocked, Save waits for a company to be shown.
			ConfigurationController.clientConfig.aFieldsEnabled = true;
			lPanel.setReadWriteForFields();
			Assert.False(get<Control>(lPanel, "bt_SaveCompany").Enabled);
			// Showing company 1 lets the save handler write the typed name to it.
			lPanel.ShownCompany = aDDC.getCompany(1);
			get<TextBox>(lPanel, "in_CompanyName").Text = "Head office";
			click(lPanel, "bt_SaveCompany_Click");
			Assert.Equal("Head office", aDDC.getCompany(1).Name);
		}

		[Fact]
		public void HostsAndLocationsPastTheLicenceLimitsAreMarked()
		{
			// Adds as many hosts as the unregistered limit on top of the seeded ones, so the list
			// runs past the limit.
			for (int i = 0; i < CLicense.UNREGISTERED_MAX_HOSTS; i++)
			{
				CHost lHost = aDDC.newHost();
				lHost.Firstname = "Zz" + i;
				lHost.Initials = "Z" + i;
				lHost.Lastname = "Zz";
				aDDC.saveHost(lHost);
			}
			// The host cache is reset so the list below is read again with the new hosts.
			Cache.ResetHostData();
			DataTable lHosts = aDDC.getAllHostsDataSet().Tables[0];
			// With a limit of N, rows 0 to N-1 keep their names and the row at index N holds the
			// marker; a limit of 3, for example, leaves rows 0, 1 and 2 and marks row 3.
			Assert.Equal("TOO MANY", lHosts.Rows[(int)CLicense.UNREGISTERED_MAX_HOSTS]["firstname"]);
			Assert.NotEqual("TOO MANY", lHosts.Rows[(int)CLicense.UNREGISTERED_MAX_HOSTS - 1]["firstname"]);
			// The full row count is past the limit, so the licence check fails.
			Assert.False(aDDC.isLicenseValid(ConfigurationController.license, lHosts.Rows.Count));

			for (int i = 0; i < 2; i++)
			{
				CLocation lLocation = aDDC.newLocation();
				lLocation.Name = "Zz" + i;
				aDDC.saveLocation(lLocation);
			}
			// Cleared so the location list is read again; after the two new locations, the third
			// row is the marker.
			Cache.aLocationDataset = null;
			Assert.Equal("TOO MANY LOCATIONS", aDDC.getAllLocations().Tables[0].Rows[2]["name"]);
		}
	}
}
