/*
 * Shows a portrait loading screen while data is fetched. On create it starts the monitoring agent
 * with a fixed key and collector URL, runs the base setup, sets a waiting message, reads a GIF
 * from assets into memory and starts animating it. The animation is stopped on pause.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AlviRel.Agent;
using Felipecsl.GifImageViewLibrary;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using System.IO;
using Android.Widget;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// NoHistory keeps this activity out of the back stack, so leaving it finishes it, and Multiple
    /// lets each launch create a new instance.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.Multiple, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden, ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true, Name = "zentano.droid.views.SplashLoaderActivity")]
    public class SplashLoaderActivity : BaseActivity<SplashLoaderViewModel>
    {
        /// <summary>
        /// Resolved from the MvvmCross container on every read, so the assets used below belong to
        /// whichever activity is on top, not necessarily this one.
        /// </summary>
        protected Activity TopActivity
        {
            get { return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity; }
        }

        private PrirodexTextView _fetchingDataTitle;
        private RelativeLayout _outerLayout;
        private GifImageView _prirodexLoader;

        protected override bool CanBindHud
        {
            get { return false; }
        }

        /// <summary>
        /// Looked up on first read and cached in the field; if the lookup returns null, it is
        /// retried on the next read.
        /// </summary>
        protected PrirodexTextView FetchingDataTitle
        {
            get { return _fetchingDataTitle ?? (_fetchingDataTitle = FindViewById<PrirodexTextView>(Resource.Id.FetchingDataTitle)); }
        }

        protected RelativeLayout OuterLayout
        {
            get { return _outerLayout ?? (_outerLayout = FindViewById<RelativeLayout>(Resource.Id.OuterLayout)); }
        }

        protected GifImageView PrirodexLoader
        {
            get { return _prirodexLoader ?? (_prirodexLoader = FindViewById<GifImageView>(Resource.Id.PrirodexLoader)); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            var serverUrl = "https://eum-collector.example";
            var config = AgentConfiguration.Create("ALVIREL-APP-KEY");
            config.CollectorURL = serverUrl;

            // The agent is configured before base.OnCreate, so it is already running during the
            // base setup.
            AlviRel.Agent.Instrumentation.InitWithConfiguration(config);


            base.OnCreate(bundle);

            FetchingDataTitle.Text = "Please be patient while we fetch your info...";

            // The whole GIF is copied into a byte array because SetBytes takes bytes; both using
            // blocks dispose their streams even if CopyTo throws.
            byte[] mgif = null;
            using (var stream = TopActivity.Assets.Open("prirodex_no_text_loader.gif"))
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                mgif = ms.ToArray();
            }

            PrirodexLoader.SetBytes(mgif);
            PrirodexLoader.StartAnimation();
        }

        protected override int ContentLayoutId
        {
            get { return Resource.Layout.activity_splash_loader; }
        }

        protected override void OnPause()
        {
            // The animation is stopped before the base pause runs, so it does not keep running
            // while the screen is hidden.
            PrirodexLoader.StopAnimation();
            base.OnPause();
        }
    }
}
