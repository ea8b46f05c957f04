namespace CalUI
{
	public enum ViewEditType
	{
		Percentage,
		EightBit_Video,
		EightBit_PC
	}

	/// <summary>
	/// An "Edited as" option: the unit the levels text is shown and typed in.
	/// </summary>
	public struct ViewEditStuct
	{
		private string _Name;
		private ViewEditType _Type;

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public ViewEditType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}
	}
}
