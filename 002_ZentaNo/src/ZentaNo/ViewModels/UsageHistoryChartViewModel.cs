using Newtonsoft.Json;
using ZentaNo.Models;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// The full usage history chart (month by month) of one product, opened from a dashboard chart.
    /// </summary>
    public class UsageHistoryChartViewModel : BaseViewModel
    {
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
        /// The history comes as usageHistory (ProgressChartModel) or usageHistoryModel (DashboardViewModel), both JSON.
        /// </summary>
        public void Init(string usageHistory = null, string productDetail = null, string usageHistoryModel = null)
        {
            var usageHistoryJson = usageHistory ?? usageHistoryModel;

            UsageHistory = (string.IsNullOrEmpty(usageHistoryJson)
                ? null
                : JsonConvert.DeserializeObject<UsageHistoryDetailViewModel>(usageHistoryJson)) ?? new UsageHistoryDetailViewModel();

            ProductDetail = string.IsNullOrEmpty(productDetail)
                ? null
                : JsonConvert.DeserializeObject<ProductDetailNavigation>(productDetail);

            Title = "Usage History";
        }
    }
}
