/*
 * Turns one badge into content for a full printed page. With the custom-label flag it prints only
 * the configured caption and the badge's custom field. Otherwise it loads the guest and host, gets
 * the badge layout for the badge's alternate company, and places each layout element: text, input
 * values looked up by name, rules, images and a Code 128 barcode of the badge id. When no layout
 * can be had it prints three fixed lines instead. Print fills the guest and host fields, and
 * inputValue reads them.
 */
using System;
using System.Drawing;
using torraLia;
using ZXing;
using ZXing.Common;

namespace printEngine
{
	/// <summary>
	/// Prints one badge as a full page from its badge layout (badge_1.xml, or the company's own), filling
	/// the input elements from the badge, its guest and its host. The custom label prints the badge's
	/// custom field under its configured caption.
	/// </summary>
	public class CPrintableBadge : IPrintable
	{
		private readonly CBadge aBadge;
		private readonly bool aCustomLabel;
		/// <summary>
		/// Both start null and are set by each Print call before any input value is read, so
		/// inputValue depends on Print having run first.
		/// </summary>
		private CGuest aGuest;
		private CHost aHost;

		public CPrintableBadge(CBadge pBadge) : this(pBadge, false)
		{
		}

		public CPrintableBadge(CBadge pBadge, bool pCustomLabel)
		{
			aBadge = pBadge;
			aCustomLabel = pCustomLabel;
		}

		public void Print(PrintElement element)
		{
			element.IsFullPageElement = true;
			// The custom label skips the guest, host and layout lookups entirely.
			if (aCustomLabel)
			{
				element.AddText(new SystemConfig().CustomFieldName, new Font("Arial", 10), 20, 20);
				element.AddText(aBadge.CustomField, new Font("Arial", 16, FontStyle.Bold), 20, 40);
				return;
			}
			DomainDataController lDDC = new DomainDataController();
			// A guest that cannot be loaded prints as an empty guest, so the badge still prints.
			try { aGuest = lDDC.getGuest(aBadge.ParticipantId); } catch (Exception) { aGuest = new CGuest(); }
			// A null host is likewise replaced by an empty one.
			aHost = lDDC.getHost(aBadge.HostId) ?? new CHost();

			torraLia.Layout lLayout = null;
			// Any failure to get the layout leaves it null, which selects the fixed fallback
			// below.
			try { lLayout = ConfigurationController.badgeLayout.getLayout(0, aBadge.AlternateLayoutCompanyId); } catch (Exception) { }
			if (lLayout == null)
			{
				// Without a layout file the badge carries the guest, the company and the host.
				element.AddText(inputValue("guestname"), new Font("Arial", 16, FontStyle.Bold), 20, 20);
				element.AddText(inputValue("company"), new Font("Arial", 12), 20, 50);
				element.AddText(inputValue("hostname"), new Font("Arial", 10), 20, 75);
				return;
			}
			foreach (Element lItem in lLayout.ElementCollection)
			{
				if (lItem is TextElement)
				{
					TextElement lText = (TextElement)lItem;
					element.AddText(lText._text, font(lText._fontname, lText._fontsize), brush(lText._fontcolor), lText._xCoordinate, lText._yCoordinate);
				}
				else if (lItem is InputElement)
				{
					InputElement lInput = (InputElement)lItem;
					string lValue = inputValue(lInput._text);
					// A positive limit cuts the value: with a limit of 10, "Jonathan Miller"
					// prints as "Jonathan M". A limit of zero or less means no limit.
					if (lInput._maxchar > 0 && lValue.Length > lInput._maxchar)
						lValue = lValue.Substring(0, lInput._maxchar);
					element.AddText(lValue, font(lInput._fontname, lInput._fontsize), brush(lInput._fontColor), lInput._xCoordinate, lInput._yCoordinate);
				}
				else if (lItem is RulerElement)
				{
					RulerElement lRuler = (RulerElement)lItem;
					// The ruler's length serves as both its own size and its width in the element.
					element.AddPrimitive(new PrintPrimitiveRule(lRuler._lenght), lRuler._xCoordinate, lRuler._yCoordinate, lRuler._lenght);
				}
				else if (lItem is ImageElement)
				{
					ImageElement lImage = (ImageElement)lItem;
					try
					{
						// A zero width or height makes the primitive use the image's own size.
						element.AddPrimitive(new PrintPrimitiveImage(Image.FromFile(lImage._path), lImage._width, lImage._height), lImage._xCoordinate, lImage._yCoordinate, 0);
					}
					catch (Exception)
					{
						// A missing image file leaves its place empty.
					}
				}
				else if (lItem is BarcodeElement)
				{
					BarcodeElement lCode = (BarcodeElement)lItem;
					// Passing 0, 0 draws the barcode at the size it was generated.
					element.AddPrimitive(new PrintPrimitiveImage(barcode(lCode), 0, 0), lCode._xCoordinate, lCode._yCoordinate, 0);
				}
			}
		}

