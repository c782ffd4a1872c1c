/*
 * Reports login state by resolving ISettingsManager from the MvvmCross container.
 */
using MvvmCross.Platform;
using ZentaNo.Managers;

namespace ZentaNo.Helpers
{
	public static class Utilities
	{
		public static bool IsLoggedIn()
		{
			return Mvx.Resolve<ISettingsManager>().IsLoggedIn();
		}
	}
}
