using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Android.Webkit;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Web view client of the payment pages: when the page goes to one of the given URLs (a payment's success,
    /// failure or cancel address), that URL's command is run instead of loading it. Other URLs load as usual.
    /// </summary>
    public class UrlMatchWebViewClient : WebViewClient
    {
        private readonly IDictionary<string, ICommand> _urlCommands;

        public UrlMatchWebViewClient(IDictionary<string, ICommand> urlCommands)
        {
            _urlCommands = urlCommands ?? new Dictionary<string, ICommand>();
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            var command = _urlCommands
                .Where(match => !string.IsNullOrEmpty(url) && url.StartsWith(match.Key, StringComparison.OrdinalIgnoreCase))
                .Select(match => match.Value)
                .FirstOrDefault();

            if (command == null)
            {
                return false;
            }

            if (command.CanExecute(null))
            {
                command.Execute(null);
            }

            return true;
        }
    }
}
