using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TestCtrl.panels
{
	/// <summary>
	/// Base of the panels the main window shows in its working area: a user control with the
	/// program's blue background.
	/// </summary>
	public class standardPanel : UserControl
	{
		public standardPanel()
		{
			this.BackColor = Color.LightSteelBlue;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Width <= 0 || Height <= 0)
			{
				base.OnPaintBackground(e);
				return;
			}
			using (LinearGradientBrush lBrush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(128, 165, 207), Color.FromArgb(175, 196, 222), LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(lBrush, ClientRectangle);
		}
	}
}
