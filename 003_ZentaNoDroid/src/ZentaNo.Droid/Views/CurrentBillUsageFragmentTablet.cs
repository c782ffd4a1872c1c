/*
 * Shows usage bars for the bill month selected in the parent CurrentBillFragmentTablet.
 * OnCreateView sets the SmoothBars graph to ten bars per page, subscribes to the parent's
 * ValueChanged event and renders the current selection. HandleSelectionChanged finds the usage
 * month with the same month number and posts a replacement ItemsSource to the main looper.
 * Separate handlers read three ChartDonut children of _horizontalScrollView's ViewGroupParent. One
 * sets the header texts, and the other rescales the used amounts into units.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using MvvmCross.Droid.Shared.Attributes;

using ZentaNo.Droid.Controls;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using System.Collections.ObjectModel;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.CurrentBillUsageFragmentTablet")]
    public class CurrentBillUsageFragmentTablet : BaseFragment<CurrentBillUsageViewModel>, IOnCurrentItemChangedListener
    {
        protected override int FragmentId { get { return Resource.Layout.CurrentBillUsageFragmentTablet; } }

        PrirodexTextView _txtvw_header_pieChart;
        PrirodexTextView _txtvw_sub_header_pieChart;
        CenteringHorizontalScrollView _horizontalScrollView;
        private Handler mainHandler;
        /// <summary>
        /// Scratch value passed by ref to the formatter. After the first pass it holds the third
        /// chart's converted amount, and a non-zero value blocks further passes.
        /// </summary>
        double _dataAmount;
        SmoothBars _graph;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            mainHandler = new Handler(Activity.MainLooper);

            _graph = view.FindViewById<SmoothBars>(Resource.Id.cbug_graph);
            // Invalidate makes the graph redraw with the new bars-per-page setting.
            _graph._numberOfBarsPerPage = 10;
            _graph.Invalidate();
            (ParentFragment as CurrentBillFragmentTablet).ViewModel.ValueChanged += HandleSelectionChanged;
            HandleSelectionChanged((ParentFragment as CurrentBillFragmentTablet).ViewModel.SelectedMonthSummary);
            return view;
        }

        private void HandleSelectionChanged(CurrentBillMonthlySummaryModel value)
        {
            // When the selection or the usage list is null, nothing changes and the graph keeps
            // its previous bars.
            if (value != null && ViewModel.UsageMonths != null)
            {
                // Matching is by month number only. A March selection takes the first March entry
                // of any year, and null if there is none.
                ViewModel.SelectedUsage = ViewModel.UsageMonths.FirstOrDefault(x => x.BillMonth.Month == value.ForDate.Month);
                mainHandler.Post(() =>
                {
                    List<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel> usage = ViewModel.SelectedUsage?.ConsolidatedUsage;
                    // A null usage list becomes an empty collection, which clears the graph rather
                    // than leaving stale bars.
                    _graph.ItemsSource = new ObservableCollection<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel>(usage ?? new List<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel>());
                });
            }
        }

        public void OnCurrentItemChanged(View source, int currentItem)
        {
            ScrollItemChanged();
        }

        /// <summary>
        /// Active items 0 to 2 take the title from the donut at the same child index and set a
        /// fixed subtitle. Any other index leaves the headers unchanged.
        /// </summary>
        void ScrollItemChanged()
        {
            ChartDonut tmpChart;
            switch (_horizontalScrollView.ActiveItem)
            {
                case 0:
                    {
                        tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(0) as ChartDonut;
                        _txtvw_header_pieChart.Text = tmpChart.Title;
                        _txtvw_sub_header_pieChart.Text = " - copy to be added";

                    }
                    break;
                case 1:
                    {
                        tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(1) as ChartDonut;
                        _txtvw_header_pieChart.Text = tmpChart.Title;
                        _txtvw_sub_header_pieChart.Text = " - Once-off Data Bundle";
                    }
                    break;
                case 2:
                    {
                        tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(2) as ChartDonut;
                        _txtvw_header_pieChart.Text = tmpChart.Title;
                        _txtvw_sub_header_pieChart.Text = " - copy to be added";
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Each of the three donuts' UsedAmount goes by ref through the formatter between KB and
        /// GB. The formatter can rescale the amount, and its result becomes the chart's UnitAmount.
        /// </summary>
        void PieChart_ShortenUsageAmount(object sender, View.LayoutChangeEventArgs e)
        {
            if (_dataAmount == 0)
            {
                var dataFormatter = MvvmCross.Platform.Mvx.Resolve<IDataSizeFormatter>();
                ChartDonut tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(0) as ChartDonut;
                _dataAmount = tmpChart.UsedAmount;
                tmpChart.UnitAmount = dataFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount, 0, DataSizeFormatter.DataSizes.KB, DataSizeFormatter.DataSizes.GB).ToString();
                tmpChart.UsedAmount = _dataAmount;
                tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(1) as ChartDonut;
                _dataAmount = tmpChart.UsedAmount;
                tmpChart.UnitAmount = dataFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount, 0, DataSizeFormatter.DataSizes.KB, DataSizeFormatter.DataSizes.GB).ToString();
                tmpChart.UsedAmount = _dataAmount;
                tmpChart = _horizontalScrollView.ViewGroupParent.GetChildAt(2) as ChartDonut;
                _dataAmount = tmpChart.UsedAmount;
                tmpChart.UnitAmount = dataFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount, 0, DataSizeFormatter.DataSizes.KB, DataSizeFormatter.DataSizes.GB).ToString();
                tmpChart.UsedAmount = _dataAmount;
            }
        }
    }
}
