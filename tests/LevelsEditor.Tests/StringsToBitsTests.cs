/*
 * Tests the levels text conversions under the invariant culture, whose list separator is a comma
 * and decimal separator a point, so the expected strings stay fixed.
 */
using System;
using System.Globalization;
using Xunit;

using CalUI;

namespace LevelsEditor.Tests
{
	public class StringsToBitsTests
	{
		[Fact]
		public void SwitchingUnitsConvertsTheLevelsText()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

			// 25% in video range: 16 + 0.25 × 219 = 70.75, rounded to 71.
			string video = StringsToBits.Get8BitVideoString("0, 25, 100", ViewEditType.Percentage);
			Assert.Equal("16, 71, 235", video);
			string pc = StringsToBits.Get8BitPC_String(video, ViewEditType.EightBit_Video);
			Assert.Equal("0, 64, 255", pc);
			// PC code 64 back to percent: 64 × 100 / 255 = 25.098, rounded to 25.1, and the
			// fraction is kept in the text.
			Assert.Equal("0, 25.1, 100", StringsToBits.GetPercentageString(pc, ViewEditType.EightBit_PC));
			Assert.Equal("", StringsToBits.GetPercentageString(null, ViewEditType.Percentage));
		}

		[Fact]
		public void ParsingSkipsEmptyEntriesAndRejectsOthers()
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

			Assert.Equal(new[] { 16.0, 17.5 }, StringsToBits.StringToDoubleArray("16, , 17.5,"));
			Assert.Throws<FormatException>(() => StringsToBits.StringToDoubleArray("16, x"));
			Assert.Throws<FormatException>(() => StringsToBits.Get8BitVideoString("16, x", ViewEditType.Percentage));
			Assert.True(StringsToBits.IsListSeparator(","));
			Assert.True(StringsToBits.IsDecimalSeparator("."));
			Assert.False(StringsToBits.IsListSeparator("a"));
			Assert.False(StringsToBits.IsDecimalSeparator("a"));
		}
	}
}
