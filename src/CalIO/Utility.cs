using System;

namespace Cal.CalIO
{
	/// <summary>
	/// Converts between level percentages and code values. PC range: 0% is code 0 and 100% the
	/// top code; video range: 0% is 16 (64 at 10 bits) and 100% is 235 (940).
	/// </summary>
	public static class Utility
	{
		public static int GetBitFromPercent(double percent, bool isEightBit, bool isVideo)
		{
			int topCode = isEightBit ? 255 : 1023;
			double code = GetBlackCode(isEightBit, isVideo) + percent / 100.0 * GetCodeSpan(isEightBit, isVideo);
			// Video values up to 110% lie past the top code; they are held within the mask.
			return (int)Math.Clamp(Math.Round(code), 0, topCode);
		}

		/// <summary>
		/// Rounded to one decimal, which keeps every 8-bit code through code, percent, code.
		/// </summary>
		public static double GetPercentRoundedFromBit(int bit, bool isEightBit, bool isVideo)
		{
			return Math.Round((bit - GetBlackCode(isEightBit, isVideo)) * 100.0 / GetCodeSpan(isEightBit, isVideo), 1);
		}

		private static int GetBlackCode(bool isEightBit, bool isVideo)
		{
			if( !isVideo )
			{
				return 0;
			}
			return isEightBit ? 16 : 64;
		}

		private static int GetCodeSpan(bool isEightBit, bool isVideo)
		{
			if( isVideo )
			{
				return isEightBit ? 235 - 16 : 940 - 64;
			}
			return isEightBit ? 255 : 1023;
		}
	}
}
