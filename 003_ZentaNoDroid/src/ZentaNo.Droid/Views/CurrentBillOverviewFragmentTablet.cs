/*
 * Builds a tablet bill-overview panel as a vertical list of label-and-amount rows for the month
 * selected in the parent fragment. OnCreateView borrows the view model from the parent when none
 * is set, subscribes to the parent view model's ValueChanged and renders the current selection at
 * once. HandleSelectionChanged chooses between an empty state, a single-account layout and a
 * multi-account layout, and posts each rebuild to the main looper. Both builders strip old rows
 * while keeping the container's last two children, then insert new rows from index 0 so they sit
 * above those kept children. Amounts pass through ConvertToCurrencyString, which prints rand with
 * two decimals and space grouping.
 */
using System;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using MvvmCross.Droid.Shared.Attributes;

using ZentaNo.Droid.Controls;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using ZentaNo.Requests;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.CurrentBillOverviewFragmentTablet")]
    public class CurrentBillOverviewFragmentTablet : BaseFragment<CurrentBillOverviewViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.CurrentBillOverviewFragmentTablet; } }

        /// <summary>
        /// Bound to the main looper, so rebuilds posted through it run on the UI thread after the
        /// current message finishes.
        /// </summary>
        private Handler mainHandler;

        private View _view;
        /// <summary>
        /// Row container whose last two children are never removed; generated rows are inserted in
        /// front of them.
        /// </summary>
        private LinearLayout _linLay;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            mainHandler = new Handler(Activity.MainLooper);

            // Keeps an existing view model, otherwise takes the parent's OverviewVM; the parent
            // must be a CurrentBillFragmentTablet, or the as-cast yields null and the dereference
            // throws.
            ViewModel = ViewModel??(ParentFragment as CurrentBillFragmentTablet).ViewModel.OverviewVM;
            (ParentFragment as CurrentBillFragmentTablet).ViewModel.ValueChanged += HandleSelectionChanged;
            _linLay = _view.FindViewById<LinearLayout>(Resource.Id.linLayCurrentBillOverview);
            // Renders the parent's current selection now, so the panel is filled before any change
            // event arrives.
            HandleSelectionChanged((ParentFragment as CurrentBillFragmentTablet).ViewModel.SelectedMonthSummary);
            return _view;
        }

        private void HandleSelectionChanged(CurrentBillMonthlySummaryModel value)
        {
            ViewModel.SelectedMonthSummary = value;
            // The empty state covers a null summary, a null or empty account list, or a single
            // account with a null InvoiceNumber. Unlike the other branches, this one clears rows
            // synchronously instead of posting.
            if(value?.AccountSummaries == null || value.AccountSummaries.Count==0 || (value.AccountSummaries.Count == 1 && value.AccountSummaries.First().InvoiceNumber == null))
            {
                while (_linLay.ChildCount > 2)
                {
                    _linLay.RemoveViewAt(0);
                }
                ViewModel.NoOverview = true;
                return;
            }
            // Exactly one account uses the fixed six-row layout; two or more switch to the layout
            // with one payment row per account.
            if(value.AccountSummaries.Count < 2) {
                mainHandler.Post(() => {
                    ViewModel.NoOverview = false;
                    BuildOverviewView(value);
                });
                return;
            }
            mainHandler.Post(() => {
                ViewModel.NoOverview = false;
                BuildBiggerOverviewView(value);
            });
        }

        private void BuildOverviewView(CurrentBillMonthlySummaryModel value)
        {
            // Removes from the front until two children remain, which drops the previous rows and
            // keeps the trailing ones.
            while (_linLay.ChildCount > 2)
            {
                _linLay.RemoveViewAt(0);
            }
            // Insertion index; rows go in at 0, 1, 2 and so on, so they appear in this order above
            // the kept children.
            int i = 0;
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Rows alternate between the Dark and LightB item layouts; child 0 of each is the
            // label, child 1 the amount.
            var layout = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            var txt = (PrirodexTextView)layout.GetChildAt(0);
            txt.SetText("Previous Invoice", TextView.BufferType.Normal);
            var txtvw = layout.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().PrevOutstandingBalanceAmt);
            _linLay.AddView(layout, i++);

            var layout2 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            txt = (PrirodexTextView)layout2.GetChildAt(0);
            txt.SetText("Previous Payment", TextView.BufferType.Normal);
            txtvw = layout2.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalPaymentAmt);
            _linLay.AddView(layout2, i++);

            var layout3 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            txt = (PrirodexTextView)layout3.GetChildAt(0);
            txt.Text = "Opening Balance";
            txtvw = layout3.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().OpeningBalanceAmt);
            _linLay.AddView(layout3, i++);

            var layout4 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            txt = (PrirodexTextView)layout4.GetChildAt(0);
            txt.Text = "Coins Discontinued";
            txtvw = layout4.GetChildAt(1) as TextView;
            double p = 0.0;
            // CoinDiscontinued is a string; null becomes "0", and a failed parse leaves p at 0.
            // With Float alone, "12.50" parses to 12.5 and shows "R 12.50", but "1,234.00" fails
            // and shows "R 0.00".
            double.TryParse((value?.AccountSummaries[0]?.CoinDiscontinued ?? "0"), NumberStyles.Float, CultureInfo.InvariantCulture, out p);
            txtvw.Text = ConvertToCurrencyString(p);
            _linLay.AddView(layout4, i++);

            var layout5 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            txt = (PrirodexTextView)layout5.GetChildAt(0);
            txt.Text = "VAT";
            txtvw = layout5.GetChildAt(1) as TextView;
            p = 0.0;
            double.TryParse((value?.AccountSummaries[0]?.VatPayment ?? "0"), NumberStyles.Float, CultureInfo.InvariantCulture, out p);
            txtvw.Text = ConvertToCurrencyString(p);
            _linLay.AddView(layout5, i++);

            var layout6 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            txt = (PrirodexTextView)layout6.GetChildAt(0);
            txt.Text = "TOTAL DUE";
            // Only this layout bolds the total label with the asset font; the multi-account
            // builder leaves it plain.
            txt.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf"), TypefaceStyle.Bold);
            txtvw = layout6.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalOutstandingAmt);
            // Uses i without incrementing because no row follows.
            _linLay.AddView(layout6, i);
        }


        /// <summary>
        /// Adds one Previous Payment row per account, while Previous Invoice, Opening Balance,
        /// Coins, VAT and Total come from the first account only.
        /// </summary>
        private void BuildBiggerOverviewView(CurrentBillMonthlySummaryModel value)
        {
            while (_linLay.ChildCount > 2)
            {
                _linLay.RemoveViewAt(0);
            }
            int i = 0;
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            var layout = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            var txt = (PrirodexTextView)layout.GetChildAt(0);
            txt.SetText("Previous Invoice", TextView.BufferType.Normal);
            var txtvw = layout.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().PrevOutstandingBalanceAmt);
            _linLay.AddView(layout, i++);
            // Walks AccountSummaries in step with the foreach, so it indexes the same element as
            // acnt.
            int acnt_i = 0;

            foreach (var acnt in value.AccountSummaries)
            {
                RelativeLayout layoutp;
                // Stripes by insertion index: odd rows are LightB, even rows Dark. With two
                // accounts, index 0 is the Dark invoice row, 1 and 2 are the LightB and Dark
                // payment rows, and 6 is the Dark total row.
                if (i % 2 != 0)
                {
                    layoutp = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
                }
                else
                {
                    layoutp = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
                }
                txt = (PrirodexTextView)layoutp.GetChildAt(0);
                txt.SetText("Previous Payment", TextView.BufferType.Normal);
                txtvw = layoutp.GetChildAt(1) as TextView;
                txtvw.Text = ConvertToCurrencyString(value.AccountSummaries[acnt_i++].TotalPaymentAmt);
                _linLay.AddView(layoutp, i++);
            }

            RelativeLayout layout3;
            // The same parity rule keeps the stripes alternating after a variable number of
            // payment rows.
            if (i % 2 != 0)
            {
                layout3 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            }
            else
            {
                layout3 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            }
            txt = (PrirodexTextView)layout3.GetChildAt(0);
            txt.Text = "Opening Balance";
            txtvw = layout3.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().OpeningBalanceAmt);
            _linLay.AddView(layout3, i++);

            RelativeLayout layout4;
            if (i % 2 != 0)
            {
                layout4 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            }
            else
            {
                layout4 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            }
            txt = (PrirodexTextView)layout4.GetChildAt(0);
            txt.Text = "Coins Discontinued";
            txtvw = layout4.GetChildAt(1) as TextView;
            double p = 0.0;
            // AllowThousands is added here, so "1,234.00" parses to 1234 and shows "R 1 234.00",
            // unlike the single-account builder.
            double.TryParse((value?.AccountSummaries[0]?.CoinDiscontinued ?? "0"), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out p);
            txtvw.Text = ConvertToCurrencyString(p);
            _linLay.AddView(layout4, i++);

            RelativeLayout layout5;
            if (i % 2 != 0)
            {
                layout5 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            }
            else
            {
                layout5 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            }
            txt = (PrirodexTextView)layout5.GetChildAt(0);
            txt.Text = "VAT";
            txtvw = layout5.GetChildAt(1) as TextView;
            p = 0.0;
            // Uses the same parsing as the coins row; null becomes "0" and a parse failure leaves
            // 0.
            double.TryParse((value?.AccountSummaries[0]?.VatPayment ?? "0"), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out p);
            txtvw.Text = ConvertToCurrencyString(p);
            _linLay.AddView(layout5, i++);

            RelativeLayout layout6;
            if (i % 2 != 0)
            {
                layout6 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_LightB_StyleH, null);
            }
            else
            {
                layout6 = (RelativeLayout)inflater.Inflate(Resource.Layout.MyBills_CurrentBill_Item_Value_Dark_StyleH, null);
            }
            txt = (PrirodexTextView)layout6.GetChildAt(0);
            txt.Text = "TOTAL DUE";
            txtvw = layout6.GetChildAt(1) as TextView;
            txtvw.Text = ConvertToCurrencyString(value.AccountSummaries.FirstOrDefault().TotalOutstandingAmt);
            // The last row again uses i without incrementing.
            _linLay.AddView(layout6, i);
        }

        /// <summary>
        /// Formats as rand with two decimals: en-ZA grouping, with the decimal separator forced to
        /// "." and the group separator to a space. A negative value gets its sign moved before the
        /// symbol, so -1234.5 becomes "-R 1 234.50" and 0 becomes "R 0.00".
        /// </summary>
        private String ConvertToCurrencyString(double value)
        {
            // A culture built with the constructor has a writable NumberFormat, which the
            // separator overrides below need. A new instance is created on every call, so the
            // changes do not leak elsewhere.
            CultureInfo culInfo = new CultureInfo("en-ZA");
            NumberFormatInfo numInfo = culInfo.NumberFormat;
            numInfo.NumberDecimalSeparator = ".";
            numInfo.NumberGroupSeparator = " ";
            if (value < 0)
            {
                return "-R " + (Math.Abs(value)).ToString("N2", numInfo);
            }
            return "R " + value.ToString("N2", numInfo);
        }
    }
}
