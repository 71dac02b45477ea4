/*
 * Checks badge printing by drawing a badge into a bitmap and counting dark pixels, and checks the
 * printer control's pool handling and its licence refusal. The badge test writes its own layout
 * and image to a temporary folder and loads that layout as the current badge layout before drawing
 * badge 1.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using PrinterModule;
using printEngine;
using torraLia;
using Xunit;

namespace Tests
{
	[Collection("database")]
	public class PrinterTests
	{
		public PrinterTests()
		{
			new TestDatabase();
		}

		/// <summary>
		/// The printable fills an element tree, which the badge-layout engine then draws as page 0
		/// onto a white 600 by 400 bitmap.
		/// </summary>
		private static Bitmap render(IPrintable pPrintable)
		{
			PrintElement lElement = new PrintElement();
			pPrintable.Print(lElement);
			Bitmap lPage = new Bitmap(600, 400);
			using (Graphics lGraphics = Graphics.FromImage(lPage))
			{
				lGraphics.Clear(Color.White);
				lElement.Draw(new PrintEngine(PrintEngine.Layout.Badge, ""), 0, lGraphics, new Rectangle(0, 0, 600, 400));
			}
			return lPage;
		}

		/// <summary>
		/// Right and Bottom are exclusive, so Rectangle(100, 81, 20, 3) samples x 100 to 119 and y
		/// 81 to 83, which is 60 pixels; a pixel counts when its brightness is below 0.5.
		/// </summary>
		private static int darkPixels(Bitmap pPage, Rectangle pArea)
		{
			int lCount = 0;
			for (int x = pArea.Left; x < pArea.Right; x++)
				for (int y = pArea.Top; y < pArea.Bottom; y++)
					if (pPage.GetPixel(x, y).GetBrightness() < 0.5) lCount++;
			return lCount;
		}

		[Fact]
		public void ABadgeIsDrawnFromItsLayoutWithEachElementKind()
		{
			string lDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(lDir);
			string lImage = Path.Combine(lDir, "logo.png");
			using (Bitmap lLogo = new Bitmap(20, 20))
			{
				using (Graphics g = Graphics.FromImage(lLogo)) g.Clear(Color.Red);
				lLogo.Save(lImage);
			}
			torraLia.Layout lLayout = new torraLia.Layout();
			lLayout.ElementCollection.Add(new TextElement(10, 10, "Registrations by www.guest-registration.example(c)", "Arial", 8, "Black"));
			lLayout.ElementCollection.Add(new InputElement(10, 40, "guestname", 20, "Arial", 14, "Black"));
			lLayout.ElementCollection.Add(new RulerElement(10, 80, 200));
			lLayout.ElementCollection.Add(new ImageElement(300, 10, 20, 20, lImage));
			lLayout.ElementCollection.Add(new BarcodeElement(10, 100, "", 1, 0, 50, 300));
			// The name badge_1.xml is what readConfiguration finds while the temp folder is the
			// current directory; the finally block restores the directory even if the read throws.
			using (StreamWriter lFile = new StreamWriter(Path.Combine(lDir, "badge_1.xml")))
				new XmlSerializer(typeof(torraLia.Layout)).Serialize(lFile, lLayout);
			string lOldDir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = lDir;
			try
			{
				ConfigurationController.badgeLayout = new BadgeLayout();
				ConfigurationController.badgeLayout.readConfiguration();
			}
			finally
			{
				Environment.CurrentDirectory = lOldDir;
			}

			Bitmap lPage = render(new CPrintableBadge(new DomainDataController().getBadge(1)));

			// The input element at (10, 40) shows the guest name of badge 1.
			Assert.True(darkPixels(lPage, new Rectangle(10, 40, 250, 30)) > 50);     // John Smith
			// The ruler starts at x 10 with length 200 and so ends at x 210: x 100 lies on it and
			// x 215 lies past it.
			Assert.True(darkPixels(lPage, new Rectangle(100, 81, 20, 3)) > 0);       // the ruler
			Assert.True(darkPixels(lPage, new Rectangle(215, 81, 20, 3)) == 0);      // ends at its length
			// The logo is placed at (300, 10) with size 20, so (310, 20) falls inside it and must
			// be exactly its red.
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), lPage.GetPixel(310, 20).ToArgb());
			Assert.True(darkPixels(lPage, new Rectangle(10, 100, 60, 50)) > 200);    // the barcode
			// The strip from y 95 down 60 pixels holds the barcode, which has to decode to the
			// text 1.
			Assert.Equal("1", new ZXing.BarcodeReader().Decode(lPage.Clone(new Rectangle(0, 95, 300, 60), lPage.PixelFormat)).Text);
		}

		[Fact]
		public void APrinterPoolIsEmptiedAfterEachJob()
		{
			PrinterControl lPrinter = new PrinterControl(new CLicense());
			BadgePool lPool = new BadgePool();
			lPool.Add(new DomainDataController().getBadge(1));
			// prepareAndPrint is private, so it is reached by reflection; afterwards the pool
			// passed in must be empty.
			typeof(PrinterControl).GetMethod("prepareAndPrint", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(lPrinter, new object[] { lPool, new PrintEngine(PrintEngine.Layout.Badge, ""), false });
			Assert.Empty(lPool.aBadgePool);
		}

		[Fact]
		public void BadgePrintingIsRefusedWithoutTheLicenceFeature()
		{
			PrinterControl lPrinter = new PrinterControl(new CLicense());
			// A default CLicense lacks the badge feature, so the single-badge path and the pool
			// path both throw.
			Assert.Throws<UnregisteredException>(() => lPrinter.printBadge(1, 1));
			BadgePool lPool = new BadgePool();
			lPool.Add(new DomainDataController().getBadge(1));
			Assert.Throws<UnregisteredException>(() => lPrinter.printBadges(lPool));
		}
	}
}
