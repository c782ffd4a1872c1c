using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// The expiry date of a product's bundle as text: "Expires on 31 Jan 2018"; nothing when there is no date.
    /// </summary>
    public class MyProductExpiryDateToTextConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == default(DateTime))
            {
                return string.Empty;
            }

            return "Expires on " + value.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);
        }
    }
}
