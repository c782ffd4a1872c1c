/*
 * Binding converter that drops a placeholder first entry from a list before the view shows it, and
 * hands back the same list object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.Models;

namespace ZentaNo.Droid.Converters
{
    public class RemovePlaceholderConverter : MvxValueConverter<IList, IList>
    {
        protected override IList Convert(IList value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value.Count > 0)
            {
                // Only index 0 is checked, and a negative Id marks it as a placeholder; RemoveAt
                // changes the bound list itself.
                if (value[0] is DropDownItem && ((DropDownItem)value[0]).Id < 0)
                {
                    value.RemoveAt(0);
                }
            }

            return value;
        }
    }
}
