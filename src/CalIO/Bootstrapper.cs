using System.Threading;

using CAP = CalAppPlatform;

namespace Cal.CalIO
{
	/// <summary>
	/// Starts the IO layer: loads the configuration from the platform's loader file at once.
	/// </summary>
	public class Bootstrapper
	{
		private SynchronizationContext _UIContext;
		private ConfigurationManager _ConfigManager;

		public Bootstrapper(CAP.IPlatformBootstrapper platform, SynchronizationContext uiContext)
		{
			_UIContext = uiContext;
			_ConfigManager = new ConfigurationManager(platform.LoaderInfo);
		}

		public ConfigurationManager ConfigManager
		{
			get
			{
				return _ConfigManager;
			}
		}
	}
}
