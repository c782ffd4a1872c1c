/*
 * Shows usage data for the month selected in the parent CurrentBillFragment as a SmoothBars graph.
 * The fragment subscribes to the parent view model's ValueChanged event and renders the current
 * selection once when the view is created. Each selection looks up the matching usage month in the
 * view model. The graph receives a fresh collection of that month's consolidated usage, posted to
 * the main looper.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;
using ZentaNo.Models;
using System.Collections.ObjectModel;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.CurrentBillUsageFragment")]
    public class CurrentBillUsageFragment : BaseFragment<CurrentBillUsageViewModel>, IOnCurrentItemChangedListener
    {
        protected override int FragmentId => Resource.Layout.current_bill_usage;

        PrirodexTextView _txtvw_header_pieChart;
        PrirodexTextView _txtvw_sub_header_pieChart;
        CenteringHorizontalScrollView _horizontalScrollView;

        Handler mainHandler;

        private double _dataAmount;
        SmoothBars _graph;

        /// <summary>
        /// Requires the parent fragment to be a CurrentBillFragment. mainHandler and _graph are
        /// assigned before HandleSelectionChanged runs, because it posts through the handler and
        /// writes to the graph.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            mainHandler = new Handler(Activity.MainLooper);
            _graph = view.FindViewById<SmoothBars>(Resource.Id.current_bill_usage_graph);

            (ParentFragment as CurrentBillFragment).ViewModel.ValueChanged += HandleSelectionChanged;
            this.HandleSelectionChanged((ParentFragment as CurrentBillFragment).ViewModel.SelectedMonthSummary);

            return view;
        }

        /// <summary>
        /// Does nothing unless both the selection's ForDate and the view model's UsageMonths are
        /// non-null.
        /// </summary>
        private void HandleSelectionChanged(CurrentBillMonthlySummaryModel value)
        {
            if (value?.ForDate != null && ViewModel.UsageMonths != null)
            {
                ViewModel.SelectedMonthSummary = value;
                // Matches on the month number only. A selection for March picks the first entry
                // whose BillMonth is any March, and no match leaves SelectedUsage null.
                ViewModel.SelectedUsage = ViewModel.UsageMonths.FirstOrDefault(x => x.BillMonth.Month == value.ForDate.Month);
                this.mainHandler.Post(() => {

                    // Read inside the posted action, so it sees SelectedUsage as it stands when
                    // the action runs on the UI thread.
                    var listItems = ViewModel.SelectedUsage?.ConsolidatedUsage;

                    // A null usage list becomes an empty collection, which gives the graph an
                    // empty source instead of null. A new collection is assigned on each change,
                    // not an edit of the old one.
                    _graph.ItemsSource = new ObservableCollection<ZentaNo.Responses.GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel>(listItems ?? new List<ZentaNo.Responses.GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel>());
                });
            }
        }

        public void OnCurrentItemChanged(View source, int currentItem)
        {
            ScrollItemChanged();
        }

        private void PieChart_ShortenUsageAmount(object sender, Android.Views.View.LayoutChangeEventArgs e)
        {
            if (_dataAmount == 0)
            {
                var dataSizeFormatter = Mvx.Resolve<IDataSizeFormatter>();

                var dataBundlePieChart = _horizontalScrollView.ViewGroupParent.GetChildAt(0) as ChartDonut;
                var facebookPieChart = _horizontalScrollView.ViewGroupParent.GetChildAt(1) as ChartDonut;
                var whatsAppPieChart = _horizontalScrollView.ViewGroupParent.GetChildAt(2) as ChartDonut;

                _dataAmount = dataBundlePieChart.UsedAmount;
                dataBundlePieChart.UnitAmount = dataSizeFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount).ToString();
                dataBundlePieChart.UsedAmount = _dataAmount;

                _dataAmount = facebookPieChart.UsedAmount;
                facebookPieChart.UnitAmount = dataSizeFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount).ToString();
                facebookPieChart.UsedAmount = _dataAmount;

                _dataAmount = whatsAppPieChart.UsedAmount;
                whatsAppPieChart.UnitAmount = dataSizeFormatter.GetLargestDataSizeAndUnitOfMeasurement(ref _dataAmount).ToString();
                whatsAppPieChart.UsedAmount = _dataAmount;
            }
        }

        private void ScrollItemChanged()
        {
            ChartDonut _viewPiechart = null;

            switch (_horizontalScrollView.ActiveItem)
            {
                case 0:
                    _viewPiechart = _horizontalScrollView.ViewGroupParent.GetChildAt(0) as ChartDonut;
                    _txtvw_header_pieChart.Text = _viewPiechart.Title;
                    _txtvw_sub_header_pieChart.Text = " - copy to be added";
                    break;
                case 1:
                    _viewPiechart = _horizontalScrollView.ViewGroupParent.GetChildAt(1) as ChartDonut;
                    _txtvw_header_pieChart.Text = _viewPiechart.Title;
                    _txtvw_sub_header_pieChart.Text = " - Once-off Data Bundle";
                    break;
                case 2:
                    _viewPiechart = _horizontalScrollView.ViewGroupParent.GetChildAt(2) as ChartDonut;
                    _txtvw_header_pieChart.Text = _viewPiechart.Title;
                    _txtvw_sub_header_pieChart.Text = " - copy to be added";
                    break;
            }
        }
    }
}
