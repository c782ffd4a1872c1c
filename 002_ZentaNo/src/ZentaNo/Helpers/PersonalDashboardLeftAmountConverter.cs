/*
 * Formats a dashboard remaining amount by the unit named in the view model's left title: it shows
 * infinity when unlimited, and otherwise uses decimals that depend on the unit.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Interfaces;

namespace ZentaNo.Helpers
{
	public class PersonalDashboardLeftAmountConverter : MvxValueConverter<double, string>
	{
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			var viewModel = parameter as IPersonalDashboardChildViewModel;
			// The title is upper-cased before the unlimited check, so it must be non-null even for
			// unlimited items.
			var unitOfMeasure = viewModel.LeftTitle.ToUpper();

			if (viewModel.IsUnlimited)
			{
				return "∞";
			}

			if (unitOfMeasure.Contains("MB") || unitOfMeasure.Contains("GB"))
			{
				return FormatWithDecimal(value, unitOfMeasure);
			}

			if (unitOfMeasure.Contains("GB") || unitOfMeasure.Contains("TB"))
			{
				return FormatWithDecimal(value, unitOfMeasure);
			}

			if (unitOfMeasure.Contains("MINS"))
			{
				// Minutes are floored first, so 2400.7 becomes 2400 and then shows as "2K" in
				// FormatWithDecimal.
				return FormatWithDecimal(Math.Floor(value), unitOfMeasure);
			}

			return FormatWithDecimal(value, unitOfMeasure);
		}

		/// <summary>
		/// GB or TB gets one decimal, so 2.46 shows as "2.5"; MB or KB gets none; minutes over 1000
		/// are shown in thousands; anything else is floored.
		/// </summary>
		private string FormatWithDecimal(double amount, string unitOfMearsure)
		{
			if (unitOfMearsure.Contains(DataSizeFormatter.DataSizes.GB.ToString())
				|| unitOfMearsure.Contains(DataSizeFormatter.DataSizes.TB.ToString()))
			{
				return string.Format("{0:###0.0}", amount);
			}

			if (unitOfMearsure.Contains(DataSizeFormatter.DataSizes.MB.ToString())
				|| unitOfMearsure.Contains(DataSizeFormatter.DataSizes.KB.ToString()))
			{
				return string.Format("{0:###0}", amount);
			}

			if (unitOfMearsure.Contains("MINS") && amount > 1000)
			{
				return string.Format("{0:###K}", amount / 1000);
			}

			return string.Format("{0}", Math.Floor(amount));
		}
	}
}
