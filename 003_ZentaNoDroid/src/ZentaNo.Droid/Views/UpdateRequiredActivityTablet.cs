/*
 * Landscape tablet version of the update screen, with its own layout. Its button first tries the
 * Play Store's market link and falls back to the web listing if that cannot be started.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlviRel.Agent;
using System;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[Activity(Theme = "@style/LoginTheme", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTask, Name = "zentano.droid.views.UpdateRequiredActivityTablet", ScreenOrientation = ScreenOrientation.UserLandscape)]
	public class UpdateRequiredActivityTablet : BaseActivity<UpdateRequiredViewModel>
	{
	    public Button UpdateAppBtn { get; set; }
			
		protected override void OnCreate(Bundle bundle)
		{
		    var config = AgentConfiguration.Create("ALVIREL-APP-KEY");
		    config.CollectorURL = "https://eum-collector.example";

		    AlviRel.Agent.Instrumentation.InitWithConfiguration(config);

		    base.OnCreate (bundle);
		    UpdateAppBtn = FindViewById<Button>(Resource.Id.UpdateAppBtn);
		    UpdateAppBtn.Click += (s, e) => OpenStore();
		}

        void OpenStore()
        {
            var appPackageName = PackageName;
            try
            {
                // The market: scheme is handled by the Play Store app. If starting it throws any
                // exception, such as when no app can handle the link, the catch opens the https
                // listing instead, and an exception from that second call leaves the click
                // handler.
                StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView,
                    Android.Net.Uri.Parse("market://details?id=" + appPackageName)));
            }
            catch (System.Exception)
            {
                StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView,
                    Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName)));
            }
        }

        protected override int ContentLayoutId
        {
			get { return Resource.Layout.activity_update_required_tablet; }
		}
	}
}
