/*
 * Runs the OK handler of importRegistrationsForm on comma-separated lines and checks the
 * pre-registrations it makes for tomorrow. importWith sets both dates to tomorrow, fills in the
 * typed times, and starts a timer that closes the first open form other than the dialog. That lets
 * the click return without a user.
 */
using System;
using System.Windows.Forms;
using TestCtrl.panels;
using torraLia;
using Xunit;

namespace Tests
{
	/// <summary>The import dialog's own import, as its OK button runs it.</summary>
	[Collection("database")]
	public class ImportTests
	{
		public ImportTests()
		{
			new TestDatabase();
			// Logged in as the first sample host, whom the dialog takes as the host.
			ConfigurationController.clientConfig.aUserId = 1;
		}

		/// <summary>Presses OK; the message box the dialog shows at the end is closed once it is up.</summary>
		private static void importWith(importRegistrationsForm pForm, string pStart, string pEnd)
		{
			PanelTests.get<DateTimePicker>(pForm, "startDatePicker").Value = DateTime.Today.AddDays(1);
			PanelTests.get<DateTimePicker>(pForm, "endDatePicker").Value = DateTime.Today.AddDays(1);
			PanelTests.get<TextBox>(pForm, "startTime").Text = pStart;
			PanelTests.get<TextBox>(pForm, "endTime").Text = pEnd;
			// A WinForms timer ticks on the message loop that a modal box runs, so it can close
			// the box while the click is still inside. It stops itself on closing, and is stopped
			// again after the click in case nothing opened.
			Timer lCloser = new Timer();
			lCloser.Interval = 200;
			lCloser.Tick += delegate
			{
				foreach (Form lOpen in Application.OpenForms)
					if (lOpen != pForm) { lCloser.Stop(); lOpen.Close(); break; }
			};
			lCloser.Start();
			PanelTests.click(pForm, "moveOKButton_Click");
			lCloser.Stop();
		}

		private static int preRegistrationsTomorrow()
		{
			return new DomainDataController().getBadgesForPreRegistrations(-1, 0, DateTime.Today.AddDays(1)).Tables["Registrations"].Rows.Count;
		}

		[Fact]
		public void ThreeLinesBecomeThreeGuestsAndPreRegistrations()
		{
			using (importRegistrationsForm lImport = new importRegistrationsForm())
			{
				PanelTests.get<TextBox>(lImport, "sourcedataFld").Text = "Ann,Lee,Acme\r\nBob,Ray,Beta\r\nCid,Sun,Gamma\r\n";
				importWith(lImport, "10:00", "12:00");
			}
			// Each of the three lines becomes a guest with a pre-registration for tomorrow, listed
			// as name and company.
			Assert.Equal(3, preRegistrationsTomorrow());
			Assert.Contains("Bob Ray (Beta)", new DomainDataController().getPreRegistratedGuestNames(DateTime.Today.AddDays(1), 0).ToArray());
		}

		[Fact]
		public void AStartEqualToTheEndIsRefusedBeforeAnyLineIsImported()
		{
			using (importRegistrationsForm lImport = new importRegistrationsForm())
			{
				PanelTests.get<TextBox>(lImport, "sourcedataFld").Text = "Ann,Lee,Acme\r\n";
				importWith(lImport, "10:00", "10:00");
				// The source text is left as it was, and the badge count stays at 15, so the
				// refused import added nothing.
				Assert.Equal("Ann,Lee,Acme", PanelTests.get<TextBox>(lImport, "sourcedataFld").Text.Trim());
			}
			Assert.Equal(0, preRegistrationsTomorrow());
			Assert.Equal(15L, new DatabaseController().getDataSet("SELECT COUNT(*) AS n FROM badge").Tables[0].Rows[0]["n"]);
		}
	}
}
