/*
 * A modal dialog whose mode follows the shared aFieldsEnabled flag. When the settings are
 * unlocked, OK optionally stores a new password and locks them. When they are locked, OK unlocks
 * them only if the typed text equals the stored password. After either change it refreshes the
 * parent form's fields and sets an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using torraLia;

namespace TestCtrl
{
	/// <summary>
	/// Locks and unlocks the settings. While they are locked it asks for the settings password and
	/// unlocks them when it matches; while they are unlocked it locks them, after saving a new
	/// password when one is typed.
	/// </summary>
	public class AdminLogin : Form
	{
		private Label passwordLb;
		private TextBox passwordTB;
		private Label messageLb;
		private Button okBt;
		private Button cancelBt;
		private configForm aConfigForm;

		public AdminLogin(configForm pParent)
		{
			aConfigForm = pParent;
			InitializeComponent();
			bool lUnlocked = ConfigurationController.clientConfig.aFieldsEnabled;
			this.Text = lUnlocked ? "Lock settings" : "Unlock settings";
			passwordLb.Text = lUnlocked ? "New settings password (empty keeps the old one):" : "Settings password:";
			okBt.Text = lUnlocked ? "Lock" : "Unlock";
		}

		private void InitializeComponent()
		{
			this.passwordLb = new Label();
			this.passwordTB = new TextBox();
			this.messageLb = new Label();
			this.okBt = new Button();
			this.cancelBt = new Button();
			this.SuspendLayout();
			this.passwordLb.BackColor = Color.Transparent;
			this.passwordLb.Location = new Point(16, 16);
			this.passwordLb.Size = new Size(300, 20);
			this.passwordTB.Location = new Point(16, 40);
			this.passwordTB.Size = new Size(300, 20);
			this.passwordTB.PasswordChar = '*';
			this.passwordTB.Name = "passwordTB";
			this.messageLb.BackColor = Color.Transparent;
			this.messageLb.ForeColor = Color.DarkRed;
			this.messageLb.Location = new Point(16, 70);
			this.messageLb.Size = new Size(130, 20);
			this.okBt.Location = new Point(152, 68);
			this.okBt.Size = new Size(80, 26);
			this.okBt.Name = "okBt";
			this.okBt.Click += new EventHandler(this.okBt_Click);
			this.cancelBt.Location = new Point(236, 68);
			this.cancelBt.Size = new Size(80, 26);
			this.cancelBt.Text = "Cancel";
			this.cancelBt.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.okBt;
			this.CancelButton = this.cancelBt;
			this.BackColor = Color.LightSteelBlue;
			this.ClientSize = new Size(332, 108);
			this.Controls.AddRange(new Control[] { this.passwordLb, this.passwordTB, this.messageLb, this.okBt, this.cancelBt });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdminLogin";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		private void okBt_Click(object sender, EventArgs e)
		{
			SystemConfig lSystemConfig = new SystemConfig();
			if (ConfigurationController.clientConfig.aFieldsEnabled)
			{
				// An empty box keeps the stored password.
				if (passwordTB.Text != string.Empty)
				{
					lSystemConfig.Password = passwordTB.Text;
					lSystemConfig.savePassword();
				}
				ConfigurationController.clientConfig.aFieldsEnabled = false;
			}
			else if (passwordTB.Text == lSystemConfig.Password)
			{
				ConfigurationController.clientConfig.aFieldsEnabled = true;
			}
			else
			{
				messageLb.Text = "Wrong password";
				passwordTB.SelectAll();
				// Returning without a dialog result keeps the dialog open for another try.
				return;
			}
			// The parent reads the flag that was just changed, so the flag is set before this
			// call.
			aConfigForm.setReadWriteForFields();
			this.DialogResult = DialogResult.OK;
		}
	}
}
