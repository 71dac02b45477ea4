/*
 * Checks CTools.formatTime and CTools.SplitFullname, the rules the registration forms read typed
 * times and names with. For example, "9.5" is read as hour 9 with the digit after the dot as tens
 * of minutes, giving "09:50".
 */
using TestCtrl;
using Xunit;

namespace Tests
{
	/// <summary>The rules the registration forms read times and names with.</summary>
	public class CToolsTests
	{
		[Theory]
		[InlineData("", "00:00")]
		[InlineData("9", "09:00")]
		[InlineData("14", "14:00")]
		[InlineData("930", "09:30")]
		[InlineData("1415", "14:15")]
		[InlineData("9.5", "09:50")]
		[InlineData("14:15", "14:15")]
		public void TimesAreWrittenAsHoursAndMinutes(string pTyped, string pExpected)
		{
			Assert.Equal(pExpected, CTools.formatTime(pTyped));
		}

		[Fact]
		public void AFullNameSplitsBeforeItsLastWord()
		{
			// A single word becomes the first name, with an empty last name.
			Assert.Equal(new[] { "Anna Maria", "Lee" }, CTools.SplitFullname("Anna Maria Lee"));
			Assert.Equal(new[] { "Cher", "" }, CTools.SplitFullname("Cher"));
		}
	}
}
