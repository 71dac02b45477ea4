using System;
using System.Drawing;
using System.Windows.Forms;

namespace evmeRo.Misc
{
	/// <summary>
	/// A read-only grid that selects the whole row that is clicked and tells its owner about single and
	/// double clicks on a row.
	/// </summary>
	public class ReadOnlyGrid : DataGrid
	{
		public event singleClick singleClickHandler;
		public event doubleClick doubleClickHandler;

		public ReadOnlyGrid()
		{
			ReadOnly = true;
		}

		/// <summary>
		/// Binds new data with no row selected, as the stock grid does on .NET: Mono's grid keeps the row
		/// numbers it had selected, and its next click fails on those past the end of the new data.
		/// </summary>
		public new void SetDataBinding(object pDataSource, string pDataMember)
		{
			ResetSelection();
			base.SetDataBinding(pDataSource, pDataMember);
		}

		/// <summary>Entering an empty list starts no edit: Mono's grid would edit a first row that is not there.</summary>
		protected override void OnEnter(EventArgs e)
		{
			if (ListManager == null || ListManager.Count > 0)
				base.OnEnter(e);
		}

		private bool onRow(Point pPoint)
		{
			DataGrid.HitTestInfo lHit = HitTest(pPoint);
			if (lHit.Type != DataGrid.HitTestType.Cell && lHit.Type != DataGrid.HitTestType.RowHeader)
				return false;
			CurrentCell = new DataGridCell(lHit.Row, Math.Max(lHit.Column, 0));
			Select(lHit.Row);
			return true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && onRow(new Point(e.X, e.Y)) && singleClickHandler != null)
				singleClickHandler();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (onRow(PointToClient(Cursor.Position)) && doubleClickHandler != null)
				doubleClickHandler();
		}
	}

	/// <summary>
	/// A text column that shows no edit box in the current cell.
	/// </summary>
	public class DataGridNoActiveCellColumn : DataGridTextBoxColumn
	{
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}
	}
}