		/// <summary>
		/// The barcode holds the decimal badge id, which the scanner reads back.
		/// </summary>
		private Bitmap barcode(BarcodeElement pCode)
		{
			BarcodeWriter lWriter = new BarcodeWriter();
			lWriter.Format = BarcodeFormat.CODE_128;
			lWriter.Options = new EncodingOptions();
			// A height of zero or less gives 40.
			lWriter.Options.Height = pCode._height > 0 ? pCode._height : 40;
			lWriter.Options.Margin = 0;
			lWriter.Options.PureBarcode = true;
			Bitmap lBitmap = lWriter.Write(aBadge.Id.ToString());
			// Normalises the angle into 0..359, so -90 becomes 270 and 450 becomes 90. Any angle
			// other than 90, 180 and 270 leaves the bitmap unrotated.
			switch (((pCode._angle % 360) + 360) % 360)
			{
				case 90: lBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
				case 180: lBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
				case 270: lBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
			}
			return lBitmap;
		}

		private static Font font(string pName, int pSize)
		{
			// An empty font name gives Arial, and a size of zero or less gives 10.
			return new Font(string.IsNullOrEmpty(pName) ? "Arial" : pName, pSize > 0 ? pSize : 10);
		}

		private static Brush brush(string pColor)
		{
			try
			{
				// Colour text that FromHtml rejects falls back to a black brush.
				return new SolidBrush(ColorTranslator.FromHtml(pColor));
			}
			catch (Exception)
			{
				return Brushes.Black;
			}
		}

		/// <summary>
		/// The value of an input element, by its input name.
		/// </summary>
		private string inputValue(string pName)
		{
			// Names match case-insensitively, and null or unknown names give an empty string.
			switch ((pName ?? "").ToLower())
			{
				case "guestname": return aGuest.Firstname + " " + aGuest.Lastname;
				case "firstname": return aGuest.Firstname;
				case "lastname": return aGuest.Lastname;
				case "company": return aGuest.Company;
				case "email": return aGuest.Email;
				// A non-empty alternate host name takes precedence over the host's full name.
				case "hostname": return aBadge.AlternateHostName != "" ? aBadge.AlternateHostName : aHost.Fullname().Trim();
				case "hostphone": return aHost.Phone;
				case "department": return aHost.Department;
				case "badgeid": return aBadge.Id.ToString();
				case "startdate": return aBadge.BadgeStartDate.ToShortDateString();
				case "enddate": return aBadge.BadgeEndDate.ToShortDateString();
				case "date": return DateTime.Now.ToShortDateString();
				case "customfield": return aBadge.CustomField;
				case "note": return aBadge.Note;
				case "wifiuser": return aBadge.WifiUser;
				case "wifipassword": return aBadge.WifiPassword;
				default: return "";
			}
		}
	}
}
