/*
 * Supplies two printable pieces for a report. One is a row that lays out text columns at given x
 * offsets. The other is a header that prints the report kind, its period, the row count of the
 * first table and a rule, with its captions read from a resource set by key.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using PrinterModule;

namespace printEngine
{
	/// <summary>
	/// One line of a report: each column at its x offset.
	/// </summary>
	public class CReportRow : IPrintable
	{
		private readonly string[] aColumns;
		private readonly int[] aPositions;
		private readonly Font aFont;

		public CReportRow(string[] pColumns, int[] pPositions, Font pFont)
		{
			aColumns = pColumns;
			aPositions = pPositions;
			aFont = pFont;
		}

		public void Print(PrintElement element)
		{
			for (int i = 0; i < aColumns.Length; i++)
			{
				// Each column's width runs to the next offset, and the last column gets 0, which
				// means the rest of the element's width. With offsets 0, 120 and 300 the widths
				// are 120, 180 and 0.
				int lWidth = i + 1 < aPositions.Length ? aPositions[i + 1] - aPositions[i] : 0;
				element.AddPrimitive(new PrintPrimitiveText(aColumns[i], aFont, null), aPositions[i], 0, lWidth);
			}
		}
	}

	/// <summary>
	/// The head of a report: its kind, its period and the number of registrations in it.
	/// </summary>
	public class CReportTotalInfo : IPrintable
	{
		private readonly DataSet aDataSet;
		private readonly PrinterControl.ReportType aType;
		private readonly DateTime aStart, aEnd;

		public CReportTotalInfo(DataSet pDataSet, PrinterControl.ReportType pType, DateTime pStart, DateTime pEnd)
		{
			aDataSet = pDataSet;
			aType = pType;
			aStart = pStart;
			aEnd = pEnd;
		}

		public void Print(PrintElement element)
		{
			ResourceManager lMessages = new ResourceManager("PrinterModule.printEngine.CustomMessages", Assembly.GetExecutingAssembly());
			Font lFont = new Font("Arial", 10);
			// The key is "rep_" followed by the enum member's name.
			element.AddText(lMessages.GetString("rep_" + aType), new Font("Arial", 12, FontStyle.Bold), 0, 0);
			element.AddText(lMessages.GetString("rep_period") + ": " + aStart.ToShortDateString() + " - " + aEnd.ToShortDateString(), lFont, 0, 22);
			element.AddText(lMessages.GetString("rep_total") + ": " + aDataSet.Tables[0].Rows.Count, lFont, 0, 40);
			element.AddPrimitive(new PrintPrimitiveRule(0), 0, 60, 0);
		}
	}
}
