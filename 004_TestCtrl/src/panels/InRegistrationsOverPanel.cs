/*
 * Lists the guests checked in at a location on a given day. The shared overview base class does
 * the work. This subclass supplies only the title, the report type, the column layout and the
 * query that fetches the rows.
 */
using System;
using System.Data;
using PrinterModule;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>The guests checked in on the day (F6, the start panel).</summary>
	public class InRegistrationsOverPanel : registrationOverviewPanel
	{
		public InRegistrationsOverPanel(Form1 pParent)
			: base(pParent, CTools.getTranslation("title_checkedin"), PrinterControl.ReportType.CheckedInReport, new string[][] {
				new string[] { "Guestname", "col_guest", "130" }, new string[] { "Company", "col_company", "110" },
				new string[] { "Hostname", "col_host", "110" }, new string[] { "CheckInDateTime", "col_checkin", "70" },
				new string[] { "EndDateTime", "col_enddatetime", "70" }, new string[] { "Resource", "col_resourcename", "80" },
				new string[] { "Comment", "col_comment", "120" } })
		{
		}

		/// <summary>
		/// Each call builds a new DomainDataController and returns its data set for the location
		/// and day unchanged.
		/// </summary>
		protected override DataSet getRegistrations(long pLocationId, DateTime pDay)
		{
			return new DomainDataController().getBadgesForInRegistrationOnLocation(pLocationId, pDay);
		}

		/// <summary>
		/// Runs no query of its own. It returns whatever the base class's numberOfRows reports for
		/// the rows already loaded.
		/// </summary>
		public int getNumberInRegistrations()
		{
			return numberOfRows();
		}
	}
}
