/*
 * An about dialog showing the executing assembly's version and, only when the shared licence is
 * valid, its licence text; otherwise it shows NOT REGISTERED. Close returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using torraLia;

namespace TestCtrl
{
	/// <summary>
	/// The about box: program, version and licence.
	/// </summary>
	public class aboutForm : Form
	{
		private Label titleLb;
		private Label versionLb;
		private Label licenseLb;
		private Button closeBt;

		public aboutForm()
		{
			InitializeComponent();
			versionLb.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			licenseLb.Text = ConfigurationController.license.IsValid ? ConfigurationController.license.LicensText() : "NOT REGISTERED";
		}

		private void InitializeComponent()
		{
			this.titleLb = new Label();
			this.versionLb = new Label();
			this.licenseLb = new Label();
			this.closeBt = new Button();
			this.SuspendLayout();
			this.titleLb.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
			this.titleLb.BackColor = Color.Transparent;
			this.titleLb.Location = new Point(16, 16);
			this.titleLb.Size = new Size(300, 28);
			this.titleLb.Text = "talleRel Visitor";
			this.versionLb.BackColor = Color.Transparent;
			this.versionLb.Location = new Point(16, 52);
			this.versionLb.Size = new Size(300, 20);
			this.licenseLb.BackColor = Color.Transparent;
			this.licenseLb.Location = new Point(16, 76);
			this.licenseLb.Size = new Size(300, 20);
			this.closeBt.Location = new Point(236, 108);
			this.closeBt.Size = new Size(80, 26);
			this.closeBt.Text = "Close";
			this.closeBt.DialogResult = DialogResult.OK;
			this.AcceptButton = this.closeBt;
			this.BackColor = Color.LightSteelBlue;
			this.ClientSize = new Size(332, 148);
			this.Controls.AddRange(new Control[] { this.titleLb, this.versionLb, this.licenseLb, this.closeBt });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "aboutForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
