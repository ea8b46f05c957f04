namespace CalUI
{
	public enum LevelsSaveType
	{
		VideoPlusPC,
		Video,
		PC
	}

	/// <summary>
	/// An "Edit and Save" option: which range variants a save writes.
	/// </summary>
	public struct LevelsSaveStuct
	{
		private string _Name;
		private LevelsSaveType _Type;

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

		public LevelsSaveType Type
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
