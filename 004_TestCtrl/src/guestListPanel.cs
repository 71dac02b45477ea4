/*
 * Shows a grid of guests that works two ways: in edit mode it lists every guest and lets the user
 * create, change, save or delete one, and in search mode it filters the grid live from the typed
 * name and company and hands the picked guest to a badgePanel. The EditMode setter decides which
 * buttons and input fields are visible and reloads the grid through updateGrid. Loading a guest
 * into the form always goes through the Guest setter, which calls renderGuest. A hidden first grid
 * column holds each row's participant id, which every selection path reads back to fetch the guest
 * from DomainDataController. Extra columns and fields depend on license features and on the
 * configured guest verification interval.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using evmeRo;
using torraLia;
using Joaqs.UI;
using System.Diagnostics;
using evmeRo.Misc;

namespace TestCtrl
{
    /// <summary>
    /// A panel hosted by Form1 that, in search mode, also swaps its own visibility with a
    /// badgePanel when a guest is chosen.
    /// </summary>
    public class guestListPanel : TestCtrl.panels.standardPanel
    {
        /// <summary>
        /// Starts true, so the constructor's first grid load lists all guests rather than a
        /// filtered search.
        /// </summary>
        private bool aEditMode = true;
        private System.Windows.Forms.Label label1;
        private evmeRo.Misc.ReadOnlyGrid dataGrid1;
        /// <summary>
        /// Replaced on every updateGrid call; getSelectedGuests uses its first table's row count as
        /// the range of grid rows to check.
        /// </summary>
        private System.Data.DataSet GridDataSet;
        private System.ComponentModel.Container components = null;
        private MyXPButton.MyXPButton saveButton;
        private Joaqs.UI.XpTextBox lastname;
        private Joaqs.UI.XpTextBox company;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private Joaqs.UI.XpTextBox firstname;
        private MyXPButton.MyXPButton newButton;
        /// <summary>
        /// Target of the search-mode hand-off; set only through PrepareGuestList(badgePanel, bool)
        /// or ShowGuestList_Handler and may stay null.
        /// </summary>
        private badgePanel aBadgePanel;
        private MyXPButton.MyXPButton deleteButton;
        private MyXPButton.MyXPButton resetButton;
        /// <summary>
        /// Backing field for Guest; null means the form holds a new, unsaved guest, so Save creates
        /// one instead of updating.
        /// </summary>
        private CGuest aGuest;
        private MyXPButton.MyXPButton closeButton;
        private XpTextBox notificationAlert;
        private Label label3;
        /// <summary>
        /// Told through BaseDataChanged after each save so the rest of the application can refresh.
        /// </summary>
        private Form1 mainForm;
        private XpTextBox safetyFLD;
        private Label safeLB;
        private MyXPButton.MyXPButton safetyBT;
        private CheckBox quickregistrationCHK;
        private Label label5;
        private XpTextBox mobilephoneFLD;
        private Label mobilePhoneLB;
        /// <summary>
        /// Read for GuestVerificationInterval; a value of -1 or lower turns the safety column and
        /// safety controls off.
        /// </summary>
        private SystemConfig sysConfig;


        public guestListPanel(Form1 parent)
        {
            this.mainForm = parent;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must exist before showInputFields runs, because that method reads the verification
            // interval from it.
            sysConfig = new SystemConfig();
            this.showInputFields(false);
            this.deleteButton.Visible = false;
            // The table style has to be in place before updateGrid binds data, so the columns,
            // including the hidden id column, follow the "Guests" mapping.
            this.initializeGrid();
            this.updateGrid();
            this.dataGrid1.singleClickHandler += new evmeRo.Misc.singleClick(dataGrid1_singleClickHandler);
            this.dataGrid1.doubleClickHandler += new evmeRo.Misc.doubleClick(dataGrid1_doubleClickHandler);
        }

        /// <summary>
        /// False means search mode: the input fields act as live filters and the close and reset
        /// buttons appear. True means the full list with save and new buttons.
        /// </summary>
        public bool EditMode
        {
            get { return this.aEditMode; }
            set
            {
                // Stored before the controls change and before updateGrid, because updateGrid
                // reads EditMode to choose between the filtered query and the full list.
                this.aEditMode = value;
                if (!this.aEditMode)
                {
                    this.closeButton.Visible = true;
                    this.resetButton.Visible = true;
                    this.saveButton.Visible = false;
                    this.newButton.Visible = false;
                    this.showInputFields(true);
                }
                else
                {
                    this.closeButton.Visible = false;
                    this.resetButton.Visible = false;
                    this.saveButton.Visible = true;
                    this.newButton.Visible = true;
                    this.showInputFields(false);
                }
                this.updateGrid();
            }
        }


        /// <summary>
        /// Builds one table style mapped to the "Guests" table, which updateGrid passes to
        /// SetDataBinding, and marks the grid read-only.
        /// </summary>
        private void initializeGrid()
        {
            // Create string columns

            DataGridTableStyle myTable = new DataGridTableStyle();
            myTable.RowHeadersVisible = dataGrid1.RowHeadersVisible;
            myTable.GridLineStyle = dataGrid1.GridLineStyle;
            myTable.AlternatingBackColor = Color.FromArgb(213, 218, 226);
            myTable.AllowSorting = dataGrid1.AllowSorting;
            myTable.MappingName = "Guests";

            DataGridNoActiveCellColumn myColumn = new DataGridNoActiveCellColumn();
            // Width 0 hides this column, but it stays at index 0, where selectRowForCurrentGuest,
            // getActiveGuestId and getSelectedGuests read the row's guest id.
            myColumn.MappingName = "participant_id";
            myColumn.HeaderText = "id";
            myColumn.Width = 0;
            myTable.GridColumnStyles.Add(myColumn);

            myColumn = new DataGridNoActiveCellColumn();
            myColumn.MappingName = "Firstname";
            myColumn.HeaderText = CTools.getTranslation("col_firstname");
            myColumn.Width = 150;
            myTable.GridColumnStyles.Add(myColumn);

            myColumn = new DataGridNoActiveCellColumn();
            myColumn.MappingName = "Lastname";
            myColumn.HeaderText = CTools.getTranslation("col_lastname");
            myColumn.Width = 150;
            myTable.GridColumnStyles.Add(myColumn);

            myColumn = new DataGridNoActiveCellColumn();
            myColumn.MappingName = "company";
            myColumn.HeaderText = CTools.getTranslation("col_company");
            myColumn.Width = 150;
            myTable.GridColumnStyles.Add(myColumn);

            // These optional columns use the same license and interval tests as showInputFields,
            // so a grid column and its input field appear together.
            if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.AlertWL))
            {
                myColumn = new DataGridNoActiveCellColumn();
                myColumn.MappingName = "notification_alert";
                myColumn.HeaderText = "!";
                myColumn.Width = 50;
                myTable.GridColumnStyles.Add(myColumn);
            }
            // the guest safety column

            if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.OshaVerification) && this.sysConfig.GuestVerificationInterval > -1)
            {
                myColumn = new DataGridNoActiveCellColumn();
                myColumn.MappingName = "verification_date";
                myColumn.HeaderText = "Safety";
                myColumn.Width = 75;
                myTable.GridColumnStyles.Add(myColumn);
            }

            dataGrid1.TableStyles.Add(myTable);
            dataGrid1.ReadOnly = true;
        }
        /// <summary>
        /// Reloads GridDataSet from DomainDataController and rebinds the grid, so any current
        /// selection index is no longer valid afterwards.
        /// </summary>
        private void updateGrid()
        {
            DomainDataController dmc = new DomainDataController();

            if (!EditMode)
            {
                // Search mode passes the three text boxes as filters; each TextChanged handler
                // calls back here, so every keystroke runs a new query.
                this.GridDataSet = dmc.getMatchingGuestsDataSet(firstname.Text, lastname.Text, company.Text);
            }
            else
            {
                this.GridDataSet = dmc.getAllGuestsDataSet();
            }

            // avoid dupicates in the grid
            try
            {
                // Holds the key of the last row kept; it starts empty, so the first row is always
                // kept.
                string tmp = "";
                string curr;
                foreach (DataRow rw in GridDataSet.Tables[0].Rows)
                {
                    curr = rw["firstname"].ToString() + rw["lastname"].ToString() + rw["company"].ToString();
                    // Compares case-insensitively with the previous kept row only, so only
                    // neighbouring duplicates are removed. For example, "Ann","Lee","X" followed
                    // by "ann","lee","x" deletes the second row, but the same pair with another
                    // guest between them keeps both.
                    if (tmp.ToLower() == curr.ToLower())
                        rw.Delete();
                    else
                        tmp = rw["firstname"].ToString() + rw["lastname"].ToString() + rw["company"].ToString();
                }
            }
            catch (Exception e)
            {
            }

            // The member name must match the table style's MappingName, or the grid falls back to
            // default columns and the id column is no longer hidden.
            this.dataGrid1.SetDataBinding(GridDataSet, "Guests");
        }

        private void selectRowForCurrentGuest()
        {
            // Matches on the hidden id in column 0 and scans every row of the grid, scrolled out
            // of view or not.
            for (int i = 0; i < dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count; i++)
            {
                // Column 0 is the hidden participant id.
                object o = dataGrid1[i, 0];
                // Requires Guest to be set; it is called after saving, when Guest has just been
                // assigned.
                if (Convert.ToInt64(o) == Guest.Id)
                {
                    dataGrid1.Select(i);
                    // Shows the fields again only when the saved guest is found in the reloaded
                    // grid; otherwise they stay as the caller left them.
                    this.showInputFields(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Setting this always re-renders the form, so assigning null is how the panel is cleared
        /// for a new guest.
        /// </summary>
        public CGuest Guest
        {
            get { return this.aGuest; }
            set
            {
                this.aGuest = value;
                this.renderGuest();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only disposes the designer container; the child controls are released by the
                // base class.
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(guestListPanel));
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid1 = new evmeRo.Misc.ReadOnlyGrid();
            this.saveButton = new MyXPButton.MyXPButton();
            this.lastname = new Joaqs.UI.XpTextBox();
            this.company = new Joaqs.UI.XpTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.firstname = new Joaqs.UI.XpTextBox();
            this.newButton = new MyXPButton.MyXPButton();
            this.deleteButton = new MyXPButton.MyXPButton();
            this.closeButton = new MyXPButton.MyXPButton();
            this.resetButton = new MyXPButton.MyXPButton();
            this.notificationAlert = new Joaqs.UI.XpTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.safetyFLD = new Joaqs.UI.XpTextBox();
            this.safeLB = new System.Windows.Forms.Label();
            this.safetyBT = new MyXPButton.MyXPButton();
            this.quickregistrationCHK = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.mobilephoneFLD = new Joaqs.UI.XpTextBox();
            this.mobilePhoneLB = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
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
            // saveButton
            // 
            this.saveButton.AccessibleDescription = null;
            this.saveButton.AccessibleName = null;
            this.saveButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.BackgroundImage = null;
            this.saveButton.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.saveButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.saveButton.Font = null;
            this.saveButton.Image = global::TestCtrl.Properties.Resources.disk;
            this.saveButton.Name = "saveButton";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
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
            // company
            // 
            this.company.AccessibleDescription = null;
            this.company.AccessibleName = null;
            resources.ApplyResources(this.company, "company");
            this.company.BackgroundImage = null;
            this.company.Font = null;
            this.company.Name = "company";
            this.company.TextChanged += new System.EventHandler(this.company_TextChanged);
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
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.label2.Click += new System.EventHandler(this.label2_Click);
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
            // newButton
            // 
            this.newButton.AccessibleDescription = null;
            this.newButton.AccessibleName = null;
            this.newButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.BackgroundImage = null;
            this.newButton.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.newButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.newButton.Font = null;
            this.newButton.Image = global::TestCtrl.Properties.Resources.add;
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.AccessibleDescription = null;
            this.deleteButton.AccessibleName = null;
            this.deleteButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.BackgroundImage = null;
            this.deleteButton.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.deleteButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.deleteButton.Font = null;
            this.deleteButton.Image = global::TestCtrl.Properties.Resources.delete;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.AccessibleDescription = null;
            this.closeButton.AccessibleName = null;
            this.closeButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.BackgroundImage = null;
            this.closeButton.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.closeButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.closeButton.Font = null;
            this.closeButton.Image = global::TestCtrl.Properties.Resources.close;
            this.closeButton.Name = "closeButton";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // resetButton
            // 
            this.resetButton.AccessibleDescription = null;
            this.resetButton.AccessibleName = null;
            this.resetButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.BackgroundImage = null;
            this.resetButton.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.resetButton.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.resetButton.Font = null;
            this.resetButton.Image = global::TestCtrl.Properties.Resources.cancel1;
            this.resetButton.Name = "resetButton";
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // notificationAlert
            // 
            this.notificationAlert.AccessibleDescription = null;
            this.notificationAlert.AccessibleName = null;
            resources.ApplyResources(this.notificationAlert, "notificationAlert");
            this.notificationAlert.BackgroundImage = null;
            this.notificationAlert.Font = null;
            this.notificationAlert.Name = "notificationAlert";
            this.notificationAlert.TextChanged += new System.EventHandler(this.notificationAlert_TextChanged);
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
            // safetyFLD
            // 
            this.safetyFLD.AccessibleDescription = null;
            this.safetyFLD.AccessibleName = null;
            resources.ApplyResources(this.safetyFLD, "safetyFLD");
            this.safetyFLD.BackgroundImage = null;
            this.safetyFLD.Font = null;
            this.safetyFLD.Name = "safetyFLD";
            this.safetyFLD.ReadOnly = true;
            // 
            // safeLB
            // 
            this.safeLB.AccessibleDescription = null;
            this.safeLB.AccessibleName = null;
            resources.ApplyResources(this.safeLB, "safeLB");
            this.safeLB.BackColor = System.Drawing.Color.Transparent;
            this.safeLB.Font = null;
            this.safeLB.Name = "safeLB";
            // 
            // safetyBT
            // 
            this.safetyBT.AccessibleDescription = null;
            this.safetyBT.AccessibleName = null;
            this.safetyBT.AdjustImageLocation = new System.Drawing.Point(0, 0);
            resources.ApplyResources(this.safetyBT, "safetyBT");
            this.safetyBT.BackgroundImage = null;
            this.safetyBT.BtnShape = MyXPButton.emunType.BtnShape.Standard;
            this.safetyBT.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
            this.safetyBT.Font = null;
            this.safetyBT.Image = global::TestCtrl.Properties.Resources.accept;
            this.safetyBT.Name = "safetyBT";
            this.safetyBT.Click += new System.EventHandler(this.safetyBT_Click);
            // 
            // quickregistrationCHK
            // 
            this.quickregistrationCHK.AccessibleDescription = null;
            this.quickregistrationCHK.AccessibleName = null;
            resources.ApplyResources(this.quickregistrationCHK, "quickregistrationCHK");
            this.quickregistrationCHK.BackgroundImage = null;
            this.quickregistrationCHK.Font = null;
            this.quickregistrationCHK.Name = "quickregistrationCHK";
            this.quickregistrationCHK.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // mobilephoneFLD
            // 
            this.mobilephoneFLD.AccessibleDescription = null;
            this.mobilephoneFLD.AccessibleName = null;
            resources.ApplyResources(this.mobilephoneFLD, "mobilephoneFLD");
            this.mobilephoneFLD.BackgroundImage = null;
            this.mobilephoneFLD.Font = null;
            this.mobilephoneFLD.Name = "mobilephoneFLD";
            this.mobilephoneFLD.TextChanged += new System.EventHandler(this.mobilephoneFLD_TextChanged);
            // 
            // mobilePhoneLB
            // 
            this.mobilePhoneLB.AccessibleDescription = null;
            this.mobilePhoneLB.AccessibleName = null;
            resources.ApplyResources(this.mobilePhoneLB, "mobilePhoneLB");
            this.mobilePhoneLB.BackColor = System.Drawing.Color.Transparent;
            this.mobilePhoneLB.Font = null;
            this.mobilePhoneLB.Name = "mobilePhoneLB";
            // 
            // guestListPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.mobilePhoneLB);
            this.Controls.Add(this.mobilephoneFLD);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.quickregistrationCHK);
            this.Controls.Add(this.safetyBT);
            this.Controls.Add(this.safetyFLD);
            this.Controls.Add(this.safeLB);
            this.Controls.Add(this.notificationAlert);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.lastname);
            this.Controls.Add(this.company);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.firstname);
            this.Controls.Add(this.newButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGrid1);
            this.Font = null;
            this.Name = "guestListPanel";
            this.Load += new System.EventHandler(this.guestListPanel_Load_1);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Sets the visibility of the input fields and their labels. The safety trio and the
        /// notification alert pair are forced hidden when their feature is off, whatever vShow is.
        /// </summary>
        public void showInputFields(bool vShow)
        {
            this.firstname.Visible = vShow;
            this.lastname.Visible = vShow;
            this.company.Visible = vShow;
            this.mobilephoneFLD.Visible = vShow;
            this.quickregistrationCHK.Visible = vShow;
            this.notificationAlert.Visible = vShow;
            this.label3.Visible = vShow;



            if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.OshaVerification) && this.sysConfig.GuestVerificationInterval > -1)
            {
                this.safetyFLD.Visible = vShow;
                this.safeLB.Visible = vShow;
                this.safetyBT.Visible = vShow;
            }
            else
            {
                this.safetyFLD.Visible = false;
                this.safeLB.Visible = false;
                this.safetyBT.Visible = false;
            }


            // Overrides the earlier assignment to notificationAlert and label3, so the license
            // check wins.
            if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.AlertWL))
            {
                this.notificationAlert.Visible = vShow;
                this.label3.Visible = vShow;
            }
            else
            {
                this.notificationAlert.Visible = false;
                this.label3.Visible = false;
            }
            this.label2.Visible = vShow;
            this.label4.Visible = vShow;
            this.label5.Visible = vShow;
            this.label6.Visible = vShow;
            this.mobilePhoneLB.Visible = vShow;
        }


        /// <summary>
        /// Copies Guest into the fields, then shows the fields and the save and new buttons in
        /// either mode; delete is offered only when a guest is loaded.
        /// </summary>
        public void renderGuest()
        {
            this.showInputFields(true);
            if (Guest == null)
            {
                this.firstname.Text = "";
                this.lastname.Text = "";
                this.company.Text = "";
                this.notificationAlert.Text = "";
                this.deleteButton.Visible = false;
                this.notificationAlert.Text = "";
                this.safetyFLD.Text = "";
                this.quickregistrationCHK.Checked = false;
                this.mobilephoneFLD.Text = "";
            }
            else
            {
                this.firstname.Text = Guest.Firstname;
                this.lastname.Text = Guest.Lastname;
                this.company.Text = Guest.Company;
                this.notificationAlert.Text = Guest.NotificationAlert;
                this.deleteButton.Visible = true;
                this.quickregistrationCHK.Checked = Guest.AllowQuickRegistration;
                // Tools.NULLDATE marks a guest with no verification, shown as an empty field
                // rather than a date.
                if (Guest.VerificationDate != Tools.NULLDATE)
                    this.safetyFLD.Text = Guest.VerificationDate.ToShortDateString();
                else
                    this.safetyFLD.Text = "";
                this.mobilephoneFLD.Text = Guest.MobilePhone;
            }
            saveButton.Visible = true;
            newButton.Visible = true;
        }

        /// <summary>
        /// Clears the editable fields but leaves the safety date and the loaded Guest untouched, so
        /// a following Save still updates the same guest.
        /// </summary>
        public void clearFields()
        {
            this.firstname.Clear();
            this.lastname.Clear();
            this.company.Clear();
            this.notificationAlert.Clear();
            this.quickregistrationCHK.Checked = false;
            this.mobilephoneFLD.Clear();
        }

        /// <summary>
        /// Uses the row of the grid's current cell and returns the hidden id from column 0 of that
        /// row.
        /// </summary>
        private long getActiveGuestId()
        {
            int row = dataGrid1.CurrentCell.RowNumber;
            this.dataGrid1.Select(dataGrid1.CurrentRowIndex);
            object o = dataGrid1[row, 0];
            return Convert.ToInt32(o.ToString());
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                DomainDataController dmc = new DomainDataController();
                CGuest guest;

                // guest begin saved for the first time?
                if (Guest == null)
                    guest = dmc.newGuest();
                else
                    guest = Guest;

                // update fields:
                guest.Firstname = this.firstname.Text;
                // These values are copied whether or not the fields are visible, so hidden fields
                // still overwrite the guest with their text.
                guest.Lastname = this.lastname.Text;
                guest.Company = this.company.Text;
                guest.NotificationAlert = this.notificationAlert.Text;
                guest.AllowQuickRegistration = quickregistrationCHK.Checked;
                guest.MobilePhone = this.mobilephoneFLD.Text.Trim();
                     
                // capture verification_date IF field is visible
                if (this.safetyFLD.Visible)
                {
                    try
                    {
                        guest.VerificationDate = DateTime.Parse(this.safetyFLD.Text);
                    }
                    catch (Exception exx)
                    {
                    }
                }

                // capture notification_alert IF field is visible
                if (this.notificationAlert.Visible)
                    guest.NotificationAlert = this.notificationAlert.Text;



                // Persist first, then reload the grid, so the saved values and the guest's id are
                // in the grid before the row is selected again.
                dmc.saveGuest(guest);

                // Goes through the setter, so renderGuest shows the values just saved.
                Guest = guest;

                updateGrid();
                mainForm.BaseDataChanged();

                newButton.Visible = true;
                this.showInputFields(false);

                // Runs after updateGrid because it scans the freshly bound rows for Guest.Id.
                this.selectRowForCurrentGuest();

                // give message to users without notification alert feature
                if (!ConfigurationController.license.FeatureEnabled(CLicense.Feature.AlertWL) && notificationAlert.Text != string.Empty)
                {
                    MessageForm mf = new MessageForm(CTools.getTranslation("msg_licensed_feature_watchlist"), ICON.Alert);
                    mf.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(CTools.getTranslation("msg_could_not_save_guest") + "- [" + ex.Message + "]");
            }
        }

        /// <summary>
        /// Clearing Guest through its setter empties the fields and hides delete, so the next Save
        /// creates a new guest.
        /// </summary>
        private void newButton_Click(object sender, System.EventArgs e)
        {
            this.newButton.Visible = false;
            Guest = null;
            this.firstname.Focus();
        }

        /// <summary>
        /// Walks the rows of the grid's first table and collects a fresh guest from
        /// DomainDataController for each selected row, using the hidden id.
        /// </summary>
        private GuestPool getSelectedGuests()
        {
            GuestPool guests = new GuestPool();
            DomainDataController dmc = new DomainDataController();
            for (int i = 0; i < this.GridDataSet.Tables[0].Rows.Count; i++)
            {
                if (this.dataGrid1.IsSelected(i))
                {
                    Int64 id = Convert.ToInt32(this.dataGrid1[i, 0]);
                    guests.aGuestPool.Add(dmc.getGuest(id));
                }
            }
            return guests;
        }

        /// <summary>
        /// Works only while a guest is loaded. Every selected row is deleted, not just the loaded
        /// guest, and the prompt is worded for one or for many guests.
        /// </summary>
        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.aGuest != null)
                {
                    GuestPool guests = this.getSelectedGuests();
                    string msg = "";
                    if (guests.aGuestPool.Count > 1)
                    {
                        msg = CTools.getTranslation("msg_delete_all_guests");
                    }
                    else
                    {
                        msg = CTools.getTranslation("msg_delete_current_guest");
                    }
                    if (MessageBox.Show(msg, CTools.getTranslation("msg_delete_guest"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DomainDataController dmc = new DomainDataController();
                        foreach (CGuest g in guests)
                            dmc.deleteGuest(g);

                        // The grid is reloaded before the form is cleared, so deleted guests
                        // disappear from the list at once.
                        updateGrid();
                        // The deleted guest is no longer loaded, so a Save makes a new guest.
                        Guest = null;
                        clearFields();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns to the badge panel by swapping visibility; with no badge panel set, the click
        /// does nothing.
        /// </summary>
        private void closeButton_Click(object sender, System.EventArgs e)
        {

            if (this.aBadgePanel != null)
            {
                this.Visible = false;
                this.aBadgePanel.Visible = true;
            }
        }

        /// <summary>
        /// Empties the search fields; in search mode each Clear fires TextChanged, which reloads
        /// the grid.
        /// </summary>
        private void resetButton_Click(object sender, System.EventArgs e)
        {
            this.clearFields();
            this.firstname.Focus();
        }

        /// <summary>
        /// In search mode typing filters the grid live. In edit mode the same fields hold the guest
        /// being edited, so no query runs.
        /// </summary>
        private void firstname_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.EditMode)
            {
                this.updateGrid();
            }
        }

        private void lastname_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.EditMode)
            {
                this.updateGrid();
            }
        }

        private void company_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.EditMode)
            {
                this.updateGrid();
            }
        }

        /// <summary>
        /// In search mode a click picks the guest for the badge panel and hides this panel. In edit
        /// mode it loads the guest into the form.
        /// </summary>
        private void dataGrid1_singleClickHandler()
        {
            try
            {
                this.dataGrid1.Select(dataGrid1.CurrentRowIndex);
                DomainDataController dmc = new DomainDataController();
                if (!EditMode)
                {
                    // Fetches a fresh copy by id instead of reading the grid row's values.
                    CGuest g = dmc.getGuest(this.getActiveGuestId());
                    this.aBadgePanel.getViewState().Guest = g;
                    this.Visible = false;
                    this.aBadgePanel.Visible = true;
                    // Unlike the double-click and Return paths, this calls renderGuestAndUpdate on
                    // the badge panel.
                    this.aBadgePanel.renderGuestAndUpdate();

                }
                else
                {
                    Guest = dmc.getGuest(this.getActiveGuestId());
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Always loads the guest into this form first, then hands the same object to the badge
        /// panel when one is set, in either mode.
        /// </summary>
        private void dataGrid1_doubleClickHandler()
        {
            this.dataGrid1.Select(dataGrid1.CurrentRowIndex);
            DomainDataController dmc = new DomainDataController();
            Guest = dmc.getGuest(this.getActiveGuestId());
            if (this.aBadgePanel != null)
            {
                this.aBadgePanel.getViewState().Guest = this.Guest;
                this.Visible = false;
                this.aBadgePanel.Visible = true;
                this.aBadgePanel.renderGuest();
            }
        }

        /// <summary>
        /// Only writes trace output; it changes nothing in the panel.
        /// </summary>
        private void dataGrid1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
                Trace.WriteLine("TAB");
            if (dataGrid1.Focused)
                Trace.WriteLine("focused");
            if (e.KeyCode == Keys.Tab && dataGrid1.Focused)
            {
                Trace.WriteLine("tabbing on...");
            }
        }

        /// <summary>
        /// Return behaves like a single click, but in edit mode it also moves focus to the first
        /// name, ready for editing.
        /// </summary>
        private void dataGrid1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DomainDataController dmc = new DomainDataController();
                if (!EditMode)
                {
                    CGuest g = dmc.getGuest(this.getActiveGuestId());
                    this.aBadgePanel.getViewState().Guest = g;
                    this.Visible = false;
                    this.aBadgePanel.Visible = true;
                    this.aBadgePanel.renderGuest();
                }
                else
                {
                    Guest = dmc.getGuest(this.getActiveGuestId());
                    this.firstname.Focus();
                }
            }
        }

        private void alertTB_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.EditMode)
            {
                this.updateGrid();
            }
        }

        private void guestListPanel_Load(object sender, System.EventArgs e)
        {

        }

        private void guestListPanel_Load_1(object sender, EventArgs e)
        {

        }

        private void notificationAlert_TextChanged(object sender, EventArgs e)
        {

        }




        /// <summary>
        /// Stores the badge panel and opens the list in search mode.
        /// </summary>
        private void ShowGuestList_Handler(badgePanel pBadgePanel)
        {
            this.aBadgePanel = pBadgePanel;
            this.PrepareGuestList(false);
        }

        public void PrepareGuestList(badgePanel pBadgePanel, bool pInEditMode)
        {
            this.aBadgePanel = pBadgePanel;
            this.PrepareGuestList(pInEditMode);
        }

        /// <summary>
        /// Setting EditMode first switches the controls and reloads the grid; the fields are then
        /// cleared before any prefill.
        /// </summary>
        public void PrepareGuestList(bool pInEditMode)
        {
            this.EditMode = pInEditMode;
            clearFields();
            try
            {
                if (!pInEditMode)
                {
                    char[] delimiter = { ' ' };
                    // Splits the badge panel's text at the first space only, so "Anna Maria Lee"
                    // gives first name "Anna" and last name "Maria Lee", while a single word fills
                    // only the first name.
                    string[] name = aBadgePanel.li_allguests.Text.Split(delimiter, 2);
                    // The last name is set before the first name; each assignment fires a
                    // TextChanged reload in search mode.
                    if (name.Length > 1)
                        this.lastname.Text = name[1];
                    this.firstname.Text = name[0];

                }
            }
            catch (Exception ex)
            { }
            this.firstname.Focus();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After a Yes answer, stamps the current time on the loaded guest and shows it as a short
        /// date; without a loaded guest, only the field changes until Save parses it.
        /// </summary>
        private void safetyBT_Click(object sender, EventArgs e)
        {
            QuestionPanel qp = new QuestionPanel("Has the guest been cleared on safety information?", ICON.Alert);

            if (qp.ShowDialog() == DialogResult.Yes)
            {
                DateTime now = DateTime.Now;
                if (this.Guest != null)
                    this.Guest.VerificationDate = now;
                this.safetyFLD.Text = now.ToShortDateString();
            }

        }

        private void mobilephoneFLD_TextChanged(object sender, EventArgs e)
        {

        }




    }
}
