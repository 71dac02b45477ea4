/*
 * Lists companies in a read-only grid and edits, creates or disables the one held in ShownCompany.
 * A click or Enter reads the row's id, loads that company and calls updatePanel. updatePanel fills
 * the edit fields and rebinds the grid from a fresh copy of the company data, so the same row is
 * selected again. Create and save write through DomainDataController, clear Cache.aCompanyDataset
 * and then refresh the panel the same way.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MyXPButton;
using evmeRo.Misc;
using torraLia;
using TestCtrl;
using Trace = System.Diagnostics.Trace;

namespace TestCtrl.panels
{
	public class CompaniesPanel : standardPanel
	{
		private CCompany aShownCompany;
		private DataSet GridDataSet;
		private Container components = null;
		private ReadOnlyGrid readOnlyGrid1;
		private Label label4;
		private Joaqs.UI.XpCheckBox cb_CompanyDeleted;
		private Label lb_deleted;
		private Label lb_CompanyDisplayName;
		private Joaqs.UI.XpTextBox in_CompanyDisplayName;
		private Label lb_CompanyName;
		private Joaqs.UI.XpTextBox in_CompanyName;
		private MyXPButton.MyXPButton bt_CreateCompany;
		private MyXPButton.MyXPButton bt_SaveCompany;
		private Form1 mainForm;

		/// <summary>
		/// InitializeGrid must run before the first binding so the grid picks up the companies
		/// table style. updatePanel calls updateGrid again, so the grid is loaded twice at start.
		/// </summary>
		public CompaniesPanel(Form1 parent)
		{
			mainForm = parent;
			InitializeComponent();
			InitializeGrid();
			updateGrid();
			updatePanel();
		}

		private void InitializeGrid()
		{
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.RowHeadersVisible = readOnlyGrid1.RowHeadersVisible;
			tableStyle.GridLineStyle = readOnlyGrid1.GridLineStyle;
			tableStyle.AlternatingBackColor = Color.FromArgb((byte)213, (byte)218, (byte)226);
			tableStyle.AllowSorting = readOnlyGrid1.AllowSorting;
			// Must equal the table name passed to SetDataBinding in updateGrid, or the column
			// styles below are not applied.
			tableStyle.MappingName = "companies";

			DataGridTextBoxColumn colName = new DataGridTextBoxColumn();
			colName.MappingName = "name";
			colName.HeaderText = CTools.getTranslation("col_name");
			colName.Width = 150;
			tableStyle.GridColumnStyles.Add(colName);

			DataGridTextBoxColumn colDisplayName = new DataGridTextBoxColumn();
			colDisplayName.MappingName = "display_name";
			colDisplayName.HeaderText = CTools.getTranslation("col_displayAs");
			colDisplayName.Width = 150;
			tableStyle.GridColumnStyles.Add(colDisplayName);

			DataGridTextBoxColumn colDeleted = new DataGridTextBoxColumn();
			colDeleted.MappingName = "display_deleted";
			colDeleted.HeaderText = CTools.getTranslation("col_active");
			colDeleted.Width = 80;
			tableStyle.GridColumnStyles.Add(colDeleted);

			// company_id must stay the fourth column, because getActiveCompanyId reads the id from
			// column index 3.
			DataGridTextBoxColumn colId = new DataGridTextBoxColumn();
			colId.MappingName = "company_id";
			colId.HeaderText = ("id");
			colId.Width = 20;
			tableStyle.GridColumnStyles.Add(colId);

			readOnlyGrid1.TableStyles.Add(tableStyle);
		}

		public void setReadWriteForFields()
		{
			bt_CreateCompany.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
			// Saving needs a shown company, as in updatePanel.
			bt_SaveCompany.Enabled = ConfigurationController.clientConfig.aFieldsEnabled && ShownCompany != null;
			in_CompanyDisplayName.ReadOnly = !ConfigurationController.clientConfig.aFieldsEnabled;
			in_CompanyName.ReadOnly = !ConfigurationController.clientConfig.aFieldsEnabled;
			cb_CompanyDeleted.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
		}

		private void updateGrid()
		{
			DomainDataController domainData = new DomainDataController();
			// Works on a copy so the added display column stays out of the DataSet the controller
			// returned.
			GridDataSet = domainData.getAllCompanies().Copy();

			DataColumn dc;
			try
			{
				// An exception from Add, such as a duplicate name, is swallowed, and the loop then
				// writes into whatever column of that name exists.
				dc = new DataColumn("display_deleted", Type.GetType("System.String"));
				GridDataSet.Tables["companies"].Columns.Add(dc);
			}
			catch (Exception)
			{
			}

			IEnumerator enumerator = GridDataSet.Tables["companies"].Rows.GetEnumerator();
			int cellToSelect = -1;
			int iter = 0;
			while (enumerator.MoveNext())
			{
				DataRow dr = (DataRow)enumerator.Current;
				// deleted = 1 shows "X"; any other value shows blank.
				if ((Convert.ToInt32(dr["deleted"]) == 1))
				{
					dr["display_deleted"] = "X";
				}
				else
				{
					dr["display_deleted"] = "";
				}

				// Records the position, in table order, of the row for ShownCompany. With repeated
				// ids the last one wins; with no match or no shown company nothing is selected.
				if (this.ShownCompany != null && Convert.ToInt32(dr["company_id"]) == ShownCompany.Id)
				{
					cellToSelect = iter;
				}

				iter++;
			}

			readOnlyGrid1.SetDataBinding(GridDataSet, "companies");
			if ((cellToSelect != -1))
			{
				readOnlyGrid1.Select(cellToSelect);
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompaniesPanel));
			this.readOnlyGrid1 = new evmeRo.Misc.ReadOnlyGrid();
			this.cb_CompanyDeleted = new Joaqs.UI.XpCheckBox();
			this.lb_deleted = new System.Windows.Forms.Label();
			this.lb_CompanyDisplayName = new System.Windows.Forms.Label();
			this.in_CompanyDisplayName = new Joaqs.UI.XpTextBox();
			this.lb_CompanyName = new System.Windows.Forms.Label();
			this.in_CompanyName = new Joaqs.UI.XpTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.bt_CreateCompany = new MyXPButton.MyXPButton();
			this.bt_SaveCompany = new MyXPButton.MyXPButton();
			((System.ComponentModel.ISupportInitialize)(this.readOnlyGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// readOnlyGrid1
			// 
			this.readOnlyGrid1.AlternatingBackColor = System.Drawing.Color.LightSteelBlue;
			resources.ApplyResources(this.readOnlyGrid1, "readOnlyGrid1");
			this.readOnlyGrid1.BackColor = System.Drawing.Color.IndianRed;
			this.readOnlyGrid1.CaptionVisible = false;
			this.readOnlyGrid1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.readOnlyGrid1.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.readOnlyGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.readOnlyGrid1.Name = "readOnlyGrid1";
			this.readOnlyGrid1.ParentRowsVisible = false;
			this.readOnlyGrid1.ReadOnly = true;
			this.readOnlyGrid1.SelectionBackColor = System.Drawing.Color.YellowGreen;
			this.readOnlyGrid1.singleClickHandler += new evmeRo.Misc.singleClick(this.readOnlyGrid1_singleClickHandler);
			this.readOnlyGrid1.Click += new System.EventHandler(this.readOnlyGrid1_Click);
			// 
			// cb_CompanyDeleted
			// 
			resources.ApplyResources(this.cb_CompanyDeleted, "cb_CompanyDeleted");
			this.cb_CompanyDeleted.BackColor = System.Drawing.Color.Transparent;
			this.cb_CompanyDeleted.Name = "cb_CompanyDeleted";
			this.cb_CompanyDeleted.UseVisualStyleBackColor = false;
			// 
			// lb_deleted
			// 
			resources.ApplyResources(this.lb_deleted, "lb_deleted");
			this.lb_deleted.BackColor = System.Drawing.Color.Transparent;
			this.lb_deleted.Name = "lb_deleted";
			// 
			// lb_CompanyDisplayName
			// 
			resources.ApplyResources(this.lb_CompanyDisplayName, "lb_CompanyDisplayName");
			this.lb_CompanyDisplayName.BackColor = System.Drawing.Color.Transparent;
			this.lb_CompanyDisplayName.Name = "lb_CompanyDisplayName";
			// 
			// in_CompanyDisplayName
			// 
			resources.ApplyResources(this.in_CompanyDisplayName, "in_CompanyDisplayName");
			this.in_CompanyDisplayName.Name = "in_CompanyDisplayName";
			// 
			// lb_CompanyName
			// 
			resources.ApplyResources(this.lb_CompanyName, "lb_CompanyName");
			this.lb_CompanyName.BackColor = System.Drawing.Color.Transparent;
			this.lb_CompanyName.Name = "lb_CompanyName";
			// 
			// in_CompanyName
			// 
			resources.ApplyResources(this.in_CompanyName, "in_CompanyName");
			this.in_CompanyName.Name = "in_CompanyName";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// bt_CreateCompany
			// 
			this.bt_CreateCompany.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.bt_CreateCompany, "bt_CreateCompany");
			this.bt_CreateCompany.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.bt_CreateCompany.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.bt_CreateCompany.Image = global::TestCtrl.Properties.Resources.add;
			this.bt_CreateCompany.Name = "bt_CreateCompany";
			this.bt_CreateCompany.Click += new System.EventHandler(this.bt_CreateCompany_Click);
			// 
			// bt_SaveCompany
			// 
			this.bt_SaveCompany.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.bt_SaveCompany, "bt_SaveCompany");
			this.bt_SaveCompany.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.bt_SaveCompany.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.bt_SaveCompany.Image = global::TestCtrl.Properties.Resources.disk;
			this.bt_SaveCompany.Name = "bt_SaveCompany";
			this.bt_SaveCompany.Click += new System.EventHandler(this.bt_SaveCompany_Click);
			// 
			// CompaniesPanel
			// 
			this.Controls.Add(this.bt_SaveCompany);
			this.Controls.Add(this.bt_CreateCompany);
			this.Controls.Add(this.readOnlyGrid1);
			this.Controls.Add(this.cb_CompanyDeleted);
			this.Controls.Add(this.lb_deleted);
			this.Controls.Add(this.lb_CompanyDisplayName);
			this.Controls.Add(this.in_CompanyDisplayName);
			this.Controls.Add(this.lb_CompanyName);
			this.Controls.Add(this.in_CompanyName);
			this.Controls.Add(this.label4);
			resources.ApplyResources(this, "$this");
			this.Name = "CompaniesPanel";
			this.Load += new System.EventHandler(this.CompaniesPanel_Load);
			((System.ComponentModel.ISupportInitialize)(this.readOnlyGrid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion



		public CCompany ShownCompany
		{
			get { return aShownCompany; }
			set { aShownCompany = value; }
		}

		private void bt_CreateCompany_Click(object sender, EventArgs e)
		{
			if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.MultipleCompanies))
			{
				DomainDataController domainData;
				domainData = new DomainDataController();
				// The new company is saved with translated placeholder names, and its Id is read
				// after saveCompany to build the folder path; Id 7, for example, ends the path in
				// "company_7". CreateDirectory does nothing if the folder exists.
				CCompany aNewComp = domainData.createCompany();
				this.ShownCompany = aNewComp;
				ShownCompany.Name = CTools.getTranslation("input_name");
				ShownCompany.DisplayName = CTools.getTranslation("input_display_name");
				domainData.saveCompany(aNewComp);


				string companyDbPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
				 + @"\talleRel Visitor\" + "company_" + aNewComp.Id;
				Directory.CreateDirectory(companyDbPath);

				// Clearing the cache makes later reads reload the company list; the same step
				// follows each save below.
				Cache.aCompanyDataset = null;
				updatePanel();
			}
			else
			{
				MessageForm messageForm = new MessageForm(CTools.getTranslation("msg_licensed_enterprise_feature"), ICON.EXCLAMATION);
				messageForm.ShowDialog();
			}
		}

		/// <summary>
		/// With no company, clears and hides the edit fields. Otherwise fills them, and shows them
		/// and enables saving only when aFieldsEnabled is set. When it is not set, visibility and
		/// the save button keep whatever earlier calls left. The grid is rebound afterwards so the
		/// shown company's row is selected again.
		/// </summary>
		public void updatePanel()
		{
			if (ShownCompany == null)
			{
				in_CompanyDisplayName.Text = "";
				in_CompanyName.Text = ""; ;
				cb_CompanyDeleted.Visible = false;
				in_CompanyDisplayName.Visible = false;
				in_CompanyName.Visible = false;
				lb_CompanyDisplayName.Visible = false;
				lb_CompanyName.Visible = false;
				lb_deleted.Visible = false;
				cb_CompanyDeleted.Checked = false;
				bt_SaveCompany.Enabled = false;
			}
			else
			{
				in_CompanyDisplayName.Text = ShownCompany.DisplayName;
				in_CompanyName.Text = ShownCompany.Name;
				cb_CompanyDeleted.Checked = ShownCompany.Deleted;

				if (ConfigurationController.clientConfig.aFieldsEnabled)
				{
					cb_CompanyDeleted.Visible = true;
					in_CompanyDisplayName.Visible = true;
					in_CompanyName.Visible = true;
					lb_CompanyDisplayName.Visible = true;
					lb_CompanyName.Visible = true;
					lb_deleted.Visible = true;
					bt_SaveCompany.Enabled = true;
				}
			}

			updateGrid();
			this.Update();
		}

		/// <summary>
		/// Loads the company and fills the fields but leaves visibility alone; the callers here run
		/// updatePanel right after.
		/// </summary>
		public void setSelectedCompany(int pCompanyId)
		{
			DomainDataController domainData = new DomainDataController();
			CCompany aCompany = domainData.getCompany(pCompanyId);
			ShownCompany = aCompany;

			this.in_CompanyDisplayName.Text = aShownCompany.DisplayName;
			this.in_CompanyName.Text = aShownCompany.Name;
			this.cb_CompanyDeleted.Checked = aShownCompany.Deleted;
		}

		/// <summary>
		/// Selects the current row and returns the id from its fourth column, converting through
		/// the cell's text.
		/// </summary>
		private int getActiveCompanyId()
		{
			int row = readOnlyGrid1.CurrentCell.RowNumber;
			readOnlyGrid1.Select(readOnlyGrid1.CurrentRowIndex);

			object o = readOnlyGrid1[row, 3];
			return Convert.ToInt32(o.ToString());
		}

		/// <summary>
		/// Enter opens the company in the current row; every other key is marked handled.
		/// </summary>
		private void readOnlyGrid1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				setSelectedCompany(getActiveCompanyId());
				updatePanel();
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Marks the shown company deleted only while more than one company is returned, so the
		/// last one cannot be disabled.
		/// </summary>
		private void bt_DeleteCompany_Click(object sender, EventArgs e)
		{
			DomainDataController domainData = new DomainDataController();
			if (domainData.getAllCompaniesAsHashtable(false).Count > 1)
			{
				ShownCompany.Deleted = true;
				domainData.saveCompany(ShownCompany);
				Cache.aCompanyDataset = null;
				updatePanel();
			}
			else
			{
				MessageBox.Show(CTools.getTranslation("msg_company_cant_disable"));
			}

		}

		private void bt_SaveCompany_Click(object sender, EventArgs e)
		{
			DomainDataController domainData = new DomainDataController();
			// Refuses to save a checked deleted box when exactly one company is returned.
			if (this.cb_CompanyDeleted.Checked == true &&
				domainData.getAllCompaniesAsHashtable(false).Count == 1)
			{
				MessageBox.Show(CTools.getTranslation("msg_company_cant_disable"));
			}
			else
			{
				this.ShownCompany.DisplayName = this.in_CompanyDisplayName.Text;
				this.ShownCompany.Name = this.in_CompanyName.Text;
				this.ShownCompany.Deleted = this.cb_CompanyDeleted.Checked;

				domainData.saveCompany(ShownCompany);
				Cache.aCompanyDataset = null;
				updatePanel();				
			}

			//just to update the companies for the hosts
			if (domainData.getAllCompaniesAsHashtable(false).Count == 1)
			{
				try
				{
					// Runs after either branch whenever exactly one company is returned; any
					// failure is shown in a message box.
					foreach (DataRow aRow in domainData.getAllActiveCompanies().Tables[0].Rows)
					{
						domainData.addAllHostsToCompany(Convert.ToInt32(aRow["company_id"].ToString()));
					}
				}
				catch (Exception ex) { MessageBox.Show(ex.Message); }
			}
		}

		private void readOnlyGrid1_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// A single click loads the current row's company the same way as Enter.
		/// </summary>
		private void readOnlyGrid1_singleClickHandler()
		{
			setSelectedCompany(getActiveCompanyId());
			updatePanel();
		}

		private void CompaniesPanel_Load(object sender, EventArgs e)
		{

		}
	}
}
