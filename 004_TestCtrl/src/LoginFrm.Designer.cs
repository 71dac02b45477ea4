namespace TestCtrl {
	partial class LoginFrm
	{
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginFrm));
			this.pictureCollaps = new System.Windows.Forms.PictureBox();
			this.pictureExpand = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.databaseFilePath = new Joaqs.UI.InputTextBox();
			this.databasePanel = new System.Windows.Forms.Panel();
			this.searchDatabaseButton = new MyXPButton.MyXPButton();
			this.localDB = new System.Windows.Forms.RadioButton();
			this.mssqlDb = new System.Windows.Forms.RadioButton();
			this.sqluserFld = new Joaqs.UI.InputTextBox();
			this.sqlpasswdFld = new Joaqs.UI.InputTextBox();
			this.sqlServerFld = new Joaqs.UI.InputTextBox();
			this.sqlDatabaseFld = new Joaqs.UI.InputTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.integratedSecurityChkBox = new Joaqs.UI.XpCheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lb_LicenseWarning1 = new System.Windows.Forms.Label();
			this.lb_LicenseWarning2 = new System.Windows.Forms.Label();
			this.lb_LicenseWarningDays = new System.Windows.Forms.Label();
			this.newerversionLL = new System.Windows.Forms.LinkLabel();
			this.updateWorker = new System.ComponentModel.BackgroundWorker();
			this.label9 = new System.Windows.Forms.Label();
			this.hostDD = new belraTro.talleRelComboBox();
			this.saveButton = new MyXPButton.MyXPButton();
			this.loginButton = new MyXPButton.MyXPButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureCollaps)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureExpand)).BeginInit();
			this.databasePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureCollaps
			// 
			this.pictureCollaps.AccessibleDescription = null;
			this.pictureCollaps.AccessibleName = null;
			resources.ApplyResources(this.pictureCollaps, "pictureCollaps");
			this.pictureCollaps.BackColor = System.Drawing.Color.Transparent;
			this.pictureCollaps.BackgroundImage = null;
			this.pictureCollaps.Font = null;
			this.pictureCollaps.ImageLocation = null;
			this.pictureCollaps.Name = "pictureCollaps";
			this.pictureCollaps.TabStop = false;
			this.pictureCollaps.Click += new System.EventHandler(this.collapsExpand_Click);
			// 
			// pictureExpand
			// 
			this.pictureExpand.AccessibleDescription = null;
			this.pictureExpand.AccessibleName = null;
			resources.ApplyResources(this.pictureExpand, "pictureExpand");
			this.pictureExpand.BackColor = System.Drawing.Color.Transparent;
			this.pictureExpand.BackgroundImage = null;
			this.pictureExpand.Font = null;
			this.pictureExpand.ImageLocation = null;
			this.pictureExpand.Name = "pictureExpand";
			this.pictureExpand.TabStop = false;
			this.pictureExpand.Click += new System.EventHandler(this.collapsExpand_Click);
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Font = null;
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Name = "label5";
			// 
			// databaseFilePath
			// 
			this.databaseFilePath.AccessibleDescription = null;
			this.databaseFilePath.AccessibleName = null;
			this.databaseFilePath.AllowPaste = true;
			resources.ApplyResources(this.databaseFilePath, "databaseFilePath");
			this.databaseFilePath.BackgroundImage = null;
			this.databaseFilePath.Name = "databaseFilePath";
			// 
			// databasePanel
			// 
			this.databasePanel.AccessibleDescription = null;
			this.databasePanel.AccessibleName = null;
			resources.ApplyResources(this.databasePanel, "databasePanel");
			this.databasePanel.BackColor = System.Drawing.Color.Transparent;
			this.databasePanel.BackgroundImage = null;
			this.databasePanel.Controls.Add(this.databaseFilePath);
			this.databasePanel.Controls.Add(this.label5);
			this.databasePanel.Controls.Add(this.searchDatabaseButton);
			this.databasePanel.Font = null;
			this.databasePanel.Name = "databasePanel";
			// 
			// searchDatabaseButton
			// 
			this.searchDatabaseButton.AccessibleDescription = null;
			this.searchDatabaseButton.AccessibleName = null;
			this.searchDatabaseButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.searchDatabaseButton, "searchDatabaseButton");
			this.searchDatabaseButton.BackColor = System.Drawing.Color.Transparent;
			this.searchDatabaseButton.BackgroundImage = null;
			this.searchDatabaseButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.searchDatabaseButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.searchDatabaseButton.Font = null;
			this.searchDatabaseButton.Name = "searchDatabaseButton";
			this.searchDatabaseButton.UseVisualStyleBackColor = false;
			this.searchDatabaseButton.Click += new System.EventHandler(this.searchDatabaseButton_Click);
			// 
			// localDB
			// 
			this.localDB.AccessibleDescription = null;
			this.localDB.AccessibleName = null;
			resources.ApplyResources(this.localDB, "localDB");
			this.localDB.BackColor = System.Drawing.Color.Transparent;
			this.localDB.BackgroundImage = null;
			this.localDB.Font = null;
			this.localDB.ForeColor = System.Drawing.Color.Transparent;
			this.localDB.Name = "localDB";
			this.localDB.UseVisualStyleBackColor = false;
			// 
			// mssqlDb
			// 
			this.mssqlDb.AccessibleDescription = null;
			this.mssqlDb.AccessibleName = null;
			resources.ApplyResources(this.mssqlDb, "mssqlDb");
			this.mssqlDb.BackColor = System.Drawing.Color.Transparent;
			this.mssqlDb.BackgroundImage = null;
			this.mssqlDb.Font = null;
			this.mssqlDb.ForeColor = System.Drawing.Color.Transparent;
			this.mssqlDb.Name = "mssqlDb";
			this.mssqlDb.UseVisualStyleBackColor = false;
			// 
			// sqluserFld
			// 
			this.sqluserFld.AccessibleDescription = null;
			this.sqluserFld.AccessibleName = null;
			this.sqluserFld.AllowPaste = true;
			resources.ApplyResources(this.sqluserFld, "sqluserFld");
			this.sqluserFld.BackgroundImage = null;
			this.sqluserFld.Name = "sqluserFld";
			// 
			// sqlpasswdFld
			// 
			this.sqlpasswdFld.AccessibleDescription = null;
			this.sqlpasswdFld.AccessibleName = null;
			this.sqlpasswdFld.AllowPaste = true;
			resources.ApplyResources(this.sqlpasswdFld, "sqlpasswdFld");
			this.sqlpasswdFld.BackgroundImage = null;
			this.sqlpasswdFld.Name = "sqlpasswdFld";
			// 
			// sqlServerFld
			// 
			this.sqlServerFld.AccessibleDescription = null;
			this.sqlServerFld.AccessibleName = null;
			this.sqlServerFld.AllowPaste = true;
			resources.ApplyResources(this.sqlServerFld, "sqlServerFld");
			this.sqlServerFld.BackgroundImage = null;
			this.sqlServerFld.Name = "sqlServerFld";
			// 
			// sqlDatabaseFld
			// 
			this.sqlDatabaseFld.AccessibleDescription = null;
			this.sqlDatabaseFld.AccessibleName = null;
			this.sqlDatabaseFld.AllowPaste = true;
			resources.ApplyResources(this.sqlDatabaseFld, "sqlDatabaseFld");
			this.sqlDatabaseFld.BackgroundImage = null;
			this.sqlDatabaseFld.Name = "sqlDatabaseFld";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = null;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = null;
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = null;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = null;
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.Name = "label4";
			// 
			// label6
			// 
			this.label6.AccessibleDescription = null;
			this.label6.AccessibleName = null;
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Name = "label6";
			// 
			// label7
			// 
			this.label7.AccessibleDescription = null;
			this.label7.AccessibleName = null;
			resources.ApplyResources(this.label7, "label7");
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Name = "label7";
			// 
			// integratedSecurityChkBox
			// 
			this.integratedSecurityChkBox.AccessibleDescription = null;
			this.integratedSecurityChkBox.AccessibleName = null;
			resources.ApplyResources(this.integratedSecurityChkBox, "integratedSecurityChkBox");
			this.integratedSecurityChkBox.BackColor = System.Drawing.Color.Transparent;
			this.integratedSecurityChkBox.BackgroundImage = null;
			this.integratedSecurityChkBox.Font = null;
			this.integratedSecurityChkBox.Name = "integratedSecurityChkBox";
			this.integratedSecurityChkBox.UseVisualStyleBackColor = false;
			this.integratedSecurityChkBox.CheckedChanged += new System.EventHandler(this.integratedSecurityChkBox_CheckedChanged);
			// 
			// label8
			// 
			this.label8.AccessibleDescription = null;
			this.label8.AccessibleName = null;
			resources.ApplyResources(this.label8, "label8");
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.ForeColor = System.Drawing.Color.Black;
			this.label8.Name = "label8";
			// 
			// lb_LicenseWarning1
			// 
			this.lb_LicenseWarning1.AccessibleDescription = null;
			this.lb_LicenseWarning1.AccessibleName = null;
			resources.ApplyResources(this.lb_LicenseWarning1, "lb_LicenseWarning1");
			this.lb_LicenseWarning1.BackColor = System.Drawing.Color.Transparent;
			this.lb_LicenseWarning1.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.lb_LicenseWarning1.Name = "lb_LicenseWarning1";
			// 
			// lb_LicenseWarning2
			// 
			this.lb_LicenseWarning2.AccessibleDescription = null;
			this.lb_LicenseWarning2.AccessibleName = null;
			resources.ApplyResources(this.lb_LicenseWarning2, "lb_LicenseWarning2");
			this.lb_LicenseWarning2.BackColor = System.Drawing.Color.Transparent;
			this.lb_LicenseWarning2.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.lb_LicenseWarning2.Name = "lb_LicenseWarning2";
			// 
			// lb_LicenseWarningDays
			// 
			this.lb_LicenseWarningDays.AccessibleDescription = null;
			this.lb_LicenseWarningDays.AccessibleName = null;
			resources.ApplyResources(this.lb_LicenseWarningDays, "lb_LicenseWarningDays");
			this.lb_LicenseWarningDays.BackColor = System.Drawing.Color.Transparent;
			this.lb_LicenseWarningDays.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.lb_LicenseWarningDays.Name = "lb_LicenseWarningDays";
			// 
			// newerversionLL
			// 
			this.newerversionLL.AccessibleDescription = null;
			this.newerversionLL.AccessibleName = null;
			resources.ApplyResources(this.newerversionLL, "newerversionLL");
			this.newerversionLL.BackColor = System.Drawing.Color.Transparent;
			this.newerversionLL.Font = null;
			this.newerversionLL.Name = "newerversionLL";
			this.newerversionLL.TabStop = true;
			this.newerversionLL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.newerversionLL_LinkClicked);
			// 
			// updateWorker
			// 
			this.updateWorker.WorkerSupportsCancellation = true;
			this.updateWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updateWorker_DoWork);
			this.updateWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.updateWorker_RunWorkerCompleted);
			// 
			// label9
			// 
			this.label9.AccessibleDescription = null;
			this.label9.AccessibleName = null;
			resources.ApplyResources(this.label9, "label9");
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.ForeColor = System.Drawing.Color.Black;
			this.label9.Name = "label9";
			// 
			// hostDD
			// 
			this.hostDD.AccessibleDescription = null;
			this.hostDD.AccessibleName = null;
			resources.ApplyResources(this.hostDD, "hostDD");
			this.hostDD.BackgroundImage = null;
			this.hostDD.FormattingEnabled = true;
			this.hostDD.Name = "hostDD";
			this.hostDD.ReadOnly = false;
			// 
			// saveButton
			// 
			this.saveButton.AccessibleDescription = null;
			this.saveButton.AccessibleName = null;
			this.saveButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.saveButton, "saveButton");
			this.saveButton.BackColor = System.Drawing.Color.Transparent;
			this.saveButton.BackgroundImage = null;
			this.saveButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.saveButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.saveButton.Font = null;
			this.saveButton.Image = global::TestCtrl.Properties.Resources.disk;
			this.saveButton.Name = "saveButton";
			this.saveButton.UseVisualStyleBackColor = false;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// loginButton
			// 
			this.loginButton.AccessibleDescription = null;
			this.loginButton.AccessibleName = null;
			this.loginButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
			resources.ApplyResources(this.loginButton, "loginButton");
			this.loginButton.BackgroundImage = null;
			this.loginButton.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.loginButton.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.loginButton.Font = null;
			this.loginButton.Name = "loginButton";
			this.loginButton.Click += new System.EventHandler(this.loginButton_Click_2);
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = null;
			this.pictureBox1.AccessibleName = null;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackgroundImage = null;
			this.pictureBox1.Font = null;
			this.pictureBox1.ImageLocation = null;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// LoginFrm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.BackgroundImage = null;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.newerversionLL);
			this.Controls.Add(this.hostDD);
			this.Controls.Add(this.lb_LicenseWarning2);
			this.Controls.Add(this.lb_LicenseWarningDays);
			this.Controls.Add(this.lb_LicenseWarning1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.integratedSecurityChkBox);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.sqlDatabaseFld);
			this.Controls.Add(this.sqlServerFld);
			this.Controls.Add(this.sqlpasswdFld);
			this.Controls.Add(this.sqluserFld);
			this.Controls.Add(this.mssqlDb);
			this.Controls.Add(this.localDB);
			this.Controls.Add(this.databasePanel);
			this.Controls.Add(this.pictureExpand);
			this.Controls.Add(this.pictureCollaps);
			this.Controls.Add(this.loginButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label9);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginFrm";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.LoginFrm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureCollaps)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureExpand)).EndInit();
			this.databasePanel.ResumeLayout(false);
			this.databasePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private MyXPButton.MyXPButton loginButton;
		private System.Windows.Forms.PictureBox pictureCollaps;
		private System.Windows.Forms.PictureBox pictureExpand;
		private System.Windows.Forms.Label label5;
		private Joaqs.UI.InputTextBox databaseFilePath;
		private System.Windows.Forms.Panel databasePanel;
		private System.Windows.Forms.RadioButton localDB;
		private System.Windows.Forms.RadioButton mssqlDb;
		private Joaqs.UI.InputTextBox sqluserFld;
		private Joaqs.UI.InputTextBox sqlpasswdFld;
		private Joaqs.UI.InputTextBox sqlServerFld;
		private Joaqs.UI.InputTextBox sqlDatabaseFld;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private MyXPButton.MyXPButton saveButton;
		private MyXPButton.MyXPButton searchDatabaseButton;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private Joaqs.UI.XpCheckBox integratedSecurityChkBox;
		private System.Windows.Forms.Label lb_LicenseWarning1;
		private System.Windows.Forms.Label lb_LicenseWarning2;
		private System.Windows.Forms.Label lb_LicenseWarningDays;
		private belraTro.talleRelComboBox hostDD;
		private System.Windows.Forms.LinkLabel newerversionLL;
		private System.ComponentModel.BackgroundWorker updateWorker;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.PictureBox pictureBox1;
	}
}
