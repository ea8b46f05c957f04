using System.Collections;

namespace Cal.CalIO
{
	/// <summary>
	/// One variant of a levels family: a flag per code value of the bit depth and range.
	/// </summary>
	public class CalLevels
	{
		private int _BitDepth;
		private bool _IsVideo;
		private BitArray _PatternMask;

		public int BitDepth
		{
			get
			{
				return _BitDepth;
			}
			set
			{
				_BitDepth = value;
			}
		}

		public bool IsVideo
		{
			get
			{
				return _IsVideo;
			}
			set
			{
				_IsVideo = value;
			}
		}

		public BitArray PatternMask
		{
			get
			{
				return _PatternMask;
			}
			set
			{
				_PatternMask = value;
			}
		}
	}
}
