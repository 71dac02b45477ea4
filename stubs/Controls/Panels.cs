// Stand-in for the outside Salamander collapsible panel bar, which no registry serves: a bar that stacks
// its panels and scrolls when they reach past its bottom, and panels whose title bar opens and closes them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Salamander.Windows.Forms
{
	public enum PanelState { Opened, Closed }

	public class PanelEventArgs : EventArgs { }

	public delegate void PanelStateChangedEventHandler(object sender, PanelEventArgs e);

	/// <summary>A panel with a title bar; clicking the title bar opens or closes it.</summary>
	public class CollapsiblePanel : Panel
	{
		public const int TITLEHEIGHT = 24;
		private PanelState aPanelState = PanelState.Opened;
		private int aOpenHeight;

		public string TitleText = "";
		public Font TitleFont = new Font("Arial", 9, FontStyle.Bold);
		public Color TitleFontColour = Color.Black;
		public Color StartColour = Color.White;
		public Color EndColour = Color.SteelBlue;
		public Image Image;

		public event PanelStateChangedEventHandler PanelStateChanged;

		public CollapsiblePanel()
		{
			Padding = new Padding(0, TITLEHEIGHT, 0, 0);
		}

		public PanelState PanelState
		{
			get { return aPanelState; }
			set
			{
				if (value == aPanelState) return;
				if (value == PanelState.Closed) aOpenHeight = Height;
				aPanelState = value;
				Height = value == PanelState.Closed ? TITLEHEIGHT : Math.Max(aOpenHeight, TITLEHEIGHT);
				if (PanelStateChanged != null) PanelStateChanged(this, new PanelEventArgs());
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Y < TITLEHEIGHT)
				PanelState = PanelState == PanelState.Opened ? PanelState.Closed : PanelState.Opened;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle lTitle = new Rectangle(0, 0, Math.Max(Width, 1), TITLEHEIGHT);
			using (LinearGradientBrush lBrush = new LinearGradientBrush(lTitle, StartColour, EndColour, LinearGradientMode.Horizontal))
				e.Graphics.FillRectangle(lBrush, lTitle);
			int lX = 4;
			if (Image != null)
			{
				e.Graphics.DrawImage(Image, lX, 2, TITLEHEIGHT - 4, TITLEHEIGHT - 4);
				lX += TITLEHEIGHT;
			}
			using (Brush lText = new SolidBrush(TitleFontColour))
				e.Graphics.DrawString(TitleText, TitleFont, lText, lX, 4);
		}
	}

	/// <summary>Stacks its panels from the top, Spacing apart, and again when one opens or closes.</summary>
	public class CollapsiblePanelBar : Panel, ISupportInitialize
	{
		public int Border = 8;
		public int Spacing = 8;

		/// <summary>Scrolls when its open panels reach past its bottom.</summary>
		public CollapsiblePanelBar()
		{
			AutoScroll = true;
		}

		/// <summary>
		/// Fits its panels to its width, less a scroll bar's when they reach near or past its bottom, so that
		/// it never needs a horizontal scroll bar.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			int lBottom = 0;
			foreach (Control lControl in Controls)
				lBottom = Math.Max(lBottom, lControl.Bottom - AutoScrollPosition.Y);
			foreach (Control lControl in Controls)
				lControl.Width = ClientSize.Width - 2 * Border - (lBottom > ClientSize.Height - SystemInformation.HorizontalScrollBarHeight ? SystemInformation.VerticalScrollBarWidth : 0);
			base.OnLayout(e);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			CollapsiblePanel lPanel = e.Control as CollapsiblePanel;
			if (lPanel != null)
				lPanel.PanelStateChanged += delegate { stack(); };
		}

		/// <summary>Stacks in the panels' top-down order from the first one's current top, so an offset the form gave it stays.</summary>
		private void stack()
		{
			System.Collections.Generic.List<Control> lPanels = new System.Collections.Generic.List<Control>();
			foreach (Control lControl in Controls)
				if (lControl is CollapsiblePanel) lPanels.Add(lControl);
			lPanels.Sort(delegate(Control a, Control b) { return a.Top.CompareTo(b.Top); });
			int lTop = lPanels.Count > 0 ? lPanels[0].Top : 0;
			foreach (Control lPanel in lPanels)
			{
				lPanel.Top = lTop;
				lTop += lPanel.Height + Spacing;
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
