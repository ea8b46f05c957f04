namespace Cal.CalIO
{
	/// <summary>
	/// A named set of levels; Edit is false for a read-only family.
	/// </summary>
	public class CalLevelsFamily
	{
		private string _Name;
		private bool _Edit;

		public CalLevels[] currentLevels;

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

		public bool Edit
		{
			get
			{
				return _Edit;
			}
			set
			{
				_Edit = value;
			}
		}
	}
}
