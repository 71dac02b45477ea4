using System;
using System.Collections;

namespace melvoVex
{
	/// <summary>
	/// Modified ComboBox - adds NotInList event
	/// </summary>
	public class talleRelComboBox : Joaqs.UI.XpComboBox
	{
		// event for NotInList
		private System.ComponentModel.CancelEventHandler _notInList = null;	
		public ArrayList _data;
		/// <summary>
		/// Adds a NotInList event (rather than using the TextChanged event
		/// to validate the text
		/// </summary>
		public event System.ComponentModel.CancelEventHandler NotInList
		{
			// Handlers chain in subscription order in _notInList.
			add { _notInList = (System.ComponentModel.CancelEventHandler)Delegate.Combine(_notInList, value); }
			remove { _notInList = (System.ComponentModel.CancelEventHandler)Delegate.Remove(_notInList, value); }
		}
		
		private bool _limitToList = true;
		private bool _inEditMode = false;
		private bool _readOnly = false;
		private bool _dropDown = false;
		private string aLastInput = "";

		private bool _findExact = false;
	
		// constructor
		public talleRelComboBox()
		{
		}
		[System.ComponentModel.Category("Behavior")]
		public bool ReadOnly
		{
			get
			{
				return this._readOnly;
			}
			set
			{
				this._readOnly = value;
			}
		}
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only character keys arrive here; arrow keys are not blocked by this.
			if (this.ReadOnly)
			{
				e.Handled = true;
				return;
			}
			base.OnKeyPress (e);
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// 0x201 and 0x203 are the Win32 left-button down and double-click messages; while
			// ReadOnly they never reach the base control, though focus is still taken.
			if (m.Msg == 0x201 || m.Msg == 0x203 )
			{
				if(this.ReadOnly)
				{
					base.Focus ();
					return;
				}
			}
			base.WndProc (ref m);
		}
	}
}
