// Stand-in for java.util.Formatter as Resources.GetString(id, args) uses it: "%s", "%d", "%1$s", "%.2f", "%%".
using System.Globalization;
using System.Text.RegularExpressions;

namespace Android.Util
{
    internal static class JavaFormat
    {
        private static readonly Regex Spec = new Regex(@"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([a-zA-Z%])");

        public static string Format(string format, object[] args)
        {
            var next = 0;
            return Spec.Replace(format, match =>
            {
                var conversion = match.Groups[5].Value;
                if (conversion == "%")
                    return "%";
                if (conversion == "n")
                    return "\n";
                var index = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) - 1 : next++;
                var arg = args != null && index < args.Length ? args[index] : null;
                string text;
                switch (conversion)
                {
                    case "d":
                        text = arg == null ? "null" : long.Parse(arg.ToString(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        var digits = match.Groups[4].Success ? int.Parse(match.Groups[4].Value) : 6;
                        text = arg == null ? "null" : double.Parse(arg.ToString(), CultureInfo.InvariantCulture).ToString("F" + digits, CultureInfo.InvariantCulture);
                        break;
                    default:
                        text = arg?.ToString() ?? "null";
                        break;
                }
                if (match.Groups[3].Success)
                {
                    var width = int.Parse(match.Groups[3].Value);
                    text = match.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, match.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return text;
            });
        }
    }
}
