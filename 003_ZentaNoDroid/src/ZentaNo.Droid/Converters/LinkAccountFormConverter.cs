/*
 * Shows a form section only when the chosen account's type equals the account type number passed
 * as the binding parameter.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Views;
    using MvvmCross.Platform.Converters;
    using System;
    using ZentaNo.Enumerations;
    using ZentaNo.Models;

    public class LinkAccountFormConverter : MvxValueConverter<AccountModel, ViewStates>
    {
        protected override ViewStates Convert(AccountModel value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int enumValue = 0;
            // The parameter must be non-null; a non-numeric parameter or a null account gives
            // Gone.
            if (int.TryParse(parameter.ToString(), out enumValue))
            {
                if (value?.Type == (AccountType)enumValue)
                {
                    return ViewStates.Visible;
                }
            }
            return ViewStates.Gone;
        }
    }
}
