using Android.App;
using Android.Content.PM;
using Android.Views;
using ZentaNo.ViewModels;
using Android.OS;
using ZentaNo.Droid.Helpers;
using Android.Webkit;

namespace ZentaNo.Droid.Views
{
    [Activity(
     Name = "zentano.droid.views.GenericWebActivityTablet",
     Theme = "@style/AppTheme",
     WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
     ScreenOrientation = ScreenOrientation.UserLandscape)]
    public class GenericWebActivityTablet
        : BaseActivity<GenericWebViewViewModel>
    {
        protected override int ContentLayoutId { get { return Resource.Layout.GenericWebViewActivity; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var webView = FindViewById<WebView>(Resource.Id.webView);

            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            webView.SetWebViewClient(new PrirodexWebViewClient());

            //NOTE this is a workaround to deal with a bug in Android (versions 4.4.2 and below) that causes scrollng slow-downs in WebViews
            if ((int)Android.OS.Build.VERSION.SdkInt >= 19)
            {
                // chromium, enable hardware acceleration
                webView.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                // older android version, disable hardware acceleration
                webView.SetLayerType(LayerType.Software, null);
            }

            webView.LoadUrl(ViewModel.WebViewUrl);
        }
    }
}
