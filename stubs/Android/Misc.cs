// Stand-in for the Android namespaces the app imports without using anything in them (android.annotation,
// android.icu.text, android.view.accessibility, and Android.Widget.Extensions): a type each, so the imports resolve.
namespace Android.Annotation
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class TargetApiAttribute : System.Attribute
    {
        public int Value { get; set; }
    }
}

namespace Android.Icu.Text
{
    public class DecimalFormat : Java.Lang.Object
    {
        private readonly string _pattern;

        public DecimalFormat(string pattern)
        {
            _pattern = pattern;
        }

        public string Format(double number) => number.ToString(_pattern, System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        ViewClicked = 1,
        ViewFocused = 8,
    }
}

namespace Android.Widget.Extensions
{
    internal static class Placeholder
    {
    }
}
