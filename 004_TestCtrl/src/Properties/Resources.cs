using System.Drawing;

namespace TestCtrl.Properties
{
	/// <summary>
	/// The button images of the panels. The pictures are not part of this build: each is a blank
	/// placeholder.
	/// </summary>
	internal class Resources
	{
		private static Bitmap blank()
		{
			return new Bitmap(16, 16);
		}

		internal static Bitmap accept { get { return blank(); } }
		internal static Bitmap add { get { return blank(); } }
		internal static Bitmap cancel1 { get { return blank(); } }
		internal static Bitmap close { get { return blank(); } }
		internal static Bitmap delete { get { return blank(); } }
		internal static Bitmap disk { get { return blank(); } }
	}
}
