/*
 * Shows hosts in a read-only grid and lets the user maintain them or pick one for a badge. With
 * EditMode true, the grid lists every host and Save, New and Delete act on the host shown in the
 * input fields. With EditMode false (lookup mode, entered when a badge panel raises ShowHostList),
 * each change to the name, initials, phone or email fields re-runs a matching query, and a click
 * or Return hands the chosen host to that badge panel. GridDataSet holds the last query result,
 * and aActiveCompanies maps company ids to names. updateCompanyDropDown fills aActiveCompanies,
 * and addCompanyNamesToGrid reads it, so the company list must be loaded before the grid can show
 * company names.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using TestCtrl.panels;
using torraLia;
using evmeRo.Misc;
using Joaqs.UI;
using Janus.Windows.EditControls;

namespace TestCtrl {
public class hostListPanel : standardPanel {
	#region Designer code block
	private ReadOnlyGrid dataGrid1;
	private System.Windows.Forms.Label label1;
	private System.Data.DataSet GridDataSet;
	/// <summary>
	/// Maps company id (int) to company name for the companies currently offered in dd_Company.
	/// Rebuilt on every updateCompanyDropDown call and read when company names are added to grid
	/// rows.
	/// </summary>
	private System.Collections.Hashtable aActiveCompanies;
	/// <summary>
	/// Set only by ShowHostList_Handler, so it stays null until a badge panel has asked for the
	/// host list.
	/// </summary>
	private badgePanel aBadgePanel;
	private Joaqs.UI.XpTextBox phone;
	private Joaqs.UI.XpTextBox lastname;
	private Joaqs.UI.XpTextBox initials;
	private Joaqs.UI.XpTextBox email;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label6;
	private Joaqs.UI.XpTextBox firstname;
	private MyXPButton.MyXPButton newButton;
	private MyXPButton.MyXPButton saveButton;
	/// <summary>
	/// The host shown in the input fields; null means the fields describe a new host, which
	/// saveButton_Click creates through newHost.
	/// </summary>
	private CHost aHost;
	private Form1 mainForm;
	private System.ComponentModel.Container components = null;
	private MyXPButton.MyXPButton resetButton;
	private MyXPButton.MyXPButton closeButton;
	private MyXPButton.MyXPButton deleteButton;
	private Label PhoneLabel;
	private Label emailLabel;
	private XpComboBox dd_Company;
	private Label lb_Company;
	private UICheckBox suppressEmailChk;
	private UICheckBox suppressSMSChk;
	private Label label4;
	private Label MobilePhoneLabel;
	private XpTextBox mobilephone;
	
	#endregion
	private MyXPButton.MyXPButton resetBT;

	/// <summary>
	/// Every assignment, including null, re-renders the input fields and reloads the company
	/// drop-down through renderHost.
	/// </summary>
	public CHost Host {
		set {
			aHost = value;
			renderHost();
		}
		get {
			return aHost;
		}
	}

	private bool aEditMode = true;
	/// <summary>
	/// True is maintenance of all hosts; false is lookup for the badge panel. The
	/// UsingTalleRelBooking block runs after the mode switch, so its restrictions win in both
	/// modes. updateGrid comes last because it chooses between a search and a full load by reading
	/// EditMode.
	/// </summary>
	public bool EditMode {
		set {
			aEditMode = value;
			if(aEditMode) {
				closeButton.Visible = false;
				resetButton.Visible = false;
				saveButton.Visible = true;
				newButton.Visible = true;
				deleteButton.Visible = true;
				showInputFields(false);
			} else {
				closeButton.Visible = true;
				resetButton.Visible = true;
				saveButton.Visible = false;
				newButton.Visible = false;
				deleteButton.Visible = false;
				showInputFields(true);
			}
			if (ConfigurationController.clientConfig.UsingTalleRelBooking) {
				this.newButton.Visible = false;
				this.deleteButton.Visible = false;
				this.firstname.Enabled = false;
				this.lastname.Enabled = false;
				this.initials.Enabled = false;
				this.email.Enabled = false;
				this.phone.Enabled = false;
				this.mobilephone.Enabled = false;
				this.dd_Company.Enabled = false;
			}
			
			updateGrid();
		}
		get {
			return aEditMode;
		}
	}

	/// <summary>
	/// aActiveCompanies must exist before Host = null, because that assignment runs renderHost,
	/// which clears and refills the table. The fields renderHost has just shown are hidden again,
	/// since the panel starts in edit mode with no host selected.
	/// </summary>
	public hostListPanel(Form1 parent) {
		mainForm = parent;
		InitializeComponent();
		aActiveCompanies = new System.Collections.Hashtable();

		Host = null;
		showInputFields(false);
		initializeGrid();
		updateGrid();

		// Only warns and does not block. For example, with MaxHosts 50 and 51 loaded rows, the
		// translated message is shown with "xxx" replaced by 50.
		if (ConfigurationController.license.IsValid && GridDataSet.Tables[0].Rows.Count >
		    ConfigurationController.license.MaxHosts) {
			string lMsg = "";

			lMsg = CTools.getTranslation("msg_license_maxhosts");
			lMsg = lMsg.Replace("xxx", ConfigurationController.license.MaxHosts.ToString());
			MessageBox.Show(lMsg);
		}

		emailLabel.Text = ConfigurationController.clientConfig.HostColumn1;
		PhoneLabel.Text = ConfigurationController.clientConfig.HostColumn2;

		// ShowHostList is reached through the type name, so any badge panel raising it switches
		// this panel into lookup mode.
		badgePanel.ShowHostList += new ShowHostListHandler(ShowHostList_Handler);
		dataGrid1.singleClickHandler += new evmeRo.Misc.singleClick(dataGrid1_singleClickHandler);
		dataGrid1.doubleClickHandler +=	new evmeRo.Misc.doubleClick(dataGrid1_doubleClickHandler);

		if (ConfigurationController.clientConfig.UsingTalleRelBooking) {
			this.deleteButton.Visible = false;
			this.newButton.Visible = false;
			this.saveButton.Visible = false;
		}
	}
    /// <summary>
    /// The hidden zero-width user_id column must stay first, because getActiveHostId,
    /// getSelectedHosts and selectRowForCurrentHost read the host id from grid column 0. The
    /// style's MappingName "Hosts" matches the table name bound in updateGrid.
    /// </summary>
    private void initializeGrid()
    {
DataGridTableStyle myStyle = new System.Windows.Forms.DataGridTableStyle();
				myStyle.RowHeadersVisible = dataGrid1.RowHeadersVisible;
				myStyle.GridLineStyle = dataGrid1.GridLineStyle;
				myStyle.AlternatingBackColor = Color.FromArgb(213,218,226);
				myStyle.AllowSorting = dataGrid1.AllowSorting;
				myStyle.MappingName = "Hosts";

				DataGridNoActiveCellColumn idCol = new DataGridNoActiveCellColumn();
				idCol.MappingName  = "user_id";
				idCol.HeaderText = "id";
				idCol.Width = 0;
				myStyle.GridColumnStyles.Add(idCol);

			    DataGridNoActiveCellColumn firstNameCol = new DataGridNoActiveCellColumn();
				firstNameCol.MappingName = "Firstname";
				firstNameCol.HeaderText = CTools.getTranslation("col_firstname");
				firstNameCol.Width = 150;
				myStyle.GridColumnStyles.Add(firstNameCol);

				DataGridNoActiveCellColumn lastNameCol = new DataGridNoActiveCellColumn();
				lastNameCol.MappingName = "Lastname";
				lastNameCol.HeaderText = CTools.getTranslation("col_lastname");
				lastNameCol.Width = 150;
				myStyle.GridColumnStyles.Add(lastNameCol);

				DataGridNoActiveCellColumn initialCol = new DataGridNoActiveCellColumn();
				initialCol.MappingName = "Initial";
				initialCol.HeaderText = CTools.getTranslation("col_initials");
				initialCol.Width = 150;
				myStyle.GridColumnStyles.Add(initialCol);

				DataGridNoActiveCellColumn emailCol = new DataGridNoActiveCellColumn();
				emailCol.MappingName = "Email";
				emailCol.HeaderText = ConfigurationController.clientConfig.HostColumn1;
				emailCol.Width = 150;
				myStyle.GridColumnStyles.Add(emailCol);

				DataGridNoActiveCellColumn companyCol = new DataGridNoActiveCellColumn();
				companyCol.MappingName = "company_name";
				companyCol.HeaderText =CTools.getTranslation("col_company");
				companyCol.Width = 150;
				myStyle.GridColumnStyles.Add(companyCol);

                DataGridNoActiveCellColumn phoneCol = new DataGridNoActiveCellColumn();
				phoneCol.MappingName = "Phone";
				phoneCol.HeaderText = ConfigurationController.clientConfig.HostColumn2;
				phoneCol.Width = 150;
				myStyle.GridColumnStyles.Add(phoneCol);

				DataGridNoActiveCellColumn mobilephoneCol = new DataGridNoActiveCellColumn();
				mobilephoneCol.MappingName = "mobilephone";
				mobilephoneCol.HeaderText = CTools.getTranslation("col_mobilephone");
				mobilephoneCol.Width = 150;
				myStyle.GridColumnStyles.Add(mobilephoneCol);

				dataGrid1.TableStyles.Add(myStyle);
    }
    /// <summary>
    /// Replaces GridDataSet on each call, so getNumberHosts and the license checks see the last
    /// query, not necessarily all hosts. Mobile phone takes no part in the search. Company names
    /// are added after any company filtering, just before binding.
    /// </summary>
    private void updateGrid()
    {
    	DomainDataController DC = new DomainDataController();
    	if (!EditMode) {
   			GridDataSet = DC.getMatchingHostsDataSet(this.firstname.Text,this.lastname.Text, this.initials.Text,this.phone.Text,this.email.Text);
   			//filter on company
			if (Convert.ToInt32( this.dd_Company.SelectedValue) > 0) {
				filterGridDataSetOnCompanies(Convert.ToInt32(this.dd_Company.SelectedValue));
			}
   		} else {
   			GridDataSet = DC.getAllHostsAsDataSet();
   		}
   		//concat companyname with all hosts
		this.addCompanyNamesToGrid();
   		this.dataGrid1.SetDataBinding (GridDataSet,"Hosts");
    }

	/// <summary>
	/// Builds a new "Hosts" table with only the column names and types of the current one. It
	/// copies each row whose company_id is DBNull or equals pCompanyID; for example, with company 3
	/// chosen, rows with company 3 and rows with no company are kept and company 5 is dropped. The
	/// new DataSet then replaces GridDataSet.
	/// </summary>
	private void filterGridDataSetOnCompanies (int pCompanyID) {
		DataSet lDS = new DataSet();
		lDS.Tables.Add("Hosts");
		foreach (DataColumn lColumn in this.GridDataSet.Tables["Hosts"].Columns) {
			lDS.Tables["Hosts"].Columns.Add(lColumn.ColumnName,lColumn.DataType);
		} //end foreach

		//add rows

		for (int i=0;i<GridDataSet.Tables["Hosts"].Rows.Count;i++) {
			if (GridDataSet.Tables["Hosts"].Rows[i]["company_id"].GetType() == Type.GetType("System.DBNull")) {
				//not assigned to company, show anyways
				lDS.Tables["Hosts"].Rows.Add(GridDataSet.Tables["Hosts"].Rows[i].ItemArray);
			} else if (Convert.ToInt32 (GridDataSet.Tables["Hosts"].Rows[i]["company_id"]) == pCompanyID) {
				lDS.Tables["Hosts"].Rows.Add(GridDataSet.Tables["Hosts"].Rows[i].ItemArray);
			} //end if
		} //end foreach {filling selected DS rows}
		this.GridDataSet = lDS;
	}

    
	/// <summary>
	/// Adding company_name a second time to the same table throws, and the catch then lets the loop
	/// reuse the existing column. A row with company 7 gets that company's name when 7 is in
	/// aActiveCompanies. A DBNull id (ToString gives "") or an id missing from the map gets a
	/// single space, as does any conversion failure.
	/// </summary>
	private void addCompanyNamesToGrid() {

		DataColumn lColumn;
		try {
			lColumn = new DataColumn("company_name",Type.GetType("System.String"));
			this.GridDataSet.Tables["Hosts"].Columns.Add(lColumn);
		} catch (Exception) {
		   // ignore...... :-)
		}
		foreach (DataRow r in GridDataSet.Tables["Hosts"].Rows) {
		  try {
			if (r["company_id"].ToString() != "" && aActiveCompanies.ContainsKey(Convert.ToInt32 (r["company_id"].ToString())) ) {
			   r["company_name"] = aActiveCompanies[Convert.ToInt32 (r["company_id"].ToString())];
			} else {
			   r["company_name"]= " ";
			}
		  } catch(Exception) {
		   	r["company_name"] = " ";
		  }
		}
	}

    #region Properties
    /// <summary>
    /// includeCompanyID keeps that company in the list even if it is marked deleted, so a host's
    /// own company stays selectable. Deletions act on the copy, not on the DataSet returned by
    /// getAllCompanies. A row whose deleted value cannot be converted is neither remembered nor
    /// deleted, so it stays in the list but is missing from aActiveCompanies.
    /// </summary>
    private void updateCompanyDropDown(long includeCompanyID) {
		//add all companies to DD

		try {
			DomainDataController DC = new DomainDataController();
			DataSet DS  = DC.getAllCompanies().Copy();
			aActiveCompanies.Clear();

			foreach (System.Data.DataRow r in DS.Tables["companies"].Rows) {
				int id = Convert.ToInt32(r["company_id"]);
				String name = r["name"].ToString();
				try {
				  int deleted = Convert.ToInt32(r["deleted"]);
				  if (deleted == 0 || id == includeCompanyID ) { //then it is active
						aActiveCompanies.Add(id,name); //remember this company
				  } else { // it was marked as deleted and will be removed from the dropdown box
						// A row marked deleted is left out of the table's default view, which is
						// what the bound combo box shows.
						r.Delete();
				  } // end if
				} catch (Exception) {
                    
				}
			} //end foreach
		
		dd_Company.ValueMember = "company_id";
		dd_Company.DisplayMember = "name";
		// Setting DataSource last makes the combo box bind to the table after deleted companies
		// have been marked.
		dd_Company.DataSource = DS.Tables["companies"];

		} catch (Exception) {
		throw;
		}
    }

	/// <summary>
	/// In lookup mode this is the number of matching hosts, not the total.
	/// </summary>
	public long getNumberHosts() {
		return this.GridDataSet.Tables[0].Rows.Count;
	}
    #endregion
    

    
 
    

	#region Dispose
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		if( disposing ) {
			if( components != null )
				components.Dispose();
		}
		base.Dispose( disposing );
	}
	#endregion
		
	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hostListPanel));
			this.dataGrid1 = new evmeRo.Misc.ReadOnlyGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.phone = new Joaqs.UI.XpTextBox();
			this.PhoneLabel = new System.Windows.Forms.Label();
			this.lastname = new Joaqs.UI.XpTextBox();
			this.initials = new Joaqs.UI.XpTextBox();
			this.email = new Joaqs.UI.XpTextBox();
			this.emailLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.firstname = new Joaqs.UI.XpTextBox();
			this.lb_Company = new System.Windows.Forms.Label();
			this.dd_Company = new Joaqs.UI.XpComboBox();
			this.suppressEmailChk = new Janus.Windows.EditControls.UICheckBox();
			this.suppressSMSChk = new Janus.Windows.EditControls.UICheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.MobilePhoneLabel = new System.Windows.Forms.Label();
			this.mobilephone = new Joaqs.UI.XpTextBox();
			this.newButton = new MyXPButton.MyXPButton();
			this.saveButton = new MyXPButton.MyXPButton();
			this.deleteButton = new MyXPButton.MyXPButton();
			this.resetButton = new MyXPButton.MyXPButton();
			this.closeButton = new MyXPButton.MyXPButton();
			this.resetBT = new MyXPButton.MyXPButton();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.AccessibleDescription = null;
			this.dataGrid1.AccessibleName = null;
			this.dataGrid1.AlternatingBackColor = System.Drawing.Color.AliceBlue;
			resources.ApplyResources(this.dataGrid1, "dataGrid1");
			this.dataGrid1.BackColor = System.Drawing.Color.IndianRed;
			this.dataGrid1.BackgroundImage = null;
			this.dataGrid1.CaptionFont = null;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.Font = null;
			this.dataGrid1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGrid1.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsVisible = false;
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.SelectionBackColor = System.Drawing.Color.YellowGreen;
			this.dataGrid1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGrid1_KeyUp);
			this.dataGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid1_KeyDown);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// phone
			// 
			this.phone.AccessibleDescription = null;
			this.phone.AccessibleName = null;
			resources.ApplyResources(this.phone, "phone");
			this.phone.BackgroundImage = null;
			this.phone.Font = null;
			this.phone.Name = "phone";
			this.phone.TextChanged += new System.EventHandler(this.phone_TextChanged);
			// 
			// PhoneLabel
			// 
			this.PhoneLabel.AccessibleDescription = null;
			this.PhoneLabel.AccessibleName = null;
			resources.ApplyResources(this.PhoneLabel, "PhoneLabel");
			this.PhoneLabel.BackColor = System.Drawing.Color.Transparent;
			this.PhoneLabel.Font = null;
			this.PhoneLabel.Name = "PhoneLabel";
			// 
			// lastname
			// 
			this.lastname.AccessibleDescription = null;
			this.lastname.AccessibleName = null;
			resources.ApplyResources(this.lastname, "lastname");
			this.lastname.BackgroundImage = null;
			this.lastname.Font = null;
			this.lastname.Name = "lastname";
			this.lastname.TextChanged += new System.EventHandler(this.lastname_TextChanged);
			// 
			// initials
			// 
			this.initials.AccessibleDescription = null;
			this.initials.AccessibleName = null;
			resources.ApplyResources(this.initials, "initials");
			this.initials.BackgroundImage = null;
			this.initials.Font = null;
			this.initials.Name = "initials";
			this.initials.TextChanged += new System.EventHandler(this.initials_TextChanged);
			// 
			// email
			// 
			this.email.AccessibleDescription = null;
			this.email.AccessibleName = null;
			resources.ApplyResources(this.email, "email");
			this.email.BackgroundImage = null;
			this.email.Font = null;
			this.email.Name = "email";
			this.email.TextChanged += new System.EventHandler(this.email_TextChanged);
			// 
			// emailLabel
			// 
			this.emailLabel.AccessibleDescription = null;
			this.emailLabel.AccessibleName = null;
			resources.ApplyResources(this.emailLabel, "emailLabel");
			this.emailLabel.BackColor = System.Drawing.Color.Transparent;
			this.emailLabel.Font = null;
			this.emailLabel.Name = "emailLabel";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Font = null;
			this.label6.Name = "label6";
			// 
			// firstname
			// 
			this.firstname.AccessibleDescription = null;
			this.firstname.AccessibleName = null;
			resources.ApplyResources(this.firstname, "firstname");
			this.firstname.BackgroundImage = null;
			this.firstname.Font = null;
			this.firstname.Name = "firstname";
			this.firstname.TextChanged += new System.EventHandler(this.firstname_TextChanged);
			// 
			// lb_Company
			// 
			this.lb_Company.AccessibleDescription = null;
			this.lb_Company.AccessibleName = null;
			resources.ApplyResources(this.lb_Company, "lb_Company");
			this.lb_Company.BackColor = System.Drawing.Color.Transparent;
			this.lb_Company.Font = null;
			this.lb_Company.Name = "lb_Company";
			// 
			// dd_Company
			// 
			this.dd_Company.AccessibleDescription = null;
			this.dd_Company.AccessibleName = null;
			resources.ApplyResources(this.dd_Company, "dd_Company");
			this.dd_Company.BackgroundImage = null;
			this.dd_Company.Font = null;
			this.dd_Company.Name = "dd_Company";
			this.dd_Company.SelectedIndexChanged += new System.EventHandler(this.dd_Company_SelectedIndexChanged);
			// 
			// suppressEmailChk
			// 
			this.suppressEmailChk.AccessibleDescription = null;
			this.suppressEmailChk.AccessibleName = null;
			resources.ApplyResources(this.suppressEmailChk, "suppressEmailChk");
			this.suppressEmailChk.BackColor = System.Drawing.Color.Transparent;
			this.suppressEmailChk.BackgroundImage = null;
			this.suppressEmailChk.Font = null;
			this.suppressEmailChk.Icon = null;
			this.suppressEmailChk.Image = null;
			this.suppressEmailChk.Name = "suppressEmailChk";
			// 
			// suppressSMSChk
			// 
			this.suppressSMSChk.AccessibleDescription = null;
			this.suppressSMSChk.AccessibleName = null;
			resources.ApplyResources(this.suppressSMSChk, "suppressSMSChk");
			this.suppressSMSChk.BackColor = System.Drawing.Color.Transparent;
			this.suppressSMSChk.BackgroundImage = null;
			this.suppressSMSChk.Font = null;
			this.suppressSMSChk.Icon = null;
			this.suppressSMSChk.Image = null;
			this.suppressSMSChk.Name = "suppressSMSChk";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// MobilePhoneLabel
			// 
			this.MobilePhoneLabel.AccessibleDescription = null;
			this.MobilePhoneLabel.AccessibleName = null;
			resources.ApplyResources(this.MobilePhoneLabel, "MobilePhoneLabel");
			this.MobilePhoneLabel.BackColor = System.Drawing.Color.Transparent;
			this.MobilePhoneLabel.Font = null;
			this.MobilePhoneLabel.Name = "MobilePhoneLabel";
			// 
			// mobilephone
			// 
			this.mobilephone.AccessibleDescription = null;
			this.mobilephone.AccessibleName = null;
			resources.ApplyResources(this.mobilephone, "mobilephone");
			this.mobilephone.BackgroundImage = null;
			this.mobilephone.Font = null;
			this.mobilephone.Name = "mobilephone";
			// 
			// newButton
			// 
			this.newButton.AccessibleDescription = null;
			this.newButton.AccessibleName = null;
			this.newButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.newButton, "newButton");
			this.newButton.BackgroundImage = null;
			this.newButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.newButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.newButton.Font = null;
			this.newButton.Image = global::TestCtrl.Properties.Resources.add;
			this.newButton.Name = "newButton";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.AccessibleDescription = null;
			this.saveButton.AccessibleName = null;
			this.saveButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.saveButton, "saveButton");
			this.saveButton.BackgroundImage = null;
			this.saveButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.saveButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.saveButton.Font = null;
			this.saveButton.Image = global::TestCtrl.Properties.Resources.disk;
			this.saveButton.Name = "saveButton";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.AccessibleDescription = null;
			this.deleteButton.AccessibleName = null;
			this.deleteButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.deleteButton, "deleteButton");
			this.deleteButton.BackgroundImage = null;
			this.deleteButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.deleteButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.deleteButton.Font = null;
			this.deleteButton.Image = global::TestCtrl.Properties.Resources.delete;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// resetButton
			// 
			this.resetButton.AccessibleDescription = null;
			this.resetButton.AccessibleName = null;
			this.resetButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.resetButton, "resetButton");
			this.resetButton.BackgroundImage = null;
			this.resetButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.resetButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.resetButton.Font = null;
			this.resetButton.Image = global::TestCtrl.Properties.Resources.cancel1;
			this.resetButton.Name = "resetButton";
			this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.AccessibleDescription = null;
			this.closeButton.AccessibleName = null;
			this.closeButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.BackgroundImage = null;
			this.closeButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.closeButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.closeButton.Font = null;
			this.closeButton.Image = global::TestCtrl.Properties.Resources.close;
			this.closeButton.Name = "closeButton";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// resetBT
			// 
			this.resetBT.AccessibleDescription = null;
			this.resetBT.AccessibleName = null;
			this.resetBT.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.resetBT, "resetBT");
			this.resetBT.BackgroundImage = null;
			this.resetBT.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.resetBT.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.resetBT.Font = null;
			this.resetBT.Name = "resetBT";
			this.resetBT.Click += new System.EventHandler(this.resetBT_Click);
			// 
			// hostListPanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.resetBT);
			this.Controls.Add(this.MobilePhoneLabel);
			this.Controls.Add(this.mobilephone);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.suppressEmailChk);
			this.Controls.Add(this.suppressSMSChk);
			this.Controls.Add(this.dd_Company);
			this.Controls.Add(this.lb_Company);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lastname);
			this.Controls.Add(this.initials);
			this.Controls.Add(this.email);
			this.Controls.Add(this.firstname);
			this.Controls.Add(this.PhoneLabel);
			this.Controls.Add(this.phone);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.closeButton);
			this.Font = null;
			this.Name = "hostListPanel";
			this.VisibleChanged += new System.EventHandler(this.hostListPanel_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

	}
	#endregion
    /// <summary>
    /// Toggles every input field, label, company control and notification check box together;
    /// buttons are handled by EditMode and renderHost.
    /// </summary>
    public void showInputFields(bool vShow ) {
			firstname.Visible = vShow;
			lastname.Visible = vShow;
			initials.Visible = vShow;
			phone.Visible = vShow;
			mobilephone.Visible = vShow;
			email.Visible = vShow;
			dd_Company.Visible = vShow;
						
			label2.Visible = vShow;
			label3.Visible = vShow;
			emailLabel.Visible = vShow;
			PhoneLabel.Visible = vShow;
			MobilePhoneLabel.Visible = vShow;
			label6.Visible = vShow;

			lb_Company.Visible = vShow;
			label4.Visible = vShow; 
    		suppressEmailChk.Visible = vShow;
			suppressSMSChk.Visible = vShow;
     }

	/// <summary>
	/// Counts positions from 1 in the key enumeration order of aActiveCompanies and returns 0 when
	/// the id is absent, the same search as getCompanyDDIndexForCompanyId.
	/// </summary>
	private int getCompanyDDIndexForValue(int pCompanyID) {
		//find the index in the combobox which is equal to the pCompanyID passed
		//default return value is 0, which means "not found"
		//get an enumerator on the hastable
		System.Collections.IEnumerator lEnumerator = aActiveCompanies.Keys.GetEnumerator();
		int index = 1;
		while (lEnumerator.MoveNext()) {
			int lCompanyID = Convert.ToInt32(lEnumerator.Current);
			if (lCompanyID == pCompanyID) return index;
			index++;
		}
		return 0;
	}
	
	
	
	/// <summary>
	/// Always shows the input fields. The company list is reloaded before SelectedValue is set, so
	/// that the host's company, even a deleted one, is among the values. A CompanyId below 1
	/// selects the first entry, and SelectionLength 0 removes any text highlight in the combo box.
	/// Save and New become visible here in either mode unless UsingTalleRelBooking is set.
	/// </summary>
	public void renderHost()
	{
		showInputFields(true);
		if (Host == null ) {
			//clear textboxes
			firstname.Clear();
			lastname.Clear();
			initials.Clear();
			phone.Clear();
			mobilephone.Clear();
			email.Clear();
			dd_Company.SelectedIndex = -1;
			dd_Company.SelectionLength = 0;
			this.suppressEmailChk.Checked = false;
			this.suppressSMSChk.Checked = false;
			
			// Passing -1 keeps only companies whose deleted flag is 0.
			updateCompanyDropDown(-1);
			
		} else {
			firstname.Text = Host.Firstname;
			lastname.Text = Host.Lastname;
			initials.Text = Host.Initials;
			mobilephone.Text = Host.MobilePhone;
			phone.Text = Host.Phone;
			email.Text = Host.Email;
			updateCompanyDropDown(Host.CompanyId); //(make sure that the host's company will be included in the drop down)
			if (Host.CompanyId < 1) {
				dd_Company.SelectedIndex = 0;
			} else {
				dd_Company.SelectedValue = Host.CompanyId;
			}
			this.suppressEmailChk.Checked = Host.SuppressEmailNotification;
			this.suppressSMSChk.Checked = Host.SuppressSMSNotification;
			this.dd_Company.SelectionLength = 0;
		}
		if(!ConfigurationController.clientConfig.UsingTalleRelBooking)
		{
			this.saveButton.Visible = true;
			this.newButton.Visible = true;
		}
		
	}

	private int getCompanyDDIndexForCompanyId(int pCompanyId) {
	//in the company combobox - searches for the index containing pCompanyId
	//returns 0 if pCompanyId not found
	//list of possible companies is stored in aActiveCompanies as
	//  int key for name value
		System.Collections.IEnumerator lCompanyEnumerator = aActiveCompanies.Keys.GetEnumerator();
		int lIndex = 1; // starts at 1st company to the right of "no company" which is index 0
		while (lCompanyEnumerator.MoveNext()) {
			int lActiveCompany = Convert.ToInt32(lCompanyEnumerator.Current);
			if (pCompanyId == lActiveCompany) return lIndex;
			lIndex++;
		}
		return 0; //index of "no company"
	} //end getCompanyDDIndexForCompanyId

	/// <summary>
	/// In lookup mode, the fetched host goes into the badge panel's view state and its alternate
	/// host name is blanked before the panels swap visibility. In edit mode, the host is loaded
	/// into this panel's fields. DatabaseException is passed on, and index errors are reported in a
	/// message box.
	/// </summary>
	private void dataGrid1_singleClickHandler() {
		try {
			this.dataGrid1.Select(this.dataGrid1.CurrentRowIndex);
			DomainDataController DC = new DomainDataController();

			
			if (!EditMode) {
				CHost lTempHost = DC.getHost(this.getActiveHostId());
				aBadgePanel.getViewState().Host = lTempHost;
				aBadgePanel.aViewState.Badge.AlternateHostName = "";
				//this is a bit risky, when adding other visitors
				//as they keep their own alternate host name... but anyway..
				this.Visible = false;
				aBadgePanel.Visible = true;
				aBadgePanel.renderHost();
			} else {
				Host = DC.getHost(getActiveHostId());
			}
		} catch (DatabaseException) {
			throw;
		} catch (IndexOutOfRangeException obe) {
			MessageBox.Show("fejl ved klik - [" + obe.Message + "]");
		} 
	} //end dataGrid1_singleClickHandler



	/// <summary>
	/// Unlike the single-click path, Host is set in both modes, so this panel's fields also show
	/// the host before the hand-over, and the badge's alternate host name is left untouched.
	/// </summary>
	private void dataGrid1_doubleClickHandler() {
		this.dataGrid1.Select(this.dataGrid1.CurrentRowIndex);
		DomainDataController DC = new DomainDataController();
		
		Host = DC.getHost(getActiveHostId());
		
		if (!EditMode) {
			aBadgePanel.getViewState().Host = Host;
			this.Visible = false;
			aBadgePanel.Visible = true;
			aBadgePanel.renderHost();
		}
	} //end dataGrid1_doubleClickHandler


	/// <summary>
	/// Walks the rows of GridDataSet's first table, which is the table bound to the grid. For each
	/// row the grid marks as selected, it reads the id from hidden column 0 and loads that host.
	/// </summary>
	private HostPool getSelectedHosts() {
		HostPool lHostPool = new HostPool();
		DomainDataController lDC = new DomainDataController();

			 for (int lRow=0 ; lRow < GridDataSet.Tables[0].Rows.Count; lRow++)
			 {
					if (this.dataGrid1.IsSelected(lRow)) {
						long lHostId = Convert.ToInt32(this.dataGrid1[lRow,0]);
						lHostPool.aHostPool.Add(lDC.getHost(lHostId));
					}
			 } //end for
		return lHostPool;
	} //end getSelectedHosts

	/// <summary>
	/// Takes the row from the current cell, also selects that row, and converts the hidden column 0
	/// value through its string form.
	/// </summary>
	private long getActiveHostId() {
		int rownum = this.dataGrid1.CurrentCell.RowNumber;
		this.dataGrid1.Select(this.dataGrid1.CurrentRowIndex);
		object lReturn = this.dataGrid1[rownum,0];
		return Convert.ToInt32 ( lReturn.ToString());		
	}
	
	/// <summary>
	/// EditMode is switched first so the grid runs a search. prepareHostList then sets Host, and
	/// each filled field fires TextChanged, which narrows the search to that host's data.
	/// </summary>
	private void ShowHostList_Handler(badgePanel pBadgePanel) {
		this.aBadgePanel = pBadgePanel;
		this.EditMode = false;
		prepareHostList();
	}

	/// <summary>
	/// Any failure, such as no badge panel stored, a non-numeric selection or a failed lookup,
	/// clears the fields instead. In that case aHost keeps its previous value.
	/// </summary>
	public void prepareHostList() {
		try {
			int lHostID = Convert.ToInt32(this.aBadgePanel.hostnamedd.SelectedValue);
			DomainDataController lDC = new DomainDataController();
			this.Host = lDC.getHost(lHostID);
		} catch(Exception ) {
			this.clearFields();
		}
		firstname.Focus();
	} //end prepareHostList

    /// <summary>
    /// Works without a stored badge panel, since prepareHostList then falls into its catch and
    /// clears the fields.
    /// </summary>
    public void ShowHostListEditMode() {
		this.EditMode = true;
		this.prepareHostList();
    }
  

    /// <summary>
    /// Copies every field into either the current host or a fresh one from newHost, marks it active
    /// and takes the location from configuration. After saving, Host is reassigned so the fields
    /// and company list re-render. The grid is reloaded before selectRowForCurrentHost so the
    /// search runs over the fresh binding.
    /// </summary>
    private void saveButton_Click(object sender, System.EventArgs e) {
		DomainDataController DC = new DomainDataController();
		CHost lHost;

    	if (Host ==null) {
			lHost = DC.newHost();
		} else {
    		lHost = Host;
		}
			
		lHost.Firstname = firstname.Text;
		lHost.Lastname = lastname.Text;
		lHost.Initials = initials.Text;
		lHost.Phone = phone.Text;
		lHost.MobilePhone = mobilephone.Text;
		lHost.Email = email.Text;
		lHost.IsActive = true;
		lHost.SuppressEmailNotification = suppressEmailChk.Checked;
		lHost.SuppressSMSNotification = suppressSMSChk.Checked;
		lHost.LocationId = ConfigurationController.clientConfig.ReceptionLocationId;
		// An empty selection converts to 0, so the host is saved with CompanyId 0.
		lHost.CompanyId = Convert.ToInt32(dd_Company.SelectedValue); 

		try {
			DC.saveHost(lHost);
			Host = lHost;
			updateGrid();
			mainForm.BaseDataChanged(); //update GUI
			this.newButton.Visible = true;
			selectRowForCurrentHost();
		} catch (DatabaseException) {
			throw;
		} catch (Exception exc) {
			MessageBox.Show(exc.Message);
		}
		

	}
	/// <summary>
	/// Compares the hidden id in column 0 of each row against Host.Id and also shows the input
	/// fields on a match.
	/// </summary>
	private void selectRowForCurrentHost() {
		// Every row of the grid is searched, scrolled out of view or not. If the saved host is not
		// among them, no row is selected.
		for (int i=0; i < this.dataGrid1.BindingContext[this.dataGrid1.DataSource, this.dataGrid1.DataMember].Count; i++) {
				object lHostID = this.dataGrid1[i,0];
				if (Convert.ToInt64(lHostID) == this.Host.Id) {
					this.dataGrid1.Select(i);
					this.showInputFields(true);
					return;
				}
		} 	
	}


    /// <summary>
    /// Does nothing until a badge panel has been stored; otherwise it hands the screen back to it.
    /// </summary>
    private void closeButton_Click(object sender, System.EventArgs e) {
		if (aBadgePanel != null) {
			this.Visible = false;
			aBadgePanel.Visible = true;
		}

    }

    /// <summary>
    /// Clears the inputs but leaves Host as it was.
    /// </summary>
    private void resetButton_Click(object sender, System.EventArgs e) {
		clearFields();
		this.Select();
		this.firstname.Focus();
	}

	/// <summary>
	/// SelectedIndex -1 leaves no company chosen; Host is not changed.
	/// </summary>
	private void clearFields() {
		this.firstname.Clear();
		this.lastname.Clear();
		this.email.Clear();
		this.phone.Clear();
		this.mobilephone.Clear();
		this.initials.Clear();
		suppressEmailChk.Checked = false;
		suppressSMSChk.Checked = false;
		this.dd_Company.SelectedIndex = -1;
	}
        	
    /// <summary>
    /// These handlers also fire when renderHost fills the fields, so in lookup mode rendering a
    /// host runs one query per changed field. The mobile phone field has no such handler.
    /// </summary>
    private void firstname_TextChanged(object sender, System.EventArgs e) {
    	if (!EditMode) updateGrid();
    }

	private void lastname_TextChanged(object sender, System.EventArgs e) {
		if (!EditMode) updateGrid();
	}

	private void initials_TextChanged(object sender, System.EventArgs e) {
		if (!EditMode) updateGrid();
	}

	private void email_TextChanged(object sender, System.EventArgs e) {
		if (!EditMode) updateGrid();
	}

	private void phone_TextChanged(object sender, System.EventArgs e) {
		if (!EditMode) updateGrid();
	}

	/// <summary>
	/// New is allowed only while the loaded row count is below MaxHosts; for example, 50 rows with
	/// MaxHosts 50 shows the license message instead. Host = null clears the form, and New stays
	/// hidden until a save shows it again.
	/// </summary>
	private void newButton_Click(object sender, System.EventArgs e) {
		if (ConfigurationController.license.MaxHosts > GridDataSet.Tables[0].Rows.Count) {
			this.newButton.Visible = false;
			this.Host = null;
			this.firstname.Focus();
		} else {
			String lMsg = CTools.getTranslation("msg_license_maxhosts");
			lMsg = lMsg.Replace("xxx", ConfigurationController.license.MaxHosts.ToString());
			MessageBox.Show(lMsg);
		}
	}

 
	/// <summary>
	/// Requires a host to be shown. The confirmation text depends on whether more than one grid row
	/// is selected. Any host whose Id equals the configured UserId is skipped. The fields are
	/// cleared whether or not the user confirms.
	/// </summary>
	private void deleteButton_Click(object sender, EventArgs e) {
		try {
			if(this.aHost != null) {
				HostPool lPool = this.getSelectedHosts();
				String lMsg = "";
				if (lPool.aHostPool.Count > 1) {
					lMsg = CTools.getTranslation("msg_delete_all_hosts");
				} else {
					lMsg = CTools.getTranslation("msg_delete_current_host");
				}
				if(MessageBox.Show(lMsg,CTools.getTranslation("std_delete_host"),MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)  {
					DomainDataController DC = new DomainDataController();
					foreach(CHost lHost in lPool) {	
						// make sure users are not allowed to delete themselves
						long lUserId = ConfigurationController.clientConfig.UserId;
						if(lHost.Id != lUserId)
							DC.deleteHost(lHost);
					}
					updateGrid();
					mainForm.BaseDataChanged();
				}
				clearFields();
			}
		} catch(Exception exc) {
			MessageBox.Show(exc.Message);
		}
	}

	/// <summary>
	/// Return repeats the single-click logic without blanking the alternate host name. In edit mode
	/// it also moves focus to the first name field.
	/// </summary>
	private void dataGrid1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		Trace.WriteLine("dataGrid1_KeyDown...hostlistpanel");
		if (e.KeyCode == Keys.Return) {
			try {
				this.dataGrid1.Select(this.dataGrid1.CurrentRowIndex);
				DomainDataController DC = new DomainDataController();

				
				if (!EditMode) {
					CHost lTempHost = DC.getHost(this.getActiveHostId());
					aBadgePanel.getViewState().Host = lTempHost;
					this.Visible = false;
					aBadgePanel.Visible = true;
					aBadgePanel.renderHost();
				} else {
					Host = DC.getHost(getActiveHostId());
					this.firstname.Focus();
				}
			} catch (IndexOutOfRangeException ) {
				MessageBox.Show("fejl ved klik");
			} 					
		}					


	}

	/// <summary>
	/// Only writes a trace line when the grid has focus.
	/// </summary>
	private void dataGrid1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
		if (dataGrid1.Focused) {
			Trace.WriteLine("focused");
		}
	}

    
	/// <summary>
	/// Choosing an entry whose value is 0 or less does not refresh the grid, so the earlier filter
	/// stays until another search field changes.
	/// </summary>
	private void dd_Company_SelectedIndexChanged(object sender, EventArgs e) {
		if (Convert.ToInt32(this.dd_Company.SelectedValue)  > 0 && !EditMode) {
			updateGrid();			
		}
	}

	private void hostListPanel_VisibleChanged(object sender, EventArgs e) {
		// This reloads the companies on every show and hide, so company edits made elsewhere
		// appear. Only the shown host's company is kept when deleted, and the chosen company stays
		// chosen.
		object lSelectedCompany = this.dd_Company.SelectedValue;
		// With no host shown, 0 is passed, so only companies not marked deleted are kept, apart
		// from any company whose id is 0.
		this.updateCompanyDropDown(Host != null ? Host.CompanyId : 0);
		// Rebinding the data source resets the selection, so the earlier value is put back
		// afterwards.
		if (lSelectedCompany != null)
			this.dd_Company.SelectedValue = lSelectedCompany;
	}

	/// <summary>
	/// Clears the fields like resetButton_Click, but without moving focus.
	/// </summary>
	private void resetBT_Click(object sender, EventArgs e) {
		clearFields();
	}
} //end class definition 
} //end namespace TestCtrl
