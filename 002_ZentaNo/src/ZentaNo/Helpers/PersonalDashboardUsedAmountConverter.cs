/*
 * Formats a dashboard used amount by the unit named in the used title, matched case-insensitively.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.Interfaces;

namespace ZentaNo.Helpers
{
	public class PersonalDashboardUsedAmountConverter : MvxValueConverter<double, string>
	{
		protected override string Convert(double value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var viewModel = parameter as IPersonalDashboardChildViewModel;

			// Infinity is shown only for unlimited items with no limited bundles; otherwise a
			// number is shown, even when the item is unlimited.
			if (viewModel.IsUnlimited && !viewModel.ContainsLimitedBundles)
			{
				return "∞";
			}

			var unitOfMeasure = viewModel.UsedTitle.ToLower();
			if (unitOfMeasure.Contains("mb") || unitOfMeasure.Contains("kb"))
			{
				// MB and KB round to whole numbers, so 12.6 shows as "13"; GB and TB keep one
				// decimal.
				return string.Format("{0:###0}", value);
			}

			if (unitOfMeasure.Contains("gb") || unitOfMeasure.Contains("tb"))
			{
				return string.Format("{0:###0.0}", value);
			}

			if (unitOfMeasure.Contains("mins"))
			{
				return Math.Floor(value).ToString();
			}

			return value.ToString();
		}
	}
}
