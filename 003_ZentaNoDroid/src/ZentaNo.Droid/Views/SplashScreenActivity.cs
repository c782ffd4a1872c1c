/*
 * Launcher splash screen that gets a Firebase Analytics instance when created and, once the view
 * model is set, fixes the screen orientation by device type. It is declared NoHistory, so Android
 * does not keep it in the back stack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Firebase.Analytics;
using MvvmCross.Droid.Views;

namespace ZentaNo.Droid.Views
{
	[Activity(
		Label = "@string/app_name"
		, MainLauncher = true
		, Icon = "@mipmap/prirodex_app_icon"
		, Theme = "@style/Theme.Splash"
		, NoHistory = true
        , WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden
        ,Name = "zentano.droid.views.SplashScreenActivity"
		)]

	public class SplashScreenActivity : MvxSplashScreenActivity
	{
	    private FirebaseAnalytics firebaseAnalytics;
		protected override void OnCreate(Bundle savedInstanceState)
		{
            base.OnCreate(savedInstanceState);
		    firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
        }


	    protected override void OnViewModelSet()
	    {
            base.OnViewModelSet();
            // Runs after the base view model setup has finished.
            SetDeviceTypeOrientation();
        }

	    private void SetDeviceTypeOrientation()
	    {
	        // A boolean resource, so its value can vary with the device's resource configuration.
	        if (Resources.GetBoolean(Resource.Boolean.isTablet))
	        {
	            // Tablets get landscape, which the user may flip; other devices get fixed
	            // portrait.
	            RequestedOrientation = ScreenOrientation.UserLandscape;
	        }
	        else
	        {
	           RequestedOrientation = ScreenOrientation.Portrait;
	        }
	    }
	}
}
