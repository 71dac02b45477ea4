// Stand-ins for outside code no registry serves: the TaskbarNotifier pop-up, the pie chart control,
// the splash screen, and the barcode-scanner device module (a plain stand-in: no device is read).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomUIControls
{
	/// <summary>A small pop-up window near the bottom right of the screen that shows a title and a text for a while.</summary>
	public class TaskbarNotifier : Form
	{
		private readonly Timer aTimer = new Timer();
		private string aTitle = "";
		private string aContent = "";
		private Image aBackground;
		public Rectangle TitleRectangle = new Rectangle(0, 0, 150, 25);
		public Rectangle ContentRectangle = new Rectangle(0, 28, 150, 75);

		public event EventHandler TitleClick;
		public event EventHandler ContentClick;
		public event EventHandler CloseClick;

		public TaskbarNotifier()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(150, 110);
			BackColor = Color.LightYellow;
			aTimer.Tick += delegate { aTimer.Stop(); Hide(); };
		}

		public void SetBackgroundBitmap(Image pImage, Color pTransparencyColor)
		{
			aBackground = pImage;
			if (pImage != null) Size = pImage.Size;
		}

		public void SetCloseBitmap(Image pImage, Color pTransparencyColor, Point pPosition)
		{
		}

		/// <summary>Shows the pop-up for pShow + pStay + pHide milliseconds.</summary>
		public void Show(string pTitle, string pContent, int pShow, int pStay, int pHide)
		{
			aTitle = pTitle;
			aContent = pContent;
			Rectangle lScreen = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(lScreen.Right - Width - 10, lScreen.Bottom - Height - 10);
			aTimer.Interval = Math.Max(1, pShow + pStay + pHide);
			Show();
			Invalidate();
			aTimer.Start();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (aBackground != null) e.Graphics.DrawImage(aBackground, 0, 0);
			using (Font lBold = new Font(Font, FontStyle.Bold))
				e.Graphics.DrawString(aTitle, lBold, Brushes.Black, TitleRectangle);
			e.Graphics.DrawString(aContent, Font, Brushes.Black, ContentRectangle);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			EventHandler lHandler = TitleRectangle.Contains(e.Location) ? TitleClick : ContentRectangle.Contains(e.Location) ? ContentClick : CloseClick;
			if (lHandler != null) lHandler(this, EventArgs.Empty);
			if (lHandler == CloseClick) Hide();
		}
	}
}

namespace System.Drawing.PieChart
{
	/// <summary>Draws a pie of its Values in its Colors, from InitialAngle, inside its margins.</summary>
	public class PieChartControl : Control
	{
		public Color[] Colors = new Color[0];
		public float[] SliceRelativeDisplacements = new float[0];
		public float LeftMargin, RightMargin, TopMargin, BottomMargin;
		public float SliceRelativeHeight;
		public float InitialAngle;
		private decimal[] aValues = new decimal[0];

		public PieChartControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public decimal[] Values
		{
			get { return aValues; }
			set { aValues = value ?? new decimal[0]; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			decimal lTotal = 0;
			foreach (decimal lValue in aValues) lTotal += lValue;
			if (lTotal <= 0) return;
			float lSize = Math.Min(Width - LeftMargin - RightMargin, Height - TopMargin - BottomMargin);
			if (lSize <= 0) return;
			RectangleF lPie = new RectangleF(LeftMargin, TopMargin, lSize, lSize);
			float lAngle = InitialAngle;
			for (int i = 0; i < aValues.Length; i++)
			{
				float lSweep = (float)(aValues[i] / lTotal) * 360f;
				if (lSweep <= 0) continue;
				using (Brush lBrush = new SolidBrush(Colors.Length > 0 ? Colors[i % Colors.Length] : Color.Gray))
					e.Graphics.FillPie(lBrush, lPie.X, lPie.Y, lPie.Width, lPie.Height, lAngle, lSweep);
				lAngle += lSweep;
			}
		}
	}
}

namespace SplashScreen
{
	/// <summary>A splash window on the caller's thread, with a status line.</summary>
	public class SplashScreen : Form
	{
		private static SplashScreen aForm;
		private readonly Label statusLb = new Label();

		private SplashScreen()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			Size = new Size(360, 120);
			BackColor = Color.LightSteelBlue;
			ShowInTaskbar = false;
			statusLb.Dock = DockStyle.Bottom;
			statusLb.Height = 30;
			Controls.Add(statusLb);
		}

		public static void ShowSplashScreen()
		{
			if (aForm != null) return;
			aForm = new SplashScreen();
			aForm.Show();
			aForm.Refresh();
		}

		public static void SetStatus(string pStatus)
		{
			if (aForm == null) return;
			aForm.statusLb.Text = pStatus;
			aForm.Refresh();
		}

		public static void CloseForm()
		{
			if (aForm == null) return;
			aForm.Close();
			aForm = null;
		}
	}
}

namespace ScannerModule
{
	/// <summary>
	/// Plain stand-in for the barcode-scanner device: no device is read, so no barcode is ever
	/// reported. start and stop are safe in any order.
	/// </summary>
	public class Capture
	{
		public delegate void ProcessScannerEvent(string barcode);

		private static ProcessScannerEvent aHandler;

		public static void start(ProcessScannerEvent pHandler)
		{
			aHandler = pHandler;
		}

		public static void stop()
		{
			aHandler = null;
		}
	}
}
