// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Converters): value converters by name, for
// WithConversion("Name"), Converter=Name in MvxBind text and Name(...) in source expressions.
namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverterLookup
    {
        IMvxValueConverter Find(string converterName);
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }
}
