/*
 * Shows the charges of the bill month picked in the parent CurrentBillFragment as a column of
 * label-and-amount rows. OnCreateView borrows the parent's overview view model if it has none,
 * subscribes to the parent's ValueChanged event and renders the current selection at once.
 * HandleSelectionChanged clears the rows at once when there is no data; otherwise it posts a
 * rebuild to the UI thread. A single account summary gets six fixed rows, and several summaries
 * get one payment row each. New rows go in at the top of one LinearLayout whose last two children
 * are never removed, and every amount is shown as a rand string by ConvertToCurrencyString.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Helpers;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Registers the class under this Java name so Android can create the fragment by that name.
    /// </summary>
    [Register("zentano.droid.views.CurrentBillOverviewFragment")]
    public class CurrentBillOverviewFragment : BaseFragment<CurrentBillOverviewViewModel>
    {
        protected override int FragmentId => Resource.Layout.current_bill_overview;

        /// <summary>
        /// Created on the main looper in OnCreateView; the two data branches of
        /// HandleSelectionChanged post their rebuilds through it, so those rebuilds run later on
        /// the UI thread.
        /// </summary>
        Handler mainHandler;

        Android.Views.View _view;
        /// <summary>
        /// Holds the overview rows; removal loops delete index 0 until two children remain, so the
        /// last two children survive every rebuild.
        /// </summary>
        LinearLayout _linLay;

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            mainHandler = new Handler(Activity.MainLooper);

            // The parent must be a CurrentBillFragment; with any other parent the `as` cast yields
            // null and this line throws a NullReferenceException.
            ViewModel = ViewModel ?? (ParentFragment as CurrentBillFragment).ViewModel.OverviewVM;
            (ParentFragment as CurrentBillFragment).ViewModel.ValueChanged += HandleSelectionChanged;
            this._linLay = _view.FindViewById<LinearLayout>(Resource.Id.current_bill_overview_data);
            // Renders the selection the parent already holds, so the overview is filled before the
            // first ValueChanged event arrives.
            this.HandleSelectionChanged((ParentFragment as CurrentBillFragment).ViewModel.SelectedMonthSummary);

            return _view;
        }

        private void HandleSelectionChanged(CurrentBillMonthlySummaryModel value)
        {
            // The selection is stored on the view model before the data check, so the view model
            // keeps it even when nothing is drawn.
            ViewModel.SelectedMonthSummary = value;
            //check for no data
            if (value?.AccountSummaries == null || value.AccountSummaries.Count == 0
                || (value.AccountSummaries.Count == 1 && value.AccountSummaries[0].InvoiceNumber == null))
            {
                // Reached for a null summary, a null or empty list, or a single summary whose
                // InvoiceNumber is null; stale rows are removed right away rather than posted,
                // leaving only the two kept children.
                while (_linLay.ChildCount > 2)
                {
                    _linLay.RemoveViewAt(0);
                }

                ViewModel.NoOverview = true;
            }
            else
            {
                //check for multiple account summary data
                if (value.AccountSummaries.Count < 2)
                {
                    // Exactly one account summary gets the fixed six-row layout.
                    mainHandler.Post(() =>
                    {
                        ViewModel.NoOverview = false;
                        BuildOverviewView(value);
                    });
                }
                else
                {
                    // Two or more summaries get the layout with one "Previous Payment" row per
                    // summary.
                    mainHandler.Post(() =>
                    {
                        ViewModel.NoOverview = false;
                        BuildBiggerOverviewView(value);
                    });
                }
            }
        }

        void BuildOverviewView(CurrentBillMonthlySummaryModel value)
        {
            // Drops the rows of the previous build so repeated selections do not stack rows above
            // the two kept children.
            while (_linLay.ChildCount > 2)
            {
                _linLay.RemoveViewAt(0);
            }

            // Rows are inserted by increasing index from zero, so they appear in build order above
            // the kept children.
            int grandChildIndex = 0;

            var inflater = (LayoutInflater)Context.GetSystemService(Android.Content.Context.LayoutInflaterService);

            var grandChild1 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            // The row layouts are assumed to hold the label as child 0 (a PrirodexTextView) and
            // the amount as child 1.
            var label = (PrirodexTextView)grandChild1.GetChildAt(0);
            label.SetText("Previous Invoice", Android.Widget.TextView.BufferType.Normal);
            var amountText = grandChild1.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().PrevOutstandingBalanceAmt);
            _linLay.AddView(grandChild1, grandChildIndex++);

            var grandChild2 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            label = (PrirodexTextView)grandChild2.GetChildAt(0);
            label.SetText("Previous Payment", TextView.BufferType.Normal);
            amountText = grandChild2.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalPaymentAmt);
            _linLay.AddView(grandChild2, grandChildIndex++);

            var grandChild3 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            label = (PrirodexTextView)grandChild3.GetChildAt(0);
            label.Text = "Opening Balance";
            amountText = grandChild3.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().OpeningBalanceAmt);
            _linLay.AddView(grandChild3, grandChildIndex++);

            var grandChild4 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            label = (PrirodexTextView)grandChild4.GetChildAt(0);
            label.Text = "Coins Discontinued";
            amountText = grandChild4.GetChildAt(1) as TextView;
            double value1 = 0;
            // A null CoinDiscontinued string becomes "0"; a string that fails to parse leaves
            // value1 at 0. With invariant culture, "12.5" parses to 12.5 and is shown as "R
            // 12.50".
            double.TryParse(value?.AccountSummaries[0]?.CoinDiscontinued ?? "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value1);
            amountText.Text = ConvertToCurrencyString(value1);
            _linLay.AddView(grandChild4, grandChildIndex++);

            var grandChild5 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            label = (PrirodexTextView)grandChild5.GetChildAt(0);
            label.Text = "VAT";
            amountText = grandChild5.GetChildAt(1) as TextView;
            double value2 = 0;
            double.TryParse(value?.AccountSummaries[0]?.VatPayment ?? "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value2);
            amountText.Text = ConvertToCurrencyString(value2);
            _linLay.AddView(grandChild5, grandChildIndex++);

            var grandChild6 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            label = (PrirodexTextView)grandChild6.GetChildAt(0);
            label.Text = "TOTAL DUE";
            amountText = grandChild6.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalOutstandingAmt);
            // The last row is inserted at the current index without incrementing, since no row
            // follows.
            _linLay.AddView(grandChild6, grandChildIndex);
        }

        void BuildBiggerOverviewView(CurrentBillMonthlySummaryModel value)
        {
            while (_linLay.ChildCount > 2)
            {
                _linLay.RemoveViewAt(0);
            }

            int grandChildIndex = 0;

            var inflater = (LayoutInflater)Context.GetSystemService(Android.Content.Context.LayoutInflaterService);


            var grandChild1 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            var label = (PrirodexTextView)grandChild1.GetChildAt(0);
            label.SetText("Previous Invoice", Android.Widget.TextView.BufferType.Normal);
            var amountText = grandChild1.GetChildAt(1) as TextView;
            // The invoice, opening balance and total due rows read only the first summary, even
            // when several exist.
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().PrevOutstandingBalanceAmt);
            _linLay.AddView(grandChild1, grandChildIndex++);

            // accSumIndex walks the list alongside the foreach, so each row reads the same summary
            // as accSum.
            int accSumIndex = 0;
            RelativeLayout dynamicChild;
            foreach (var accSum in value.AccountSummaries)
            {
                // The style comes from the insertion index: an odd index gets the plain row and an
                // even index the coloured one. With three summaries the order is Previous Invoice
                // 0 coloured, the payments at 1 plain, 2 coloured and 3 plain, Opening Balance 4
                // coloured, Coins Discontinued 5 plain, VAT 6 coloured and TOTAL DUE 7 plain.
                if (grandChildIndex % 2 != 0)
                {
                    dynamicChild = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
                }
                else
                {
                    dynamicChild = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
                }

                label = (PrirodexTextView)dynamicChild.GetChildAt(0);
                label.SetText("Previous Payment", TextView.BufferType.Normal);
                amountText = dynamicChild.GetChildAt(1) as TextView;
                amountText.Text = ConvertToCurrencyString(value.AccountSummaries[accSumIndex++].TotalPaymentAmt);
                _linLay.AddView(dynamicChild, grandChildIndex++);
            }

            RelativeLayout grandChild3;

            // This parity check keeps the coloured and plain rows alternating after a variable
            // number of payment rows.
            if (grandChildIndex % 2 != 0)
            {
                grandChild3 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            }
            else
            {
                grandChild3 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            }
            label = (PrirodexTextView)grandChild3.GetChildAt(0);
            label.Text = "Opening Balance";
            amountText = grandChild3.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().OpeningBalanceAmt);
            _linLay.AddView(grandChild3, grandChildIndex++);

            RelativeLayout grandChild4;
            if (grandChildIndex % 2 != 0)
            {
                grandChild4 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            }
            else
            {
                grandChild4 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            }
            label = (PrirodexTextView)grandChild4.GetChildAt(0);
            label.Text = "Coins Discontinued";
            amountText = grandChild4.GetChildAt(1) as TextView;
            double value1 = 0;
            // Parsed as in BuildOverviewView: a null value becomes "0", and a parse failure shows
            // R 0.00.
            double.TryParse(value?.AccountSummaries[0]?.CoinDiscontinued ?? "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value1);
            amountText.Text = ConvertToCurrencyString(value1);
            _linLay.AddView(grandChild4, grandChildIndex++);

            RelativeLayout grandChild5;
            if (grandChildIndex % 2 != 0)
            {
                grandChild5 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            }
            else
            {
                grandChild5 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            }
            label = (PrirodexTextView)grandChild5.GetChildAt(0);
            label.Text = "VAT";
            amountText = grandChild5.GetChildAt(1) as TextView;
            double value2 = 0;
            // VatPayment is a string taken from the first summary and parsed under invariant
            // culture, so a comma decimal such as "1,5" does not parse as 1.5.
            double.TryParse(value?.AccountSummaries[0]?.VatPayment ?? "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value2);
            amountText.Text = ConvertToCurrencyString(value2);

            _linLay.AddView(grandChild5, grandChildIndex++);

            RelativeLayout grandChild6;
            if (grandChildIndex % 2 != 0)
            {
                grandChild6 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_plain, null);
            }
            else
            {
                grandChild6 = (RelativeLayout)inflater.Inflate(Resource.Layout.current_bill_overview_row_coloured, null);
            }
            label = (PrirodexTextView)grandChild6.GetChildAt(0);
            label.Text = "TOTAL DUE";
            amountText = grandChild6.GetChildAt(1) as TextView;
            amountText.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalOutstandingAmt);
            // TOTAL DUE always comes last, and its style depends on how many payment rows came
            // before it.
            _linLay.AddView(grandChild6, grandChildIndex);
        }

        string ConvertToCurrencyString(double value)
        {
            // Each call makes a new CultureInfo, so changing its separators here affects no other
            // code. The separators are set explicitly as a dot for decimals and a space for
            // thousands.
            var numberFormat = new CultureInfo("en-ZA").NumberFormat;
            numberFormat.NumberDecimalSeparator = ".";
            numberFormat.NumberGroupSeparator = " ";
            // The minus sign goes in front of the currency prefix by formatting the absolute
            // value. N2 rounds to two decimals, so -1234.5 becomes "-R 1 234.50" and 0 becomes "R
            // 0.00".
            if (value < 0)
            {
                return "-R " + Math.Abs(value).ToString("N2", numberFormat);
            }
            else
            {
                return "R " + value.ToString("N2", numberFormat);
            }
        }
    }
}
