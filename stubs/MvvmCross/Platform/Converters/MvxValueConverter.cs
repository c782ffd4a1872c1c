// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Converters): the value converter bases. The typed ones make the
// incoming value a TFrom (null becomes default(TFrom)); a value that cannot be made one gives
// MvxBindingConstant.UnsetValue. Without a ConvertBack override nothing goes back to the source (UnsetValue).
using System;
using System.Globalization;
using MvvmCross.Binding;

namespace MvvmCross.Platform.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object from;
            if (!MvxValueConversion.TryConvert(value, typeof(TFrom), culture, out from))
            {
                return MvxBindingConstant.UnsetValue;
            }

            return Convert((TFrom)from, targetType, parameter, culture);
        }

        object IMvxValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object to;
            if (!ConvertsBack() || !MvxValueConversion.TryConvert(value, typeof(TTo), culture, out to))
            {
                return MvxBindingConstant.UnsetValue;
            }

            return ConvertBack((TTo)to, targetType, parameter, culture);
        }

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            return default(TFrom);
        }

        // Whether a subclass overrides ConvertBack; without one the converter passes nothing back to the source.
        private bool ConvertsBack()
        {
            var method = GetType().GetMethod(nameof(ConvertBack), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                new[] { typeof(TTo), typeof(Type), typeof(object), typeof(CultureInfo) }, null);
            return method != null && method.DeclaringType != typeof(MvxValueConverter<TFrom, TTo>);
        }
    }

    public abstract class MvxValueConverter<TFrom> : MvxValueConverter<TFrom, object>
    {
    }
}
