// Stand-in for android.webkit: a web view that draws nothing. It loads the app's asset pages
// (file:///android_asset/..., the files of the app's Assets/ folder) and web pages over HTTP - through PRIRODEX_SERVER
// when that is set (the URL's path and query sent to that server, like every request of the app), else to the URL's own
// host - and shows each page as its child views, so that the phone's screen lists them: the page's text as text views,
// its form fields as edit texts (hint: the placeholder), its links and buttons as tappable views, each named by its
// element's id (else its name). Tapping a link or a submit button (its form sent with its fields: POST as a form, GET
// in the query) and each redirect go first to the web view client's ShouldOverrideUrlLoading with the URL as the page
// named it (resolved against the page's URL), then OnPageStarted / OnPageFinished, as on a phone; LoadUrl, the app's own
// call, loads without asking ShouldOverrideUrlLoading, as on a phone.
// Scripts are not run. Of what scripts do it does only what the app's payment pages (Assets/PaymentGateway) need: on a
// page that has a script, each field of its forms whose name is a parameter of the page's query takes that value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : AbsoluteLayout
    {
        private const string AssetPrefix = "file:///android_asset/";
        private static readonly Regex Token = new Regex(@"<!--.*?-->|<![^>]*>|<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|([^<]+)", RegexOptions.Singleline);
        private static readonly Regex Attribute = new Regex(@"([a-zA-Z_:][-a-zA-Z0-9_:.]*)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>]+)))?");
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = true });

        private WebViewClient _client;
        private readonly List<string> _history = new List<string>();

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        // The URL last loaded.
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void LoadUrl(string url) => Load(url, HttpMethod.Get, null);

        // A navigation of the page's (a link, a form, a redirect): the client may take it over.
        private void Navigate(string url, HttpMethod method, IList<KeyValuePair<string, string>> form)
        {
            if (_client != null && _client.ShouldOverrideUrlLoading(this, url))
                return;
            Load(url, method, form);
        }

        private void Load(string url, HttpMethod method, IList<KeyValuePair<string, string>> form)
        {
            Url = url;
            _history.Add(url);
            _client?.OnPageStarted(this, url, null);
            var looper = Android.OS.Looper.MainLooper;
            looper.OperationStarted();
            Task.Run(() => Fetch(url, method, form)).ContinueWith(task => looper.Post(() =>
            {
                looper.OperationCompleted();
                if (Url != url)
                    return;
                var (html, redirect) = task.Result;
                if (redirect != null)
                {
                    Navigate(Resolve(url, redirect), HttpMethod.Get, null);
                    return;
                }
                Show(url, html);
                _client?.OnPageFinished(this, url);
            }));
        }

        // The page's HTML, or the URL a redirect names.
        private static (string Html, string Redirect) Fetch(string url, HttpMethod method, IList<KeyValuePair<string, string>> form)
        {
            try
            {
                if (url.StartsWith(AssetPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    var file = Uri.UnescapeDataString(url.Substring(AssetPrefix.Length).Split('?', '#')[0]);
                    var path = AssetManager.PathOf(file);
                    return File.Exists(path) ? (File.ReadAllText(path), null) : (NotAvailable(url, "net::ERR_FILE_NOT_FOUND"), null);
                }

                var server = Environment.GetEnvironmentVariable("PRIRODEX_SERVER");
                var target = string.IsNullOrEmpty(server) ? new Uri(url) : new Uri(server.TrimEnd('/') + new Uri(url).PathAndQuery);
                var request = new HttpRequestMessage(method, target);
                if (form != null)
                    request.Content = new FormUrlEncodedContent(form);
                using (var response = Http.SendAsync(request).GetAwaiter().GetResult())
                {
                    var code = (int)response.StatusCode;
                    if (code >= 300 && code < 400 && response.Headers.Location != null)
                        return (null, response.Headers.Location.OriginalString);
                    return (response.Content.ReadAsStringAsync().GetAwaiter().GetResult(), null);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is TaskCanceledException)
            {
                return (NotAvailable(url, e.Message), null);
            }
        }

        private static string NotAvailable(string url, string reason) =>
            "<p>Webpage not available</p><p>The webpage at " + WebUtility.HtmlEncode(url) + " could not be loaded because: " + WebUtility.HtmlEncode(reason) + "</p>";

        // A URL the page names, made absolute against the page's own; an absolute one stays as the page wrote it.
        private static string Resolve(string pageUrl, string href)
        {
            if (Regex.IsMatch(href, @"^[a-zA-Z][a-zA-Z0-9+.-]*:"))
                return href;
            return new Uri(new Uri(pageUrl.Split('#')[0]), href).ToString();
        }

        private static Dictionary<string, string> QueryOf(string url)
        {
            var query = new Dictionary<string, string>();
            var start = url.IndexOf('?');
            if (start < 0)
                return query;
            foreach (var pair in url.Substring(start + 1).Split('#')[0].Split('&').Where(p => p.Length > 0))
            {
                var equals = pair.IndexOf('=');
                var name = Uri.UnescapeDataString((equals < 0 ? pair : pair.Substring(0, equals)).Replace('+', ' '));
                query[name] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
            }
            return query;
        }

        // The page as child views: text, fields, links and buttons in the page's order.
        private void Show(string url, string html)
        {
            RemoveAllViews();
            var forms = new List<PageForm>();
            PageForm form = null;
            string skipUntil = null;
            Dictionary<string, string> link = null;
            Button button = null;
            var text = string.Empty;
            var hasScript = false;

            string TakeText()
            {
                var line = Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim();
                text = string.Empty;
                return line;
            }

            void AddText()
            {
                var line = TakeText();
                if (line.Length > 0)
                    AddView(new TextView(Context) { Text = line });
            }

            foreach (Match token in Token.Matches(html ?? string.Empty))
            {
                var tag = token.Groups[2].Value.ToLowerInvariant();
                var closing = token.Groups[1].Value == "/";
                if (skipUntil != null)
                {
                    if (closing && tag == skipUntil)
                        skipUntil = null;
                    continue;
                }
                if (token.Groups[4].Success)
                {
                    text += token.Groups[4].Value;
                    continue;
                }
                if (tag.Length == 0)
                    continue;
                var attributes = Attributes(token.Groups[3].Value);
                if (!closing && (tag == "script" || tag == "style" || tag == "title"))
                {
                    hasScript |= tag == "script";
                    skipUntil = tag;
                    continue;
                }
                if (closing && tag == "a" && link != null)
                {
                    var href = Get(link, "href");
                    var linkView = new TextView(Context) { Text = TakeText(), Clickable = true };
                    Name(linkView, link);
                    linkView.Click += (s, e) => Navigate(Resolve(url, href), HttpMethod.Get, null);
                    AddView(linkView);
                    link = null;
                    continue;
                }
                if (closing && tag == "button" && button != null)
                {
                    button.Text = TakeText();
                    AddView(button);
                    button = null;
                    continue;
                }
                if (link != null || button != null)
                    continue;
                AddText();
                if (closing)
                {
                    if (tag == "form")
                        form = null;
                    continue;
                }
                switch (tag)
                {
                    case "form":
                        form = new PageForm { Action = Get(attributes, "action") ?? url, Method = (Get(attributes, "method") ?? "get").ToUpperInvariant() };
                        forms.Add(form);
                        break;
                    case "a":
                        link = Get(attributes, "href") == null ? null : attributes;
                        break;
                    case "button":
                        button = new Button(Context);
                        Name(button, attributes);
                        if ((Get(attributes, "type") ?? "submit") == "submit" && form != null)
                            AddSubmit(button, form, attributes, url);
                        break;
                    case "input":
                        AddInput(form, attributes, url);
                        break;
                }
            }
            AddText();

            if (hasScript)
            {
                var query = QueryOf(url);
                foreach (var field in forms.SelectMany(f => f.Fields).Where(f => f.Name != null && query.ContainsKey(f.Name)))
                    field.Value = query[field.Name];
            }
        }

        private void AddInput(PageForm form, Dictionary<string, string> attributes, string url)
        {
            var type = (Get(attributes, "type") ?? "text").ToLowerInvariant();
            var name = Get(attributes, "name");
            var value = Get(attributes, "value") ?? string.Empty;
            if (type == "hidden")
            {
                form?.Fields.Add(new PageField(name, value));
                return;
            }
            if (type == "submit")
            {
                var submit = new Button(Context) { Text = value.Length > 0 ? value : "Submit" };
                Name(submit, attributes);
                if (form != null)
                    AddSubmit(submit, form, attributes, url);
                AddView(submit);
                return;
            }
            var field = new EditText(Context) { Text = value, Hint = Get(attributes, "placeholder") };
            if (type == "password")
                field.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            else if (type == "number" || type == "tel")
                field.InputType = type == "tel" ? InputTypes.ClassPhone : InputTypes.ClassNumber;
            Name(field, attributes);
            form?.Fields.Add(new PageField(name, field));
            AddView(field);
        }

        // A submit button sends its form (and its own name and value) to the form's action.
        private void AddSubmit(Button submit, PageForm form, Dictionary<string, string> attributes, string url)
        {
            submit.Click += (s, e) =>
            {
                var values = form.Fields.Where(f => f.Name != null).Select(f => new KeyValuePair<string, string>(f.Name, f.Value)).ToList();
                if (Get(attributes, "name") != null)
                    values.Add(new KeyValuePair<string, string>(Get(attributes, "name"), Get(attributes, "value") ?? string.Empty));
                var action = Resolve(url, form.Action);
                if (form.Method == "POST")
                {
                    Navigate(action, HttpMethod.Post, values);
                    return;
                }
                var query = string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value ?? string.Empty)));
                Navigate(action.Split('?', '#')[0] + "?" + query, HttpMethod.Get, null);
            };
        }

        // The view is named by the element's id, else its name.
        private static void Name(Android.Views.View view, Dictionary<string, string> attributes)
        {
            var name = Get(attributes, "id") ?? Get(attributes, "name");
            if (name != null)
                view.Id = ResourceTable.GetOrCreateId(null, name);
        }

        private static string Get(Dictionary<string, string> attributes, string name) =>
            attributes.TryGetValue(name, out var value) ? value : null;

        private static Dictionary<string, string> Attributes(string text)
        {
            var attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match match in Attribute.Matches(text))
            {
                var value = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Success ? match.Groups[4].Value : string.Empty;
                attributes[match.Groups[1].Value] = WebUtility.HtmlDecode(value);
            }
            return attributes;
        }

        private class PageForm
        {
            public string Action { get; set; }
            public string Method { get; set; }
            public List<PageField> Fields { get; } = new List<PageField>();
        }

        // A form's field: a hidden value, or what the user typed into its edit text.
        private class PageField
        {
            private readonly EditText _view;
            private string _value;

            public PageField(string name, string value)
            {
                Name = name;
                _value = value;
            }

            public PageField(string name, EditText view)
            {
                Name = name;
                _view = view;
            }

            public string Name { get; }

            public string Value
            {
                get => _view != null ? _view.Text : _value;
                set
                {
                    if (_view != null)
                        _view.Text = value;
                    else
                        _value = value;
                }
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
