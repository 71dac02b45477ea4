/*
 * A modal one-line text prompt. Show builds the dialog, runs it, and returns whether it closed
 * with OK together with the box's text. Before OK closes it, an optional validator receives the
 * text and can set Cancel and Message to keep the dialog open, with the message shown in red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SQLBrowser
{
	/// <summary>
	/// What the input dialog returns: OK is false when it was cancelled.
	/// </summary>
	public class InputBoxResult
	{
		public bool OK;
		private string aText = "";

		public string Text
		{
			get { return aText; }
			set { aText = value; }
		}
	}

	/// <summary>
	/// The text to check; set Cancel to keep the dialog open and Message to tell the user why.
	/// </summary>
	public class InputBoxValidatingArgs : EventArgs
	{
		public string Text;
		public string Message;
		public bool Cancel;
	}

	public delegate void InputBoxValidatingHandler(object sender, InputBoxValidatingArgs e);

	/// <summary>
	/// A modal dialog that asks for one line of text.
	/// </summary>
	public class InputBox : Form
	{
		private Label promptLb;
		private Label messageLb;
		private TextBox inputTB;
		private Button okBT;
		private Button cancelBT;
		private InputBoxValidatingHandler aValidator;

		private InputBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.promptLb = new Label();
			this.messageLb = new Label();
			this.inputTB = new TextBox();
			this.okBT = new Button();
			this.cancelBT = new Button();
			this.SuspendLayout();
			this.promptLb.Location = new Point(12, 9);
			this.promptLb.Size = new Size(330, 20);
			this.inputTB.Location = new Point(12, 32);
			this.inputTB.Size = new Size(330, 20);
			this.messageLb.Location = new Point(12, 58);
			this.messageLb.Size = new Size(170, 20);
			this.messageLb.ForeColor = Color.Red;
			this.okBT.Text = "OK";
			this.okBT.Location = new Point(186, 58);
			this.okBT.Click += new EventHandler(this.okBT_Click);
			this.cancelBT.Text = "Cancel";
			this.cancelBT.Location = new Point(267, 58);
			this.cancelBT.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.okBT;
			this.CancelButton = this.cancelBT;
			this.ClientSize = new Size(354, 92);
			this.Controls.AddRange(new Control[] { this.promptLb, this.inputTB, this.messageLb, this.okBT, this.cancelBT });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		private void okBT_Click(object sender, EventArgs e)
		{
			if (aValidator != null)
			{
				InputBoxValidatingArgs lArgs = new InputBoxValidatingArgs();
				lArgs.Text = inputTB.Text;
				// The validator runs on every OK press, and its Message is shown only when it sets
				// Cancel.
				aValidator(this, lArgs);
				if (lArgs.Cancel)
				{
					messageLb.Text = lArgs.Message;
					inputTB.Focus();
					return;
				}
			}
			// Setting DialogResult closes the modal dialog; Cancel closes through cancelBT's own
			// DialogResult without calling the validator.
			this.DialogResult = DialogResult.OK;
		}

		public static InputBoxResult Show(string pPrompt, string pTitle, string pDefault, InputBoxValidatingHandler pValidator)
		{
			// The using block disposes the form only after its result and text have been copied
			// out.
			using (InputBox lBox = new InputBox())
			{
				lBox.Text = pTitle;
				lBox.promptLb.Text = pPrompt;
				lBox.inputTB.Text = pDefault;
				lBox.aValidator = pValidator;
				InputBoxResult rResult = new InputBoxResult();
				rResult.OK = lBox.ShowDialog() == DialogResult.OK;
				// The text is read whatever the outcome, so a cancelled result still carries what
				// was typed.
				rResult.Text = lBox.inputTB.Text;
				return rResult;
			}
		}
	}
}
