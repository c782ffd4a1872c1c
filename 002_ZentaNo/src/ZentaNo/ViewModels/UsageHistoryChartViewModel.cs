/*
 * Shows one product's usage history chart. Init first shows the history passed in as JSON, or an
 * empty one. If the passed product has a plan number, Init then fetches monthly usage for roughly
 * the last six months and swaps in the voice, SMS or data history that matches the chart's content
 * type. A session expiry runs the login-expired command; other errors are traced, and the
 * passed-in history stays.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// The full usage history chart (month by month) of one product, opened from a dashboard chart.
    /// </summary>
    public class UsageHistoryChartViewModel : BaseViewModel
    {
        protected IBillingManager BillingManager { get; }

        public UsageHistoryChartViewModel(IBillingManager billingManager)
        {
            BillingManager = billingManager;
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Usage History";
            }
        }

        UsageHistoryDetailViewModel _usageHistory;
        public UsageHistoryDetailViewModel UsageHistory
        {
            get { return _usageHistory; }
            set { SetProperty(ref _usageHistory, value, nameof(UsageHistory)); }
        }

        ProductDetailNavigation _productDetail;
        public ProductDetailNavigation ProductDetail
        {
            get { return _productDetail; }
            set { SetProperty(ref _productDetail, value, nameof(ProductDetail)); }
        }

        /// <summary>
        /// The history comes as usageHistory (ProgressChartModel) or usageHistoryModel (DashboardViewModel), both JSON;
        /// the product's month by month usage of the last six months then replaces it.
        /// </summary>
        public async Task Init(string usageHistory = null, string productDetail = null, string usageHistoryModel = null)
        {
            var usageHistoryJson = usageHistory ?? usageHistoryModel;

            // The trailing ?? also covers the JSON literal null, so UsageHistory is never null
            // after this.
            UsageHistory = (string.IsNullOrEmpty(usageHistoryJson)
                ? null
                : JsonConvert.DeserializeObject<UsageHistoryDetailViewModel>(usageHistoryJson)) ?? new UsageHistoryDetailViewModel();

            ProductDetail = string.IsNullOrEmpty(productDetail)
                ? null
                : JsonConvert.DeserializeObject<ProductDetailNavigation>(productDetail);

            Title = "Usage History";

            // Without a plan number nothing is fetched.
            if (string.IsNullOrEmpty(ProductDetail?.PlanNumber))
                return;

            try
            {
                IsBusy = true;
                // Start example: on day 15, AddDays(-14) gives day 1 of this month and
                // AddMonths(-6) gives day 1 six months earlier; the end is now.
                var monthly = await BillingManager.GetBillingUsageHistoryDetailMonthlyAsync(ProductDetail.PlanNumber,
                    DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-6), DateTime.Now, "UsageHistoryChartViewModel");
                // Any content type other than Voice or SMS takes the data history.
                var history = UsageHistory.ContentType == UsageHistoryType.Voice ? monthly.Voice
                    : UsageHistory.ContentType == UsageHistoryType.SMS ? monthly.Sms : monthly.Data;
                // Only a history with at least one month replaces the passed-in one.
                if (history.Months.Count > 0)
                    UsageHistory = history;
            }
            catch (NotLoggedInException)
            {
                // A session expiry goes to the shared login-expired command instead of the trace.
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exception ex)
            {
                Mvx.Trace("Error [UsageHistoryChartViewModel] :: fetching usage history " + ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
