/*
 * Lists all registrations over a date range. The base class's date picker gives the start and
 * endDateTime gives the end, and the rows are narrowed by host, guest and company text. The Search
 * button and Enter in any filter box both reload the grid through the base class's updateGrid,
 * which ends in getRegistrations here. Opening a row goes to the preregistration view or to the
 * visit view, depending on the row's badge state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using evmeRo;
using PrinterModule;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>
	/// Every registration in a period (F8), filtered by host, guest and company.
	/// </summary>
	public class allRegistrationsOverviewPanel : registrationOverviewPanel
	{
		private DateTimePicker endDateTime;
		private TextBox hostTB;
		private TextBox guestTB;
		private TextBox companyTB;
		private Button searchBT;

		public allRegistrationsOverviewPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_allregistrations"), PrinterControl.ReportType.AllRegistrationsReport, new string[][] {
				new string[] { "Guestname", "col_guest", "120" }, new string[] { "Company", "col_company", "100" },
				new string[] { "Hostname", "col_host", "100" }, new string[] { "state", "col_state", "80" },
				new string[] { "CheckInDateTime", "col_checkin", "100" }, new string[] { "CheckOutDateTime", "col_checkout", "100" },
				new string[] { "Comment", "col_comment", "100" } })
		{
			this.endDateTime = new DateTimePicker();
			this.hostTB = new TextBox();
			this.guestTB = new TextBox();
			this.companyTB = new TextBox();
			this.searchBT = new Button();
			// dateLb belongs to the base class. Here it captions the whole period, whose end is
			// the added endDateTime picker.
			this.dateLb.Text = "Period";
			this.endDateTime.Format = DateTimePickerFormat.Short;
			this.endDateTime.Location = new Point(52, 66);
			this.endDateTime.Size = new Size(110, 20);
			this.endDateTime.Name = "endDateTime";
			addFilter(this.hostTB, "Host", 176, 68);
			addFilter(this.guestTB, "Guest", 300, 68);
			addFilter(this.companyTB, "Company", 424, 68);
			this.searchBT.Location = new Point(424, 40);
			this.searchBT.Size = new Size(100, 24);
			this.searchBT.Text = "Search";
			this.searchBT.Click += new EventHandler(this.searchBT_Click);
			// The filter labels start at y 68 and each box ends at 68 + 16 + 20 = 104. Moving the
			// grid to 112 and shrinking it by 40 keeps the filter row clear of the grid.
			this.dataGrid1.Top = 112;
			this.dataGrid1.Height -= 40;
			this.Controls.Add(this.endDateTime);
			this.Controls.Add(this.searchBT);
		}

		/// <summary>
		/// Places the caption at (pX, pY) and the box 16 pixels lower. Pressing Enter in the box
		/// reloads the grid, just as Search does.
		/// </summary>
		private void addFilter(TextBox pBox, string pCaption, int pX, int pY)
		{
			Label lLabel = new Label();
			lLabel.BackColor = Color.Transparent;
			lLabel.Location = new Point(pX, pY);
			lLabel.Size = new Size(110, 14);
			lLabel.Text = pCaption;
			pBox.Location = new Point(pX, pY + 16);
			pBox.Size = new Size(110, 20);
			pBox.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) updateGrid(); };
			this.Controls.Add(lLabel);
			this.Controls.Add(pBox);
		}

		/// <summary>
		/// Splits at the first space only. "Anna Maria Lopez" gives "Anna" and "Maria Lopez". Empty
		/// or blank text gives two empty strings.
		/// </summary>
		private static string[] names(string pText)
		{
			string[] lNames = pText.Trim().Split(new char[] { ' ' }, 2);
			return new string[] { lNames[0], lNames.Length > 1 ? lNames[1] : "" };
		}

		/// <summary>"First Last" in a filter matches the first and the last name by prefix.</summary>
		protected override DataSet getRegistrations(long pLocationId, DateTime pDay)
		{
			// The base constructor runs before these fields are assigned. A load during that time
			// finds endDateTime null, so it falls back to the base query.
			if (endDateTime == null)
				return base.getRegistrations(pLocationId, pDay);
			string[] lHost = names(hostTB.Text);
			string[] lGuest = names(guestTB.Text);
			// An end before the start is raised to the start. For example, a start of the 10th
			// with an end of the 8th queries the 10th alone.
			DateTime lEnd = endDateTime.Value < pDay ? pDay : endDateTime.Value;
			// The company text is trimmed but not split into parts.
			return new AdvancedTableController().getAllRegistrations(pDay, lEnd, lHost[0], lHost[1], lGuest[0], lGuest[1], companyTB.Text.Trim(), pLocationId);
		}

		/// <summary>Clears the filters to today and lists its registrations.</summary>
		public void prepareList()
		{
			// The filters are cleared before updateGrid, so the reload uses empty filters and a
			// one-day range of today.
			hostTB.Clear();
			guestTB.Clear();
			companyTB.Clear();
			filterDateTime.Value = DateTime.Today;
			endDateTime.Value = DateTime.Today;
			updateGrid();
		}

		protected override void openRegistration(DataRow pRow)
		{
			// Rows marked "pre" open by BadgeId, together with the start date of the period. All
			// other rows must carry a VisitId that converts to a long.
			if (pRow["BadgeState"].ToString() == "pre")
				mainForm.showBadgeForPreregistration(Convert.ToInt64(pRow["BadgeId"]), filterDateTime.Value);
			else
				mainForm.showBadgeForVisit(Convert.ToInt64(pRow["VisitId"]));
		}

		private void searchBT_Click(object sender, EventArgs e)
		{
			updateGrid();
		}
	}
}
