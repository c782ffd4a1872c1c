/*
 * A view contract that exposes a settable URL string.
 */
using ZentaNo.Models;

namespace ZentaNo.Controls
{
    public interface IWebView: IView
    {
        string Url { get; set; }
    }
}
