// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings): what one binding binds: the target property (null for the
// target type's default binding name), the source description ("Path.To.Value", "'Ref: ' + Number",
// "Converter(Path, 'parameter')", "" for the data context itself), a converter (instance, or name in the converter
// registry) with its parameter, a fallback value for when the source has no value, and the mode.
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Bindings
{
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string Source { get; set; }

        public IMvxValueConverter Converter { get; set; }

        public string ConverterName { get; set; }

        public object ConverterParameter { get; set; }

        public object FallbackValue { get; set; }

        public MvxBindingMode Mode { get; set; }

        public override string ToString()
        {
            var converter = Converter?.GetType().Name ?? ConverterName;
            return (TargetName ?? "(default)") + " " + Source + (converter == null ? string.Empty : ", Converter=" + converter)
                   + (Mode == MvxBindingMode.Default ? string.Empty : ", Mode=" + Mode);
        }
    }
}
