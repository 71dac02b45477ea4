/*
 * Checks evmeRo.Tools: SQLEncode doubles single quotes and turns null into "". CapitalizeEachWord
 * trims and capitalises after spaces, apostrophes and hyphens. findDayEnd stops at 23:59, not
 * 23:59:59.
 */
using System;
using evmeRo;
using Xunit;

namespace Tests
{
	public class EvmeRoToolsTests
	{
		[Fact]
		public void SQLEncodeDoublesQuotesAndTurnsNullIntoEmpty()
		{
			Assert.Equal("it''s", Tools.SQLEncode("it's"));
			Assert.Equal("", Tools.SQLEncode(null));
		}

		[Theory]
		[InlineData("o'neil-SMITH jr", "O'Neil-Smith Jr")]
		[InlineData("  anna  ", "Anna")]
		[InlineData("", "")]
		public void CapitalizeEachWordCapitalisesEveryPiece(string input, string expected)
		{
			Assert.Equal(expected, Tools.CapitalizeEachWord(input));
		}

		[Fact]
		public void DayStartAndEndBoundTheDay()
		{
			DateTime t = new DateTime(2026, 3, 4, 14, 37, 25, 500);
			Assert.Equal(new DateTime(2026, 3, 4), Tools.findDayStart(t));
			Assert.Equal(new DateTime(2026, 3, 4, 23, 59, 0), Tools.findDayEnd(t));
		}
	}
}
