// Stand-in for the outside "Joaqs.UI" XP-look control kit, which no registry serves.
// Each control is its stock WinForms base; only the members the program calls are added.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Joaqs.UI
{
	public enum InputType { Any, Number }

	/// <summary>A text box that, with InputType.Number, takes digits only.</summary>
	public class InputTextBox : TextBox
	{
		public bool AllowPaste { get; set; } = true;
		public InputType InputType { get; set; } = InputType.Any;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (InputType == InputType.Number && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void WndProc(ref Message m)
		{
			const int WM_PASTE = 0x302;
			if (m.Msg == WM_PASTE && (!AllowPaste || (InputType == InputType.Number && !IsNumber(Clipboard.GetText()))))
				return;
			base.WndProc(ref m);
		}

		private static bool IsNumber(string pText)
		{
			foreach (char c in pText)
				if (!char.IsDigit(c)) return false;
			return true;
		}
	}

	public class XpTextBox : TextBox { }
	public class XpButton : Button { }
	public class XpCheckBox : CheckBox { }
	public class XpDateTimePicker : DateTimePicker { }
	/// <summary>
	/// A combo box whose SelectedValue, like the stock control's on .NET with a data view source,
	/// takes a value of another type than the list's: "1" or 1 selects the item whose value is 1L.
	/// </summary>
	public class XpComboBox : ComboBox
	{
		public new object SelectedValue
		{
			get { return base.SelectedValue; }
			set { base.SelectedValue = valueOfListType(value); }
		}

		private object valueOfListType(object pValue)
		{
			if (pValue == null || Items.Count == 0 || string.IsNullOrEmpty(ValueMember) || !(pValue is IConvertible))
				return pValue;
			object lItemValue = FilterItemOnProperty(Items[0], ValueMember);
			if (lItemValue == null || lItemValue.GetType() == pValue.GetType())
				return pValue;
			try
			{
				return Convert.ChangeType(pValue, lItemValue.GetType(), CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return pValue;
			}
		}
	}
}
