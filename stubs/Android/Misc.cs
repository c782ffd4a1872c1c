// Stand-in for the Android namespaces the app imports without using anything in them (android.annotation,
// android.icu.text, android.text.method, android.view.accessibility, android.support.v7.widget.helper and
// Android.Widget.Extensions): an internal type each, so the imports resolve.
namespace Android.Annotation
{
    internal static class Placeholder
    {
    }
}

namespace Android.Icu.Text
{
    internal static class Placeholder
    {
    }
}

namespace Android.Text.Method
{
    internal static class Placeholder
    {
    }
}

namespace Android.Views.Accessibility
{
    internal static class Placeholder
    {
    }
}

namespace Android.Support.V7.Widget.Helper
{
    internal static class Placeholder
    {
    }
}

namespace Android.Widget.Extensions
{
    internal static class Placeholder
    {
    }
}
