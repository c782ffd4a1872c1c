/*
 * Opens a URL in whichever app handles view intents for it, launched from the current top activity
 * that MvvmCross tracks.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Interfaces;


namespace ZentaNo.Droid.Implementations
{
	public class NativeBrowser : INativeBrowser
	{
		public NativeBrowser ()
		{

		}
		#region INativeBrowser implementation

		public void OpenUrl (string url)
		{
			// The URL's scheme decides which app responds.
			var intent = new Intent (Intent.ActionView, Android.Net.Uri.Parse (url));
			var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			currentActivity.StartActivity (intent);
		}

		#endregion
	}
}
