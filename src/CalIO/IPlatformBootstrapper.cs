using CIO = Cal.CalIO;

namespace CalAppPlatform
{
	/// <summary>
	/// What the IO layer needs from the platform that starts it, so that it does not depend on
	/// the Windows platform.
	/// </summary>
	public interface IPlatformBootstrapper
	{
		CIO.LoaderInfo LoaderInfo
		{
			get;
		}
	}
}
