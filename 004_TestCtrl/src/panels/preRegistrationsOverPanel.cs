/*
 * Lists a day's pre-registrations on top of the shared overview panel. It fetches them as badges
 * for the chosen location and day, and a double-clicked row opens its badge for the filter date.
 * Two buttons sit under the grid: Move gathers the badges of all selected rows and hands them to
 * moveRegistrationsForm, and Delete asks for confirmation and removes the current row's badge
 * only. After either action, the main form is asked to refresh the badge panel's pre-registered
 * guests.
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
	/// The pre-registrations of the day (F5); the selected ones can be moved, one can be deleted.
	/// </summary>
	public class preRegistrationsOverPanel : registrationOverviewPanel
	{
		private Button moveBT;
		private Button deleteBT;

		/// <summary>
		/// Each triple maps a "Registrations" column to a translation key and a pixel width; for
		/// example "Guestname" is shown under col_guest's text, 130 wide.
		/// </summary>
		public preRegistrationsOverPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_preregistrations"), PrinterControl.ReportType.PreRegistrationsReport, new string[][] {
				new string[] { "Guestname", "col_guest", "130" }, new string[] { "Company", "col_company", "110" },
				new string[] { "Hostname", "col_host", "110" }, new string[] { "StartDateTime", "col_startdatetime", "70" },
				new string[] { "EndDateTime", "col_enddatetime", "70" }, new string[] { "Location", "col_location", "80" },
				new string[] { "Comment", "col_comment", "120" } })
		{
			this.moveBT = new Button();
			this.deleteBT = new Button();
			this.moveBT.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			// Anchored bottom-left at y 520, the two buttons share the base panel's bottom row
			// with printBT, which sits at x 447 on the right.
			this.moveBT.Location = new Point(8, 520);
			this.moveBT.Size = new Size(80, 26);
			this.moveBT.Name = "moveBT";
			this.moveBT.Text = "Move";
			this.moveBT.Click += new EventHandler(this.moveBT_Click);
			this.deleteBT.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.deleteBT.Location = new Point(96, 520);
			this.deleteBT.Size = new Size(80, 26);
			this.deleteBT.Name = "deleteBT";
			this.deleteBT.Text = "Delete";
			this.deleteBT.Click += new EventHandler(this.deleteBT_Click);
			this.Controls.Add(this.moveBT);
			this.Controls.Add(this.deleteBT);
		}

		protected override DataSet getRegistrations(long pLocationId, DateTime pDay)
		{
			// pLocationId is 0 when "All locations" is chosen, and it is passed on unchanged.
			return new DomainDataController().getBadgesForPreRegistrations(-1, pLocationId, pDay);
		}

		protected override void openRegistration(DataRow pRow)
		{
			// Opens by the row's BadgeId rather than the base's VisitId, and passes the filter day
			// along.
			mainForm.showBadgeForPreregistration(Convert.ToInt64(pRow["BadgeId"]), filterDateTime.Value);
		}

		public int getNumberPreRegistrations()
		{
			return numberOfRows();
		}

		/// <summary>The badges of the selected rows.</summary>
		public BadgePool getSelectedBadges()
		{
			DomainDataController lDDC = new DomainDataController();
			BadgePool rPool = new BadgePool();
			// Checks every row index below numberOfRows and keeps the highlighted ones. Each badge
			// is loaded again by id, one getBadge call per selected row.
			for (int i = 0; i < numberOfRows(); i++)
				if (dataGrid1.IsSelected(i))
					rPool.Add(lDDC.getBadge(Convert.ToInt64(rowAt(i)["BadgeId"])));
			return rPool;
		}

		private void moveBT_Click(object sender, EventArgs e)
		{
			BadgePool lPool = getSelectedBadges();
			// With nothing selected, no dialog opens and nothing is refreshed.
			if (lPool.aBadgePool.Count == 0) return;
			new moveRegistrationsForm(lPool).ShowDialog();
			// The refresh runs after the modal dialog closes, whether or not it moved anything.
			mainForm.updatePanel("");
			mainForm.updateBadgePanelPreRegGuests();
		}

		/// <summary>Deletes the current pre-registration; a refusal is shown as a message.</summary>
		public void deleteCurrentRegistration()
		{
			// currentRow is null unless the current row is also highlighted, so a cursor on an
			// unhighlighted row deletes nothing.
			DataRow lCurrent = currentRow();
			if (lCurrent == null) return;
			DomainDataController lDDC = new DomainDataController();
			// An exception here skips updateGrid and passes to the caller; deleteBT_Click logs it
			// and shows it.
			lDDC.deleteBadge(lDDC.getBadge(Convert.ToInt64(lCurrent["BadgeId"])));
			updateGrid();
			mainForm.updateBadgePanelPreRegGuests();
		}

		private void deleteBT_Click(object sender, EventArgs e)
		{
			if (currentRow() == null) return;
			// Only a Yes answer goes on; the currentRow check above avoids asking when there is
			// nothing to delete.
			if (new QuestionPanel(CTools.getTranslation("msg_delete_registration"), ICON.QUESTION).ShowDialog() != DialogResult.Yes)
				return;
			try
			{
				deleteCurrentRegistration();
			}
			catch (Exception ex)
			{
				CLogger.error("Deleting registration : " + ex.Message);
				new MessageForm(ex.Message, ICON.ERROR).ShowDialog();
			}
		}
	}
}
