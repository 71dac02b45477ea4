using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace printEngine
{
	/// <summary>
	/// Something that can be printed: it fills the element it is given.
	/// </summary>
	public interface IPrintable
	{
		void Print(PrintElement element);
	}

	/// <summary>
	/// One drawing step of an element.
	/// </summary>
	public interface IPrintPrimitive
	{
		float CalculateHeight(PrintEngine engine, Graphics graphics);
		void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds);
	}

	/// <summary>
	/// Prints its objects: a badge layout gives each full-page element a page of its own, a report
	/// flows its elements down the pages under the title. The queued objects are dropped once a job
	/// has been printed or previewed.
	/// </summary>
	public class PrintEngine : PrintDocument
	{
		public enum Layout { Badge, Report }

		private readonly Layout aLayout;
		private readonly string aTitle;
		private readonly ArrayList aElements = new ArrayList();
		private PrintElement[] aJob;
		private int aNextElement;
		private bool aPreviewing;
		public Brush PrintBrush = Brushes.Black;

		public PrintEngine(Layout pLayout, string pTitle)
		{
			aLayout = pLayout;
			aTitle = pTitle;
			DocumentName = pTitle;
		}

		public void AddPrintObject(IPrintable pPrintable)
		{
			PrintElement lElement = new PrintElement();
			pPrintable.Print(lElement);
			lock (aElements)
			{
				aElements.Add(lElement);
			}
		}

		/// <summary>The elements waiting for the next job.</summary>
		public int Count
		{
			get { lock (aElements) { return aElements.Count; } }
		}

		public void ShowPreview()
		{
			aPreviewing = true;
			try
			{
				using (PrintPreviewDialog lDialog = new PrintPreviewDialog())
				{
					lDialog.Document = this;
					lDialog.WindowState = FormWindowState.Maximized;
					lDialog.ShowDialog();
				}
			}
			finally
			{
				aPreviewing = false;
				clear();
			}
		}

		private void clear()
		{
			lock (aElements)
			{
				aElements.Clear();
			}
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			lock (aElements)
			{
				aJob = (PrintElement[])aElements.ToArray(typeof(PrintElement));
			}
			aNextElement = 0;
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
			if (!aPreviewing)
				clear();
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Rectangle lBounds = e.MarginBounds;
			float lY = lBounds.Top;
			if (aLayout == Layout.Report && aTitle != "")
			{
				using (Font lTitleFont = new Font("Arial", 14, FontStyle.Bold))
				{
					e.Graphics.DrawString(aTitle, lTitleFont, PrintBrush, lBounds.Left, lY);
					lY += lTitleFont.GetHeight(e.Graphics) + 10;
				}
			}
			while (aNextElement < aJob.Length)
			{
				PrintElement lElement = aJob[aNextElement];
				if (aLayout == Layout.Badge || lElement.IsFullPageElement)
				{
					// A full-page element starts a page of its own.
					if (lY > lBounds.Top && aLayout == Layout.Report)
						break;
					lElement.Draw(this, lBounds.Top, e.Graphics, lBounds);
					aNextElement++;
					break;
				}
				float lHeight = lElement.CalculateHeight(this, e.Graphics);
				if (lY + lHeight > lBounds.Bottom && lY > lBounds.Top)
					break;
				lElement.Draw(this, lY, e.Graphics, lBounds);
				lY += lHeight;
				aNextElement++;
			}
			e.HasMorePages = aNextElement < aJob.Length;
		}
	}

	/// <summary>
	/// A block of primitives, each at its own offset from the element's top left corner.
	/// </summary>
	public class PrintElement
	{
		private class Placed
		{
			public IPrintPrimitive aPrimitive;
			public int aX, aY, aWidth;
		}

		private readonly ArrayList aPrimitives = new ArrayList();
		private bool aIsFullPageElement;

		public bool IsFullPageElement
		{
			get { return aIsFullPageElement; }
			set { aIsFullPageElement = value; }
		}

		/// <summary>Places a primitive at x,y; a width of 0 leaves it the rest of the element's width.</summary>
		public void AddPrimitive(IPrintPrimitive pPrimitive, int pX, int pY, int pWidth)
		{
			Placed lPlaced = new Placed();
			lPlaced.aPrimitive = pPrimitive;
			lPlaced.aX = pX;
			lPlaced.aY = pY;
			lPlaced.aWidth = pWidth;
			aPrimitives.Add(lPlaced);
		}

		public void AddText(string pText, Font pFont, int pX, int pY)
		{
			AddText(pText, pFont, null, pX, pY);
		}

		public void AddText(string pText, Font pFont, Brush pBrush, int pX, int pY)
		{
			AddPrimitive(new PrintPrimitiveText(pText, pFont, pBrush), pX, pY, 0);
		}

		public float CalculateHeight(PrintEngine pEngine, Graphics pGraphics)
		{
			float lHeight = 0;
			foreach (Placed lPlaced in aPrimitives)
				lHeight = Math.Max(lHeight, lPlaced.aY + lPlaced.aPrimitive.CalculateHeight(pEngine, pGraphics));
			return lHeight;
		}

		public void Draw(PrintEngine pEngine, float pYPos, Graphics pGraphics, Rectangle pBounds)
		{
			foreach (Placed lPlaced in aPrimitives)
			{
				int lWidth = lPlaced.aWidth > 0 ? lPlaced.aWidth : pBounds.Width - lPlaced.aX;
				Rectangle lBounds = new Rectangle(pBounds.Left + lPlaced.aX, pBounds.Top, lWidth, pBounds.Height);
				lPlaced.aPrimitive.Draw(pEngine, pYPos + lPlaced.aY, pGraphics, lBounds);
			}
		}
	}

	/// <summary>
	/// A line of text; without its own brush it uses the engine's.
	/// </summary>
	public class PrintPrimitiveText : IPrintPrimitive
	{
		public string Text;
		private readonly Font aFont;
		private readonly Brush aBrush;

		public PrintPrimitiveText(string pText, Font pFont, Brush pBrush)
		{
			Text = pText;
			aFont = pFont;
			aBrush = pBrush;
		}

		public float CalculateHeight(PrintEngine engine, Graphics graphics)
		{
			return aFont.GetHeight(graphics);
		}

		public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
		{
			graphics.DrawString(Text, aFont, aBrush ?? engine.PrintBrush, elementBounds.Left, yPos);
		}
	}

	/// <summary>
	/// An image drawn at the given size.
	/// </summary>
	public class PrintPrimitiveImage : IPrintPrimitive
	{
		public Image Picture;
		private readonly int aWidth, aHeight;

		public PrintPrimitiveImage(Image pImage, int pWidth, int pHeight)
		{
			Picture = pImage;
			aWidth = pWidth > 0 ? pWidth : pImage.Width;
			aHeight = pHeight > 0 ? pHeight : pImage.Height;
		}

		public float CalculateHeight(PrintEngine engine, Graphics graphics)
		{
			return aHeight;
		}

		public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
		{
			graphics.DrawImage(Picture, elementBounds.Left, yPos, aWidth, aHeight);
		}
	}
}
