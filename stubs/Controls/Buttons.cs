// Stand-ins for outside controls no registry serves: the MyXPButton button, DevExpress XtraTab and
// XtraEditors, and the Janus UICheckBox. Each is its stock WinForms base with the members the program calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyXPButton
{
	/// <summary>An XP-styled push button; shape and style are looks only.</summary>
	public class MyXPButton : Button
	{
		public Point AdjustImageLocation { get; set; }
		public emunType.BtnShape BtnShape { get; set; }
		public emunType.XPStyle BtnStyle { get; set; }
	}
}

namespace DevExpress.XtraEditors
{
	public class SimpleButton : Button { }

	/// <summary>A check box whose label is Properties.Caption.</summary>
	public class CheckEdit : CheckBox
	{
		private readonly CheckEditProperties aProperties;

		public CheckEdit()
		{
			aProperties = new CheckEditProperties(this);
		}

		public CheckEditProperties Properties { get { return aProperties; } }
	}

	public class CheckEditProperties : ISupportInitialize
	{
		private readonly CheckEdit aOwner;

		public CheckEditProperties(CheckEdit pOwner)
		{
			aOwner = pOwner;
		}

		public string Caption { get { return aOwner.Text; } set { aOwner.Text = value; } }
		public string AccessibleDescription { get { return aOwner.AccessibleDescription; } set { aOwner.AccessibleDescription = value; } }
		public string AccessibleName { get { return aOwner.AccessibleName; } set { aOwner.AccessibleName = value; } }
		public bool AutoHeight { get; set; }
		public object DisplayValueChecked { get; set; }
		public object DisplayValueGrayed { get; set; }
		public object DisplayValueUnchecked { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage { }

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		private readonly PageAppearance aAppearancePage = new PageAppearance();

		/// <summary>
		/// Header fonts and UseFont set here are only stored; unlike DevExpress, which applies a
		/// header font when its UseFont option is on, this stub draws every tab header the same.
		/// </summary>
		public PageAppearance AppearancePage { get { return aAppearancePage; } }
		public object Images { get; set; }
		public XtraTabPage SelectedTabPage { get { return (XtraTabPage)SelectedTab; } set { SelectedTab = value; } }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class PageAppearance
	{
		public readonly HeaderAppearance Header = new HeaderAppearance();
		public readonly HeaderAppearance HeaderActive = new HeaderAppearance();
	}

	public class HeaderAppearance
	{
		public Font Font;
		public readonly AppearanceOptions Options = new AppearanceOptions();
	}

	public class AppearanceOptions
	{
		public bool UseFont;
	}
}

namespace Janus.Windows.EditControls
{
	public class UICheckBox : CheckBox
	{
		public Icon Icon { get; set; }
	}
}
