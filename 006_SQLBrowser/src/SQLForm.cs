/*
 * Runs SQL against a database, either interactively in a tabbed Windows Forms window or unattended
 * from the command line, exporting results to delimited text files. Main reads database settings
 * through ConfigurationController, from the config file or, with "noconfig", from a connection
 * string in the third argument, then picks a mode by argument count. It either runs the form or
 * builds one with the string[] constructor, which executes and exports without ever showing it.
 * RunSQL is the shared step: it leaves its outcome in aResultDataSet and aResultText, which the
 * grid, text tab, exportToFile and tagExportedBookings read afterwards, so each of those must
 * follow a RunSQL call. The static fields carry Main's choices into the instance code before any
 * form is constructed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Configuration;
using torraLia;



namespace SQLBrowser
{
	/// <summary>
	/// The form class also hosts Main, so the static fields below are set by Main and read by
	/// whichever constructor it then calls.
	/// </summary>
	public class SQLForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox sqlTB;
		private System.Windows.Forms.Button runsqlBT;
		private System.Windows.Forms.TextBox resultTB;
		private System.Windows.Forms.DataGrid resultDG;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage queryTP;
		private System.Windows.Forms.TabPage resulttxtTP;
		private System.Windows.Forms.TabPage resultgridTP;
		private System.Windows.Forms.Button clearBT;
		private System.Windows.Forms.TabPage configTP;
		private System.Windows.Forms.Button openconfigBT;
		private System.Windows.Forms.Button exportBT;
		private System.Windows.Forms.Button loadscriptBT;
		/// <summary>
		/// Text summary of the latest RunSQL call: the statement, then a row count, "No result.",
		/// "OK" or "Error: ...", then the execution time. It is shown on the Result Text tab and
		/// becomes the exception message in tagExportedBookings.
		/// </summary>
		private string aResultText = "";
		/// <summary>
		/// Result of the latest successful RunSQL. It is null before any run and after a failed
		/// statement, and exportToFile writes nothing when it is null.
		/// </summary>
		private System.Data.DataSet aResultDataSet;
		/// <summary>
		/// Holds each executed query text as both key and value, so repeating a query adds no
		/// second entry. Hashtable enumeration order is not insertion order, so the dropdown order
		/// need not follow execution order.
		/// </summary>
		private Hashtable aHistoryTable		= new Hashtable();
		private System.Windows.Forms.ComboBox historyDD;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set to true by the noconfig path and by the string[] constructor. When true, RunSQL runs
		/// data-changing statements without asking, and runScriptFromFile shows no per-statement
		/// error boxes.
		/// </summary>
		public static bool aSilentMode	= false;
		/// <summary>
		/// Script path chosen by Main. An empty value means SQLForm_Load loads nothing.
		/// </summary>
		static string	aSQLScriptFile		= "";
		/// <summary>
		/// Set only when Main gets exactly two arguments and the second is "tag". It enables the
		/// tagging prompt inside RunSQL.
		/// </summary>
		static bool aTagExportedBookings = false;


		//constructor
		public SQLForm(bool pAutoRunScript)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Mono scales the controls of the tab pages for AutoScaleBaseSize and then moves the anchored
			// ones again for their grown page, out of it; the form keeps its designed size.
			AutoScale = false;

			// With true, the script runs inside the constructor before the form could be shown,
			// and Main closes it without Application.Run. runScriptFromFile reads the static
			// aSQLScriptFile, so Main must set it before constructing the form.
			if (pAutoRunScript)
			{
				this.runScriptFromFile();
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLForm));
			this.sqlTB = new System.Windows.Forms.TextBox();
			this.runsqlBT = new System.Windows.Forms.Button();
			this.resultTB = new System.Windows.Forms.TextBox();
			this.resultDG = new System.Windows.Forms.DataGrid();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.queryTP = new System.Windows.Forms.TabPage();
			this.loadscriptBT = new System.Windows.Forms.Button();
			this.resulttxtTP = new System.Windows.Forms.TabPage();
			this.clearBT = new System.Windows.Forms.Button();
			this.resultgridTP = new System.Windows.Forms.TabPage();
			this.exportBT = new System.Windows.Forms.Button();
			this.configTP = new System.Windows.Forms.TabPage();
			this.openconfigBT = new System.Windows.Forms.Button();
			this.historyDD = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.resultDG)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.queryTP.SuspendLayout();
			this.resulttxtTP.SuspendLayout();
			this.resultgridTP.SuspendLayout();
			this.configTP.SuspendLayout();
			this.SuspendLayout();
			// 
			// sqlTB
			// 
			this.sqlTB.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sqlTB.Location = new System.Drawing.Point(8, 8);
			this.sqlTB.Multiline = true;
			this.sqlTB.Name = "sqlTB";
			this.sqlTB.Size = new System.Drawing.Size(448, 208);
			this.sqlTB.TabIndex = 0;
			this.sqlTB.Text = "";
			// 
			// runsqlBT
			// 
			this.runsqlBT.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.runsqlBT.Location = new System.Drawing.Point(352, 224);
			this.runsqlBT.Name = "runsqlBT";
			this.runsqlBT.Size = new System.Drawing.Size(104, 24);
			this.runsqlBT.TabIndex = 1;
			this.runsqlBT.Text = "E&xecute query";
			this.runsqlBT.Click += new System.EventHandler(this.runsqlBT_Click);
			// 
			// resultTB
			// 
			this.resultTB.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.resultTB.Location = new System.Drawing.Point(8, 8);
			this.resultTB.Multiline = true;
			this.resultTB.Name = "resultTB";
			this.resultTB.Size = new System.Drawing.Size(448, 208);
			this.resultTB.TabIndex = 2;
			this.resultTB.Text = "";
			// 
			// resultDG
			// 
			this.resultDG.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.resultDG.CaptionVisible = false;
			this.resultDG.DataMember = "";
			this.resultDG.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.resultDG.Location = new System.Drawing.Point(8, 8);
			this.resultDG.Name = "resultDG";
			this.resultDG.ReadOnly = true;
			this.resultDG.RowHeadersVisible = false;
			this.resultDG.Size = new System.Drawing.Size(448, 208);
			this.resultDG.TabIndex = 3;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.queryTP);
			this.tabControl1.Controls.Add(this.resulttxtTP);
			this.tabControl1.Controls.Add(this.resultgridTP);
			this.tabControl1.Controls.Add(this.configTP);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(472, 280);
			this.tabControl1.TabIndex = 4;
			// 
			// queryTP
			// 
			this.queryTP.Controls.Add(this.historyDD);
			this.queryTP.Controls.Add(this.loadscriptBT);
			this.queryTP.Controls.Add(this.sqlTB);
			this.queryTP.Controls.Add(this.runsqlBT);
			this.queryTP.Location = new System.Drawing.Point(4, 22);
			this.queryTP.Name = "queryTP";
			this.queryTP.Size = new System.Drawing.Size(464, 254);
			this.queryTP.TabIndex = 0;
			this.queryTP.Text = "SQL Query";
			// 
			// loadscriptBT
			// 
			this.loadscriptBT.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.loadscriptBT.Location = new System.Drawing.Point(8, 224);
			this.loadscriptBT.Name = "loadscriptBT";
			this.loadscriptBT.Size = new System.Drawing.Size(104, 24);
			this.loadscriptBT.TabIndex = 2;
			this.loadscriptBT.Text = "&Load script";
			this.loadscriptBT.Click += new System.EventHandler(this.loadscript_Click);
			// 
			// resulttxtTP
			// 
			this.resulttxtTP.Controls.Add(this.clearBT);
			this.resulttxtTP.Controls.Add(this.resultTB);
			this.resulttxtTP.Location = new System.Drawing.Point(4, 22);
			this.resulttxtTP.Name = "resulttxtTP";
			this.resulttxtTP.Size = new System.Drawing.Size(464, 254);
			this.resulttxtTP.TabIndex = 1;
			this.resulttxtTP.Text = "Result Text";
			// 
			// clearBT
			// 
			this.clearBT.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.clearBT.Location = new System.Drawing.Point(352, 224);
			this.clearBT.Name = "clearBT";
			this.clearBT.Size = new System.Drawing.Size(104, 24);
			this.clearBT.TabIndex = 3;
			this.clearBT.Text = "Clear text";
			this.clearBT.Click += new System.EventHandler(this.clearBT_Click);
			// 
			// resultgridTP
			// 
			this.resultgridTP.Controls.Add(this.exportBT);
			this.resultgridTP.Controls.Add(this.resultDG);
			this.resultgridTP.Location = new System.Drawing.Point(4, 22);
			this.resultgridTP.Name = "resultgridTP";
			this.resultgridTP.Size = new System.Drawing.Size(464, 254);
			this.resultgridTP.TabIndex = 2;
			this.resultgridTP.Text = "Result Grid";
			// 
			// exportBT
			// 
			this.exportBT.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.exportBT.Location = new System.Drawing.Point(360, 224);
			this.exportBT.Name = "exportBT";
			this.exportBT.Size = new System.Drawing.Size(88, 23);
			this.exportBT.TabIndex = 4;
			this.exportBT.Text = "Export to file";
			this.exportBT.Click += new System.EventHandler(this.exportBT_Click);
			// 
			// configTP
			// 
			this.configTP.Controls.Add(this.openconfigBT);
			this.configTP.Location = new System.Drawing.Point(4, 22);
			this.configTP.Name = "configTP";
			this.configTP.Size = new System.Drawing.Size(464, 254);
			this.configTP.TabIndex = 3;
			this.configTP.Text = "Config";
			// 
			// openconfigBT
			// 
			this.openconfigBT.Location = new System.Drawing.Point(24, 8);
			this.openconfigBT.Name = "openconfigBT";
			this.openconfigBT.Size = new System.Drawing.Size(72, 24);
			this.openconfigBT.TabIndex = 0;
			this.openconfigBT.Text = "Edit config";
			this.openconfigBT.Click += new System.EventHandler(this.openconfigBT_Click);
			// 
			// historyDD
			// 
			this.historyDD.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.historyDD.Location = new System.Drawing.Point(128, 224);
			this.historyDD.Name = "historyDD";
			this.historyDD.Size = new System.Drawing.Size(200, 21);
			this.historyDD.TabIndex = 3;
			this.historyDD.Visible = false;
			this.historyDD.SelectedIndexChanged += new System.EventHandler(this.historyDD_SelectedIndexChanged);
			// 
			// SQLForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 293);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SQLForm";
			this.Text = "talleRel SQL Browser";
			this.Load += new System.EventHandler(this.SQLForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.resultDG)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.queryTP.ResumeLayout(false);
			this.resulttxtTP.ResumeLayout(false);
			this.resultgridTP.ResumeLayout(false);
			this.configTP.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Any exception escaping mode selection is shown and traced here, and the finally
			// block logs a closing line in every mode.
			try
			{
				#region READ SETTINGS AND SET UP PARAMETERS
				//READ SETTINGS FROM CONFIG-FILE AND INSTALLER
				string vDatabaseName = "";
				string vDBConnection = "";
				string vUsername = "";
				string vPassword = "";
				bool vIntegratedSecurity = false;
				string vStringCommands = "";
				try 
				{
					try
					{
						// With no arguments the config file is read here and again in the
						// zero-argument branch below; a failure here is ignored.
						if(args.Length == 0)
						{							
							//Read config from config file
							ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);
						}
					}
					catch(Exception)
					{
					}
					//if args[0] is "noconfig" then context is import, remove all environment config dependencies
					//arg[0] is equal to noconfig when called from import
					if(args.Length >1 && args[0].ToLower() != "noconfig")
					{
						// With two or more arguments and no "noconfig", the first argument is the
						// script path. If the config read fails, the surrounding handler shows the
						// error, but the mode selection below still runs.
						aSQLScriptFile = args[0];
						ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);
					}
					else if(args.Length >1 && args[0].ToLower() == "noconfig")
					{
						// Token names are found in any case; their values, including uid and
						// pwd, keep the case they were given in.
						vStringCommands = args[2];	
						// On the noconfig path no config file is read, so clientConfig gets only
						// the values parsed from args[2] plus this fixed DBType.
						ConfigurationController.clientConfig.DBType = "MSSQL";

						//Parse parameters
						vDBConnection	= extractToken(vStringCommands,"server=");
						
						//vDatabaseName							
						try 
						{
							//MSSQL Parameters
							vDatabaseName	= extractToken(vStringCommands, "database=");
						} 
						catch(Exception) 
						{
							//MSSQL Parameters
							vDatabaseName	= extractToken(vStringCommands, "initial catalog=");
						}
						//vIntegratedSecurity
						bool isValue = false;
						// A missing "integrated security=" token, or any value other than SSPI in
						// any case, leaves integrated security off. Then uid= and pwd= must both
						// be present, or extractToken throws before anything is stored.
						try 
						{
							//MSSQL Parameters
							string vIntegratedSecurityString = extractToken(vStringCommands, "integrated security=");
							if(vIntegratedSecurityString.ToUpper() == "SSPI"){
								isValue = true;
							}
						} 
						catch(Exception) 
						{
							isValue	= false;
						}					
						vIntegratedSecurity	= isValue;
					
						vUsername = "";
						vPassword = "";
						if(!vIntegratedSecurity)
						{
							//vUsername
								vUsername = extractToken(vStringCommands, ("uid=")	);
							//vPassword
							vPassword = extractToken(vStringCommands, ("pwd=")	);
						}

					
						//Store parameters
						ConfigurationController.clientConfig.aDBConnection = vDBConnection;
						// Nothing reaches clientConfig unless every required token parsed, because
						// any extractToken failure jumps to the handler below first.
						ConfigurationController.clientConfig.aDBUsername = vUsername;
						ConfigurationController.clientConfig.aDatabasename = vDatabaseName;
						ConfigurationController.clientConfig.aDBPassword = vPassword;		
						ConfigurationController.clientConfig.aIntegratedSecurity = vIntegratedSecurity;

						// Silent mode is set before the form is built, so runScriptFromFile skips
						// its per-statement error boxes.
						aSQLScriptFile = args[1];
						aSilentMode = true;
					
                
                
					}
				} 
				catch (Exception ex) 
				{
					// Parsing and config errors are only reported here; execution continues with
					// whatever settings were stored.
					MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
				}
				#endregion

				#region NOCONFIG/SILENTMODE Execution of sql-file
				// The script path is assigned again here, so it is also set when parsing threw
				// before the earlier assignment. Constructing with true runs the script at once,
				// and the form is then closed unshown.
				if ((args.Length > 0) && (args[0].ToLower()=="noconfig"))  // silent-mode and from exe (one parameter only)
				{
					aSQLScriptFile= args[1];
					
					//Fire up form, executes auto all the stuff
					SQLForm _sqlForm = new SQLForm(true);
					_sqlForm.Close();
				}
						
				#endregion


				#region 1 OR 0 ARGUMENTS
				// Interactive mode with an empty query box.
				if (args.Length == 0)  // manual-mode without parameters
				{
					//READ SETTINGS FROM CONFIG-FILE AND INSTALLER
					try 
					{
						ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);
					} 
					catch (Exception) 
					{
					}
					//Fire up form, executes auto all the stuff
					Application.Run(new SQLForm(false));
				}

				// Interactive mode with the given script preloaded by SQLForm_Load. The config
				// read is not guarded here, so a failure reaches Main's outer handler and no
				// window opens.
				if ((args.Length == 1) && (args[0].ToLower() != "noconfig"))  // silent-mode and from exe only with one parameter with filename
				{

					//READ SETTINGS FROM CONFIG-FILE AND INSTALLER
					ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);
					aSQLScriptFile = args[0];

					Application.Run(new SQLForm(false));

				}
				// Two arguments: a second argument of "tag" in any case opens the window with
				// tagging enabled. Otherwise the string[] constructor treats them as script file
				// and output file.
				if ((args.Length == 2) && (args[0].ToLower() != "noconfig"))  // silent-mode and from exe (two parameters only)
					{
        
					//READ SETTINGS FROM CONFIG-FILE AND INSTALLER
					ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);

					if(args[1].ToLower() == "tag"){
						aSQLScriptFile = args[0];
						aTagExportedBookings = true;
						Application.Run(new SQLForm(false));

					} else {

						// The constructor performs the whole export. Closing afterwards only
						// disposes the never-shown form.
						SQLForm _sqlForm = new SQLForm(args);
						_sqlForm.Close();
                        
					}
                
                


				}

				#endregion

										

				#region MULTIPLE ARGUMENTS
				// Three to five arguments without "noconfig" go to DoSilentExport through the
				// constructor. Noconfig with three or more arguments was already handled above,
				// and more than five non-noconfig arguments match no branch.
				if ((args.Length == 3) || (args.Length == 4) || (args.Length == 5))  // silent-mode and from exe
				{
        
					//READ SETTINGS FROM CONFIG-FILE AND INSTALLER
					if (args[0].ToLower() != "noconfig")
					{
						ConfigurationController.readConfiguration(ConfigurationController.ConfigType.Database);
						SQLForm _sqlForm = new SQLForm(args);
						_sqlForm.Close();
                
					}
                

				}

				#endregion
			}
			catch(Exception exec)
			{
				MessageBox.Show(exec.Message);
				Trace.WriteLine(exec.Message);
			}
			finally
			{
				WriteLog("------------------------------- ", "DONE -----------------------");
			}
		}

		private static string  extractToken(string pSource, string pToken)
		{
			// Case-insensitive search for the token; the value runs up to the next ';', and a
			// missing token or missing ';' makes Substring throw. Example: in
			// "server=db1;database=sales;" the token "database=" starts at 11, so the value starts
			// at 20 and ends before the ';' at 25, giving "sales".
			int lStart = pSource.IndexOf(pToken, StringComparison.OrdinalIgnoreCase);
			return pSource.Substring(lStart+pToken.Length, pSource.IndexOf(";", lStart)-(lStart+pToken.Length) );
		}

		

		#region LOGIC

		
		/// <summary>
		/// Raised only for forms that are shown, so the silent paths never reach it. It logs the
		/// startup parameters and loads the chosen script into the query box.
		/// </summary>
		private void SQLForm_Load(object sender, System.EventArgs e)
		{
			WriteLog("-------------------------- ", DateTime.Now.ToShortDateString()+" -----------------------"); 

			WriteLog("aSQLScriptFile : ", aSQLScriptFile); 
			WriteLog("aTagExportedBookings: ", aTagExportedBookings.ToString()); 

			WriteLog("------------------------------- ", "----------------------------");

	
			try
			{
				if (aSQLScriptFile !="")
				{
					sqlTB.Text = loadScriptFromFile(aSQLScriptFile);
				}
			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show( ex.Message );
			}
		}




		/// <summary>
		/// Runs every ';'-separated piece of the script with executeNoneQuery, without placeholder
		/// replacement or RunSQL's confirmation. A failing piece does not stop later ones. Example:
		/// "A;B;" yields "A", "B" and an empty last piece, and all three are passed on.
		/// </summary>
		public void runScriptFromFile()
		{
			//Run the silent import and leave
			try
			{
				DatabaseController _dbContext = new DatabaseController();
				
				//Read file
						
				DateTime start	= DateTime.Now;
				string vSQLScript = loadScriptFromFile(aSQLScriptFile);
				//TJEK FOR MORE THAN ONE SCRIPT - SPLIT AT ; CHAR
				string vScriptSplit = ";";
				string[] vSplit = vSQLScript.Split(vScriptSplit.ToCharArray());
				foreach (string vLoopScript in vSplit)
				{
					try
					{
						//RUN EACH SCRIPT - IF AN ERROR OCCURS REPORT IT WITH THE ERROR MESSAGE
						_dbContext.executeNoneQuery(vLoopScript);
					}
					catch(Exception ex)
					{
						if(!aSilentMode)
						{
							MessageBox.Show("Error creating database." + Environment.NewLine + 
											"Detail error message: " + ex.Message + Environment.NewLine +
											ex.StackTrace);
						}
					}
				}	
			}
			catch(Exception e)
			{
				// Reached when the script file cannot be loaded; this box appears even in silent
				// mode.
				MessageBox.Show("Error creating database." + Environment.NewLine + 
					"Detail error message: " + e.Message + Environment.NewLine +
					e.StackTrace);
			}
		}


		/// <summary>
		/// Builds no controls because InitializeComponent is never called. It only logs the
		/// arguments, sets silent mode and dispatches by argument count. A writeLogEntry error
		/// throws out of this constructor to Main's handler, which skips the success entry.
		/// </summary>
		public SQLForm ( string[] cmd ) 
		{

			{
				////////
				// Keep FORM invisible
				///////
				WriteLog("-------------------------- ", DateTime.Now.ToShortDateString()+" -----------------------");
				WriteLog("Param 1 : ", cmd[0]);
				
				if (cmd.Length > 1){WriteLog("Param 2 : ", cmd[1]);}
				if (cmd.Length > 2){WriteLog("Param 3 : ", cmd[2]);}
				if (cmd.Length > 3){WriteLog("Param 4 :    ", cmd[3]);}
				if (cmd.Length > 4){WriteLog("Param 5 :    ", cmd[4]);}

				WriteLog("------------------------------- ", "----------------------------");

				// Silent mode is set before any RunSQL call, so update and delete statements run
				// without a prompt.
				aSilentMode	= true;
				{
					WriteLog("SQLForm: ", "Silent Mode");


					#region CASE OF 5 PARAMETERS
					switch ( cmd.Length) 
					{
						// Three to five arguments: script, days, output file, then optional "tag"
						// and separator, all handled by DoSilentExport.
						case 5 :	DoSilentExport( cmd );break;
						case 4 :	DoSilentExport( cmd );break;
						case 3 :	DoSilentExport( cmd );break;
						// Two arguments: script and output file. No date placeholders are filled
						// here, so any [[...]] left in the script is prompted for by
						// processScriptAndExport.
						case 2 : 
						{
							string vSQLScript = "";
							vSQLScript = loadScriptFromFile(cmd[0]);


							#region TAG BOOKINGS?
							bool vTagBookings=false;
							try 
							{
								// A missing key makes AppSettings return null and ToString throw;
								// the exception is swallowed and tagging stays off.
								if (System.Configuration.ConfigurationManager.AppSettings["TagExportedBookings"].ToString().ToLower() == "true") 
								{
									vTagBookings = true;
								}
							} 
							catch(Exception) 
							{
							}
							#endregion

							#region GET SEPERATOR PARAMETER

							string vSeparator = ",";
							// The file is looked up relative to the working directory, and its
							// whole content becomes the separator, including any trailing line
							// break.
							if(File.Exists("seperator.cfg")){
								StreamReader seperatorFile	= new StreamReader("seperator.cfg");
								vSeparator	= seperatorFile.ReadToEnd();
							}
							#endregion
							processScriptAndExport(vSQLScript, cmd[1], vTagBookings, vSeparator);
							break;
						}
						
						// Covers argument counts other than two to five; logging an Error here
						// exits and throws.
						default:
						{
							writeLogEntry("Three/four parameters are required for silent mode.", EventLogEntryType.Error);
							break;
						}

					}
					#endregion

					//Write info out to user
					writeLogEntry("File import completed successfully", EventLogEntryType.Information);

				}

			}
		}

	


		/// <summary>
		/// Reads ExportEncoding as a 16-bit code page; the lookup on the next line only checks that
		/// the page exists. A missing key, a non-number, an unknown page or a value above 32767
		/// falls back to Encoding.Default. Example: "1252" gives code page 1252, while "65001"
		/// overflows Int16 and falls back.
		/// </summary>
		private Encoding GetEncoding()
		{
			int vCodePage	= 0;
			try
			{
				vCodePage		= Convert.ToInt16(ConfigurationManager.AppSettings["ExportEncoding"].ToString());
				int vGetenCP	= Encoding.GetEncoding(vCodePage).CodePage;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
				vCodePage = Encoding.Default.CodePage;
			}
			return Encoding.GetEncoding(vCodePage);
		}

		/// <summary>
		/// The separator comes from seperator.cfg or a comma, and a fourth argument overrides it.
		/// When the fourth argument is "tag", the separator is the fifth argument and tagging is
		/// enabled. The TagExportedBookings config key can also enable tagging, but never turns it
		/// off.
		/// </summary>
		private void DoSilentExport(string[] pParam)
		{
			string vSQLScript	="";
			bool vTagBookings=false;

			#region GET SEPERATOR PARAMETER
			string vSeparator = ",";
			if(File.Exists("seperator.cfg")){
				StreamReader seperatorFile	= new StreamReader("seperator.cfg");
				vSeparator	= seperatorFile.ReadToEnd();
			}

			if (pParam.Length >= 4)
			{
				if(pParam[3].ToLower() != "tag")
				{	
					vTagBookings = false;
					vSeparator = pParam[3];
				} 
				else
				{
					vSeparator = pParam[4];
					if (pParam[3].ToLower() == "tag" )
					{
						vTagBookings = true;
					}
				}
			} 
			#endregion

			#region TAG BOOKINGS?
			try 
			{
				if (System.Configuration.ConfigurationManager.AppSettings["TagExportedBookings"].ToString().ToLower() == "true") 
				{
					vTagBookings = true;
				}
			} 
			catch(Exception) 
			{
			}
			#endregion

			vSQLScript = loadScriptFromFile(pParam[0]);
			
			#region FILTER DAYS
			// A days value that is zero or not an integer becomes the usage exception, which
			// propagates out of the constructor to Main.
			int vDays	= 0;
			try 
			{ 
				//PARSE - MUST BE > 0
				vDays	= Convert.ToInt32(pParam[1]);
				
				if(vDays == 0) 
				{
					throw new Exception();
				}
			} 
			catch(Exception) 
			{
				throw new Exception("Invalid syntax: sqlbrowser sqlscript DAYS result." + Environment.NewLine + 
									"Days: must be a number > 0.");
			}
			#endregion

			#region FILTER SEPERATOR
			// "tab" in any case stands for a tab character.
			if(vSeparator.ToLower() == "tab"){
				vSeparator = "\t";
			} 
			#endregion

			//Dynamic dates
			DateTime vStartDate	= DateTime.Now.AddDays(-vDays);
			DateTime vEndDate	= DateTime.Now;
			// These two placeholders are filled before processScriptAndExport, so they are never
			// prompted for. With days 7, startdate is seven days before now and enddate is now,
			// both in MM-dd-yyyy.
			vSQLScript = vSQLScript.Replace("[[D:startdate]]", vStartDate.ToString("MM-dd-yyyy"));
			vSQLScript = vSQLScript.Replace("[[D:enddate]]", vEndDate.ToString("MM-dd-yyyy"));
				
			processScriptAndExport(vSQLScript, pParam[2], vTagBookings, vSeparator);					
		}

		/// <summary>
		/// Fills the remaining placeholders through InputBox prompts, even in silent mode, then
		/// runs each statement and writes its rows to pFileName. Tagging runs only after all
		/// exports are written.
		/// </summary>
		private void processScriptAndExport(string vSQLScript, string pFileName, bool vTagExportedBookings, string vSeparator)
		{
			StreamWriter vFileStream=null;
			

			#region REPLACE INPUT PARAMETERS
			// Each pass takes the text between the first "[[" and the first "]]" and splits it on
			// ':' into type and name. Example: "[[D:from]]" prompts for a date named "from". A
			// placeholder without ':' makes split[1] throw.
			while (vSQLScript.IndexOf("[[") >= 0)
			{
				string vReplace	= "";

				string vParameter = vSQLScript.Substring(vSQLScript.IndexOf("[[")+2, vSQLScript.IndexOf("]]")-(vSQLScript.IndexOf("[[")+2));
				string[] split = vParameter.Split(':');
       
				string paramtype = split[0];
				string paramname = split[1];

				InputBoxResult result = null;
				switch(paramtype)
				{
					case "D":
						result = InputBox.Show("Value for " + paramname + ":","Input parameter DATE", "01-01-2005", new InputBoxValidatingHandler(inputBox_Validating_Date));
						// The validator already accepted the text, so Parse succeeds, and the
						// value is rewritten as MM-dd-yyyy to match the silent date placeholders.
						if(result.OK)
						{
							//Parse Date and convert to MM-dd-yyyy
							DateTime parseDate = DateTime.Parse(result.Text);
							result.Text = parseDate.ToString("MM-dd-yyyy");

						}
					
						break;
					case "I":
						result = InputBox.Show("Value for " + paramname + ":","Input parameter I", "42", new InputBoxValidatingHandler(inputBox_Validating_Integer));
						break;
					default:
						result = InputBox.Show("Value for " + paramname + ":","Input parameter", "Cookie", new InputBoxValidatingHandler(inputBox_Validating_String));
						break;
				}			

				// A cancelled prompt replaces the placeholder with an empty string.
				if(result.OK)
				{
					vReplace = result.Text;	
				}
				// Every occurrence of the same placeholder is replaced, so each name is asked once
				// and the loop ends when no "[[" remains.
				vSQLScript = vSQLScript.Replace("[[" + vParameter + "]]" , vReplace);
			}
			#endregion

			#region SPLIT FILE ON ; AND EXECUTE SEP SQL SCRIPTS
			// Blank pieces are skipped. The first statement creates or overwrites the file and
			// later ones append to it, with no header rows. Example: "SELECT a; SELECT b;" gives
			// two exports into one file. A failed statement leaves no result set, so its open adds
			// nothing.
			if (vSQLScript.IndexOf(";") >= 0)
			{
				//Execute each single SQL Script
				string[] vSplit =  vSQLScript.Split(';');
				bool vFirstTime = true;
				foreach (string vSQL in vSplit)
				{
					if (vSQL.Trim()!="")
					{
						RunSQL(vSQL);

						//NEW OR APPEND FILE
						if(vFirstTime)
						{
							vFileStream = new StreamWriter(pFileName, false, GetEncoding());
							vFirstTime = false;
						} 
						else
						{
							vFileStream = new StreamWriter(pFileName, true, GetEncoding());
						}

						exportToFile(vFileStream, vSeparator);
					}
				}
				//TAG BOOKINGS AS EXPORTED
				if(vTagExportedBookings)
				{
					foreach (string vSQL in vSplit)
					{
						if (vSQL.Trim()!="")
						{
							tagExportedBookings(vSQL);
						}

					}

				}
			}
			else
			{
				// Without ';' the single statement's rows overwrite the file.
				RunSQL(vSQLScript);

				//NEW FILE - OVERRIDE EXISTING
				vFileStream = new StreamWriter(pFileName, false, GetEncoding());
				exportToFile(vFileStream, vSeparator);
				
				//TAG BOOKINGS AS EXPORTED
				if(vTagExportedBookings)
				{
					tagExportedBookings(vSQLScript);
				}
			}
			#endregion
		}

		/// <summary>
		/// Turns a booking query into "SELECT booking.booking_id" followed by its lowercased FROM
		/// clause, cut before any "group by". It uses that as the subquery of an UPDATE setting
		/// exported to the current time as yyyyMMddHH. Example: "select a from booking where x=1
		/// group by a" becomes "... WHERE booking_id in (SELECT booking.booking_id from booking
		/// where x=1 )".
		/// </summary>
		private void tagExportedBookings(string vBookingSQL)
		{
			//SIDE EFFECT - THIS METHOD UPDATES BOOKINGS TO EXPORTED = NOW
			try
			{
				//CUT LIMIT IF PROVIDED (NEW SQL-PLAN)
				if(vBookingSQL.IndexOf(";") > 0)
				{
					vBookingSQL = vBookingSQL.Substring(0, vBookingSQL.IndexOf(";"));
				} 
				
				WriteLog("tagExportedBookings: ", "trying");
				
				//COLLECT THE BOOKING ID PART OF THE QUERY STRING
				vBookingSQL = vBookingSQL.ToLower();
				// A query without "from" makes Substring throw; the outer catch then only logs it.
				vBookingSQL = "SELECT booking.booking_id " + vBookingSQL.Substring(vBookingSQL.IndexOf("from"), vBookingSQL.Length-vBookingSQL.IndexOf("from"));
				
				//CUT LIMIT IF PROVIDED (NEW SQL-PLAN)
				if(vBookingSQL.IndexOf("group by") >0)
				{
					vBookingSQL = vBookingSQL.Substring(0, vBookingSQL.IndexOf("group by"));
				} 

				string vExportSQL="";
				
				//VERY IMPORTANT TO CHECK WHETHER THE DATABASE VERSION SUPPORTS HOURS
				//GREATER THAN MM-DD-YYYY, OLDER DBS ONLY SUPPORT MM-DD-YYYY (1)
				vExportSQL = "UPDATE booking SET exported = " + DateTime.Now.ToString("yyyyMMddHH")
					+ " WHERE booking_id in (" + vBookingSQL + ")";
				// If the timestamp UPDATE fails, the catch retries with exported = 1. When the
				// user declines RunSQL's confirmation, the earlier result stays in place, so no
				// retry happens.
				try{
					RunSQL(vExportSQL);
					// RunSQL drops the result set when the statement fails.
					if (aResultDataSet == null)
						throw new Exception(aResultText);
				}
				catch
				{
					vExportSQL = "UPDATE booking SET exported = 1 WHERE booking_id in (" + vBookingSQL + ")";
					RunSQL(vExportSQL);
				}
				// Logs the text of whichever UPDATE ran last.
				WriteLog("tagExportedBookings: ", aResultText);
			}
			catch(Exception ex)
			{
				WriteLog("tagExportedBookings: ",	"excep:" + ex.Message 
					+ " ["	+ vBookingSQL + "]");
			}
		}

		/// <summary>
		/// Any statement containing "delete from" or "update" anywhere, in any case, needs a Yes in
		/// interactive mode. When declined, the previous result set and text stay, with an
		/// execution time of 0 ms appended. Errors never escape; they become the result text and
		/// drop the result set.
		/// </summary>
		private void RunSQL(string pSQL)
		{
			//open connection and run query
			WriteLog("RunSQL: ", pSQL);	
			TimeSpan time = new TimeSpan(0,0,0,0,0);
	
			/////
			//Security: Cancel if this SQL is insert/update/delete
			try
			{
				bool vLegalSQL = false;
				if ((pSQL.ToLower().IndexOf("delete from") != -1) || (pSQL.ToLower().IndexOf("update") != -1)) 
				{
					if(!aSilentMode)
					{
						string vMessageToUser = "The command will change data - are you sure you want to run the following query:" + Environment.NewLine + Environment.NewLine;
					
						if(pSQL.Length > 1000)
						{
							pSQL = pSQL.Substring(0, 1000);
						}

						DialogResult _result = MessageBox.Show( vMessageToUser + pSQL, "Verify command", MessageBoxButtons.YesNo);
						if (_result == DialogResult.Yes) 
						{
							vLegalSQL = true;
						}
					}
					else
					{
						vLegalSQL = true;
					}
				} 
				else 
				{
					//ITS OK
					vLegalSQL = true;
				}
				
				if (vLegalSQL) 
				{
					DatabaseController _db = new DatabaseController();
					DateTime start	= DateTime.Now;
					// getDataSet is used for every statement, so data-changing statements report
					// "OK" when no table comes back.
					aResultDataSet = _db.getDataSet( pSQL );
					DateTime now	= DateTime.Now;
					time = now.Subtract(start);

					if (aResultDataSet.Tables.Count > 0)
					{
						if (aResultDataSet.Tables[0].Rows.Count > 0)
						{
							aResultText = pSQL + Environment.NewLine + 
								"Rows: " + aResultDataSet.Tables[0].Rows.Count + Environment.NewLine;

							//NORMAL CALL IS EITHER "SELECT * FROM [TABLE]" OR "SELECT * FROM VIEW" 
							//OR "SELECT * FROM VIEW_BOOKING_LIST", IN THIS CASE DO NOT ASK FOR TAGING
							//EXPORTED BOOKINGS
							
							#region TAG BOOKINGS AS EXPORTED

							if(aTagExportedBookings && 
								vLegalSQL						&& 
								pSQL.ToLower().IndexOf("select")==0 &&
								pSQL.ToLower().IndexOf("booking")>0)
							{
								//ON MANUAL MODE SHOW ASK BEFORE EXPORT
								if(MessageBox.Show("Do you want to tag bookings as exported?",
									"Tag exported bookings?", 
									MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									// Reached only when the program was started with the "tag"
									// argument, the query returned rows, starts with "select" at
									// position 0 and mentions "booking". The tagging UPDATE comes
									// back through RunSQL but is not a select, so it never prompts
									// again; the select's result and text are kept for the form.
									System.Data.DataSet lSelectResult = aResultDataSet;
									string lSelectText = aResultText;
									tagExportedBookings(pSQL);
									aResultDataSet = lSelectResult;
									aResultText = lSelectText;
								}
							}
							#endregion
						}
						else
						{
							// Only the first 1000 characters of the statement are kept in the
							// result text.
							if(pSQL.Length > 1000)
							{
								pSQL = pSQL.Substring(0, 1000);
							}

							aResultText = pSQL + Environment.NewLine + 
								"No result." + Environment.NewLine;
						}
					}
					else
					{
						if(pSQL.Length > 1000)
						{
							pSQL = pSQL.Substring(0, 1000);
						}

						aResultText = pSQL + Environment.NewLine + 
							"OK" + Environment.NewLine;
					}
				}
			
				// The time is measured around getDataSet only and stays zero when the statement
				// was not run.
				aResultText = aResultText + "Execution time: " + time.Milliseconds.ToString() + " ms." + Environment.NewLine;
			}
			catch(Exception ex)
			{
				if(pSQL.Length > 1000)
				{
					pSQL = pSQL.Substring(0, 1000);
				}

				aResultText = pSQL + Environment.NewLine + 
					"Error: " + ex.Message + Environment.NewLine;

				try 
				{
					// The result is dropped first: in the silent constructor resultDG is null, so the
					// next line throws, and the inner catch keeps the error text already set.
					aResultDataSet=null;
					resultDG.DataSource=null;
				} 
				catch(Exception) 
				{
				}
			}

		}

		#endregion

		#region VALIDATION RULES
		/// <summary>
		/// Rejects text that DateTime.Parse, using the current culture, cannot read.
		/// </summary>
		private void inputBox_Validating_Date (object sender, InputBoxValidatingArgs e)
		{
			try
			{
				DateTime.Parse(e.Text);
			}
			catch(Exception)
			{
				e.Cancel = true;
				e.Message = "Not a date";
			}
		}

		/// <summary>
		/// Rejects text that is not a plain int, such as "4.2" or a value beyond the int range.
		/// </summary>
		private void inputBox_Validating_Integer (object sender, InputBoxValidatingArgs e)
		{
			try
			{
				int.Parse(e.Text);
			}
			catch(Exception)
			{
				e.Cancel = true;
				e.Message = "Not an integer";
			}
		}

		/// <summary>
		/// Accepts any text.
		/// </summary>
		private void inputBox_Validating_String (object sender, InputBoxValidatingArgs e)
		{

		}
		#endregion

		#region UI EVENTHANDLERS

		/// <summary>
		/// The query is added to the history even when it failed. After a failure the result set is
		/// null, so the table check throws and the catch shows "Invalid SQL" with the error text.
		/// </summary>
		private void runsqlBT_Click(object sender, System.EventArgs e)
		{
			try
			{
				RunSQL(sqlTB.Text);
				try
				{
					AddSQLToHistory(sqlTB.Text);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				resultTB.Text = aResultText;

				if(aResultDataSet.Tables.Count > 0)
				{
					if(aResultDataSet.Tables[0].Rows.Count > 0)
					{
						// Rows go to the grid tab; an empty or table-less result switches to the
						// text tab and clears the grid.
						tabControl1.SelectedTab = resultgridTP;
						resultDG.DataSource = aResultDataSet.Tables[0];
					}
					else
					{
						tabControl1.SelectedTab = resulttxtTP;
						resultDG.DataSource=null;
					}
				}
				else
				{
					tabControl1.SelectedTab = resulttxtTP;
					resultDG.DataSource=null;
				}
			}
			catch(Exception)
			{
                System.Windows.Forms.MessageBox.Show( "Invalid SQL" + Environment.NewLine + Environment.NewLine + "[" + aResultText + "]" );
			}

		}

		private void clearBT_Click(object sender, System.EventArgs e)
		{
			resultTB.Clear();
		}

		/// <summary>
		/// UseShellExecute is false, so notepad.exe must be found through the executable search
		/// path.
		/// </summary>
		private void openconfigBT_Click(object sender, System.EventArgs e)
		{
			try
			{
				ProcessStartInfo procInfo = new ProcessStartInfo();

				procInfo.FileName = "notepad.exe";
				procInfo.Arguments = string.Format("\"{0}\"", ConfigurationController.getFileName());
				procInfo.UseShellExecute = false;
				Process.Start(procInfo); 

			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show( ex.Message );
			}
		}

		/// <summary>
		/// Manual exports always use tab separators and code page 1252, ignoring ExportEncoding.
		/// Cancelling the dialog writes nothing.
		/// </summary>
		private void exportBT_Click(object sender, System.EventArgs e)
		{
			try
			{
			
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				if(saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					Stream fileData;
					if((fileData = saveFileDialog.OpenFile()) != null)
					{
						StreamWriter filedata = new StreamWriter(fileData, Encoding.GetEncoding(1252));
						exportToFile(filedata, "\t");
					}
				}


			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show( ex.Message );
			}
		}

		/// <summary>
		/// The only caller here passes false for WriteHeader, so exported files hold data rows
		/// only. Each row is the column values joined by the separator. Example with ",": the
		/// values 1, "a,b" and DBNull give the line: 1,"a,b",
		/// </summary>
		public static void ProduceCSV(DataTable dt, System.IO.StreamWriter file, bool WriteHeader, string pSeparator) 
		{
			//add header line.
			if (WriteHeader) 
			{
				string[] fields = new string[dt.Columns.Count];
				for(int i = 0; i < dt.Columns.Count; i++)
				{
					fields[i] = dt.Columns[i].ColumnName;
					fields[i] = GetWriteableValue(fields[i], pSeparator);
				}
			
			file.WriteLine(String.Join(pSeparator, fields));
			}
			
			//add rows
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				//write row value
				string[] fields = new string[dt.Columns.Count];
				for(int j =0; j < dt.Columns.Count ;j++)
				{
					object o = dt.Rows[i][j];
					fields[j] = GetWriteableValue(o, pSeparator);

				}
				file.WriteLine(String.Join(pSeparator, fields));

			} //end foreach

		}


		/// <summary>
		/// Null and DBNull become empty. A value containing the separator is wrapped in double
		/// quotes unless EncapsulateSeperator is "false"; a missing key logs a note and still
		/// quotes.
		/// </summary>
		public static string GetWriteableValue(object o, string pSeparator) 
		{
			if (o == null || o == Convert.DBNull) 
			{
				return "";
			} 
			else if (o.ToString().IndexOf(pSeparator) == -1) 
			{
				return o.ToString();
			}
			else 
			{
				try
				{
					if(System.Configuration.ConfigurationManager.AppSettings["EncapsulateSeperator"].ToString().ToLower() == "false")
					{
						return o.ToString();
					}
				}
				catch(Exception)
				{
					WriteLog("Configuration", "EncapsulateSeperator not set in config-file");
					return "\"" + o.ToString() + "\"";
				}
				return "\"" + o.ToString() + "\"";
			}
		}

		/// <summary>
		/// Writes only the first table, and an error such as a result with no tables is swallowed.
		/// The stream is always closed, so each call needs a fresh writer and the file exists even
		/// when nothing was written.
		/// </summary>
		private void exportToFile (StreamWriter pStream, string pSeparator)
		{
			try
			{
				if(aResultDataSet != null)
				{
					ProduceCSV(aResultDataSet.Tables[0], pStream, false, pSeparator);
				}
			}
			catch(Exception)
			{
			}
			finally 
			{
				pStream.Close();
			}
		}

		private void loadscript_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog _fileDialog = new OpenFileDialog();
				_fileDialog.Filter = "txt files (*.sql)|*.sql|All files (*.*)|*.*";
				if(_fileDialog.ShowDialog() == DialogResult.OK)
				{
					sqlTB.Text = loadScriptFromFile(_fileDialog.FileName);
				}
			}
			catch(Exception ex)
			{
                System.Windows.Forms.MessageBox.Show( ex.Message );
			}
		}

		/// <summary>
		/// Reads the whole file as code page 1252; a missing file throws to the caller.
		/// </summary>
		private string loadScriptFromFile(string pFilename)
		{
			StreamReader file = new StreamReader(pFilename, Encoding.GetEncoding (1252));

			string content = file.ReadToEnd();
			file.Close(); 

			return content;
		}

		private void AddSQLToHistory(string pSQL)
		{
			try
			{
				// Detached while the data source is rebound, because rebinding changes the
				// selection and the handler would overwrite the query box with another history
				// entry.
				historyDD.SelectedIndexChanged -= new EventHandler(historyDD_SelectedIndexChanged);

				if(!aHistoryTable.ContainsKey(pSQL))
				{
					aHistoryTable.Add(pSQL, pSQL);

					UpdateHistoryDD();
				}
			}
			catch
			{
			}
			finally
			{
				historyDD.SelectedIndexChanged += new EventHandler(historyDD_SelectedIndexChanged);
			}
		}

		/// <summary>
		/// Rebuilds the dropdown's table from the whole history on each call. The dropdown becomes
		/// visible once any entry exists and is hidden again if binding fails.
		/// </summary>
		private void UpdateHistoryDD()
		{
			try
			{
				DataSet ds = new DataSet();
				DataTable dt = new DataTable();
				ds.Tables.Add(dt);
				dt.Columns.Add("name");
				dt.Columns.Add("code");
				IDictionaryEnumerator enumerator = aHistoryTable.GetEnumerator();
				while (enumerator.MoveNext() == true)
				{
					DataRow dr = dt.NewRow();
					dr["name"]= enumerator.Value.ToString();
					dr["code"]= enumerator.Value.ToString();
					dt.Rows.Add(dr);
					historyDD.Visible = true;
				}
				historyDD.DisplayMember="name";
				historyDD.ValueMember="code";
				historyDD.DataSource=ds.Tables[0];
			}
			catch
			{
				historyDD.Visible = false;
			}
		}

		#endregion


		#region LOG

		/// <summary>
		/// Writes to the Windows event log under "talleRel:FileImport" and to the trace log. An
		/// Error entry also requests Application.Exit and throws, so the calling code stops there;
		/// in the silent constructor this reaches Main's handler.
		/// </summary>
		private void writeLogEntry(string str, EventLogEntryType type)
		{
			//Write to event log
			if(str.Equals(string.Empty))
			{
				str = "Unknown error";
			}
			EventLog.WriteEntry("talleRel:FileImport", str, type);

			//Write to File
			
			WriteLog("-", str);
	
			if(type == EventLogEntryType.Error)
			{
				//Write to event log
				EventLog.WriteEntry("talleRel:FileImport", "Aborting File Import", EventLogEntryType.Information);
			
				//Exit Application
				Application.Exit();
				throw new Exception("Abort program");

			}
		}
		
		/// <summary>
		/// Static so Main and the static CSV helpers can log too. Example: ("RunSQL: ", "select 1")
		/// is passed on as "SQLBrowser - RunSQL:  : select 1".
		/// </summary>
		public static void WriteLog(string pContext, string pMsg)
		{
            evmeRo.CLogger.trace("SQLBrowser - " + pContext + " : " + pMsg);
		}

		#endregion

		#region HISTORY DD
		private void historyDD_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedValue is the "code" column, which holds the full query text. A null
				// selection throws and is ignored.
				sqlTB.Text = historyDD.SelectedValue.ToString();
			}
			catch
			{
			}
		}

		#endregion



	}
}
