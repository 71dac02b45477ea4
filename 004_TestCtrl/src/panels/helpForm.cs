/*
 * Shows a small fixed-size help dialog: two buttons hand a web address to the operating system
 * shell so its default handler opens the help as a PDF or a video, and a third closes the form.
 * The constructor's InitializeComponent call creates the buttons and wires their click handlers.
 */
namespace TestCtrl.panels
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Joaqs.UI;
	using System.Diagnostics;

	public class helpForm : System.Windows.Forms.Form
	{
		private Joaqs.UI.XpButton closeButton;
		private Joaqs.UI.XpButton pdfButton;
		private System.ComponentModel.Container components = null;
		private Joaqs.UI.XpButton videoButton;

		public helpForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, not on the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(helpForm));
			this.closeButton = new Joaqs.UI.XpButton();
			this.pdfButton = new Joaqs.UI.XpButton();
			this.videoButton = new Joaqs.UI.XpButton();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(280, 232);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 8;
			this.closeButton.Text = "Luk";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// pdfButton
			// 
			this.pdfButton.Location = new System.Drawing.Point(104, 120);
			this.pdfButton.Name = "pdfButton";
			this.pdfButton.Size = new System.Drawing.Size(152, 32);
			this.pdfButton.TabIndex = 9;
			this.pdfButton.Text = "Åbn hjælp som PDF dokument.";
			this.pdfButton.Click += new System.EventHandler(this.pdfButton_Click);
			// 
			// videoButton
			// 
			this.videoButton.Location = new System.Drawing.Point(104, 160);
			this.videoButton.Name = "videoButton";
			this.videoButton.Size = new System.Drawing.Size(152, 32);
			this.videoButton.TabIndex = 10;
			this.videoButton.Text = "Åbn hjælp som video-præsentation.";
			this.videoButton.Click += new System.EventHandler(this.videoButton_Click);
			// 
			// helpForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(360, 264);
			this.Controls.Add(this.videoButton);
			this.Controls.Add(this.pdfButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "helpForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "aboutForm";
			this.ResumeLayout(false);

		}		
		#region BUTTON EVENTHANDLERS

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void videoButton_Click(object sender, System.EventArgs e)
		{
			Process proc;
			proc = new Process();
			proc.StartInfo.FileName="http://www.vendorhelp.example/png/video";
			proc.StartInfo.CreateNoWindow = false;
			// Shell execution lets the address open in its default handler; without it Start would
			// treat the address as a program path.
			proc.StartInfo.UseShellExecute = true;
			proc.Start();			
		}

		private void pdfButton_Click(object sender, System.EventArgs e)
		{
			Process proc;
			proc = new Process();
			proc.StartInfo.FileName="http://www.vendorhelp.example/png/pdf";
			proc.StartInfo.CreateNoWindow = false;
			proc.StartInfo.UseShellExecute = true;
			// Same shell launch as the video button, with a different address.
			proc.Start();
		}

		#endregion
	}
}
