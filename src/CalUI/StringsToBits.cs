using System;
using System.Globalization;
using System.Linq;

using CIO = Cal.CalIO;

namespace CalUI
{
	/// <summary>
	/// Parses the levels text and converts it between percent, 8-bit video and 8-bit PC codes,
	/// with the current culture's separators.
	/// </summary>
	public static class StringsToBits
	{
		public static string DefaultListSeparator
		{
			get
			{
				return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			}
		}

		public static string DefaultDecimalSeparator
		{
			get
			{
				return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			}
		}

		public static bool IsListSeparator(string text)
		{
			return text == DefaultListSeparator;
		}

		public static bool IsDecimalSeparator(string text)
		{
			return text == DefaultDecimalSeparator;
		}

		/// <summary>
		/// Empty entries are skipped; an entry that is not a number throws.
		/// </summary>
		public static double[] StringToDoubleArray(string text)
		{
			if( string.IsNullOrEmpty(text) )
			{
				return new double[]{};
			}
			return text.Split(DefaultListSeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(entry => double.Parse(entry, CultureInfo.CurrentCulture)).ToArray();
		}

		public static string GetPercentageString(string text, ViewEditType fromType)
		{
			return JoinPercentages(text, fromType, percent => percent.ToString());
		}

		public static string Get8BitVideoString(string text, ViewEditType fromType)
		{
			return JoinPercentages(text, fromType, percent => CIO.Utility.GetBitFromPercent(percent, true, true).ToString());
		}

		public static string Get8BitPC_String(string text, ViewEditType fromType)
		{
			return JoinPercentages(text, fromType, percent => CIO.Utility.GetBitFromPercent(percent, true, false).ToString());
		}

		/// <summary>
		/// Reads each value as a percentage (codes rounded to whole codes first) and joins the
		/// converted values as GetPercentages writes them.
		/// </summary>
		private static string JoinPercentages(string text, ViewEditType fromType, Func<double, string> convert)
		{
			return string.Join(DefaultListSeparator + " ", StringToDoubleArray(text).Select(value => convert(ToPercent(value, fromType))));
		}

		private static double ToPercent(double value, ViewEditType fromType)
		{
			switch (fromType)
			{
				case ViewEditType.EightBit_Video:
					return CIO.Utility.GetPercentRoundedFromBit((int)Math.Round(value), true, true);
				case ViewEditType.EightBit_PC:
					return CIO.Utility.GetPercentRoundedFromBit((int)Math.Round(value), true, false);
				default:
					return value;
			}
		}
	}
}
