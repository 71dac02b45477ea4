/*
 * Shows a fixed dialog comparing the running assembly's version with a version read from an XML
 * document when the form loads. The Skip button closes it. If the fetch yields null, the
 * available-version label is left blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace TestCtrl
{
	public class Upgrader : Form
	{
		private IContainer components;

		private Label curVersionLB;

		private Label newVersionLB;

		private Button cancelUpgrade;

		private Label label1;

		private Label label2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Upgrader));
			this.curVersionLB = new Label();
			this.newVersionLB = new Label();
			this.cancelUpgrade = new Button();
			this.label1 = new Label();
			this.label2 = new Label();
			this.SuspendLayout();
			this.curVersionLB.AutoSize = true;
			this.curVersionLB.Location = new Point(157, 19);
			this.curVersionLB.Name = "curVersionLB";
			this.curVersionLB.Size = new Size(57, 13);
			this.curVersionLB.TabIndex = 3;
			this.curVersionLB.Text = "curVersion";
			this.newVersionLB.AutoSize = true;
			this.newVersionLB.Location = new Point(157, 45);
			this.newVersionLB.Name = "newVersionLB";
			this.newVersionLB.Size = new Size(57, 13);
			this.newVersionLB.TabIndex = 4;
			this.newVersionLB.Text = "curVersion";
			this.cancelUpgrade.Location = new Point(205, 141);
			this.cancelUpgrade.Name = "cancelUpgrade";
			this.cancelUpgrade.Size = new Size(75, 23);
			this.cancelUpgrade.TabIndex = 5;
			this.cancelUpgrade.Text = "Skip";
			this.cancelUpgrade.UseVisualStyleBackColor = true;
			this.cancelUpgrade.Click += this.cancelUpgrade_Click;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(61, 19);
			this.label1.Name = "label1";
			this.label1.Size = new Size(81, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Current version:";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(61, 45);
			this.label2.Name = "label2";
			this.label2.Size = new Size(90, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Available version:";
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(292, 172);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancelUpgrade);
			this.Controls.Add(this.newVersionLB);
			this.Controls.Add(this.curVersionLB);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Upgrader";
			this.Text = "Check and upgrade";
			this.Load += this.Upgrader_Load;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public Upgrader()
		{
			this.InitializeComponent();
		}

		private void Upgrader_Load(object sender, EventArgs e)
		{
			Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;
			// Returns null when the document can't be read, has a different root, or contains no
			// version text.
			Version webVersion = this.getNewestVersionFromWeb();
			this.curVersionLB.Text = appVersion.ToString();
			this.newVersionLB.Text = webVersion != null ? webVersion.ToString() : string.Empty;
		}

		public Version getNewestVersionFromWeb()
		{
			Version ver = null;
			XmlTextReader reader = null;
			try
			{
				string webUrl = "http://localhost/png_version.xml";
				reader = new XmlTextReader(webUrl);
				reader.XmlResolver = null;
				reader.MoveToContent();
				string nodeName = "";
				// Only a root element with this name is scanned. Any other root leaves the result
				// null.
				if (reader.NodeType == XmlNodeType.Element && reader.Name == "ourfancyapp")
				{
					while (reader.Read())
					{
						if (reader.NodeType != XmlNodeType.Element)
						{
							if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
							{
								if (nodeName == "version")
								{
									// Malformed text throws here, ending the scan and returning
									// whatever was parsed before.
									ver = new Version(reader.Value);
								}
							}
						}
						else
						{
							// Remembers the latest element name so the next text node can be
							// matched to it. For example, <version>1.2.3</version> yields 1.2.3,
							// and a later version element overwrites it.
							nodeName = reader.Name;
						}
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
			finally
			{
				// The reader is null only if its constructor threw.
				if (reader != null)
				{
					reader.Close();
				}
			}
			return ver;
		}

		private void cancelUpgrade_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
