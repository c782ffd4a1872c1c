/*
 * The pay-bill screen. It hides the keyboard when Continue is tapped and labels the amount owing
 * with today's date. A filter on the amount field accepts only non-negative numbers with at most
 * two decimals, and swaps the typed separator when only the invariant culture can read the text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.ContentFrame, false)]
    [Register("zentano.droid.views.PayBillFragment")]
    public class PayBillFragment : BaseFragment<PayBillViewModel>
    {
        protected override int FragmentId => Resource.Layout.PayBillView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var continueButton = view.FindViewById<Button>(Resource.Id.continueButton);
            // Hides the soft keyboard for the button's window on each tap.
            continueButton.Click += (s, e) =>
            {
                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(continueButton.WindowToken, 0);
            };

            var amountOwing = (PrirodexTextView)view.FindViewById(Resource.Id.amountOwingTextView);
            // The date uses the current culture: day, abbreviated month and four-digit year, on a
            // second line under the label.
            amountOwing.Text = "Amount Owing\nas of " + DateTime.Now.ToString("dd MMM yyyy");

            var bindingAmountContainer = view.FindViewById<PrirodexValidateEditText>(Resource.Id.amountEditText);
            InputFilter filter = new InputFilter();
            bindingAmountContainer.EditTextControl.SetFilters(new IInputFilter[] { filter });

            return view;
        }

        private class InputFilter : Java.Lang.Object, IInputFilter
        {
            /// <summary>
            /// Android calls this before each edit to the field; returning null keeps the typed
            /// text as it is, and returning an empty string drops it, leaving the field unchanged.
            /// </summary>
            public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
               // Builds the prospective text by inserting the whole source at dstart; an empty
               // result, such as after deleting everything, is accepted.
               string input = new StringBuilder(dest).Insert(dstart, source).ToString();
               if (input == string.Empty)
                    return null;

                double numOut;
                bool containsCommaDecimalSeparator = false;
                bool containsPeriodDecimalSeparator = false;
                // The current culture is tried first, and the invariant culture only when that
                // fails; text that neither can read is rejected. Neither parse allows thousands
                // separators.
                if (!double.TryParse(input, NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out numOut))
                {
                    if (!double.TryParse(input, NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out numOut))
                        return new Java.Lang.String(string.Empty.ToCharArray());

                    // Reached only when the invariant culture read the text. With no comma
                    // present, periods in the source become commas; for example, in a
                    // comma-decimal culture, typing "." after "1" is stored as "1,".
                    if (input.Contains(","))
                        containsPeriodDecimalSeparator = true;
                     else
                        containsCommaDecimalSeparator = true;
                }

                //numbers cant be negative
                if (numOut < 0)
                    return new Java.Lang.String(string.Empty.ToCharArray());
              
                // If the text holds both a comma and a period, the period pattern wins because it
                // is assigned last. The pattern takes the digits right after the separator:
                // "12.345" yields "345", three digits, so the edit is rejected, while "12.34"
                // passes.
                Regex reg = null;
                //regex for only 2 numbers after decimal point of current culture
                if (input.Contains(","))
                    reg = new Regex("(?<=[\\,])[0-9]+");


                //regex for only 2 numbers after decimal point of invariant culture
                if (input.Contains("."))
                    reg = new Regex("(?<=[\\.])[0-9]+");


                if (reg != null && reg.IsMatch(input))
                {
                    var decimalNumbers = reg.Match(input).Value;
                    if (decimalNumbers.Length > 2)
                        return new Java.Lang.String(string.Empty.ToCharArray());
                }

                // At most one flag is set; with neither, the edit is accepted unchanged.
                if (containsCommaDecimalSeparator)
                    return new Java.Lang.String(source.ToString().Replace('.', ',').ToCharArray());
                else if (containsPeriodDecimalSeparator)
                    return new Java.Lang.String(source.ToString().Replace(',', '.').ToCharArray());
                else
                    return null;

            }
        }
    }
}
