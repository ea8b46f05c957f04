using System;

using CAP = CalAppPlatform;
using CIO = Cal.CalIO;

namespace CalWinCOM
{
	/// <summary>
	/// The Windows platform's start: the loader file, the user and the start time.
	/// </summary>
	public class WinCOM_Bootstrapper: CAP.IPlatformBootstrapper
	{
		private CIO.LoaderInfo _LoaderInfo;
		private string _UserName;
		private DateTime _StartTime;

		public WinCOM_Bootstrapper(CIO.LoaderInfo loaderInfo, string userName, DateTime startTime)
		{
			_LoaderInfo = loaderInfo;
			_UserName = userName;
			_StartTime = startTime;
		}

		public CIO.LoaderInfo LoaderInfo
		{
			get
			{
				return _LoaderInfo;
			}
		}
	}
}
