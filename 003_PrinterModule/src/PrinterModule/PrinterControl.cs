/*
 * Sends guest badges to one of several printers and lays out guest reports in a print preview. The
 * constructor builds a table keyed by printer name. It holds an entry for the default printer and
 * for each printer in the comma-separated category list, each with a print engine and a waiting
 * badge pool. Badge calls pick a printer per guest category, fill a pool and hand it to
 * prepareAndPrint. That method adds printable objects to the engine, counts and saves each badge,
 * then previews or starts a background print thread and empties the pool. Adding objects and
 * printing both lock on the PrinterControl type, so the two steps never overlap across threads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using torraLia;
using printEngine;
using System.Threading;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Resources;
using System.Reflection;

namespace PrinterModule {

	/// <summary>
	/// Writes information about guests to printing class and prints badges.
	/// </summary>
	public class PrinterControl : System.Windows.Forms.UserControl {
		
		#region Constructors and Destructors

		public PrinterControl(ExceptionCallback ex, CLicense pLicense) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			aLicense = pLicense;

			// The setting holds alternating category id and printer name: "3,LabelA,5,LabelB"
			// gives the pairs (3, LabelA) and (5, LabelB), and this constructor reads only the
			// names at odd indexes.
			String CustomPrinters = ConfigurationController.clientConfig.aCustomPrinters;
			string[] Custom;

			Custom = CustomPrinters.Split(',');
			printers = new Hashtable();
			PrintEngine printEngine =  new PrintEngine(PrintEngine.Layout.Badge, "");
			printEngine.PrinterSettings.PrinterName = ConfigurationController.clientConfig.Printer;
			PrinterPool printerPool = new PrinterPool();
			printerPool.pool = new BadgePool();
			printerPool.engine = printEngine;
			// The default printer goes in first, so a category mapped to the same name reuses its
			// entry instead of making a second Add, which Hashtable rejects for a duplicate key.
			printers.Add(ConfigurationController.clientConfig.Printer, printerPool);

			// The bound i < Length-1 drops a trailing id that has no printer name, so "3,LabelA,5"
			// keeps only LabelA. Names are not trimmed here or in getCustomPrinter, so both match
			// on the exact text.
			for(int i=0;i<Custom.Length-1;i+=2){
				// Check if printer is already added
				if(!printers.ContainsKey(Custom[i+1])) {
					printEngine =  new PrintEngine(PrintEngine.Layout.Badge, "");
					printEngine.PrinterSettings.PrinterName = Custom[i+1];
					printerPool = new PrinterPool();
					printerPool.pool = new BadgePool();
					printerPool.engine = printEngine;
					printers.Add(Custom[i+1], printerPool);
				}
			}

			// The callback is passed to each PrintThread. It is null when the control is built
			// through the single-argument constructor, and thread errors then go to Trace.
			callback = ex;
		}

		public PrinterControl(CLicense pLicense) : this(null, pLicense) {}
		#endregion
		
		#region prepare and print
		/// <summary>
		/// Loads a badge and prints it
		/// </summary>
		/// <param name="pBadgeId">Id of the badge to print</param>
		/// <param name="pNumberCopies">Number of copies to print</param>
		public void printBadge(Int64 pBadgeId, Int64 pNumberCopies) {

			// Badges loaded by id are always saved after printing.
			DomainDataController oDataController = new DomainDataController();
			CBadge lBadge = oDataController.getBadge(pBadgeId);
			printBadge(lBadge, pNumberCopies, true);
		}

		/// <summary>
		/// Returns the printer of the first pair whose trimmed id equals the category, or "" when
		/// none does. With "3,LabelA,5,LabelB", category 5 gives "LabelB" and 7 gives "".
		/// </summary>
		private string getCustomPrinter(Int64 pGuestCategoryId) {
			String CustomPrinters = ConfigurationController.clientConfig.aCustomPrinters;
			string[] Custom;

			Custom = CustomPrinters.Split(',');
			for(int i=0;i<Custom.Length-1;i+=2){
				if(pGuestCategoryId.ToString()==Custom[i].Trim()) {
					return Custom[i+1];
				}
			}
			return "";
		}

		public void printBadge(CBadge pBadge, Int64 pNumberCopies, bool pSaveBadge)
		{
			if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.BADGE_PRINTING)) {
				throw new UnregisteredException("");
			}

			PrintEngine printEngine = null;
			try {
				// If the default printer has no entry, the indexer yields null and reading engine
				// throws, so the empty catch leaves printEngine null.
				printEngine = ((PrinterPool)printers[ConfigurationController.clientConfig.Printer]).engine;
				
			}
			catch(Exception e) {}
			string cstPrinter = "";
			if(ConfigurationController.license.FeatureEnabled(CLicense.Feature.PERSON_TYPE_PRINTING)) cstPrinter = getCustomPrinter(pBadge.GuestCategoryId);

			// A category printer missing from the table fails the same way, so the default engine
			// is kept and the badge falls back to the default printer.
			try {
				if(cstPrinter!="") {
					printEngine = ((PrinterPool)printers[cstPrinter]).engine;
				}
			}
			catch(Exception e){ }

			// A fresh pool, not a shared one from printers, holds the copies. A count of zero or
			// less leaves it empty, and prepareAndPrint then does nothing.
			BadgePool myBadgePool = new BadgePool();
			for(int i = 0; i < pNumberCopies; i++)
				myBadgePool.Add(pBadge);

			prepareAndPrint(myBadgePool, printEngine, pSaveBadge);
		}
		
		public void printBadges(BadgePool pBadgePool) {
			if(!ConfigurationController.license.FeatureEnabled(CLicense.Feature.BADGE_PRINTING)) {
				throw new UnregisteredException("");
			}
			// Unlike the single-badge path, the category lookup here runs without the
			// PERSON_TYPE_PRINTING check.
			string cstPrinter;
			BadgePool currentBadgePool;
			foreach(CBadge processBadge in pBadgePool) {
				cstPrinter = getCustomPrinter(processBadge.GuestCategoryId);
				currentBadgePool = new BadgePool();
				if(cstPrinter=="") {
					try {
						// Badges are queued in the pool stored in printers, so they wait there
						// until the loop at the end prints that printer's pool.
						currentBadgePool = ((PrinterPool)printers[ConfigurationController.clientConfig.Printer]).pool;
					}
					catch (Exception e) {
						// A missing default printer makes the null cast's pool access throw, which
						// is reported as this exception.
						throw new Exception("PrinterControl.PrintBadges: no printer " + ConfigurationController.clientConfig.Printer);
					}
				} else {
					try {
						if(printers.ContainsKey(cstPrinter)) {
							currentBadgePool = ((PrinterPool)printers[cstPrinter]).pool;
						} else {
							// Custom printer was not found, fall back to default printer
							currentBadgePool = ((PrinterPool)printers[ConfigurationController.clientConfig.Printer]).pool;
						}
					}
					catch (Exception e) {
						throw new Exception("PrinterControl.PrintBadges: no printer " + ConfigurationController.clientConfig.Printer);
					}
				}
				// A group badge is queued GroupSize times, so GroupSize 3 gives three entries; a
				// GroupSize of 1, 0 or less gives one entry.
				if(processBadge.GroupSize>1)
				{
					for(int i=0;i<processBadge.GroupSize;i++) {
						currentBadgePool.Add(processBadge);
					}
				} else {
					currentBadgePool.Add(processBadge);
				}
			}

			// Go through all the printers in the pool to get
			// and print all waiting badgepools
			foreach(DictionaryEntry de in printers) {
				// Hashtable order decides which printer's job runs first. Each non-empty pool is
				// printed with saving on and is emptied by prepareAndPrint.
				PrintEngine thisPrintEngine = null;
				BadgePool thisBadgePool = null;
				try {
					PrinterPool tmpPrinter = (PrinterPool)de.Value;
					thisPrintEngine = tmpPrinter.engine;
					thisBadgePool = tmpPrinter.pool;
				}
				catch (Exception e) {
					Trace.WriteLine(e.Message);
				}
				// Found printer, engine and badges
				if(thisPrintEngine!=null && thisBadgePool!=null && thisBadgePool.aBadgePool.Count>0) {
					prepareAndPrint(thisBadgePool, thisPrintEngine, true);
				}
			}
		}

		private void prepareAndPrint(BadgePool pPool, PrintEngine pEngine, bool saveBadge) {

			Trace.WriteLine("Starting printthread");
			// Used only for CustomFieldName: an extra label object is added only when that name is
			// set.
			SystemConfig newSystemConfig = new SystemConfig();
			

			try 
			{
				if(pPool.aBadgePool.Count > 0)
				{
					Trace.WriteLine("Print pool: " + pPool.aBadgePool.Count);
					// With no default printer configured, nothing is queued or saved, and only the
					// example preview may open.
					if(ConfigurationController.clientConfig.Printer != "") 
					{
						DomainDataController domainDataController = new DomainDataController();

						// Objects are added under the print threads' lock, so a job still printing
						// on this engine is not changed under it.
						lock(typeof(PrinterControl))
						foreach(CBadge processBadge in pPool)
						{
							pEngine.AddPrintObject(new CPrintableBadge(processBadge));

							// A badge with PrintCustomLabel, under the PRINT_MULTIPLE_BADGES
							// license, gets a second printable object built with the true flag, so
							// it yields two items in the job.
							if( 
								processBadge.PrintCustomLabel &&
								ConfigurationController.license.FeatureEnabled(CLicense.Feature.PRINT_MULTIPLE_BADGES) &&
								newSystemConfig.CustomFieldName != String.Empty ) {
								pEngine.AddPrintObject(new CPrintableBadge(processBadge,true));
							}
							// The count is incremented, and the badge saved, once per pool entry.
							processBadge.NumbPrintedCards++;

							if(saveBadge) {
								domainDataController.saveBadge(processBadge);
							}
						}

						// The thread is built in both cases but started only when preview is off.
						// In preview mode the engine's preview runs on the calling thread instead.
						Thread printThread = new Thread( new ThreadStart( new PrintThread(pEngine, callback).print));
						if(ConfigurationController.clientConfig.PreviewPrint == true)
						{
							pEngine.ShowPreview();
						} 
						else
						{
							printThread.Start();
						}
					}
					else if(
						ConfigurationController.clientConfig.Printer == "" &&
						ConfigurationController.clientConfig.PreviewPrint == true )
					{	
						CExamplePreviewForm myExamPrevForm = new CExamplePreviewForm();
						myExamPrevForm.ShowDialog();
					}
					// Clearing after every job, printed or not, stops badges from the shared pools
					// being printed again by the next printBadges call.
					pPool.aBadgePool.Clear();
				}
			}
			catch (Exception e) {
				// Any failure inside, including save or preview errors, is rethrown with its
				// message prefixed.
				throw new Exception("PrinterControl.PrintBadges: " + e.Message);
			}
		}
		#endregion prepare and print

		#region Reports

		public enum ReportType{PreRegistrationsReport, CheckedInReport, CheckedOutReport, AllRegistrationsReport}

		/// <summary>
		/// Prints badge informations to screen
		/// </summary>
		/// <param name="pDataSet"></param>
		public void printReport(DataSet pDataSet, string pReportTitle, ReportType pReportType, DateTime pStartDate, DateTime pEndDate)
		{
			// The report engine is built on each call and is separate from the badge printers in
			// the table.
			PrintEngine printEngine = new PrintEngine(PrintEngine.Layout.Report,  pReportTitle);
			ResourceManager resMgrCustomMsg = new ResourceManager("PrinterModule.printEngine.CustomMessages", Assembly.GetExecutingAssembly());

			// Output order is the totals block, then the header row, then one row per record of
			// the first table.
			CReportTotalInfo repTotal = new CReportTotalInfo(pDataSet, pReportType, pStartDate, pEndDate);
			printEngine.AddPrintObject(repTotal);

			Font fontRegular = new Font("Arial", 12);
			String[] headerColumNames = new String[] { resMgrCustomMsg.GetString("col_guestname"),
														resMgrCustomMsg.GetString("col_company"), 
														resMgrCustomMsg.GetString("col_hostname"), 
														resMgrCustomMsg.GetString("col_checkin"), 
														resMgrCustomMsg.GetString("col_checkout"), 
														resMgrCustomMsg.GetString("col_resource"),
														resMgrCustomMsg.GetString("col_comment")};

			// Left offsets of the seven columns, shared by the header and the data rows so they
			// line up; each index matches headerColumNames.
			int[] positions = new int[] {0, 150, 275, 425, 535, 655, 760};
			
			CReportRow badgeEntry = new CReportRow(headerColumNames, positions, fontRegular);
			printEngine.AddPrintObject(badgeEntry);

			foreach(DataRow aDataRow in pDataSet.Tables[0].Rows)
			{
				String[] columEntry = new String[] {"", "", "", "", "", "", ""};
				String checkInTime = "";
				String checkOutTime = "";

				columEntry[0] = aDataRow["Guestname"].ToString();
				columEntry[1] = aDataRow["Company"].ToString();
				columEntry[2] = aDataRow["Hostname"].ToString();
				Trace.WriteLine("Badgestate:" + aDataRow["BadgeState"], "CTools");
				// Checked-in guests show their check-in and planned end, checked-out guests show
				// their real check-in and check-out, and any other state shows the planned start
				// and end.
				if(aDataRow["BadgeState"].ToString() == "in")
				{
					checkInTime = aDataRow["CheckInDateTime"].ToString();
					checkOutTime = aDataRow["EndDateTime"].ToString();
				}
				else if(aDataRow["BadgeState"].ToString() == "out")
				{
					checkInTime = aDataRow["CheckInDateTime"].ToString();
					checkOutTime = aDataRow["CheckOutDateTime"].ToString();
				}
				else
				{
					checkInTime = aDataRow["StartDateTime"].ToString();
					checkOutTime = aDataRow["EndDateTime"].ToString();	
				}
				columEntry[3] = checkInTime;
				columEntry[4] = checkOutTime; 
				// A missing column makes the DataRow indexer throw. Because Comment is read first,
				// a missing Comment leaves both fields empty, while a missing Resource keeps the
				// Comment.
				try
				{
					columEntry[6] = aDataRow["Comment"].ToString();
					columEntry[5] = aDataRow["Resource"].ToString();
				}
				catch(Exception e)
				{}
				
				Font fontTiny  = new Font("Arial", 8);
				CReportRow aReportRow = new CReportRow(columEntry, positions, fontTiny);
				printEngine.AddPrintObject(aReportRow);
			}
			
			// Page settings are set after all rows are added but before the preview. The right
			// margin is left at the engine's value.
			printEngine.DefaultPageSettings.Landscape		  = true;
			printEngine.DefaultPageSettings.Margins.Left	  = 50;
			printEngine.DefaultPageSettings.Margins.Top		  = 50;
			printEngine.DefaultPageSettings.Margins.Bottom	  = 50;
			// Reports are only shown in the preview here, not sent straight to a printer.
			printEngine.ShowPreview();
		}

		public void printAccessReport(string pGuestFullname)
		{

		}
		#endregion
		
		/// <summary>
		/// Carries an engine and a callback onto a worker thread, since ThreadStart takes no
		/// arguments.
		/// </summary>
		private class PrintThread 
		{
            private PrintEngine _engine;
			private ExceptionCallback _callback;

            public PrintThread( PrintEngine pEngine, ExceptionCallback ex ) 
			{
                _engine = pEngine;
				_callback = ex;
            }

            public void print() 
			{
				try
				{
					// This is the same lock as the add loop in prepareAndPrint, so a running Print
					// never overlaps objects being added. It also lets only one printer print at a
					// time.
					lock(typeof(PrinterControl)) 
					{
						_engine.Print();
					}
				}
				catch(Exception e)
				{
					// Errors can't propagate out of a worker thread to the caller, so they are
					// reported through the callback or written to Trace.
					if(_callback != null)
					{
						_callback(new Exception("PrinterControl.Print (Thread): " + e.Message));
					}
					else
					{
						Trace.WriteLine("PrinterControl.Print (Thread): " + e.Message);

					}
				}
            }
        }

		#region Designer	
		protected override void Dispose( bool disposing ) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		
		private System.ComponentModel.Container components;
		/// <summary>
		/// Maps printer name to PrinterPool and is filled only in the constructor. Its pools carry
		/// badges from the queueing loop of printBadges to its printing loop.
		/// </summary>
		private Hashtable printers;
		private CLicense aLicense;
		private ExceptionCallback callback;


		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
		}
    }

	/// <summary>
	/// The exception that is thrown when a feature is not
	/// enabled by the license.
	/// </summary>
	public class UnregisteredException : Exception
	{
		/// <summary>
		/// Thrown by both printBadge overloads and by printBadges when BADGE_PRINTING is not
		/// enabled, before any printer lookup.
		/// </summary>
		public UnregisteredException(string str) 
		{
			Console.WriteLine("User defined exception");
		}
	}

	public class InvalidPrinterException : Exception
	{
		public InvalidPrinterException(string str) 
		{
			Console.WriteLine("User defined exception");
		}
	}
}
