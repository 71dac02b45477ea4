/*
 * Fills a centred window with a preview control whose document is a badge-layout engine holding
 * one demo badge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace printEngine
{
	/// <summary>
	/// Shows an example badge when no printer is chosen and print preview is on.
	/// </summary>
	public class CExamplePreviewForm : Form
	{
		private PrintPreviewControl previewCtrl;

		public CExamplePreviewForm()
		{
			InitializeComponent();
			PrintEngine lEngine = new PrintEngine(PrintEngine.Layout.Badge, "");
			lEngine.AddPrintObject(new CPrintableDemoBadge());
			previewCtrl.Document = lEngine;
		}

		private void InitializeComponent()
		{
			this.previewCtrl = new PrintPreviewControl();
			this.SuspendLayout();
			this.previewCtrl.Dock = DockStyle.Fill;
			this.previewCtrl.Name = "previewCtrl";
			this.ClientSize = new Size(500, 600);
			this.Controls.Add(this.previewCtrl);
			this.Name = "CExamplePreviewForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Badge";
			this.ResumeLayout(false);
		}
	}
}
