/*
 * Base for setup panels that edit a list of named records. Subclasses supply the table data and
 * the load, create, save and delete operations for CEntity. The grid shows a hidden id in column 0
 * and the name beside it. Clicking a row loads that record through the Entity setter into the name
 * field. Saving or deleting writes through the subclass, reloads the grid and notifies the main
 * form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using evmeRo.Misc;
using torraLia;

namespace TestCtrl.panels
{
	/// <summary>
	/// The common part of the setup panels that keep a list of names (guest categories, resources),
	/// in the manner of cardTypePanel: a grid, a name field, and new, save and delete.
	/// </summary>
	public abstract class entityListPanel : standardPanel
	{
		protected Form1 mainForm;
		protected ReadOnlyGrid dataGrid1;
		private Label titleLb;
		private Label nameLb;
		protected TextBox nameTB;
		private MyXPButton.MyXPButton newButton;
		private MyXPButton.MyXPButton saveButton;
		private MyXPButton.MyXPButton deleteButton;
		protected DataSet GridDataSet;
		private CEntity aEntity;
		private readonly string aTableName;
		private readonly string aIdColumn;

		/// <summary>
		/// InitializeComponent must run before initializeGrid and updateGrid, which both use
		/// dataGrid1. updateGrid calls the abstract list() before any subclass constructor body has
		/// run, so list must not rely on state set there.
		/// </summary>
		protected entityListPanel(Form1 pParent, string pTitle, string pTableName, string pIdColumn)
		{
			mainForm = pParent;
			aTableName = pTableName;
			aIdColumn = pIdColumn;
			InitializeComponent();
			titleLb.Text = pTitle;
			initializeGrid();
			updateGrid();
			showInputFields(false);
			dataGrid1.singleClickHandler += new singleClick(dataGrid1_singleClickHandler);
		}

		private void InitializeComponent()
		{
			this.titleLb = new Label();
			this.nameLb = new Label();
			this.nameTB = new TextBox();
			this.dataGrid1 = new ReadOnlyGrid();
			this.newButton = new MyXPButton.MyXPButton();
			this.saveButton = new MyXPButton.MyXPButton();
			this.deleteButton = new MyXPButton.MyXPButton();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			this.titleLb.BackColor = Color.Transparent;
			this.titleLb.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.titleLb.Location = new Point(8, 8);
			this.titleLb.Size = new Size(300, 24);
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderBackColor = Color.LightSteelBlue;
			this.dataGrid1.Location = new Point(8, 40);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsVisible = false;
			this.dataGrid1.RowHeadersVisible = false;
			this.dataGrid1.SelectionBackColor = Color.YellowGreen;
			this.dataGrid1.Size = new Size(220, 400);
			this.nameLb.BackColor = Color.Transparent;
			this.nameLb.Location = new Point(244, 40);
			this.nameLb.Size = new Size(200, 16);
			this.nameLb.Text = CTools.getTranslation("input_name");
			this.nameTB.Location = new Point(244, 58);
			this.nameTB.Size = new Size(200, 20);
			this.nameTB.MaxLength = 100;
			this.nameTB.Name = "nameTB";
			button(this.newButton, "newButton", "New", TestCtrl.Properties.Resources.add, 244, 96, new EventHandler(this.newButton_Click));
			button(this.saveButton, "saveButton", "Save", TestCtrl.Properties.Resources.disk, 330, 96, new EventHandler(this.saveButton_Click));
			button(this.deleteButton, "deleteButton", "Delete", TestCtrl.Properties.Resources.delete, 244, 128, new EventHandler(this.deleteButton_Click));
			this.Controls.AddRange(new Control[] { this.titleLb, this.dataGrid1, this.nameLb, this.nameTB, this.newButton, this.saveButton, this.deleteButton });
			this.Size = new Size(535, 558);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Gives every button the same flat rectangular style and the same 80 by 26 size, and wires
		/// up its click handler.
		/// </summary>
		private static void button(MyXPButton.MyXPButton pButton, string pName, string pText, Image pImage, int pX, int pY, EventHandler pClick)
		{
			pButton.AdjustImageLocation = new Point(0, 0);
			pButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			pButton.BtnStyle = MyXPButton.emunType.XPStyle.Flat;
			pButton.Image = pImage;
			pButton.ImageAlign = ContentAlignment.MiddleLeft;
			pButton.Location = new Point(pX, pY);
			pButton.Size = new Size(80, 26);
			pButton.Name = pName;
			pButton.Text = pText;
			pButton.Click += pClick;
		}

		private void initializeGrid()
		{
			DataGridTableStyle lStyle = new DataGridTableStyle();
			// DataGrid applies this style only to a table whose name matches MappingName.
			// updateGrid renames the loaded table to aTableName for this reason.
			lStyle.MappingName = aTableName;
			lStyle.RowHeadersVisible = false;
			lStyle.AlternatingBackColor = Color.FromArgb(213, 218, 226);
			// The id column has width 0: hidden, but still column 0.
			DataGridTextBoxColumn lColumn = new DataGridTextBoxColumn();
			lColumn.MappingName = aIdColumn;
			lColumn.HeaderText = "id";
			lColumn.Width = 0;
			lStyle.GridColumnStyles.Add(lColumn);
			lColumn = new DataGridTextBoxColumn();
			lColumn.MappingName = "name";
			lColumn.HeaderText = CTools.getTranslation("col_name");
			lColumn.Width = 200;
			lStyle.GridColumnStyles.Add(lColumn);
			dataGrid1.TableStyles.Add(lStyle);
		}

		protected abstract DataSet list();
		protected abstract CEntity newEntity();
		protected abstract CEntity getEntity(long pId);
		protected abstract void save(CEntity pEntity);
		protected abstract void delete(CEntity pEntity);

		/// <summary>The entity in the fields; null while a new one is being typed.</summary>
		public CEntity Entity
		{
			get { return aEntity; }
			set
			{
				// Any assignment shows the fields and focuses the name box, null included. Setting
				// null therefore clears the box so a new name can be typed.
				aEntity = value;
				showInputFields(true);
				nameTB.Text = value == null ? "" : value.Name;
				nameTB.Focus();
			}
		}

		public void updateGrid()
		{
			GridDataSet = list();
			// Renames the first table, whatever name list() gave it, so the table style still
			// matches. list() must return at least one table.
			GridDataSet.Tables[0].TableName = aTableName;
			dataGrid1.SetDataBinding(GridDataSet, aTableName);
		}

		public void setReadWriteForFields()
		{
			// Only saving and the name box follow the configuration flag. New and Delete stay
			// enabled.
			saveButton.Enabled = ConfigurationController.clientConfig.aFieldsEnabled;
			nameTB.ReadOnly = !ConfigurationController.clientConfig.aFieldsEnabled;
		}

		public void showInputFields(bool pShow)
		{
			nameTB.Visible = pShow;
			nameLb.Visible = pShow;
		}

		/// <summary>Saves the name in the fields: a new entity when none is chosen.</summary>
		public void saveEntity()
		{
			// With nothing chosen, a fresh entity from the subclass is created and receives the
			// trimmed name.
			CEntity lEntity = Entity ?? newEntity();
			lEntity.Name = nameTB.Text.Trim();
			save(lEntity);
			updateGrid();
			mainForm.BaseDataChanged();
			// Putting the saved entity back in the fields means a second Save updates it rather
			// than creating another.
			Entity = lEntity;
		}

		public void deleteEntity()
		{
			// Does nothing when no record is chosen.
			if (Entity == null) return;
			delete(Entity);
			updateGrid();
			mainForm.BaseDataChanged();
			// The setter shows the fields again, so they are hidden afterwards.
			Entity = null;
			showInputFields(false);
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			Entity = null;
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			saveEntity();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			deleteEntity();
		}

		private void dataGrid1_singleClickHandler()
		{
			// CurrentRowIndex is negative when no row is current. Column 0 holds the hidden id,
			// which is converted to the long that getEntity expects.
			if (dataGrid1.CurrentRowIndex < 0) return;
			Entity = getEntity(Convert.ToInt64(dataGrid1[dataGrid1.CurrentRowIndex, 0]));
		}
	}
}
