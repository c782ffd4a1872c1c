// Stand-in for android.webkit: a web view that loads nothing. LoadUrl records the URL (Url) and tells the web view
// client as a page load would (ShouldOverrideUrlLoading, then OnPageStarted / OnPageFinished on the UI thread).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : AbsoluteLayout
    {
        private WebViewClient _client;
        private readonly List<string> _history = new List<string>();

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        // The URL last loaded.
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void LoadUrl(string url)
        {
            if (_client != null && _client.ShouldOverrideUrlLoading(this, url))
                return;
            Url = url;
            _history.Add(url);
            var client = _client;
            if (client != null)
            {
                Android.OS.Looper.MainLooper.Post(() =>
                {
                    client.OnPageStarted(this, url, null);
                    client.OnPageFinished(this, url);
                });
            }
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority
        {
            High = 1,
        }

        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public RenderPriority Priority { get; private set; }

        public void SetRenderPriority(RenderPriority priority) => Priority = priority;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    // Cookies of web views, kept per URL in memory.
    public class CookieManager : Java.Lang.Object
    {
        private static readonly CookieManager _instance = new CookieManager();
        private readonly Dictionary<string, List<string>> _cookies = new Dictionary<string, List<string>>();

        private CookieManager()
        {
        }

        public static CookieManager Instance => _instance;

        public bool AcceptCookie { get; private set; } = true;

        public void SetAcceptCookie(bool accept) => AcceptCookie = accept;

        public void SetCookie(string url, string value)
        {
            if (!_cookies.TryGetValue(url, out var list))
                _cookies[url] = list = new List<string>();
            list.Add(value);
        }

        public void RemoveAllCookie() => _cookies.Clear();
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
