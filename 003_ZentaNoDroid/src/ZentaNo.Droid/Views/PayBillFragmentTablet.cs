/*
 * Tablet pay-bill screen. On creating its view it puts the EFT fragment for the view model's
 * reference in the navigation frame, shows the current date, and sets a filter on the amount
 * field. The filter works out the text the field would hold after each edit and rejects text that
 * cannot be read as a number or has more than two decimal digits. It may also swap the inserted
 * separator.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Button = Android.Widget.Button;
using System.Text.RegularExpressions;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Shown in the tablet fragment container of the two-panel container view model.
    /// </summary>
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.FragmentContainerTablet)]
    [Register("zentano.droid.views.PayBillFragmentTablet")]
    public class PayBillFragmentTablet : BaseFragment<PayBillViewModel>
    {
        protected override int FragmentId => Resource.Layout.pay_bill_fragment;

        class InputFilter : Java.Lang.Object, IInputFilter
        {
            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end,
                ISpanned dest, int dstart, int dend)
            {
                // Builds the text as it would read after the edit by inserting source at dstart.
                var newVal = new Java.Lang.StringBuilder(dest).Insert(dstart, source).ToString();

                // Returning null lets Android accept the edit unchanged.
                if (newVal == string.Empty)
                {
                    return null;
                }

                double val = 0.0;
                bool delimeterCommaUsed = false;
                bool delimeterDecimalUsed = false;
                //Allow only 1 decimal format style to be used. 
                //Parse with 2 formats to check no duplicate decimal symbols are being used
                if (!double.TryParse(newVal, System.Globalization.NumberStyles.AllowThousands
                    | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.CurrentCulture, out val))
                {
                    if (!double.TryParse(newVal, System.Globalization.NumberStyles.AllowThousands
                        | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out val))
                    {
                        // An empty result rejects the typed characters.
                        return new Java.Lang.String(new char[] { });
                    }

                    if (newVal.Contains(","))
                    {
                        delimeterCommaUsed = true;
                    }
                    else
                    {
                        delimeterDecimalUsed = true;
                    }
                }

                if (val < 0.0)
                {
                    return new Java.Lang.String(new char[] { });
                }

                // The decimal digits are the digits after the separator; with both "," and "."
                // present, the "." pattern wins.
                Regex regex = null;

                if (newVal.Contains(","))
                {
                    regex = new Regex(@"(?<=[\,])[0-9]+");
                }

                if (newVal.Contains("."))
                {
                    regex = new Regex(@"(?<=[\.])[0-9]+");
                }

                if (regex != null && regex.IsMatch(newVal))
                {
                    string decimalString = regex.Match(newVal).Value;

                    // For example "12.345" has "345" after the dot, three digits, so the edit is
                    // rejected; "12.34" is accepted.
                    if (decimalString.Length > 2)
                    {
                        return new Java.Lang.String(new char[] { });
                    }
                }

                // When the current culture parsed the text, neither flag is set and the edit is
                // kept as typed.
                if (!delimeterDecimalUsed)
                {
                    if (!delimeterCommaUsed)
                    {
                        return null;
                    }

                    //Format the string with accepted delimeter before passing back for display
                    return new Java.Lang.String(source.ToString().Replace(',', '.').ToCharArray());
                }

                // Text that only the invariant culture read, with no comma, has its inserted "."
                // shown as ",".
                return new Java.Lang.String(source.ToString().Replace('.', ',').ToCharArray());
            }

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Puts the EFT fragment for the view model's reference into the navigation frame,
            // under the tag "lhsPayBill".
            FragmentManager.BeginTransaction().Replace(NavigationFrame, new EftFragmentTablet(ViewModel.EftReference), "lhsPayBill").Commit();
            var button = view.FindViewById<Button>(Resource.Id.ContinueButton);
            // This handler only hides the soft keyboard.
            button.Click += (s, e) =>
            {
                var imm = (Android.Views.InputMethods.InputMethodManager) Activity.GetSystemService(global::Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(button.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);

                return;
            };

            var date = (Controls.PrirodexTextView)view.FindViewById(Resource.Id.AsOfDateTextView);
            // The device's date when the view is created, in "dd MMM yyyy" form.
            date.Text = $"as of {System.DateTime.Now:dd MMM yyyy}";
            var totalOutStandingEditTextView = view.FindViewById<Controls.PrirodexValidateEditText>(Resource.Id.TotalOutstandingEditText);
            var filter = new InputFilter();
            // SetFilters replaces any filters the edit text already had with this one.
            totalOutStandingEditTextView.EditTextControl.SetFilters(new IInputFilter[] { filter });

            return view;
        }
    }
}
