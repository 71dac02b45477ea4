/*
 * A fixed dialog without a control box that closes only through Yes or No, where Enter gives Yes
 * and Escape gives No. It turns red for alerts and warnings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestCtrl
{
	/// <summary>
	/// A Yes/No question in the look of MessageForm; it stays open until the user answers.
	/// </summary>
	public class QuestionPanel : Form
	{
		private Label questionLb;
		private Button yesBt;
		private Button noBt;

		public QuestionPanel(string pQuestion, ICON pIcon)
		{
			InitializeComponent();
			questionLb.Text = pQuestion;
			if (pIcon == ICON.Alert || pIcon == ICON.WARNING)
				this.BackColor = Color.IndianRed;
		}

		private void InitializeComponent()
		{
			this.questionLb = new Label();
			this.yesBt = new Button();
			this.noBt = new Button();
			this.SuspendLayout();
			this.questionLb.BackColor = Color.Transparent;
			this.questionLb.Location = new Point(16, 16);
			this.questionLb.Size = new Size(360, 72);
			this.questionLb.Name = "questionLb";
			this.yesBt.Location = new Point(200, 96);
			this.yesBt.Size = new Size(80, 26);
			this.yesBt.Text = "Yes";
			this.yesBt.Name = "yesBt";
			this.yesBt.DialogResult = DialogResult.Yes;
			this.noBt.Location = new Point(292, 96);
			this.noBt.Size = new Size(80, 26);
			this.noBt.Text = "No";
			this.noBt.Name = "noBt";
			this.noBt.DialogResult = DialogResult.No;
			this.AcceptButton = this.yesBt;
			this.CancelButton = this.noBt;
			this.BackColor = Color.LightSteelBlue;
			this.ClientSize = new Size(392, 136);
			this.ControlBox = false;
			this.Controls.Add(this.questionLb);
			this.Controls.Add(this.yesBt);
			this.Controls.Add(this.noBt);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "QuestionPanel";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
