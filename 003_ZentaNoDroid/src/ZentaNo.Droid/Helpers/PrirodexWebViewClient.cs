/*
 * Routes every link the WebView follows back into the same WebView with a format=webview query
 * parameter added. It also shows the shared Prirodex HUD while a page loads and hides it once the
 * page finishes.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Webkit;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using static ZentaNo.Droid.Controls.PrirodexHud;

namespace ZentaNo.Droid.Helpers
{
    public class PrirodexWebViewClient : WebViewClient
    {
        bool _isLoading;
        public PrirodexWebViewClient()
        {
        }

        protected PrirodexWebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Always returns true and loads the rewritten URL itself, so the WebView never handles the
        /// original URL directly.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            view.LoadUrl(CreateWebiewFormatedUrl(url));
            return true;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // Redirects and subframes can start several pages in a row; checking IsShowing keeps a
            // second HUD from being opened on top of one already visible.
            if (!(Shared.CurrentDialog?.IsShowing ?? false))
            {
                // The HUD is attached to the activity MvvmCross reports as currently on top.
                Shared.Show(Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
            }
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {

            // Dismisses only when a HUD is visible, so extra finish callbacks do nothing.
            if (Shared.CurrentDialog?.IsShowing ?? false)
                Shared.Dismiss();
            base.OnPageFinished(view, url);
        }

        /// <summary>
        /// Adds the parameter unless it is already present in either position, ignoring case. For
        /// example, "/page" becomes "/page?format=webview", "/page?a=1" becomes
        /// "/page?a=1&amp;format=webview", and "/p?FORMAT=webview" is returned unchanged.
        /// </summary>
        private String CreateWebiewFormatedUrl(string url)
        {
            if (!url.ToLower().Contains("?format=webview") && !url.ToLower().Contains("&format=webview"))
            {
                return url + (url.Contains("?") ? "&" : "?") + "format=webview";

            }
            return url;
        }

    }
}
