/*
 * Lists card types in a read-only grid and lets the user create, rename and delete them. A data
 * set from DomainDataController is bound to the grid. Clicking a row loads that card type into the
 * CardType property, and setting that property always redraws the name field. Save and delete both
 * clear the cached card type data set, rebind the grid and tell the main form that base data
 * changed. After a save, the saved row is selected again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using torraLia;
using evmeRo.Misc;

namespace TestCtrl
{
	public class cardTypePanel : TestCtrl.panels.standardPanel
	{
		#region fields
		private evmeRo.Misc.ReadOnlyGrid dataGrid1;
		private System.Windows.Forms.Label label1;
		private MyXPButton.MyXPButton deleteButton;
		private MyXPButton.MyXPButton saveButton;
		private MyXPButton.MyXPButton newButton;
		private Joaqs.UI.XpTextBox cardName;
		private System.Windows.Forms.Label label4;
		private System.ComponentModel.Container components = null;
		private System.Data.DataSet GridDataSet;
		private CCardType aCardType;
		private Form1 mainForm;
		#endregion

		#region constructors
		public cardTypePanel( Form1 parent )
		{
			mainForm = parent;
			InitializeComponent();
			// The table style must be added before binding so that it applies to the "CardTypes"
			// table from the start.
			initializeGrid();
            updateGrid();
			dataGrid1.singleClickHandler += new singleClick(dataGrid1_singleClickHandler);
			dataGrid1.doubleClickHandler += new doubleClick(dataGrid1_doubleClickHandler);

		}
		#endregion

		#region display functions
		public void initializeGrid()
		{
			System.Windows.Forms.DataGridTableStyle myDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
			myDataGridTableStyle.RowHeadersVisible = dataGrid1.RowHeadersVisible;
			myDataGridTableStyle.GridLineStyle = dataGrid1.GridLineStyle;
			myDataGridTableStyle.AlternatingBackColor = Color.FromArgb(213, 218, 226);
			myDataGridTableStyle.AllowSorting = dataGrid1.AllowSorting;
			// This must match the data member "CardTypes" used in updateGrid, or the grid ignores
			// this style.
			myDataGridTableStyle.MappingName = "CardTypes";


			// id
			System.Windows.Forms.DataGridTextBoxColumn columnStyle = new System.Windows.Forms.DataGridTextBoxColumn();
			columnStyle.MappingName = "cardtype_id";
			columnStyle.HeaderText = "id";
			// A width of zero hides the id column but keeps it as column 0, which the row lookup
			// methods read with dataGrid1[row, 0].
			columnStyle.Width = 0;
			myDataGridTableStyle.GridColumnStyles.Add(columnStyle);

			// card type name
			columnStyle = new System.Windows.Forms.DataGridTextBoxColumn();
			columnStyle.MappingName = "name";
			columnStyle.HeaderText = CTools.getTranslation("col_name");
			columnStyle.Width = 150;
			myDataGridTableStyle.GridColumnStyles.Add(columnStyle);

			dataGrid1.TableStyles.Add(myDataGridTableStyle);
		}

		public void setReadWriteForFields()
		{
			// Both controls follow the same flag, so the name field is read-only exactly when
			// saving is disabled.
			saveButton.Enabled = torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
			cardName.ReadOnly = !torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
		}
		#endregion


		#region properties
		public CCardType CardType
		{
			get { return aCardType; }
			set
			{
				aCardType = value;
				// A null value leaves the name field empty and ready for a new entry.
				renderCardType();
			}
		}
		#endregion

		#region data functions
		private void updateGrid()
		{
			DomainDataController aDDC = new DomainDataController();
			// This replaces GridDataSet, whose first table gives selectRowForCurrentCardType its
			// row count.
			GridDataSet = aDDC.getAllCardTypesDataSet();
			dataGrid1.SetDataBinding(GridDataSet,"CardTypes");
		}
		#endregion

		#region standard functions
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cardTypePanel));
			this.dataGrid1 = new evmeRo.Misc.ReadOnlyGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.deleteButton = new MyXPButton.MyXPButton();
			this.saveButton = new MyXPButton.MyXPButton();
			this.newButton = new MyXPButton.MyXPButton();
			this.cardName = new Joaqs.UI.XpTextBox();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.AlternatingBackColor = System.Drawing.Color.LightSteelBlue;
			resources.ApplyResources(this.dataGrid1, "dataGrid1");
			this.dataGrid1.BackColor = System.Drawing.Color.IndianRed;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGrid1.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsVisible = false;
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.SelectionBackColor = System.Drawing.Color.YellowGreen;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// deleteButton
			// 
			this.deleteButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.deleteButton.BtnStyle = MyXPButton.emunType.XPStyle.Flat;
			this.deleteButton.Image = TestCtrl.Properties.Resources.delete;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.saveButton, "saveButton");
			this.saveButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.saveButton.BtnStyle = MyXPButton.emunType.XPStyle.Flat;
			this.saveButton.Image = TestCtrl.Properties.Resources.disk;
			this.saveButton.Name = "saveButton";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// newButton
			// 
			this.newButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.newButton, "newButton");
			this.newButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.newButton.BtnStyle = MyXPButton.emunType.XPStyle.Flat;
			this.newButton.Image = TestCtrl.Properties.Resources.add;
			this.newButton.Name = "newButton";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// cardName
			// 
			resources.ApplyResources(this.cardName, "cardName");
			this.cardName.Name = "cardName";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// cardTypePanel
			// 
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.cardName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGrid1);
			this.Name = "cardTypePanel";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region events and related functions
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			DomainDataController aDDC = new DomainDataController();
			// card type data are cached -> clear cache
			Cache.aCardTypeDataset = null;
			CCardType aCType;

			// CardType is null after New or Delete, so the save creates a new record instead of
			// updating one.
			if (CardType == null)
			{
				aCType = aDDC.newCardType();
			}
			else
			{
				aCType = CardType;
			}
			
			aCType.Name = cardName.Text;
			aDDC.saveCardType(aCType);
			// Assigning the saved object gives selectRowForCurrentCardType the Id to look for.
			CardType = aCType;

			updateGrid();
			mainForm.BaseDataChanged();
			newButton.Visible = true;
			
			// The fields are hidden here and shown again only if the saved row is found in the
			// rebound grid.
			showInputFields(false);
			selectRowForCurrentCardType();
		}

		private void newButton_Click(object sender, System.EventArgs e)
		{
			newButton.Visible = false;
			// Setting null clears the name field through renderCardType, so the next save creates
			// a record.
			CardType = null;
			cardName.Focus();
		}

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			// card type data are cached -> clear cache
			Cache.aCardTypeDataset = null;
			// Any failure, including a null CardType when nothing is selected, is shown, and the
			// grid and main window keep their old state.
			try
			{
				DomainDataController aDDC = new DomainDataController();			
				aDDC.deleteCardType(CardType);
				updateGrid();
				mainForm.BaseDataChanged();
				// Clearing the current card type empties the name field, and the next save creates
				// a new record.
				CardType = null;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public void showInputFields(bool vShow)
		{
			cardName.Visible = vShow;
			label4.Visible = vShow;
		}

		public void renderCardType()
		{
			showInputFields(true);
			cardName.Focus();

			if (CardType == null) { cardName.Clear(); }
			else { cardName.Text = CardType.Name; }

			// save button
			saveButton.Visible = true;

		}

		private void selectRowForCurrentCardType()
		{

			// The loop compares the hidden id of each row with CardType.Id, selects the first
			// match and stops. If no row matches, the fields stay hidden.
			for (int i = 0; i < GridDataSet.Tables[0].Rows.Count; i++)
			{
				// change the current selected row
				object id = dataGrid1[i,0];
				if (Convert.ToInt64(id) == CardType.Id)
				{
					dataGrid1.Select(i);
					showInputFields(true);
					break;
				}
			}
		}

		private long getActiveCardTypeId()
		{
			int rowIndex = 0;
			object aTemp;
			try
			{
				rowIndex = dataGrid1.CurrentCell.RowNumber;
				dataGrid1.Select(dataGrid1.CurrentRowIndex);
				// The id is read from hidden column 0 of the current row. Any failure is traced,
				// then rethrown to the click handler.
				aTemp = dataGrid1[rowIndex,0];
				long id = Convert.ToInt32(aTemp.ToString());
				return id;
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.Message);
				throw;
			}
		}

		private void dataGrid1_singleClickHandler()
		{
			dataGrid1.Select(dataGrid1.CurrentRowIndex);
			DomainDataController aDDC = new DomainDataController();

			// The full card type is fetched by id, and assigning it fills the name field.
			CardType = aDDC.getCardType(getActiveCardTypeId());
		}

		private void dataGrid1_doubleClickHandler()
		{
		}
		#endregion
	}
}
