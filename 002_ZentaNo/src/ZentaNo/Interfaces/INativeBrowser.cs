/*
 * Opens a URL string in the native browser.
 */
namespace ZentaNo.Interfaces
{
    public interface INativeBrowser
    {
        void OpenUrl(string url);
    }
}
