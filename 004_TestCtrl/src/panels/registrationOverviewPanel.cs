/*
 * Shared base for the day overviews: a grid bound to the "Registrations" table of a DataSet that
 * subclasses supply through getRegistrations. Its data follows the location and day chosen in the
 * two filters. Changing either filter rebuilds the grid through updateGrid, which restores the
 * current and selected rows by a badge/visit key, and tells the main form only while the panel is
 * visible. aFilling holds back refreshes while the location list is rebound. A double click opens
 * the current row through openRegistration, Print hands the loaded DataSet to PrinterControl, and
 * errors from either are logged and shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using evmeRo;
using evmeRo.Misc;
using PrinterModule;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>
	/// The common part of the overview panels: a grid of the "Registrations" table for the day in
	/// filterDateTime and the location in locationDD, a print button, and a double click that opens
	/// the registration in the badge panel.
	/// </summary>
	public class registrationOverviewPanel : standardPanel
	{
		protected Form1 mainForm;
		public DateTimePicker filterDateTime;
		public ComboBox locationDD;
		protected ReadOnlyGrid dataGrid1;
		protected Label titleLb;
		protected Label dateLb;
		protected Label locationLb;
		protected Button printBT;
		protected DataSet GridDataSet;
		private readonly PrinterControl.ReportType aReportType;
		/// <summary>
		/// True while populateLocationDropDown rebinds locationDD, so the selection events that
		/// rebinding raises neither rebuild the grid nor sync the main form.
		/// </summary>
		private bool aFilling;

		protected registrationOverviewPanel(Form1 pParent, string pTitle, PrinterControl.ReportType pReportType, string[][] pColumns)
		{
			mainForm = pParent;
			aReportType = pReportType;
			InitializeComponent();
			titleLb.Text = pTitle;
			// The table style must exist before populateLocationDropDown, which ends in updateGrid
			// and binds the first data.
			initializeGrid(pColumns);
			populateLocationDropDown();
			dataGrid1.doubleClickHandler += new doubleClick(dataGrid1_doubleClickHandler);
		}

		private void InitializeComponent()
		{
			this.titleLb = new Label();
			this.dateLb = new Label();
			this.locationLb = new Label();
			this.filterDateTime = new DateTimePicker();
			this.locationDD = new ComboBox();
			this.dataGrid1 = new ReadOnlyGrid();
			this.printBT = new Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			this.titleLb.BackColor = Color.Transparent;
			this.titleLb.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.titleLb.Location = new Point(8, 8);
			this.titleLb.Size = new Size(400, 24);
			this.dateLb.BackColor = Color.Transparent;
			this.dateLb.Location = new Point(8, 44);
			this.dateLb.Size = new Size(40, 20);
			this.dateLb.Text = "Date";
			this.filterDateTime.Format = DateTimePickerFormat.Short;
			this.filterDateTime.Location = new Point(52, 40);
			this.filterDateTime.Size = new Size(110, 20);
			this.filterDateTime.Name = "filterDateTime";
			this.filterDateTime.ValueChanged += new EventHandler(this.filterDateTime_ValueChanged);
			this.locationLb.BackColor = Color.Transparent;
			this.locationLb.Location = new Point(176, 44);
			this.locationLb.Size = new Size(56, 20);
			this.locationLb.Text = "Location";
			this.locationDD.DropDownStyle = ComboBoxStyle.DropDownList;
			this.locationDD.Location = new Point(236, 40);
			this.locationDD.Size = new Size(160, 21);
			this.locationDD.Name = "locationDD";
			this.locationDD.SelectedIndexChanged += new EventHandler(this.locationDD_SelectedIndexChanged);
			this.dataGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderBackColor = Color.LightSteelBlue;
			this.dataGrid1.Location = new Point(8, 72);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsVisible = false;
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.SelectionBackColor = Color.YellowGreen;
			this.dataGrid1.Size = new Size(519, 440);
			this.printBT.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.printBT.Location = new Point(447, 520);
			this.printBT.Size = new Size(80, 26);
			this.printBT.Name = "printBT";
			this.printBT.Text = "Print";
			this.printBT.Click += new EventHandler(this.printBT_Click);
			this.Controls.AddRange(new Control[] { this.titleLb, this.dateLb, this.filterDateTime, this.locationLb, this.locationDD, this.dataGrid1, this.printBT });
			this.Size = new Size(535, 558);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>Each column is { mapping name, header key, width }.</summary>
		private void initializeGrid(string[][] pColumns)
		{
			DataGridTableStyle lStyle = new DataGridTableStyle();
			// The style takes effect only while the grid is bound with member "Registrations", as
			// updateGrid binds it.
			lStyle.MappingName = "Registrations";
			lStyle.RowHeadersVisible = false;
			lStyle.AlternatingBackColor = Color.FromArgb(213, 218, 226);
			foreach (string[] lColumn in pColumns)
			{
				DataGridNoActiveCellColumn lColumnStyle = new DataGridNoActiveCellColumn();
				lColumnStyle.MappingName = lColumn[0];
				lColumnStyle.HeaderText = CTools.getTranslation(lColumn[1]);
				// The width is parsed from text; a non-numeric entry throws FormatException in the
				// constructor.
				lColumnStyle.Width = Convert.ToInt32(lColumn[2]);
				lStyle.GridColumnStyles.Add(lColumnStyle);
			}
			dataGrid1.TableStyles.Add(lStyle);
		}

		/// <summary>The rows for a location (0 = every location) and a day.</summary>
		protected virtual DataSet getRegistrations(long pLocationId, DateTime pDay)
		{
			// The base ignores the location and day and returns PrepareRegistrationDataset's
			// result; subclasses override it to fill the rows.
			return new DomainDataController().PrepareRegistrationDataset();
		}

		/// <summary>Opens a row in the badge panel.</summary>
		protected virtual void openRegistration(DataRow pRow)
		{
			mainForm.showBadgeForVisit(Convert.ToInt64(pRow["VisitId"]));
		}

		protected long selectedLocationId
		{
			// SelectedValue holds the "id" column's text, so "All locations" ("0") gives 0; with
			// no selection the result is 0 as well.
			get { return locationDD.SelectedValue == null ? 0 : Convert.ToInt64(locationDD.SelectedValue); }
		}

		/// <summary>Lists the registrations again; the chosen ones that are still listed stay chosen.</summary>
		public void updateGrid()
		{
			// Skipped while the location list is rebound; populateLocationDropDown calls it once
			// when it is done.
			if (aFilling) return;
			// Selection is saved as keys, not indexes, because the new list may hold other rows in
			// another order.
			ArrayList lChosen = new ArrayList();
			for (int i = 0; i < numberOfRows(); i++)
				if (dataGrid1.IsSelected(i))
					lChosen.Add(rowKey(rowAt(i)));
			DataRow lCurrentRow = currentRow();
			string lCurrent = lCurrentRow == null ? null : rowKey(lCurrentRow);
			GridDataSet = getRegistrations(selectedLocationId, filterDateTime.Value);
			// ReadOnlyGrid.SetDataBinding clears the selection first, so the loops below restore
			// it.
			dataGrid1.SetDataBinding(GridDataSet, "Registrations");
			for (int i = 0; i < numberOfRows(); i++)
				if (rowKey(rowAt(i)) == lCurrent)
					dataGrid1.CurrentRowIndex = i;
			for (int i = 0; i < numberOfRows(); i++)
				if (lChosen.Contains(rowKey(rowAt(i))))
					dataGrid1.Select(i);
		}

		/// <summary>The row at a place in the grid, in the grid's own order.</summary>
		protected DataRow rowAt(int pIndex)
		{
			// Reads through the CurrencyManager's list, which follows the grid's sort, so index i
			// is the i-th row on screen and not Rows[i].
			return ((DataRowView)((CurrencyManager)BindingContext[GridDataSet, "Registrations"]).List[pIndex]).Row;
		}

		/// <summary>A registration's badge and visit, which name its row in every new list.</summary>
		private static string rowKey(DataRow pRow)
		{
			// For example, badge 12 with visit 7 gives "12/7"; a DBNull value gives an empty part,
			// as in "12/".
			return pRow["BadgeId"] + "/" + pRow["VisitId"];
		}

		protected int numberOfRows()
		{
			return GridDataSet == null ? 0 : GridDataSet.Tables["Registrations"].Rows.Count;
		}

		/// <summary>
		/// Lists the active locations, and "All locations" (0); the reception location is chosen.
		/// </summary>
		public void populateLocationDropDown()
		{
			DataTable lLocations = new DataTable("locations");
			lLocations.Columns.Add("id");
			lLocations.Columns.Add("name");
			lLocations.Rows.Add("0", "All locations");
			foreach (DataRow lRow in new DomainDataController().getAllLocations().Tables[0].Rows)
				lLocations.Rows.Add(lRow["location_id"].ToString(), lRow["name"].ToString());
			// Keeps the current choice across reloads; on the first fill the reception location
			// from the client configuration is chosen.
			string lSelected = locationDD.SelectedValue == null ? ConfigurationController.clientConfig.aReceptionLocationId.ToString() : locationDD.SelectedValue.ToString();
			aFilling = true;
			// These assignments can raise SelectedIndexChanged; with aFilling set, the handler
			// returns at once.
			locationDD.DataSource = lLocations;
			locationDD.DisplayMember = "name";
			locationDD.ValueMember = "id";
			locationDD.SelectedValue = lSelected;
			aFilling = false;
			// A single refresh for the restored selection.
			updateGrid();
		}

		private void filterDateTime_ValueChanged(object sender, EventArgs e)
		{
			updateGrid();
			// The grid refreshes either way; only a visible panel pushes the new day to the main
			// form.
			if (Visible)
				mainForm.syncDateDropDown(filterDateTime.Value);
		}

		private void locationDD_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (aFilling) return;
			updateGrid();
			if (Visible)
				mainForm.syncLocationDropDown((int)selectedLocationId);
		}

		/// <summary>The current row while it is highlighted, else null.</summary>
		protected DataRow currentRow()
		{
			// A current index of -1, one past the end after a reload, or one on an unhighlighted
			// row each gives null.
			if (GridDataSet == null || dataGrid1.CurrentRowIndex < 0 || dataGrid1.CurrentRowIndex >= numberOfRows() || !dataGrid1.IsSelected(dataGrid1.CurrentRowIndex))
				return null;
			return rowAt(dataGrid1.CurrentRowIndex);
		}

		private void dataGrid1_doubleClickHandler()
		{
			DataRow lRow = currentRow();
			if (lRow == null) return;
			try
			{
				// Errors thrown by a subclass's openRegistration are logged and shown here instead
				// of leaving the handler.
				openRegistration(lRow);
			}
			catch (Exception ex)
			{
				CLogger.error("Opening registration : " + ex.Message);
				new MessageForm(ex.Message, ICON.ERROR).ShowDialog();
			}
		}

		protected virtual void printBT_Click(object sender, EventArgs e)
		{
			try
			{
				// Prints GridDataSet as last loaded, with the filter day as both start and end of
				// the report.
				new PrinterControl(ConfigurationController.license).printReport(GridDataSet, titleLb.Text, aReportType, filterDateTime.Value, filterDateTime.Value);
			}
			catch (Exception ex)
			{
				CLogger.error("Printing list : " + ex.Message);
				new MessageForm(ex.Message, ICON.ERROR).ShowDialog();
			}
		}
	}
}
