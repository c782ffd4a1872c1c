/*
 * Builds the account validation heading, appending the account title once a real type is chosen,
 * so a title "Home" gives "Account Validation Home".
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using System;
    using ZentaNo.Models;

    public class LinkAccountSubHeaderConverter : MvxValueConverter<AccountModel, string>
    {
        protected override string Convert(AccountModel value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null accounts and the Select placeholder type get the bare heading.
            if(value != null && value.Type != Enumerations.AccountType.Select)
            {
                return "Account Validation " + value.Title;
            }
            else
            {
                return "Account Validation"; 
            }
        }
    }
}
