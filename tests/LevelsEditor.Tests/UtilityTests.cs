/*
 * Checks the percent and code conversions at the range ends, past the top, and by a round trip
 * over every 8-bit code in both ranges.
 */
using Xunit;

using CIO = Cal.CalIO;

namespace LevelsEditor.Tests
{
	public class UtilityTests
	{
		[Theory]
		[InlineData(true, false, 0, 255)]
		[InlineData(false, false, 0, 1023)]
		[InlineData(true, true, 16, 235)]
		[InlineData(false, true, 64, 940)]
		public void ZeroAndHundredPercentGiveTheRangeEnds(bool isEightBit, bool isVideo, int black, int white)
		{
			Assert.Equal(black, CIO.Utility.GetBitFromPercent(0.0, isEightBit, isVideo));
			Assert.Equal(white, CIO.Utility.GetBitFromPercent(100.0, isEightBit, isVideo));
			Assert.Equal(0.0, CIO.Utility.GetPercentRoundedFromBit(black, isEightBit, isVideo));
			Assert.Equal(100.0, CIO.Utility.GetPercentRoundedFromBit(white, isEightBit, isVideo));
		}

		[Fact]
		public void VideoAtHundredAndTenPercentIsHeldWithinTheMask()
		{
			// 110% video at 8 bits: 16 + 1.1 × 219 = 256.9, rounded to 257 and clamped to 255; at
			// 10 bits 64 + 963.6 = 1027.6 rounds to 1028 and is clamped to 1023.
			Assert.Equal(255, CIO.Utility.GetBitFromPercent(110.0, true, true));
			Assert.Equal(1023, CIO.Utility.GetBitFromPercent(110.0, false, true));
		}

		[Fact]
		public void EveryEightBitCodeSurvivesCodePercentCode()
		{
			for( int code = 0; code < 256; code++ )
			{
				// Video codes below 16 and above 235 give negative percents and percents over 100,
				// so the round trip covers those as well.
				Assert.Equal(code, CIO.Utility.GetBitFromPercent(CIO.Utility.GetPercentRoundedFromBit(code, true, true), true, true));
				Assert.Equal(code, CIO.Utility.GetBitFromPercent(CIO.Utility.GetPercentRoundedFromBit(code, true, false), true, false));
			}
		}
	}
}
