using System;
using System.Windows.Forms;

namespace evmeRo.Misc
{
	/// <summary>
	/// Delegate for fetching the icon index for expand node
	/// </summary>
	public delegate int delegateGetIconIndexForRow(int row);
	//Callback for get the iconindex of the expand-node

	/// <summary>
	/// on-... Deligat
	/// </summary>
	public delegate void singleClick();

	/// <summary>
	/// on-... Deligat
	/// </summary>
	public delegate void doubleClick();
	
}
