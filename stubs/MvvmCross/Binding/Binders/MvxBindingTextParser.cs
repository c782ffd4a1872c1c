// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Binders): reads binding text as written in a layout's
// local:MvxBind attribute, AddBindings and SourceDescribed:
//   "Text Username; Click LoginCommand; Visibility IsBusy, Converter=Visibility, ConverterParameter=x, Mode=OneWay"
// Clauses are split at ';', each is "TargetName source[, Key=Value]..." with the keys Converter,
// ConverterParameter, FallbackValue and Mode. The source is a path or a source expression ("'Ref: ' + Number",
// "Converter(Path, 'parameter')"); no source binds the data context itself.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Source;

namespace MvvmCross.Binding.Binders
{
    public static class MvxBindingTextParser
    {
        private static readonly Regex _keyValue = new Regex(@"^\s*(Converter|ConverterParameter|FallbackValue|Mode|CommandParameter)\s*=(?!=)(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static IList<MvxBindingDescription> Parse(string bindingText)
        {
            var descriptions = new List<MvxBindingDescription>();
            if (string.IsNullOrWhiteSpace(bindingText))
            {
                return descriptions;
            }

            foreach (var clause in MvxSourceExpressionParser.SplitTopLevel(bindingText, ';'))
            {
                var text = clause.Trim();
                if (text.Length == 0)
                {
                    continue;
                }

                var space = text.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                var description = new MvxBindingDescription { TargetName = space < 0 ? text : text.Substring(0, space) };
                ParseSource(space < 0 ? string.Empty : text.Substring(space + 1), description);
                descriptions.Add(description);
            }

            return descriptions;
        }

        // Reads "source[, Key=Value]..." into the description's Source, converter, fallback and mode.
        public static void ParseSource(string sourceText, MvxBindingDescription description)
        {
            description.Source = string.Empty;
            var parts = MvxSourceExpressionParser.SplitTopLevel(sourceText ?? string.Empty, ',');
            for (var i = 0; i < parts.Count; i++)
            {
                var match = _keyValue.Match(parts[i]);
                if (!match.Success)
                {
                    if (i == 0)
                    {
                        description.Source = parts[i].Trim();
                    }
                    else
                    {
                        MvxBindingLog.Error("Binding text '{0}': unexpected '{1}'", sourceText, parts[i].Trim());
                    }

                    continue;
                }

                var value = match.Groups[2].Value;
                switch (match.Groups[1].Value.ToLowerInvariant())
                {
                    case "converter":
                        description.ConverterName = MvxSourceExpressionParser.ParseLiteral(value)?.ToString();
                        break;
                    case "converterparameter":
                        description.ConverterParameter = MvxSourceExpressionParser.ParseLiteral(value);
                        break;
                    case "fallbackvalue":
                        description.FallbackValue = MvxSourceExpressionParser.ParseLiteral(value);
                        break;
                    case "mode":
                        MvxBindingMode mode;
                        if (Enum.TryParse(value.Trim(), true, out mode))
                        {
                            description.Mode = mode;
                        }
                        else
                        {
                            MvxBindingLog.Error("Binding text '{0}': unknown mode '{1}'", sourceText, value.Trim());
                        }

                        break;
                    // CommandParameter matches the key pattern but ends up here and is only logged
                    // in this stub, unlike the MvvmCross Swiss binding syntax, where
                    // CommandParameter=value makes the bound command run with that value.
                    default:
                        MvxBindingLog.Error("Binding text '{0}': {1} is not supported", sourceText, match.Groups[1].Value);
                        break;
                }
            }
        }
    }
}
