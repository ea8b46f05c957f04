namespace Cal.CalIO
{
	/// <summary>
	/// Where the loader file with the levels families lies.
	/// </summary>
	public class LoaderInfo
	{
		private string _FilePath;

		public LoaderInfo(string path)
		{
			_FilePath = path;
		}

		public string FilePath
		{
			get
			{
				return _FilePath;
			}
		}
	}
}
