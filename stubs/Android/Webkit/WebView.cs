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

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        // The URL last loaded.
        public string Url { get; private set; }

        public string OriginalUrl => _history.Count > 0 ? _history[0] : null;

        public WebViewClient WebViewClient => _client;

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

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => LoadUrl(url);

        public void LoadData(string data, string mimeType, string encoding) => LoadUrl("data:" + mimeType + "," + data);

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => LoadUrl(baseUrl ?? "about:blank");

        public bool CanGoBack() => _history.Count > 1;

        public void GoBack()
        {
            if (_history.Count > 1)
            {
                _history.RemoveAt(_history.Count - 1);
                Url = _history[_history.Count - 1];
            }
        }

        public void Reload()
        {
            if (Url != null)
                LoadUrl(Url);
        }

        public void StopLoading()
        {
        }

        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void ClearHistory() => _history.Clear();

        public void AddJavascriptInterface(Java.Lang.Object @object, string name)
        {
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority
        {
            Normal = 0,
            High = 1,
            Low = 2,
        }

        public enum LayoutAlgorithm
        {
            Normal = 0,
            SingleColumn = 1,
            NarrowColumns = 2,
        }

        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool BuiltInZoomControls { get; set; }

        public bool DisplayZoomControls { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public bool AllowFileAccess { get; set; }

        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 8.1.0) Stand-in";

        public RenderPriority Priority { get; private set; }

        public void SetRenderPriority(RenderPriority priority) => Priority = priority;

        public void SetSupportZoom(bool support)
        {
        }

        public void SetLayoutAlgorithm(LayoutAlgorithm l)
        {
        }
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

        public string GetCookie(string url) => _cookies.TryGetValue(url, out var list) ? string.Join("; ", list) : null;

        public bool HasCookies() => _cookies.Count > 0;

        public void RemoveAllCookie() => _cookies.Clear();

        public void RemoveSessionCookie()
        {
        }

        public void Flush()
        {
        }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context)
        {
        }

        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
