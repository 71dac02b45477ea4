/*
 * Main window of a visitor registration program. Main allows only one running instance and builds
 * the form. The constructor reads configuration, handles database setup and login, then places one
 * content panel per menu entry on the same spot. showPanel is the single switch that shows one
 * panel, bolds its menu link and refreshes the overview grids; link clicks, function keys caught
 * in PreFilterMessage, badge-panel events and barcode scans all go through it. A timer refreshes
 * grids, the status pie and alert pop-ups from the database. Startup failures that should end the
 * program quietly throw an exception with message "LUKKER", which Main drops without a report.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Media;
using ScannerModule;
using evmeRo;
using torraLia;
using TestCtrl.panels;
using System.Resources;
using System.Reflection;
using Salamander.Windows.Forms;


namespace TestCtrl
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form , System.Windows.Forms.IMessageFilter
    {
        // Constants 
        private const int WM_KEYDOWN = 0x0100;

        #region fields  
        /// <summary>
        /// Top-left corner shared by every content panel the constructor adds. All panels sit on
        /// top of each other at this point, and showPanel decides which one is visible.
        /// </summary>
        private System.Drawing.Point vLayerPosition = new System.Drawing.Point(208, 0);
        /// <summary>
        /// Starting size for every content panel. The panels are anchored on all four sides, so
        /// after creation they grow and shrink with the form rather than keeping this exact size.
        /// </summary>
        private System.Drawing.Size vLayerSize = new System.Drawing.Size(535, 558);
        private Salamander.Windows.Forms.CollapsiblePanelBar collapsiblePanelBar1;
        private System.Windows.Forms.LinkLabel inregistrationLink;
        private System.Windows.Forms.LinkLabel BtshowHost;
        private System.Windows.Forms.LinkLabel linkLabel6;
        private hostListPanel hostListPanel1;
        private resourceListPanel resourceListPanel1;
        private guestCategoryPanel guestCategoryPanel1;
        private locationPanel locationPanel1;
        private badgePanel badgePanel1;
        private guestListPanel guestListPanel1;
        private cardTypePanel cardTypePanel1;
        private TestCtrl.panels.preRegistrationsOverPanel preRegistrationsOverPanel1;
        private TestCtrl.panels.allRegistrationsOverviewPanel allRegistrationsOverPanel1;
        private TestCtrl.panels.CompaniesPanel companiesPanel1;
        private System.Windows.Forms.LinkLabel preRegistrationLink;
        private System.Windows.Forms.LinkLabel outRegistrationLink;
        private System.Windows.Forms.LinkLabel preRegistrationOverviewLink;
        private System.Windows.Forms.LinkLabel outRegistrationOverviewLink;
        private System.Windows.Forms.LinkLabel inRegistrationOverviewLink;
        private TestCtrl.panels.InRegistrationsOverPanel inRegistrationsOverPanel1;
        private TestCtrl.panels.OutRegistrationsOverPanel outRegistrationsOverPanel1;
        private System.Windows.Forms.LinkLabel guestLink;
        private System.Windows.Forms.LinkLabel guestCategoriesLink;
        private System.Windows.Forms.LinkLabel configLink;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkResource;
        /// <summary>
        /// Holds the login dialog shown modally during construction. Startup continues only if that
        /// dialog leaves the client configuration marked as logged in.
        /// </summary>
        private System.Windows.Forms.Form LoginForm;
        private System.Windows.Forms.LinkLabel cardTypeLink;
        private System.Windows.Forms.LinkLabel allRegistrationsLink;
        private Salamander.Windows.Forms.CollapsiblePanel overviewPanel;
        private Salamander.Windows.Forms.CollapsiblePanel quickPanel;
        private Salamander.Windows.Forms.CollapsiblePanel setupPanel;
        private Salamander.Windows.Forms.CollapsiblePanel piePanel;
        private System.Windows.Forms.LinkLabel helpLink;
        private System.Windows.Forms.LinkLabel buyLink;
        private System.Windows.Forms.LinkLabel aboutLink;
        private Salamander.Windows.Forms.CollapsiblePanel helpPanel;
        /// <summary>
        /// Refresh timer that drives updateFormTimer_Tick. The designer gives it 1000 ms, but the
        /// constructor replaces this with the configured update frequency in seconds, or leaves it
        /// disabled when that frequency is zero or negative.
        /// </summary>
        private System.Windows.Forms.Timer updateFormTimer;        
        /// <summary>
        /// Low word of WParam from the last key press passed to PreFilterMessage; read through
        /// getLastCharacterPressedKeyCode.
        /// </summary>
        private int aLastCharacterPressedKeyCode = 0;
        public static int aUpdateFormTimerInterval = 20;
        /// <summary>
        /// Holds webBrowser1 at the top of the menu bar. It is made visible only for free or
        /// unregistered licenses, after the constructor moves the menu panels 100 pixels down to
        /// make room for it.
        /// </summary>
        private System.Windows.Forms.Panel commercialPNL;
        private System.Windows.Forms.WebBrowser webBrowser1;
        /// <summary>
        /// Pop-up window for per-visitor alerts. It is created and given its bitmaps and click
        /// handlers in the constructor, and filled from updateFormTimer_Tick.
        /// </summary>
        private CustomUIControls.TaskbarNotifier taskbarNotifier;
        public int test;
 	    
        #endregion
        // Panels from left menu
        public enum Panels { BadgePanel_pre, BadgePanel_in, BadgePanel_out, BadgePanel_view, OverviewPanel, PreRegistrationsOverviewPanel, InRegistrationsOverviewPanel, OutRegistrationsOverviewPanel, AllRegistrationsOverviewPanel, HostPanel, HostListPanel, GuestListPanel, GuestCategoryPanel, ResourcePanel, CardTypePanel, LocationPanel, ConfigPanel, CompaniesPanel }
        /// <summary>
        /// Last registration mode shown on the badge panel, one of the four BadgePanel values;
        /// Escape returns here from the host or guest list. Until a badge panel has been shown, it
        /// holds the enum's first value, BadgePanel_pre.
        /// </summary>
        private Panels aLastPanel;
        private System.Windows.Forms.LinkLabel linkLocations;
        private StatusControl statusControl1;
        private LinkLabel importLink;
        private LinkLabel companies_linkLabel;
        /// <summary>
        /// Persisted system settings created in the constructor. Its IsConfigured flag gates the
        /// sample-data question, and its Password decides whether configuration fields start
        /// editable.
        /// </summary>
        private SystemConfig sysConfig;

        #region constructor
        /// <summary>
        /// Runs the whole startup in a fixed order: configuration, UI culture, designer controls,
        /// first-run sample data, login, license banner, database upgrade, content panels, scanner
        /// and timer. A throw from here aborts startup before Application.Run. Main reports it
        /// unless the message is "LUKKER".
        /// </summary>
        public Form1()
        {

            try
            {
                System.Environment.OSVersion.ToString();            
            }
            catch (Exception ex)
            {
                CLogger.error("Can't get os version  :  "  + ex.Message);
            }
            // Configuration errors are only remembered here. The matching dialogs appear further
            // down, once the UI culture has been set, so their translated text uses the configured
            // language.
            bool wMissingLicenseKey = false;
            bool wCantLocateDatabase = false;            
            try
            {

                // Read config
                ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Client);                
            }
            catch (LicenseKeyException ex)
            {
                CLogger.error("Error reading license key : " + ex.Message);
                wMissingLicenseKey = true;                
            }
            catch (DatabaseException ex)
            {
                CLogger.error("Database exception : " + ex.Message);
                wCantLocateDatabase = true;
            }
            catch (DatabaseLoginError ex)
            {
                // A database login error is only logged; startup carries on to the login dialog
                // further down.
                CLogger.error("Mainform exception : " + ex.Message);
            }
            catch (DatabaseNotUpToDateException)
            {
                CLogger.error("Database not upto date");
                if (CTools.CheckForDatabaseUpdate(sysConfig) == true)
                {
                    QuestionPanel wQuestionForm = new QuestionPanel("You are required to run an update on your database - to you want to resume updating database?", ICON.QUESTION);
                    QuestionPanel wPasswordForm = new QuestionPanel("", ICON.QUESTION);
                    if (wQuestionForm.ShowDialog() == DialogResult.No)
                    {
                        // Declining the update ends startup. A throw inside one catch clause is
                        // not handled by the sibling catch clauses of the same try, so this
                        // exception leaves the constructor directly and Main treats it as a quiet
                        // exit.
                        throw new Exception("LUKKER");
                    }
                    else
                    {
                        string wError = CTools.CheckAndUpdateDatabase(sysConfig);
                        // An empty string from CheckAndUpdateDatabase means the upgrade succeeded.
                        // Any other text is an error message, shown to the user before startup
                        // ends.
                        if (wError != string.Empty)
                        {
                            MessageForm wErrorForm = new MessageForm(wError, ICON.ERROR);
                            wErrorForm.ShowDialog();
                            throw new Exception("LUKKER");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other configuration failure is logged and shown in a dialog, but startup
                // continues.
                CLogger.error("Mainform exception : " + ex.Message);
                MessageForm wErrorForm = new MessageForm(ex.Message, ICON.ERROR);
                wErrorForm.ShowDialog();
            }


            // Creating the controller for loading data into database
            DomainDataController wDomainDataController = new DomainDataController();
                                    
            // set advanced culture
            Thread.CurrentThread.CurrentUICulture = ConfigurationController.applicationCulture;
            // Only one catch clause runs per try, so at most one of these two dialogs is shown.
            // Startup continues after either of them.
            if (wMissingLicenseKey == true)
            {
                MessageForm wMessageForm = new MessageForm(CTools.getTranslation("msg_license_notvalid"), ICON.ERROR);
                wMessageForm.ShowDialog();
            }

            if (wCantLocateDatabase == true)
            {
                MessageForm wMessageForm = new MessageForm(CTools.getTranslation("msg_cant_locate_database"), ICON.ERROR);
                wMessageForm.ShowDialog();
            }
            // Designer controls exist only after this call. The lines after it replace the
            // designer's fixed panel titles with translated ones.
            InitializeComponent();
            quickPanel.TitleText = CTools.getTranslation("std_menu_registration");
            overviewPanel.TitleText = CTools.getTranslation("std_menu_overview");
            piePanel.TitleText = CTools.getTranslation("std_menu_status");
            setupPanel.TitleText = CTools.getTranslation("std_menu_configuration");
            helpPanel.TitleText = CTools.getTranslation("std_menu_help");

            // Questioning for using default database
            try
            {
                sysConfig = new SystemConfig();
                // Runs only on the first start. IsConfigured is set and saved whichever answer is
                // given, so once saving succeeds the sample-data question is not asked again.
                if (!sysConfig.IsConfigured)
                {
                    QuestionPanel wQuestionForm = new QuestionPanel("Do you want to prepare the database with some sample data?", ICON.QUESTION);
                    if (wQuestionForm.ShowDialog() == DialogResult.Yes)
                    {
                        CLogger.debug("Preparing demo data");
                        wDomainDataController.prepareDemoDatabase();
                        CLogger.debug("Done preparing demo data");
                    }
                    sysConfig.IsConfigured = true;
                    sysConfig.saveConfiguration();
                }
            }
            catch (Exception ex)
            {
                // Failures while preparing sample data or saving the setting are logged only;
                // startup goes on.
                CLogger.error("Error preparing demo data [" + ex.Message + "]");
            }

            // Login
            try
            {
                LoginForm = new LoginFrm();
                // ShowDialog blocks until the login dialog closes. The logged-in flag it leaves in
                // the client configuration decides whether startup continues.
                LoginForm.ShowDialog(this);
                if (ConfigurationController.clientConfig.aLoggedin == false)
                {
                    throw new Exception("LUKKER");
                }
            }
            catch (Exception ex1)
            {
                CLogger.error("Error showing login form : " + ex1.Message);
                // Every failure in the login step, a declined login included, is turned into a
                // fresh "LUKKER" exception, so Main ends the program without an error report.
                throw new Exception("LUKKER");
            }

            // Free and unregistered licenses get the banner. All five menu panels move 100 pixels
            // down, and the banner panel is placed 8 pixels from the top, above them.
            if (ConfigurationController.license.IsFree == true || ConfigurationController.license.IsUnregistered == true)
            {
                quickPanel.Top += 100;
                overviewPanel.Top += 100;
                piePanel.Top += 100;
                setupPanel.Top += 100;
                helpPanel.Top += 100;

                commercialPNL.Visible = true;
                commercialPNL.Top = 8;
                webBrowser1.Visible = true; 

                // Unregistered and free licenses differ only in the flag passed to the link
                // builder and to the license dialog. In both cases the dialog is shown modally
                // before startup goes on.
                if (ConfigurationController.license.IsUnregistered == true)
                {
                    webBrowser1.Navigate(Tools.GetWebLicensLink(Tools.PAGELICENSTYPE.buy, false));
                    MessageLicensForm wLicensInfo = new MessageLicensForm(10, Tools.GetWebLicensLink(Tools.PAGELICENSTYPE.buy_desc, false), false);
                    wLicensInfo.ShowDialog();
                }
                else 
                {
                    webBrowser1.Navigate(Tools.GetWebLicensLink(Tools.PAGELICENSTYPE.buy, true));
                    MessageLicensForm wLicensInfo = new MessageLicensForm(10, Tools.GetWebLicensLink(Tools.PAGELICENSTYPE.buy_desc, true), true);
                    wLicensInfo.ShowDialog();              
                }
            }

            // A user id of zero, or a database that does not answer, ends startup quietly even
            // after a successful login dialog.
            if (ConfigurationController.clientConfig.UserId == 0 || !wDomainDataController.isDatabaseAlive())
            {
                CLogger.error("Error showing login form - database not alive");
                throw new Exception("LUKKER");
            }

            //SplashScreen

            SplashScreen.SplashScreen.ShowSplashScreen();
            // DoEvents lets the splash screen paint before the slow steps below run on the same
            // thread.
            Application.DoEvents();

            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_update_database"));
            // Checked again after login, now with sysConfig created. The same rule applies:
            // declining, or any error text from the upgrade, ends startup.
            if (CTools.CheckForDatabaseUpdate(sysConfig) == true)
            {
                QuestionPanel wQuestionForm = new QuestionPanel("You are required to run an update on your database - to you want to resume updating database?", ICON.QUESTION);
                if (wQuestionForm.ShowDialog() == DialogResult.No)
                {
                    throw new Exception("LUKKER");
                }
                else
                {
                    string wError = CTools.CheckAndUpdateDatabase(sysConfig);
                    if (wError != string.Empty)
                    {
                        MessageForm wErrorForm = new MessageForm(wError, ICON.ERROR);
                        wErrorForm.ShowDialog();
                        throw new Exception("LUKKER");
                    }
                }
            }

            // Initialize badgepanel
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_badgepanel"));
            try
            {
                // An error while reading the host or the license leaves the window title
                // unchanged; the empty catch below drops it.
                CHost wHost = wDomainDataController.getHost(ConfigurationController.clientConfig.UserId);
                if (ConfigurationController.license.IsValid == true)
                {
                    // With a valid license, the designer title gets a space, the logged-in host's
                    // full name, a space and the license text appended. Otherwise the whole title
                    // is replaced.
                    this.Text = this.Text + " " + wHost.Fullname() + " " + ConfigurationController.license.LicensText();
                }
                else 
                {
                    this.Text = "NOT REGISTERED";
                }
                CLogger.debug("License read : " + this.Text);
            }
            catch (Exception ex2)
            {
            }



            // Initialize notification window
            taskbarNotifier = new CustomUIControls.TaskbarNotifier();
            // Bitmap(Type, string) loads an embedded resource looked up in the namespace of this
            // form's type, so both bitmaps must be compiled into the assembly under that
            // namespace.
            taskbarNotifier.SetBackgroundBitmap(new Bitmap(GetType(), "skin.bmp"), Color.FromArgb(255, 0, 0));
            taskbarNotifier.SetCloseBitmap(new Bitmap(GetType(), "close.bmp"), Color.FromArgb(255, 0, 255), new Point(127, 8));
            taskbarNotifier.TitleRectangle = new Rectangle(43, 1, 70, 25);
            taskbarNotifier.ContentRectangle = new Rectangle(3, 28, 140, 75);
            // All three click handlers are empty, so clicking the pop-up does nothing here beyond
            // the notifier's own behavior.
            taskbarNotifier.TitleClick += new EventHandler(TitleClick);
            taskbarNotifier.ContentClick += new EventHandler(ContentClick);
            taskbarNotifier.CloseClick += new EventHandler(CloseClick);            

            // Initialize registrationpanel
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_registrationpanel"));
            // Each content panel receives this form, the shared location and size, and anchoring
            // on all four sides. Every panel is added to Controls once and stays there; later only
            // its Visible property changes.
            badgePanel1 = new badgePanel(this);
            badgePanel1.Location = vLayerPosition;
            badgePanel1.Size = vLayerSize;
            badgePanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(badgePanel1);

            // Initialize overviewpanel - outregistered guests
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_fetching_checkedout"));			
            outRegistrationsOverPanel1 = new OutRegistrationsOverPanel(this);
            outRegistrationsOverPanel1.Location = vLayerPosition;
            outRegistrationsOverPanel1.Size = vLayerSize;
            outRegistrationsOverPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(outRegistrationsOverPanel1);

            // Initialize overviewpanel - preregistered guests	
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_fetching_preregistrations"));
            preRegistrationsOverPanel1 = new TestCtrl.panels.preRegistrationsOverPanel(this);
            preRegistrationsOverPanel1.Location = vLayerPosition;
            preRegistrationsOverPanel1.Size = vLayerSize;
            preRegistrationsOverPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(preRegistrationsOverPanel1);

            // Initialize overviewpanel - inregistered guests            
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_fetching_checkedin"));
            inRegistrationsOverPanel1 = new TestCtrl.panels.InRegistrationsOverPanel(this);
            inRegistrationsOverPanel1.Location = vLayerPosition;
            inRegistrationsOverPanel1.Size = vLayerSize;
            inRegistrationsOverPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(inRegistrationsOverPanel1);

            // Initialize overviewpanel - all guests            
	        SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_allregistrations"));
            allRegistrationsOverPanel1 = new TestCtrl.panels.allRegistrationsOverviewPanel(this);
            allRegistrationsOverPanel1.Location = vLayerPosition;
            allRegistrationsOverPanel1.Size = vLayerSize;
            allRegistrationsOverPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(allRegistrationsOverPanel1);

            // Initialize guestCategoryPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_guestcategories"));
            guestCategoryPanel1 = new TestCtrl.panels.guestCategoryPanel(this);
            guestCategoryPanel1.Location = vLayerPosition;
            guestCategoryPanel1.Size = vLayerSize;
            guestCategoryPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(guestCategoryPanel1);

            // Initialize locationPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_locations"));
            locationPanel1 = new locationPanel(this);
            locationPanel1.Location = vLayerPosition;
            locationPanel1.Size = vLayerSize;
            locationPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(locationPanel1);

            // Initialize hostlistPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_hosts"));
            hostListPanel1 = new hostListPanel(this);
            hostListPanel1.Location = vLayerPosition;
            hostListPanel1.Size = vLayerSize;
            hostListPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(hostListPanel1);

            // Initialize guestListPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_guests"));
            guestListPanel1 = new guestListPanel(this);
            guestListPanel1.Location = vLayerPosition;
            guestListPanel1.Size = vLayerSize;
            guestListPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(guestListPanel1);

            // Initialize resourceListPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_resources"));
            resourceListPanel1 = new TestCtrl.panels.resourceListPanel(this);
            resourceListPanel1.Location = vLayerPosition;
            resourceListPanel1.Size = vLayerSize;
            resourceListPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(resourceListPanel1);

            // Initialize CardTypesPanel
            SplashScreen.SplashScreen.SetStatus(CTools.getTranslation("msg_ini_cardtypes"));
            cardTypePanel1 = new cardTypePanel(this);
            cardTypePanel1.Location = vLayerPosition;
            cardTypePanel1.Size = vLayerSize;
            cardTypePanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(cardTypePanel1);

            // Initialize CompaniesPanel
            companiesPanel1 = new TestCtrl.panels.CompaniesPanel(this);
            companiesPanel1.Location = vLayerPosition;
            companiesPanel1.Size = vLayerSize;
            companiesPanel1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            Controls.Add(companiesPanel1);

            // Close closed panels
            setupPanel.PanelState = Salamander.Windows.Forms.PanelState.Closed;
            // Closing these panels fires their PanelStateChanged handlers. Those handlers grow the
            // form only when a panel is opened, so the window height is not changed here.
            helpPanel.PanelState = Salamander.Windows.Forms.PanelState.Closed;

            // Show start panel
            showPanel(Panels.InRegistrationsOverviewPanel);

            // Setup badgepanelhandlers
            badgePanel.ShowHostList += new ShowHostListHandler(ShowHostList_Handler);
            // These events are subscribed on the badgePanel type, not on the badgePanel1 instance,
            // so they are static events. Each handler receives the raising panel as its argument.
            badgePanel.ShowGuestList += new ShowGuestListHandler(ShowGuestList_Handler);

            // Make the links (or rather the labels at least) to be tabstops
            helpLink.TabStop = false;
            // The designer sets TabStop to true on these links. Setting it to false here keeps all
            // of them out of the Tab order.
            buyLink.TabStop = false; 
            aboutLink.TabStop = false;
            cardTypeLink.TabStop = false;
            linkResource.TabStop = false;
            configLink.TabStop = false;
            guestLink.TabStop = false;
            guestCategoriesLink.TabStop = false;
            BtshowHost.TabStop = false;
            allRegistrationsLink.TabStop = false;
            preRegistrationOverviewLink.TabStop = false;
            outRegistrationOverviewLink.TabStop = false;
            inRegistrationOverviewLink.TabStop = false;
            preRegistrationLink.TabStop = false;
            outRegistrationLink.TabStop = false;
            inregistrationLink.TabStop = false;
            linkLabel6.TabStop = false;
            companies_linkLabel.TabStop = false;

            // Barcode capture starts only when the client configuration enables it and the license
            // includes the scanner feature. Scans then arrive in HandleScannerEvent, which copes
            // with being called off the UI thread.
            if (ConfigurationController.clientConfig.ScannerEnabled == true)
            {
                if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.BarcodeScannerSupport))
                    ScannerModule.Capture.start(new ScannerModule.Capture.ProcessScannerEvent(HandleScannerEvent));
                else
                    MessageBox.Show("Barcode scanner support requires talleRel Visitor Enterprise");
            }
            SplashScreen.SplashScreen.CloseForm();

            // activate update timer
            if (ConfigurationController.clientConfig.DataUpdateFrequency > 0)
            {
                // The frequency is configured in seconds and converted to milliseconds, so 30
                // gives 30000 ms. A frequency of 0 or less leaves automatic refresh off.
                updateFormTimer.Enabled = true;
                updateFormTimer.Interval = ConfigurationController.clientConfig.DataUpdateFrequency * 1000;
            }
            else
            {
                updateFormTimer.Enabled = false;
            }

            // Fills the status pie once right away instead of waiting for the first timer tick.
            updatePie();

            // Fields start editable unless the license has the settings-password feature and a
            // password is set. setReadWriteForFields then pushes that flag to the five setup
            // panels.
            if (ConfigurationController.license.FeatureEnabled(CLicense.Feature.SettingsPassword))
            {
                if (sysConfig.Password == string.Empty)
                {
                    ConfigurationController.clientConfig.aFieldsEnabled = true;
                }
                else
                {
                    ConfigurationController.clientConfig.aFieldsEnabled = false;
                }
            }
            else
            {
                ConfigurationController.clientConfig.aFieldsEnabled = true;
            }
            setReadWriteForFields();

        }

        private void CloseClick(object obj, EventArgs ea)
        {
        }

        private void TitleClick(object obj, EventArgs ea)
        {
        }

        private void ContentClick(object obj, EventArgs ea)
        {
        }


        /// <summary>
        /// base.OnKeyDown is not called, so the form's KeyDown event is not raised. Keyboard
        /// shortcuts are handled in PreFilterMessage instead.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs AArgs)
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The component container owns the refresh timer, so disposing it also releases the timer.
        /// base.Dispose then releases the child controls.
        /// </summary>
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
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.collapsiblePanelBar1 = new Salamander.Windows.Forms.CollapsiblePanelBar();
            this.commercialPNL = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.helpPanel = new Salamander.Windows.Forms.CollapsiblePanel();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            this.buyLink = new System.Windows.Forms.LinkLabel();
            this.aboutLink = new System.Windows.Forms.LinkLabel();
            this.setupPanel = new Salamander.Windows.Forms.CollapsiblePanel();
            this.companies_linkLabel = new System.Windows.Forms.LinkLabel();
            this.linkLocations = new System.Windows.Forms.LinkLabel();
            this.cardTypeLink = new System.Windows.Forms.LinkLabel();
            this.linkResource = new System.Windows.Forms.LinkLabel();
            this.configLink = new System.Windows.Forms.LinkLabel();
            this.guestLink = new System.Windows.Forms.LinkLabel();
            this.guestCategoriesLink = new System.Windows.Forms.LinkLabel();
            this.BtshowHost = new System.Windows.Forms.LinkLabel();
            this.piePanel = new Salamander.Windows.Forms.CollapsiblePanel();
            this.statusControl1 = new StatusControl();
            this.overviewPanel = new Salamander.Windows.Forms.CollapsiblePanel();
            this.allRegistrationsLink = new System.Windows.Forms.LinkLabel();
            this.preRegistrationOverviewLink = new System.Windows.Forms.LinkLabel();
            this.outRegistrationOverviewLink = new System.Windows.Forms.LinkLabel();
            this.inRegistrationOverviewLink = new System.Windows.Forms.LinkLabel();
            this.quickPanel = new Salamander.Windows.Forms.CollapsiblePanel();
            this.importLink = new System.Windows.Forms.LinkLabel();
            this.preRegistrationLink = new System.Windows.Forms.LinkLabel();
            this.outRegistrationLink = new System.Windows.Forms.LinkLabel();
            this.inregistrationLink = new System.Windows.Forms.LinkLabel();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.updateFormTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelBar1)).BeginInit();
            this.collapsiblePanelBar1.SuspendLayout();
            this.commercialPNL.SuspendLayout();
            this.helpPanel.SuspendLayout();
            this.setupPanel.SuspendLayout();
            this.piePanel.SuspendLayout();
            this.overviewPanel.SuspendLayout();
            this.quickPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // collapsiblePanelBar1
            // 
            resources.ApplyResources(this.collapsiblePanelBar1, "collapsiblePanelBar1");
            this.collapsiblePanelBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(146)))), ((int)(((byte)(197)))));
            this.collapsiblePanelBar1.Border = 8;
            this.collapsiblePanelBar1.Controls.Add(this.commercialPNL);
            this.collapsiblePanelBar1.Controls.Add(this.helpPanel);
            this.collapsiblePanelBar1.Controls.Add(this.setupPanel);
            this.collapsiblePanelBar1.Controls.Add(this.piePanel);
            this.collapsiblePanelBar1.Controls.Add(this.overviewPanel);
            this.collapsiblePanelBar1.Controls.Add(this.quickPanel);
            this.collapsiblePanelBar1.Name = "collapsiblePanelBar1";
            this.collapsiblePanelBar1.Spacing = 8;
            // 
            // commercialPNL
            // 
            this.commercialPNL.Controls.Add(this.webBrowser1);
            resources.ApplyResources(this.commercialPNL, "commercialPNL");
            this.commercialPNL.Name = "commercialPNL";
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // helpPanel
            // 
            resources.ApplyResources(this.helpPanel, "helpPanel");
            this.helpPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.helpPanel.Controls.Add(this.helpLink);
            this.helpPanel.Controls.Add(this.buyLink);
            this.helpPanel.Controls.Add(this.aboutLink);
            this.helpPanel.EndColour = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(212)))), ((int)(((byte)(247)))));
            this.helpPanel.Image = null;
            this.helpPanel.Name = "helpPanel";
            this.helpPanel.PanelState = Salamander.Windows.Forms.PanelState.Opened;
            this.helpPanel.StartColour = System.Drawing.Color.White;
            this.helpPanel.TitleFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpPanel.TitleFontColour = System.Drawing.Color.Navy;
            this.helpPanel.TitleText = "Hjælp";
            this.helpPanel.PanelStateChanged += new Salamander.Windows.Forms.PanelStateChangedEventHandler(this.helpPanel_PanelStateChanged);
            // 
            // helpLink
            // 
            resources.ApplyResources(this.helpLink, "helpLink");
            this.helpLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.helpLink.Name = "helpLink";
            this.helpLink.TabStop = true;
            this.helpLink.UseCompatibleTextRendering = true;
            this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLink_LinkClicked);
            // 
            // buyLink
            // 
            resources.ApplyResources(this.buyLink, "buyLink");
            this.buyLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.buyLink.Name = "buyLink";
            this.buyLink.TabStop = true;
            this.buyLink.UseCompatibleTextRendering = true;
            this.buyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.buyLink_LinkClicked);
            // 
            // aboutLink
            // 
            resources.ApplyResources(this.aboutLink, "aboutLink");
            this.aboutLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.aboutLink.Name = "aboutLink";
            this.aboutLink.TabStop = true;
            this.aboutLink.UseCompatibleTextRendering = true;
            this.aboutLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.aboutLink_LinkClicked);
            // 
            // setupPanel
            // 
            resources.ApplyResources(this.setupPanel, "setupPanel");
            this.setupPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.setupPanel.Controls.Add(this.companies_linkLabel);
            this.setupPanel.Controls.Add(this.linkLocations);
            this.setupPanel.Controls.Add(this.cardTypeLink);
            this.setupPanel.Controls.Add(this.linkResource);
            this.setupPanel.Controls.Add(this.configLink);
            this.setupPanel.Controls.Add(this.guestLink);
            this.setupPanel.Controls.Add(this.guestCategoriesLink);
            this.setupPanel.Controls.Add(this.BtshowHost);
            this.setupPanel.EndColour = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(212)))), ((int)(((byte)(247)))));
            this.setupPanel.Image = null;
            this.setupPanel.Name = "setupPanel";
            this.setupPanel.PanelState = Salamander.Windows.Forms.PanelState.Opened;
            this.setupPanel.StartColour = System.Drawing.Color.White;
            this.setupPanel.TitleFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setupPanel.TitleFontColour = System.Drawing.Color.Navy;
            this.setupPanel.TitleText = "Konfiguration";
            this.setupPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.piePanel_Paint);
            this.setupPanel.PanelStateChanged += new Salamander.Windows.Forms.PanelStateChangedEventHandler(this.setupPanel_PanelStateChanged);
            // 
            // companies_linkLabel
            // 
            resources.ApplyResources(this.companies_linkLabel, "companies_linkLabel");
            this.companies_linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.companies_linkLabel.Name = "companies_linkLabel";
            this.companies_linkLabel.TabStop = true;
            this.companies_linkLabel.UseCompatibleTextRendering = true;
            this.companies_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Companies_LinkClicked);
            // 
            // linkLocations
            // 
            resources.ApplyResources(this.linkLocations, "linkLocations");
            this.linkLocations.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLocations.Name = "linkLocations";
            this.linkLocations.TabStop = true;
            this.linkLocations.UseCompatibleTextRendering = true;
            this.linkLocations.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLocations_LinkClicked);
            // 
            // cardTypeLink
            // 
            resources.ApplyResources(this.cardTypeLink, "cardTypeLink");
            this.cardTypeLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.cardTypeLink.Name = "cardTypeLink";
            this.cardTypeLink.TabStop = true;
            this.cardTypeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cardTypeLink_LinkClicked);
            // 
            // linkResource
            // 
            resources.ApplyResources(this.linkResource, "linkResource");
            this.linkResource.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkResource.Name = "linkResource";
            this.linkResource.TabStop = true;
            this.linkResource.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkResource_LinkClicked);
            // 
            // configLink
            // 
            resources.ApplyResources(this.configLink, "configLink");
            this.configLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.configLink.Name = "configLink";
            this.configLink.TabStop = true;
            this.configLink.UseCompatibleTextRendering = true;
            this.configLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // guestLink
            // 
            resources.ApplyResources(this.guestLink, "guestLink");
            this.guestLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.guestLink.Name = "guestLink";
            this.guestLink.TabStop = true;
            this.guestLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.guestLink_LinkClicked);
            // 
            // guestCategoriesLink
            // 
            resources.ApplyResources(this.guestCategoriesLink, "guestCategoriesLink");
            this.guestCategoriesLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.guestCategoriesLink.Name = "guestCategoriesLink";
            this.guestCategoriesLink.TabStop = true;
            this.guestCategoriesLink.UseCompatibleTextRendering = true;
            this.guestCategoriesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btGuestCategories_LinkClicked);
            // 
            // BtshowHost
            // 
            resources.ApplyResources(this.BtshowHost, "BtshowHost");
            this.BtshowHost.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.BtshowHost.Name = "BtshowHost";
            this.BtshowHost.TabStop = true;
            this.BtshowHost.UseCompatibleTextRendering = true;
            this.BtshowHost.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // piePanel
            // 
            resources.ApplyResources(this.piePanel, "piePanel");
            this.piePanel.BackColor = System.Drawing.Color.AliceBlue;
            this.piePanel.Controls.Add(this.statusControl1);
            this.piePanel.EndColour = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(212)))), ((int)(((byte)(247)))));
            this.piePanel.Image = null;
            this.piePanel.Name = "piePanel";
            this.piePanel.PanelState = Salamander.Windows.Forms.PanelState.Opened;
            this.piePanel.StartColour = System.Drawing.Color.White;
            this.piePanel.TitleFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.piePanel.TitleFontColour = System.Drawing.Color.Navy;
            this.piePanel.TitleText = "Status i dag";
            // 
            // statusControl1
            // 
            resources.ApplyResources(this.statusControl1, "statusControl1");
            this.statusControl1.Name = "statusControl1";
            // 
            // overviewPanel
            // 
            resources.ApplyResources(this.overviewPanel, "overviewPanel");
            this.overviewPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.overviewPanel.Controls.Add(this.allRegistrationsLink);
            this.overviewPanel.Controls.Add(this.preRegistrationOverviewLink);
            this.overviewPanel.Controls.Add(this.outRegistrationOverviewLink);
            this.overviewPanel.Controls.Add(this.inRegistrationOverviewLink);
            this.overviewPanel.EndColour = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(212)))), ((int)(((byte)(247)))));
            this.overviewPanel.Image = null;
            this.overviewPanel.Name = "overviewPanel";
            this.overviewPanel.PanelState = Salamander.Windows.Forms.PanelState.Opened;
            this.overviewPanel.StartColour = System.Drawing.Color.White;
            this.overviewPanel.TitleFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.overviewPanel.TitleFontColour = System.Drawing.Color.Navy;
            this.overviewPanel.TitleText = "Overblik";
            // 
            // allRegistrationsLink
            // 
            resources.ApplyResources(this.allRegistrationsLink, "allRegistrationsLink");
            this.allRegistrationsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.allRegistrationsLink.Name = "allRegistrationsLink";
            this.allRegistrationsLink.TabStop = true;
            this.allRegistrationsLink.UseCompatibleTextRendering = true;
            this.allRegistrationsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.allRegistrationsLink_LinkClicked);
            // 
            // preRegistrationOverviewLink
            // 
            resources.ApplyResources(this.preRegistrationOverviewLink, "preRegistrationOverviewLink");
            this.preRegistrationOverviewLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.preRegistrationOverviewLink.Name = "preRegistrationOverviewLink";
            this.preRegistrationOverviewLink.TabStop = true;
            this.preRegistrationOverviewLink.UseCompatibleTextRendering = true;
            this.preRegistrationOverviewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.preRegistrationOverviewLink_LinkClicked);
            // 
            // outRegistrationOverviewLink
            // 
            resources.ApplyResources(this.outRegistrationOverviewLink, "outRegistrationOverviewLink");
            this.outRegistrationOverviewLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.outRegistrationOverviewLink.Name = "outRegistrationOverviewLink";
            this.outRegistrationOverviewLink.TabStop = true;
            this.outRegistrationOverviewLink.UseCompatibleTextRendering = true;
            this.outRegistrationOverviewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.outRegistrationOverviewLink_LinkClicked);
            // 
            // inRegistrationOverviewLink
            // 
            resources.ApplyResources(this.inRegistrationOverviewLink, "inRegistrationOverviewLink");
            this.inRegistrationOverviewLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.inRegistrationOverviewLink.Name = "inRegistrationOverviewLink";
            this.inRegistrationOverviewLink.TabStop = true;
            this.inRegistrationOverviewLink.UseCompatibleTextRendering = true;
            this.inRegistrationOverviewLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overviewLink_LinkClicked);
            // 
            // quickPanel
            // 
            resources.ApplyResources(this.quickPanel, "quickPanel");
            this.quickPanel.BackColor = System.Drawing.Color.AliceBlue;
            this.quickPanel.Controls.Add(this.importLink);
            this.quickPanel.Controls.Add(this.preRegistrationLink);
            this.quickPanel.Controls.Add(this.outRegistrationLink);
            this.quickPanel.Controls.Add(this.inregistrationLink);
            this.quickPanel.EndColour = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(212)))), ((int)(((byte)(247)))));
            this.quickPanel.Image = null;
            this.quickPanel.Name = "quickPanel";
            this.quickPanel.PanelState = Salamander.Windows.Forms.PanelState.Opened;
            this.quickPanel.StartColour = System.Drawing.Color.White;
            this.quickPanel.TitleFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quickPanel.TitleFontColour = System.Drawing.Color.Navy;
            this.quickPanel.TitleText = "Registration";
            // 
            // importLink
            // 
            resources.ApplyResources(this.importLink, "importLink");
            this.importLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.importLink.Name = "importLink";
            this.importLink.TabStop = true;
            this.importLink.UseCompatibleTextRendering = true;
            this.importLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.importLink_LinkClicked);
            // 
            // preRegistrationLink
            // 
            resources.ApplyResources(this.preRegistrationLink, "preRegistrationLink");
            this.preRegistrationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.preRegistrationLink.Name = "preRegistrationLink";
            this.preRegistrationLink.TabStop = true;
            this.preRegistrationLink.UseCompatibleTextRendering = true;
            this.preRegistrationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.preRegistrationLink_LinkClicked);
            // 
            // outRegistrationLink
            // 
            resources.ApplyResources(this.outRegistrationLink, "outRegistrationLink");
            this.outRegistrationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.outRegistrationLink.Name = "outRegistrationLink";
            this.outRegistrationLink.TabStop = true;
            this.outRegistrationLink.UseCompatibleTextRendering = true;
            this.outRegistrationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.outRegistrationLink_LinkClicked);
            // 
            // inregistrationLink
            // 
            resources.ApplyResources(this.inregistrationLink, "inregistrationLink");
            this.inregistrationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.inregistrationLink.Name = "inregistrationLink";
            this.inregistrationLink.TabStop = true;
            this.inregistrationLink.UseCompatibleTextRendering = true;
            this.inregistrationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.inregistrationLink_LinkClicked);
            // 
            // linkLabel6
            // 
            resources.ApplyResources(this.linkLabel6, "linkLabel6");
            this.linkLabel6.Name = "linkLabel6";
            // 
            // updateFormTimer
            // 
            this.updateFormTimer.Interval = 1000;
            this.updateFormTimer.Tick += new System.EventHandler(this.updateFormTimer_Tick);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Controls.Add(this.collapsiblePanelBar1);
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.collapsiblePanelBar1)).EndInit();
            this.collapsiblePanelBar1.ResumeLayout(false);
            this.commercialPNL.ResumeLayout(false);
            this.helpPanel.ResumeLayout(false);
            this.setupPanel.ResumeLayout(false);
            this.piePanel.ResumeLayout(false);
            this.overviewPanel.ResumeLayout(false);
            this.quickPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Initialization
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // ThrowException makes UI-thread exceptions leave Application.Run instead of opening
            // the standard error dialog, so the catch clauses below see them.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // Allow only one user to run the application
            long AlreadyRunning = AlreadyRunningChecker.GetSameNameProcess(false);
            // First check, with false. A nonzero result is reported to the user as a run by
            // another user, written to the Windows Application event log and to the log file, and
            // then the process ends.
            if (AlreadyRunning != 0)
            {
                MessageBox.Show("This application is already being run by another user.",
                    "talleRel Visitor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Log to eventlog as well.
                EventLog wEventLog = new EventLog("Application", System.Environment.MachineName,
                    "talleRel Visitor");
                wEventLog.WriteEntry("Multiple user execution was attempted. User was notified and application terminated.",
                    EventLogEntryType.Information);
                CLogger.error("Multiple user execution was attempted. User was notified and application terminated.");
                return;
            }

            // Second check, with true. A nonzero result is handed to ActivateProcessMainWindow to
            // bring the existing window forward, and this process ends without a message.
            AlreadyRunning = AlreadyRunningChecker.GetSameNameProcess(true);
            if (AlreadyRunning != 0)
            {
                AlreadyRunningChecker.ActivateProcessMainWindow(AlreadyRunning);
                return;
            }

            Form1 wForm1 = null;
            try
            {
                // The constructor does all the startup work, so most startup failures surface here
                // rather than inside Application.Run.
                wForm1 = new Form1();
                Application.Run(wForm1);
            }
            catch (DatabaseException ex)
            {
                // Database errors that escape startup or the message loop get a localized text
                // from the CustomMessages resources, then a blank line, then the original message
                // in brackets.
                System.Resources.ResourceManager wResourceManager = new System.Resources.ResourceManager("TestCtrl.panels.CustomMessages", System.Reflection.Assembly.GetExecutingAssembly());
                string wErrorMessage = wResourceManager.GetString("std_database_error") + System.Environment.NewLine + System.Environment.NewLine + "[" + ex.Message + "]";
                MessageBox.Show(wErrorMessage);
                CLogger.error(wErrorMessage);
            }
            catch (Exception ex)
            {
                // "LUKKER" is the quiet-exit marker and is dropped without a message. Any other
                // exception is written to the event log under the source "Application Error" with
                // event id 1000, logged, and rethrown, ending the process unhandled.
                if (ex.Message != "LUKKER")
                {
                    string wErrorMessage = string.Format("Error executing application: '{0}'", ex.Message);
                    wErrorMessage = wErrorMessage + System.Environment.NewLine + "Details : " + ex.StackTrace;
                    string shutDownInfo = string.Format("Unexpected exception in talleRel Visitor Application:{0}({1}){0}{2}", System.Environment.NewLine, ex.GetType().Name, ex.Message);
                    System.Diagnostics.EventLog.WriteEntry("Application Error", shutDownInfo, System.Diagnostics.EventLogEntryType.Error, 1000);
                    CLogger.error("Shutdown footmark: " + shutDownInfo);
                    throw;
                }
            }
            finally
            {
                // Capture is stopped on every exit path from Main, and any error from stopping is
                // ignored.
                try
                {
                    ScannerModule.Capture.stop();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Panelmethods
        /// <summary>
        /// Single switch for the content area. It hides every panel but the requested one, bolds
        /// the menu link of the shown panel, refreshes all four overview grids, and then repeats
        /// the license checks. Exceptions are logged at debug level and swallowed, leaving whatever
        /// was already switched as it is.
        /// </summary>
        public void showPanel(Panels pPanel)
        {

            // Without an enterprise license on an MSSQL database, in-registration is refused and
            // the check-in overview is shown instead. Callers that reset the badge panel
            // afterwards, such as the F2 path, still do so.
            if (ConfigurationController.clientConfig.DBType == "MSSQL" && ConfigurationController.license.IsEnterpriseEdition == false && pPanel == Panels.BadgePanel_in)
            {
                System.Windows.Forms.MessageBox.Show(CTools.getTranslation("std_buy_mssql_license"));
                pPanel = Panels.InRegistrationsOverviewPanel;
            }

            try
            {
                System.Drawing.Font wRegularFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                System.Drawing.Font wBoldFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

                // The four badge modes share one panel, and only the in, out and pre links get
                // fonts here. So BadgePanel_view leaves all three links regular while still
                // recording itself in aLastPanel.
                if (pPanel == Panels.BadgePanel_pre || pPanel == Panels.BadgePanel_in || pPanel == Panels.BadgePanel_out || pPanel == Panels.BadgePanel_view)
                {
                    badgePanel1.Visible = true;

                    inregistrationLink.Font = (pPanel == Panels.BadgePanel_in ? wBoldFont : wRegularFont);
                    outRegistrationLink.Font = (pPanel == Panels.BadgePanel_out ? wBoldFont : wRegularFont);
                    preRegistrationLink.Font = (pPanel == Panels.BadgePanel_pre ? wBoldFont : wRegularFont);
                    aLastPanel = pPanel;
                }
                else
                {
                    // If keyboard focus is inside one of the badge panel's guest lists, it is
                    // moved to the company field before the panel is hidden.
                    if (badgePanel1.li_allguests.Focused == true)
                    {
                        badgePanel1.ActiveControl = badgePanel1.guestCompany;
                    }
                    if (badgePanel1.li_OutRegGuestNames.Focused == true)
                    {
                        badgePanel1.ActiveControl = badgePanel1.guestCompany;
                    }

                    // Ved tidligere implementation blev link_labels ikke highlightet ved guestlist panel
                    if ((pPanel != Panels.GuestListPanel) && (pPanel != Panels.HostListPanel))
                    {
                        // For the host and guest lists, the in and pre link fonts are left as they
                        // are, so the registration mode that opened the list stays bold. The out
                        // link is reset in every non-badge case.
                        inregistrationLink.Font = wRegularFont;
                        preRegistrationLink.Font = wRegularFont;
                    }
                    outRegistrationLink.Font = wRegularFont;
                    badgePanel1.Visible = false;
                }

                // All four overview grids are refreshed on every switch, visible or not, so each
                // call reloads every overview.
                inRegistrationsOverPanel1.Visible = (pPanel == Panels.InRegistrationsOverviewPanel ? true : false);
                inRegistrationsOverPanel1.updateGrid();
                outRegistrationsOverPanel1.Visible = (pPanel == Panels.OutRegistrationsOverviewPanel ? true : false);
                outRegistrationsOverPanel1.updateGrid();
                preRegistrationsOverPanel1.Visible = (pPanel == Panels.PreRegistrationsOverviewPanel ? true : false);
                preRegistrationsOverPanel1.updateGrid();
                allRegistrationsOverPanel1.Visible = (pPanel == Panels.AllRegistrationsOverviewPanel ? true : false);
                allRegistrationsOverPanel1.updateGrid();

                // At most one of these is set to true. For a badge mode all of them are false and
                // only badgePanel1 shows.
                hostListPanel1.Visible = (pPanel == Panels.HostListPanel ? true : false);
                guestListPanel1.Visible = (pPanel == Panels.GuestListPanel ? true : false);
                guestCategoryPanel1.Visible = (pPanel == Panels.GuestCategoryPanel ? true : false);
                resourceListPanel1.Visible = (pPanel == Panels.ResourcePanel ? true : false);
                cardTypePanel1.Visible = (pPanel == Panels.CardTypePanel ? true : false);
                locationPanel1.Visible = (pPanel == Panels.LocationPanel ? true : false);
                companiesPanel1.Visible = (pPanel == Panels.CompaniesPanel ? true : false);

                outRegistrationOverviewLink.Font = (pPanel == Panels.OutRegistrationsOverviewPanel ? wBoldFont : wRegularFont);
                inRegistrationOverviewLink.Font = (pPanel == Panels.InRegistrationsOverviewPanel ? wBoldFont : wRegularFont);
                preRegistrationOverviewLink.Font = (pPanel == Panels.PreRegistrationsOverviewPanel ? wBoldFont : wRegularFont);
                allRegistrationsLink.Font = (pPanel == Panels.AllRegistrationsOverviewPanel ? wBoldFont : wRegularFont);
                BtshowHost.Font = (pPanel == Panels.HostListPanel ? wBoldFont : wRegularFont); ;
                guestLink.Font = (pPanel == Panels.GuestListPanel ? wBoldFont : wRegularFont);
                guestCategoriesLink.Font = (pPanel == Panels.GuestCategoryPanel ? wBoldFont : wRegularFont);
                cardTypeLink.Font = (pPanel == Panels.CardTypePanel ? wBoldFont : wRegularFont);
                linkResource.Font = (pPanel == Panels.ResourcePanel ? wBoldFont : wRegularFont);
                linkLocations.Font = (pPanel == Panels.LocationPanel ? wBoldFont : wRegularFont);
                companies_linkLabel.Font = (pPanel == Panels.CompaniesPanel ? wBoldFont : wRegularFont);

                // These checks run on every panel switch. An invalid license, a non-local database
                // without an enterprise license, or an expired license that is still valid shows
                // its message each time the user changes panel.
                if (ConfigurationController.license.IsValid == false)
                {
                    MessageForm wMessageForm = new MessageForm(CTools.getTranslation("configuration_set_licensekey"), ICON.ERROR);
                    wMessageForm.ShowDialog();
                    CLogger.debug("License : invalid license");
                }
                if (ConfigurationController.license.IsEnterpriseEdition == false)
                {
                    if (ConfigurationController.clientConfig.DBType != "LOCAL")
                    {
                        MessageForm wMessageForm = new MessageForm(CTools.getTranslation("std_buy_mssql_license"), ICON.ERROR);
                        wMessageForm.ShowDialog();
                        CLogger.debug("License : does not allow MSSQL");
                    }
                }
                // Expiry is compared against the current local time, and the message appears only
                // while IsValid is still true.
                if (DateTime.Now > ConfigurationController.license.ExpireDate && ConfigurationController.license.IsValid == true)
                {
                    System.Windows.Forms.MessageBox.Show(CTools.getTranslation("configuration_set_licensekey"));
                    CLogger.debug("License : invalid license expired");
                }
            }
            catch (DatabaseException ex)
            {
                CLogger.debug("License database exception : " + ex.Message);
            }
            catch (Exception ex)
            {
                CLogger.debug("License general exception  : " + ex.Message);
            }
        }

        /// <summary>
        /// This method shows the precheckin panel
        /// </summary>
        public void ShowAndPreparePreCheckinPanel()
        {
            // showPanel first switches to the badge panel and records BadgePanel_pre; only then is
            // the panel's pre-registration form reset.
            showPanel(Panels.BadgePanel_pre);
            badgePanel1.resetAndShowPrePanel();
        }
        #endregion

        #region Eventhandlers
        public void EnableHelpInfo(bool pShow)
        {
        }
        /// <summary>
        /// Registered in Form1_Load, this sees messages of the application thread's message loop
        /// before they are dispatched. The low 16 bits of WParam carry the virtual-key code, so F6
        /// arrives as 0x75, which equals Keys.F6. Each check also requires WM_KEYDOWN, so other
        /// messages carrying the same code do nothing.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // Current key
            Keys wCurrentKey = (Keys)((int)m.WParam & 0xFFFF);

            // Key map: F1 pre-registration, F2 in-registration, F3 out-registration, and F5 to F8
            // the pre, in, out and all overviews. F8 also calls prepareList, as the matching menu
            // link does.
            if (wCurrentKey == Keys.F1 && m.Msg == WM_KEYDOWN)
                ShowAndPreparePreCheckinPanel();
            if (wCurrentKey == Keys.F2 && m.Msg == WM_KEYDOWN)
            {
                showPanel(Panels.BadgePanel_in);
                badgePanel1.resetAndShowInPanel();
            }
            if (wCurrentKey == Keys.F3 && m.Msg == WM_KEYDOWN)
            {
                showPanel(Panels.BadgePanel_out);
                badgePanel1.resetAndShowOutPanel();
            }
            if (wCurrentKey == Keys.F5 && m.Msg == WM_KEYDOWN)
                showPanel(Panels.PreRegistrationsOverviewPanel);
            if (wCurrentKey == Keys.F6 && m.Msg == WM_KEYDOWN)
                showPanel(Panels.InRegistrationsOverviewPanel);
            if (wCurrentKey == Keys.F7 && m.Msg == WM_KEYDOWN)
                showPanel(Panels.OutRegistrationsOverviewPanel);
            if (wCurrentKey == Keys.F8 && m.Msg == WM_KEYDOWN)
            {
                showPanel(Panels.AllRegistrationsOverviewPanel);
                allRegistrationsOverPanel1.prepareList();
            }
            if (wCurrentKey == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                // Escape acts only while the host or guest list is visible, and returns to
                // aLastPanel. If no badge mode has been shown yet, that is BadgePanel_pre.
                if ((hostListPanel1.Visible == true) || (guestListPanel1.Visible == true))
                    showPanel(aLastPanel);
            }
            if (wCurrentKey == Keys.F12 && m.Msg == WM_KEYDOWN)
            {
                // F12 opens the import dialog modally, the same as the import link.
                TestCtrl.panels.importRegistrationsForm importFrom = new TestCtrl.panels.importRegistrationsForm();
                importFrom.ShowDialog();
            }

            // Updated for key presses only.
            if (m.Msg == WM_KEYDOWN)
                aLastCharacterPressedKeyCode = (int)m.WParam & 0xFFFF;            

            // Returning false passes every key on for normal processing, shortcuts included, so a
            // function key also reaches the control that has focus.
            return false; // Do NOT discard the message 
        }
        #endregion
        #region DomainController
        #endregion
        #region Event handlerers for small frame on the upper right side of the layout
        private void Form1_Load(object sender, EventArgs e)
        {
            // The filter is added on Load, so keyboard shortcuts work only once the form has
            // loaded.
            Application.AddMessageFilter(this);
        }
        private void overviewLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.InRegistrationsOverviewPanel);
        }
        /// <summary>
        /// Raised through the static badgePanel event. It switches to the host list and fills it
        /// for selection, while the menu link instead opens the list in edit mode.
        /// </summary>
        private void ShowHostList_Handler(badgePanel pBadgePanel)
        {
            showPanel(Panels.HostListPanel);
            hostListPanel1.prepareHostList();
        }
        /// <summary>
        /// Guest list for selection. PrepareGuestList gets the panel that raised the event and
        /// false, while the menu link sets EditMode to true instead.
        /// </summary>
        private void ShowGuestList_Handler(badgePanel pBadgePanel)
        {
            showPanel(Panels.GuestListPanel);
            guestListPanel1.PrepareGuestList(pBadgePanel, false);
        }
        private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.HostListPanel);
            hostListPanel1.ShowHostListEditMode();
        }
        private void btGuestCategories_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.GuestCategoryPanel);
        }
        public void updateBadgePanelInRegGuests()
        {
            badgePanel1.updateInReggedGuests();
        }
        public void updateBadgePanelPreRegGuests()
        {
            badgePanel1.updatePreReggedGuests();
        }
        /// <summary>
        /// Refreshes all four overview grids in a fixed order. The first failure stops the rest, is
        /// logged, and is shown in a message box.
        /// </summary>
        public void updatePanel(string pPanelName)
        {
            try
            {
                inRegistrationsOverPanel1.updateGrid();
                outRegistrationsOverPanel1.updateGrid();
                preRegistrationsOverPanel1.updateGrid();
                allRegistrationsOverPanel1.updateGrid();
            }
            catch (Exception ex)
            {
                CLogger.error("Error updating panel : " + ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Event_handlers_for_filters
        /// <summary>
        /// Copies a date into the hidden overview panels only, so the visible one keeps its own
        /// value. The all-registrations overview is not given a date here.
        /// </summary>
        public void syncDateDropDown(DateTime pDateTime)
        {
            if (preRegistrationsOverPanel1.Visible == false)
                preRegistrationsOverPanel1.filterDateTime.Value = pDateTime;
            if (inRegistrationsOverPanel1.Visible == false)
                inRegistrationsOverPanel1.filterDateTime.Value = pDateTime;
            if (outRegistrationsOverPanel1.Visible == false)
                outRegistrationsOverPanel1.filterDateTime.Value = pDateTime;
        }

        /// <summary>
        /// Location ids are set as strings, so 7 becomes "7" and a drop-down selects only the entry
        /// whose value is that string. All four overviews take part, but again only the hidden
        /// ones.
        /// </summary>
        public void syncLocationDropDown(int pLocationId)
        {
            if (preRegistrationsOverPanel1.Visible == false)
                preRegistrationsOverPanel1.locationDD.SelectedValue = pLocationId.ToString();
            if (inRegistrationsOverPanel1.Visible == false)
                inRegistrationsOverPanel1.locationDD.SelectedValue = pLocationId.ToString();
            if (outRegistrationsOverPanel1.Visible == false)
                outRegistrationsOverPanel1.locationDD.SelectedValue = pLocationId.ToString();
            if (allRegistrationsOverPanel1.Visible == false)
                allRegistrationsOverPanel1.locationDD.SelectedValue = pLocationId.ToString();
        }
        #endregion

        #region Showing badges
        /// <summary>
        /// this method will show a badge from a visit - it resolves the wether the badge is alive or not
        /// </summary>
        /// <param name="pVisitId"></param>
        public void showBadgeForVisit(long pVisitId)
        {
            // The badge panel is filled with the visit before the state is checked. So even a Free
            // or unknown state, which throws NotSupportedException, leaves the panel loaded with
            // that visit.
            DomainDataController wDomainDataController = new DomainDataController();
            CVisit wVisit = wDomainDataController.getVisit(pVisitId);
            CBadge.BadgeStatus wBadgeState = wDomainDataController.getBadgeStatusForVisit(wVisit.VisitId);
            badgePanel1.updateBadgePanelForVisit(wVisit);

            switch (wBadgeState)
            {
                // Given opens the in-registration form and Used opens the out-registration form;
                // each render follows the panel switch.
                case CBadge.BadgeStatus.Given:
                    showPanel(Panels.BadgePanel_in);
                    badgePanel1.renderInRegistrationForm();
                    break;
                case CBadge.BadgeStatus.Used:
                    showPanel(Panels.BadgePanel_out);
                    badgePanel1.renderOutRegistrationForm();
                    break;
                case CBadge.BadgeStatus.Free:
                    throw new NotSupportedException("please use showBadgeForPreregistration");
                default:
                    throw new NotSupportedException("please use showBadgeForPreregistration");
            }
        }

        /// <summary>
        /// This method will show the badge as preregistered - the probability for this is close to zero
        /// </summary>
        /// <param name="pBadgeId"></param>
        /// <param name="pDay"></param>
        public void showBadgeForPreregistration(long pBadgeId, DateTime pDay)
        {
            // Unlike showBadgeForVisit, the panel is loaded, shown and rendered without checking
            // the badge state.
            badgePanel1.updatePanelToPreRegistratedBadge(pBadgeId, pDay);
            showPanel(Panels.BadgePanel_pre);
            badgePanel1.renderPreRegistrationForm();
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Opened modally with this form passed in; the visible panel does not change.
            configForm wConfigForm = new configForm(this);
            wConfigForm.ShowDialog();
        }
        private void Companies_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.CompaniesPanel); 
        }
        private void preRegistrationOverviewLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.PreRegistrationsOverviewPanel);
        }
        private void outRegistrationOverviewLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.OutRegistrationsOverviewPanel);
        }
        private void guestLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // EditMode is set before showPanel, so the guest list opened from the menu is in edit
            // mode. Selection mode comes only from the badge panel event.
            guestListPanel1.EditMode = true;
            showPanel(Panels.GuestListPanel);
        }
        private void cardTypeLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.CardTypePanel);
        }
        private void allRegistrationsLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // prepareList runs after the switch, as it does for F8. The other overview links rely
            // only on the updateGrid calls inside showPanel.
            showPanel(Panels.AllRegistrationsOverviewPanel);
            allRegistrationsOverPanel1.prepareList();
        }
        private void preRegistrationLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowAndPreparePreCheckinPanel();
        }
        private void inregistrationLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.BadgePanel_in);
            badgePanel1.resetAndShowInPanel();
        }
        /// <summary>
        /// Shows and prepares the out-registration panel
        /// </summary>
        private void outRegistrationLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.BadgePanel_out);
            badgePanel1.resetAndShowOutPanel();

        }
        private void linkResource_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.ResourcePanel);
        }
        private void linkLocations_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            showPanel(Panels.LocationPanel);
        }

        public void showInRegistrationPanel()
        {
            showPanel(Panels.BadgePanel_in);
        }

        /// <summary>
        /// This method returns the key code of the last key pressed in the application.
        /// </summary>
        public int getLastCharacterPressedKeyCode()
        {
            // Returns the code stored by PreFilterMessage: 13 after Enter, and 0 until a key has
            // been pressed.
            return aLastCharacterPressedKeyCode;
        }
        #endregion Öv
        /// <summary>
        /// Re-renders the badge panel for its current form mode and switches to the matching badge
        /// panel; an unknown mode falls back to pre-registration. Here rendering comes before
        /// showPanel, the reverse of the link handlers.
        /// </summary>
        public void notifyOnBadgePanelChanged()
        {
            switch (badgePanel1.getViewState().aFormMode)
            {
                case RegistrationViewState.FormModes.PreReg:
                    badgePanel1.renderPreRegistrationForm();
                    showPanel(Panels.BadgePanel_pre);
                    break;
                case RegistrationViewState.FormModes.InReg:
                    badgePanel1.renderInRegistrationForm();
                    showPanel(Panels.BadgePanel_in);
                    break;
                case RegistrationViewState.FormModes.OutReg:
                    badgePanel1.renderOutRegistrationForm();
                    showPanel(Panels.BadgePanel_out);
                    break;
                default:
                    badgePanel1.renderPreRegistrationForm();
                    showPanel(Panels.BadgePanel_pre);
                    break;
            }
        }
        #region hvad_helvede_foregår_der

        private void piePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
        }

        private void menuHelp_Click(object sender, EventArgs e)
        {
        }

        private void menuBuy_Click(object sender, EventArgs e)
        {
        }

        private void menuClose_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which stops scanner capture.
            this.Close();
        }

        private void menuLoginLogout_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Call after base data changes: the badge panel reloads, and every overview refills its
        /// location drop-down.
        /// </summary>
        public void BaseDataChanged()
        {
            badgePanel1.BaseDataChanged();
            preRegistrationsOverPanel1.populateLocationDropDown();
            inRegistrationsOverPanel1.populateLocationDropDown();
            outRegistrationsOverPanel1.populateLocationDropDown();
            allRegistrationsOverPanel1.populateLocationDropDown();
        }

        private void helpLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // UseShellExecute set to true lets the shell open the link with its default handler,
            // such as a web browser, rather than starting it as a program.
            Process wProcess = new Process();
            wProcess.StartInfo.FileName = Tools.GetWebLink(Tools.PAGETYPE.help);
            wProcess.StartInfo.CreateNoWindow = false;
            wProcess.StartInfo.UseShellExecute = true;
            wProcess.Start();
        }

        private void buyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process wProcess = new Process();
            wProcess.StartInfo.FileName = Tools.GetWebLink(Tools.PAGETYPE.buy);
            wProcess.StartInfo.CreateNoWindow = false;
            wProcess.StartInfo.UseShellExecute = true;
            wProcess.Start();
        }

        private void aboutLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Shown modally with this form as owner.
            aboutForm wAboutForm = new aboutForm();
            wAboutForm.ShowDialog(this);
        }
        #endregion

        /// <summary>
        /// Sets the three counts on the status pie, then redraws it. A count is taken from an
        /// overview panel only when that panel is visible, its date filter equals the current time
        /// exactly, and isDataUpdated reported no change; otherwise the database count for the
        /// reception location is used. Errors are logged, and counts already set keep their new
        /// values.
        /// </summary>
        private void updatePie()
        {
            try
            {
                DomainDataController wDomainDataController = new DomainDataController();

                // Check if any other computers might have updated the registration status since last update
                bool wDatabaseUpdated = wDomainDataController.isDataUpdated();
                
                
                if (inRegistrationsOverPanel1.Visible == true && 
                    inRegistrationsOverPanel1.filterDateTime.Value == DateTime.Now && 
                    wDatabaseUpdated == false)
                {
                    // wy bother checking the database for the count, when we got it here all as ready?
                    statusControl1.SetNumbInRegistration(inRegistrationsOverPanel1.getNumberInRegistrations());
                }
                else
                {
                    statusControl1.SetNumbInRegistration(wDomainDataController.countInRegistrationsOnLocation(ConfigurationController.clientConfig.aReceptionLocationId));
                }

                if (outRegistrationsOverPanel1.Visible == true && 
                    outRegistrationsOverPanel1.filterDateTime.Value == DateTime.Now && 
                    wDatabaseUpdated == false)
                {
                    statusControl1.SetNumbOutRegistration(outRegistrationsOverPanel1.getNumberOutRegistrations());
                }
                else
                {
                    statusControl1.SetNumbOutRegistration(wDomainDataController.countOutRegistrationsOnLocation(ConfigurationController.clientConfig.aReceptionLocationId));                
                }

                if (preRegistrationsOverPanel1.Visible == true && 
                    preRegistrationsOverPanel1.filterDateTime.Value == DateTime.Now && 
                    wDatabaseUpdated == false)
                {
                    statusControl1.SetNumbPreRegistration(preRegistrationsOverPanel1.getNumberPreRegistrations());
                }
                else
                {
                    statusControl1.SetNumbPreRegistration(wDomainDataController.countPreRegistrationsOnLocation(ConfigurationController.clientConfig.aReceptionLocationId));
                }

                statusControl1.UpdatePie();
            }
            catch (Exception ex)
            {
                CLogger.error("Error updating piechart : " + ex.Message);
            }
        }

        /// <summary>
        /// Pushes the aFieldsEnabled flag to the five setup panels in a fixed order. A failure in
        /// one panel skips the rest and is silently dropped.
        /// </summary>
        public void setReadWriteForFields()
        {
            try
            {                                
                guestCategoryPanel1.setReadWriteForFields();                
                companiesPanel1.setReadWriteForFields();
                cardTypePanel1.setReadWriteForFields();
                locationPanel1.setReadWriteForFields();
                resourceListPanel1.setReadWriteForFields();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Timer tick, also called directly with null arguments after each scan. The check-in
        /// overview refreshes every time; the other three refresh only when isDataUpdated reports
        /// changes, each in its own try so one failure does not block the others. Then the pie is
        /// updated, then alerts are checked.
        /// </summary>
        private void updateFormTimer_Tick(object sender, EventArgs e)
        {
            DomainDataController wDomainDataController = new DomainDataController();

            try
            {
                inRegistrationsOverPanel1.updateGrid();
            }
            catch (Exception ex5)
            {
                CLogger.error("updateFormTimer_Tick : updating in registration overviewpanel [" + ex5.Message + "]");
            }
            // Hvis der er sket ændringer skal samtlige grids opdateres
            if (wDomainDataController.isDataUpdated() == true)
            {
                try
                {                    
                    outRegistrationsOverPanel1.updateGrid();
                }
                catch (Exception ex6)
                {
                    CLogger.error("updateFormTimer_Tick : updating out registration overviewpanel [" + ex6.Message + "]");
                }
                try
                {                    
                    preRegistrationsOverPanel1.updateGrid();
                }
                catch (Exception ex7)
                {
                    CLogger.error("updateFormTimer_Tick : updating pre registration overviewpanel [" + ex7.Message + "]");
                }
                try
                {                    
                    allRegistrationsOverPanel1.updateGrid();
                }
                catch (Exception ex8)
                {
                    CLogger.error("updateFormTimer_Tick : updating all registration overviewpanel [" + ex8.Message + "]");
                }
            }
            updatePie();

            // Notification alert check
            try
            {
                // Alerts are queried for the reception location using the update frequency. Each
                // row with a non-empty alert text raises one pop-up titled IMPORTANT, with the
                // visitor's first and last name on the first line and the alert text below it.
                DataSet ResultSet = wDomainDataController.getInRegistrationsWithAlertOnLocation(ConfigurationController.clientConfig.aReceptionLocationId, ConfigurationController.clientConfig.DataUpdateFrequency);
                foreach (DataRow Row in ResultSet.Tables[0].Rows)
                {
                    if (Row["participant_notification_alert"].ToString() != String.Empty)
                    {
                        string wName = Row["participant_firstname"].ToString() + " " + Row["participant_lastname"].ToString();
                        string wAlert = Row["participant_notification_alert"].ToString();
                        string wMessage = String.Format("{0} : " + Environment.NewLine + "{1}", wName, wAlert);
                        taskbarNotifier.Show("IMPORTANT", wMessage, 1000, 8000, 1000);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing alert query shows a message box; the timer waits while it is open, so
                // the boxes do not pile up.
                bool wTimerRunning = updateFormTimer.Enabled;
                updateFormTimer.Stop();
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // Restoring the earlier state matters when this runs after a scan with automatic
                // refresh off: the timer stays disabled afterwards.
                updateFormTimer.Enabled = wTimerRunning;
            }
        }

        private void importLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TestCtrl.panels.importRegistrationsForm importFrom = new TestCtrl.panels.importRegistrationsForm();
            importFrom.ShowDialog();
        }

        /// <summary>
        /// Callback for barcode scans. Off the UI thread it re-enters itself through Invoke, so all
        /// database and UI work runs on the UI thread while the calling thread waits. The barcode
        /// must be numeric and is taken as the badge id, so "00042" gives badge 42.
        /// </summary>
        private void HandleScannerEvent(string barcode)
        {
            // HvisBadgeIDBrugt(ikkeKlippet)
            // else tjek hvis i inreg visit der findes
            // klar til udstedelse
            // check ud
            // ellers afvis
            DomainDataController wDomainDataController = new DomainDataController();
            long wBadge = -1;

            MethodInvoker methodInvoker = null;
            try
            {
                if (InvokeRequired)
                {
                    if (methodInvoker == null)
                        methodInvoker = delegate { this.HandleScannerEvent(barcode); };
                    this.Invoke(methodInvoker);
                }
                else
                {
                    // Blank input throws here, and non-numeric input such as "AB12" makes
                    // Convert.ToInt64 throw a FormatException. Both end in the catch below with
                    // the error sound and a log entry.
                    if (barcode.Trim() == String.Empty) throw new Exception("No barcode present");
                    wBadge = Convert.ToInt64(barcode);
                    CBadge wBadgeInfo = wDomainDataController.getBadge(wBadge);
                    CLogger.debug("HandleScannerEvent: badge read + [badge_id: " + wBadge + "]");
                    // Decision by badge state. Free checks the badge in. Given checks it out,
                    // unless a recurring guest's visit began before today's midnight, in which
                    // case it checks in anew. Used checks in only for recurring guests. Anything
                    // else plays the error sound.
                    if (wBadgeInfo.State == CBadge.BadgeStatus.Free)
                    {
                        // badgen er klar til check ind til det rigtige gæstebrik
                        wDomainDataController.checkInBadge(wBadgeInfo, ConfigurationController.clientConfig.UserId, false);
                        PlayOK();
                    }
                    else if (wBadgeInfo.State == CBadge.BadgeStatus.Given)
                    {
                        // badgen er i brug og er firkanten og dermed gæstebrik
                        CVisit wBadgeVisitInfo = wDomainDataController.getVisit(wBadgeInfo.CurrentVisitId);
                        // Example: a recurring guest checked in yesterday at 16:00 and scanned
                        // today at 08:00 has a check-in date before today 00:00, so a new visit is
                        // checked in instead of checking out.
                        if (wBadgeInfo.RecurringGuest == true &&
                            wBadgeVisitInfo.CheckInDate < new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0))
                        {
                            // Repeated guest starts the day checked in, but in a yesterday visit. Check-in the guest for today. (new visit)
                            wDomainDataController.checkInBadge(wBadgeInfo, ConfigurationController.clientConfig.UserId, false);
                        }
                        else
                        {
                            wDomainDataController.checkOutBadge(wBadgeInfo, DateTime.Now);
                        }
                        PlayOK();
                    }
                    else if (wBadgeInfo.State == CBadge.BadgeStatus.Used && wBadgeInfo.RecurringGuest)
                    {
                        wDomainDataController.checkInBadge(wBadgeInfo, ConfigurationController.clientConfig.UserId, false);
                        PlayOK();
                    }
                    else
                    {
                        // An unknown state only logs and plays the error sound; the grid refresh
                        // below still runs for it.
                        CLogger.error("HandleScannerEvent Don't know what to do with the badge!");
                        PlayError();
                    }
                    // Update gridsa
                    updateFormTimer_Tick(null, null);
                }
            }
            catch (Exception ex)
            {
                // insert error
                PlayError();
                // Every exception from parsing, lookup or check-in/out is reduced to this message;
                // the exception text itself is not logged.
                CLogger.error("Invalid scanned badge (ID: " + barcode + ")");
            }

        }

        /// <summary>
        /// Plays asynchronously, because SoundPlayer.Play does not wait. A file under sounds in the
        /// current working directory takes priority over the sound embedded in the assembly. Errors
        /// are logged, never thrown.
        /// </summary>
        public void PlayOK()
        {
            try
            {
                if (System.IO.File.Exists("sounds\\scanner_ok.wav"))
                {
                    System.Media.SoundPlayer m_SoundPlayer = new System.Media.SoundPlayer();
                    m_SoundPlayer.SoundLocation = "sounds\\scanner_ok.wav";
                    m_SoundPlayer.Play();
                }
                else
                {
                    System.Media.SoundPlayer m_SoundPlayer = new System.Media.SoundPlayer(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TestCtrl.Sounds.scanner_ok.wav"));
                    m_SoundPlayer.Play();
                }
            }
            catch (Exception ex)
            {
                CLogger.error("Error playing sound : " + ex.Message);
            }

        }

        /// <summary>
        /// Same lookup as PlayOK, for the error sound: the file under sounds in the working
        /// directory first, the embedded resource otherwise.
        /// </summary>
        public void PlayError()
        {
            try
            {
                if (System.IO.File.Exists("sounds\\scanner_error.wav"))
                {
                    System.Media.SoundPlayer m_SoundPlayer = new System.Media.SoundPlayer();
                    m_SoundPlayer.SoundLocation = "sounds\\scanner_error.wav";
                    m_SoundPlayer.Play();
                }
                else
                {
                    System.Media.SoundPlayer m_SoundPlayer = new System.Media.SoundPlayer(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TestCtrl.Sounds.scanner_error.wav"));
                    m_SoundPlayer.Play();
                }
            }
            catch (Exception ex)
            {
                CLogger.error("Error playing sound : " + ex.Message);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops barcode capture when the window closes. Main stops it again in its finally
            // block, where errors are ignored.
            ScannerModule.Capture.stop();
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Opening this panel grows a form shorter than 605 pixels by 100, so 500 becomes 600, 600
        /// becomes 700, and 605 stays. Closing never shrinks the form.
        /// </summary>
        private void setupPanel_PanelStateChanged(object sender, Salamander.Windows.Forms.PanelEventArgs e)
        {
            if (setupPanel.PanelState == Salamander.Windows.Forms.PanelState.Opened && this.Height < 605)
            {
                this.Height += 100;
            }
        }

        /// <summary>
        /// Same rule as the setup panel, so opening both from a height of 500 grows the form to 600
        /// and then to 700.
        /// </summary>
        private void helpPanel_PanelStateChanged(object sender, Salamander.Windows.Forms.PanelEventArgs e)
        {
            if (helpPanel.PanelState == Salamander.Windows.Forms.PanelState.Opened && this.Height < 605)
            {
                this.Height += 100;
            }
        }

        /// <summary>
        /// Any navigation whose URL contains '#' also opens a page through the shell: the
        /// latest-information page for unregistered licenses, the buy page otherwise.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString().Contains("#"))
            {
                Process wProcess = new Process();
                if (ConfigurationController.license.IsUnregistered)
                    wProcess.StartInfo.FileName = Tools.GetWebLink(Tools.PAGETYPE.latest_information);
                else
                    wProcess.StartInfo.FileName = Tools.GetWebLink(Tools.PAGETYPE.buy);
                wProcess.StartInfo.CreateNoWindow = false;
                wProcess.StartInfo.UseShellExecute = true;
                wProcess.Start();
            }
        }

    }
}
