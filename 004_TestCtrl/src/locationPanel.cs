/*
 * Shows all locations in a read-only grid and lets the user create, rename and delete them through
 * one name box and three buttons. The constructor builds and styles the grid, loads the locations
 * into GridDataSet, warns when the license limit is already exceeded, and hooks up the grid click
 * handlers. A single click looks up the location by the id in column 0 and assigns it to
 * LocationObj, whose setter calls renderLocation to fill the name box and set which buttons are
 * visible. Save and delete go through DomainDataController, clear the cached location dataset,
 * reload the grid and call BaseDataChanged on the main form. A null LocationObj means a new
 * location is being entered.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;
using torraLia;
using evmeRo.Misc;


namespace TestCtrl
{
	public class locationPanel : TestCtrl.panels.standardPanel 
	{
		private evmeRo.Misc.ReadOnlyGrid dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private MyXPButton.MyXPButton deleteButton;
		private MyXPButton.MyXPButton saveButton;
		private MyXPButton.MyXPButton newButton;
		/// <summary>
		/// Selected location, or null while a new one is being entered; assign it through
		/// LocationObj so the fields are redrawn.
		/// </summary>
		private torraLia.CLocation aLocation;
        /// <summary>
        /// Replaced by every updateGrid; the row count of its first table is the location count
        /// used by the license checks and the delete guard.
        /// </summary>
        private System.Data.DataSet GridDataSet;


		private System.ComponentModel.Container components = null;

        private Joaqs.UI.XpTextBox locationName;
        /// <summary>
        /// Owning form; it is told through BaseDataChanged after each save or delete.
        /// </summary>
        private Form1 mainForm;

		public locationPanel(Form1 parent)
		{
            mainForm = parent;
			InitializeComponent();
            // The table style is added before the binding, and its MappingName matches the
            // "locations" member that updateGrid binds.
            InitializeGrid();
			updateGrid();

			//---License----
			if (torraLia.ConfigurationController.license.IsValid)
			{
				// Only a warning: with MaxLocations 5, six rows show the message and five do not;
				// the panel still opens either way.
				if (GridDataSet.Tables[0].Rows.Count > torraLia.ConfigurationController.license.MaxLocations)
				{
					string mess = "";
					mess = CTools.getTranslation("msg_license_maxlocations");
					// The translated text carries "xxx" as the spot for the limit.
					mess = mess.Replace("xxx",torraLia.ConfigurationController.license.MaxLocations.ToString());
					MessageBox.Show(mess);
				}
			}
			
			// Setting the property rather than the field runs renderLocation, so the panel starts
			// empty with Delete hidden.
			LocationObj = null;
			dataGrid1.singleClickHandler += new evmeRo.Misc.singleClick(dataGrid1_singleClickHandler);
            dataGrid1.doubleClickHandler += new evmeRo.Misc.doubleClick(dataGrid1_doubleClickHandler);

            // In this mode the editing controls are hidden, and the single-click handler also
            // skips loading a location, so the grid is view-only.
            if (torraLia.ConfigurationController.clientConfig.UsingTalleRelBooking)
            {
                this.deleteButton.Visible = false;
                this.saveButton.Visible = false;
                this.newButton.Visible = false;
                this.locationName.Visible = false;
                this.label4.Visible = false;
                
            }


        }
        //--------
        public void setReadWriteForFields()
        {
            // Only enabled and read-only state follow aFieldsEnabled; visibility is left as it is.
            this.saveButton.Enabled = torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
            this.newButton.Enabled = torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
            this.deleteButton.Enabled = torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
            this.locationName.ReadOnly = !torraLia.ConfigurationController.clientConfig.aFieldsEnabled;
        }

        //----------------------------------
        private void InitializeGrid()
        {
            // Table STyle 
            DataGridTableStyle tableStyle = new DataGridTableStyle();

            tableStyle.RowHeadersVisible = dataGrid1.RowHeadersVisible;
            tableStyle.GridLineStyle = dataGrid1.GridLineStyle;
            tableStyle.AlternatingBackColor = System.Drawing.Color.FromArgb(213, 218, 226);
            tableStyle.AllowSorting = dataGrid1.AllowSorting;
            tableStyle.MappingName = "locations";
            //Column 1
            DataGridTextBoxColumn textCol1 = new DataGridTextBoxColumn();
            textCol1.MappingName = "location_id";
            textCol1.HeaderText = "id";
            // Width 0 hides the id, but it stays column 0, which selectRowForCurrentLocation and
            // getActiveLocationId read.
            textCol1.Width = 0;
            tableStyle.GridColumnStyles.Add(textCol1);
            //Column 2
            DataGridTextBoxColumn textCol2 = new DataGridTextBoxColumn();
            textCol2.MappingName = "name";
            textCol2.HeaderText =CTools.getTranslation("col_name");
            textCol2.Width = 150;
            tableStyle.GridColumnStyles.Add(textCol2);
            this.dataGrid1.TableStyles.Add(tableStyle);
        }
        //------------------------------------------------------

		public torraLia.CLocation LocationObj
		{
			get { return aLocation  ; } 
			set { aLocation = value ;
                    renderLocation();		
				}
		}

	

		private void updateGrid()
		{
			try
			{
				// Each call creates a new controller and a new dataset. Any exception is
				// swallowed, which leaves the previous dataset and binding in place.
				DomainDataController domainData = new DomainDataController();
				GridDataSet = domainData.getAllLocations() ;
				dataGrid1.SetDataBinding(GridDataSet,"locations");

			}
			catch(Exception /*exception*/)
			{
				
			}

		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        //---------------------------------
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(locationPanel));
            this.dataGrid1 = new evmeRo.Misc.ReadOnlyGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.locationName = new Joaqs.UI.XpTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.deleteButton = new MyXPButton.MyXPButton();
            this.saveButton = new MyXPButton.MyXPButton();
            this.newButton = new MyXPButton.MyXPButton();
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
            // locationName
            // 
            resources.ApplyResources(this.locationName, "locationName");
            this.locationName.Name = "locationName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // deleteButton
            // 
            this.deleteButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.deleteButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.deleteButton.Image = global::TestCtrl.Properties.Resources.delete;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.saveButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.saveButton.Image = global::TestCtrl.Properties.Resources.accept;
            this.saveButton.Name = "saveButton";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // newButton
            // 
            this.newButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.newButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.newButton.Image = global::TestCtrl.Properties.Resources.add;
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // locationPanel
            // 
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.newButton);
            this.Controls.Add(this.locationName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGrid1);
            this.Name = "locationPanel";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		
      
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			try
			{
                // The cache is dropped first, even when the save is later refused or cancelled.
                torraLia.Cache.aLocationDataset = null;
				DomainDataController domainData = new DomainDataController();
				CLocation location;
                bool myFlag = true;

                if (LocationObj == null)
                {
                    // Strict check: with MaxLocations 5, four rows allow a new location and five
                    // refuse it.
                    if (ConfigurationController.license.MaxLocations > GridDataSet.Tables[0].Rows.Count)
                    {
                        location = domainData.newLocation();
                    }
                    else
                    {
                        string mess = CTools.getTranslation("msg_license_maxlocations");
                        mess = mess.Replace("xxx", ConfigurationController.license.MaxLocations.ToString());
                        MessageBox.Show(mess);
                        myFlag = false;
                        // Placeholder so that location is assigned; myFlag false keeps it from
                        // being saved.
                        location = new CLocation();
                    }
                }
                else
                {
                    location = LocationObj;
                    // The prompt appears only when the name was edited; answering No cancels the
                    // save, and an unchanged name saves with no prompt.
                    if ((location.Name != this.locationName.Text) && (MessageBox.Show(CTools.getTranslation("msg_change_location"), "", MessageBoxButtons.YesNo) == DialogResult.No))
                    {
                        myFlag = false;
                    }
                }

                if (myFlag == true)
                {
                    location.Name = this.locationName.Text;
                    domainData.saveLocation(location);
                    // The order matters: the grid is reloaded before selectRowForCurrentLocation
                    // so that the saved id is present. Hiding the inputs is undone by that method
                    // when it finds the row.
                    LocationObj = location;
                    updateGrid();
                    this.mainForm.BaseDataChanged();  // in order to change combobox
                    this.newButton.Visible = true;
                    showInputFields(false);
                    selectRowForCurrentLocation();
                }
			}
			catch(Exception exception)
			{
				// Failures from saving are shown to the user, unlike the other handlers, which
				// ignore them.
				MessageBox.Show(exception.Message);
			}
		}

		private void newButton_Click(object sender, System.EventArgs e)
		{
            
			try
			{ 
                // Same strict limit check as a new save.
                if (ConfigurationController.license.MaxLocations > GridDataSet.Tables[0].Rows.Count)
                {
                    // Hides New while a new site is being entered, after renderLocation has shown
                    // it. The save handler shows it again after a successful save.
                    LocationObj = null;
                    this.newButton.Visible = false;
                    this.locationName.Focus();
                }
                else
                {
                    string mess = CTools.getTranslation("msg_license_maxlocations");
                    mess = mess.Replace("xxx", ConfigurationController.license.MaxLocations.ToString());
                    MessageBox.Show(mess);
                }
			
			}
			catch(Exception /*exception*/)
			{
			}

		}

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A location must be selected and at least two rows must exist, so the last
				// location is never deleted; with one row nothing happens.
				if ( (LocationObj != null)  && ( GridDataSet.Tables[0].Rows.Count > 1  ))
				{
					
					DomainDataController domainData = new DomainDataController();
					domainData.deleteLocation(LocationObj);
                    torraLia.Cache.aLocationDataset = null;
					updateGrid();
                    this.mainForm.BaseDataChanged();  // in order to change combobox
                    // After the reload, clearing the selection returns the panel to new-location
                    // mode.
                    LocationObj = null;

				}

			}
			catch(Exception /*exception*/)
			{
			}

		}
        //----------
        public void showInputFields(bool vShow)
        {
            // Only the name box and its label change; the buttons are not touched.
            this.locationName.Visible = vShow;
            this.label4.Visible = vShow;
        }
        //----------

		public void renderLocation()
		{

			try
			{
				// Always shows the inputs, Save and New; Delete is shown only for an existing
				// location.
				showInputFields(true);
                this.locationName.Focus();
                if (LocationObj == null)
                {
                    locationName.Clear();
                    deleteButton.Visible = false;
                }
                else
                {
                    locationName.Text = LocationObj.Name;
                    deleteButton.Visible = true;

                }
                saveButton.Visible = true;
                newButton.Visible = true;

			}
			catch(Exception /*exception*/)
			{
			}
		}
        //------------------

        private void selectRowForCurrentLocation()
        {
            try
            {
                // Looks at every row, so a saved site that is scrolled out of view is selected too.
                for (int i = 0; i < this.dataGrid1.BindingContext[this.dataGrid1.DataSource, this.dataGrid1.DataMember].Count; i++)
                {
                    object value = this.dataGrid1[i, 0];
                    // Compares the id in column 0 with LocationObj.Id; only the first match is
                    // selected.
                    if (Convert.ToInt64( value) == LocationObj.Id)
                    {
                        dataGrid1.Select(i);

                        showInputFields(true);
                        break;
                    }
                }
            }
            catch (Exception /*ex*/)
            {

            }
            
        }

        //------------------

        private Int64 getActiveLocationId()
        {
            // The id is read from column 0 of the current cell's row.
            int rownum = dataGrid1.CurrentCell.RowNumber;
            dataGrid1.Select(dataGrid1.CurrentRowIndex);
            object value = dataGrid1[rownum, 0];
            return Convert.ToInt32(value.ToString());
        }
		//
		private void dataGrid1_singleClickHandler()
		{
            try
            {
                if (!ConfigurationController.clientConfig.UsingTalleRelBooking)
                {

                    // Loads the clicked row's location from the domain layer; assigning it redraws
                    // the fields through the property setter.
                    dataGrid1.Select(dataGrid1.CurrentRowIndex);
                    torraLia.DomainDataController domData = new DomainDataController();
                    this.LocationObj = domData.getLocation(getActiveLocationId());
                }
            }
            catch (Exception /*ex*/)
            {
                
            }

		}
       


		/// <summary>
		/// Subscribed in the constructor, but a double click does nothing.
		/// </summary>
		private void dataGrid1_doubleClickHandler()
		{
          
		}
      
	}
}
