/*
 * Lists the guests checked out at a location on a given day. It has the same shape as the
 * checked-in panel, but a check-out time column takes the place of the end time, and it uses its
 * own report type and query.
 */
using System;
using System.Data;
using PrinterModule;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>The guests checked out on the day (F7).</summary>
	public class OutRegistrationsOverPanel : registrationOverviewPanel
	{
		public OutRegistrationsOverPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_checkedout"), PrinterControl.ReportType.CheckedOutReport, new string[][] {
				new string[] { "Guestname", "col_guest", "130" }, new string[] { "Company", "col_company", "110" },
				new string[] { "Hostname", "col_host", "110" }, new string[] { "CheckInDateTime", "col_checkin", "70" },
				new string[] { "CheckOutDateTime", "col_checkout", "70" }, new string[] { "Resource", "col_resourcename", "80" },
				new string[] { "Comment", "col_comment", "120" } })
		{
		}

		protected override DataSet getRegistrations(long pLocationId, DateTime pDay)
		{
			// Each call builds a new DomainDataController and returns its data set for the
			// location and day unchanged.
			return new DomainDataController().getBadgesForOutRegistrationOnLocation(pLocationId, pDay);
		}

		/// <summary>
		/// Runs no query. It returns what the base class's numberOfRows reports for the grid as
		/// last loaded.
		/// </summary>
		public int getNumberOutRegistrations()
		{
			return numberOfRows();
		}
	}
}
