/*
 * View model for one usage chart page. It holds the percent, the used and remaining amounts as
 * text and as values, a maximum, labels and values for neighbouring charts, first and last flags,
 * and the usage history behind the chart. NavigateToUsageHistoryCommand sends UsageHistory and
 * ProductDetails as JSON strings to UsageHistoryChartViewModel. TopUpCommand copies identifying
 * fields from PrimaryProduct into a ProductDetailNavigation and opens CommandCentreViewModel. Both
 * commands call the inherited ShowViewModel and are created on first access, then cached in their
 * fields.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Navigation;
using ZentaNo.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Interfaces;

namespace ZentaNo.Models
{
    public class ProgressChartModel : BaseViewModel
    {
        /// <summary>
        /// Backs PercentLeft: that property reads and writes this field and raises its change under
        /// the name PercentLeft.
        /// </summary>
        int _percentUsed;
        string _amountUsedText;
        double _amountUsedValue;
        string _amountRemainingText;
        double _amountRemainingValue;
        double _max;
        private string _previousChartText;
        /// <summary>
        /// The neighbour values are kept as strings, unlike the double amount values above.
        /// </summary>
        private string _previousChartValue;
        private string _nextChartText;
        private string _nextChartValue;
        string _selectedChart;
        string _bundleTotal;
        /// <summary>
        /// IsFirst and IsLast are set from outside; nothing here computes them from a chart
        /// position.
        /// </summary>
        bool _isFirst;
        bool _isLast;
        bool _usageHistoryVisible;
        UsageHistoryType _usageHistoryType;
        UsageHistoryDetailViewModel _usageHistory;
        ProductDetailNavigation _productDetails;
        MyProductItemViewModel _primaryProduct;
		MvvmCross.Core.ViewModels.MvxCommand _navigateToUsageHistoryCommand;
        IMvxCommand _topUpCommand;

        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged, unlike the
        /// SetProperty-backed members.
        /// </summary>
        public bool IsActive { get; set; }

        public string SelectedChart
        {
            get { return _selectedChart; }
            set { SetProperty(ref _selectedChart, value, nameof(SelectedChart)); }
        }

        /// <summary>
        /// Also a plain auto-property, so bindings are not told when it changes; a value set after
        /// binding is not pushed to the view.
        /// </summary>
        public bool IsUnlimited { get; set; }

        public int PercentLeft
        {
            get
            {
                return _percentUsed;
            }
            set
            {
                SetProperty(ref _percentUsed, value, nameof(PercentLeft));
            }
        }

        public string AmountUsedText
        {
            get { return _amountUsedText; }
            set { SetProperty(ref _amountUsedText, value, nameof(AmountUsedText)); }
        }

        public double AmountUsedValue
        {
            get { return _amountUsedValue; }
            set { SetProperty(ref _amountUsedValue, value, nameof(AmountUsedValue)); }
        }

        public string AmountRemainingText
        {
            get { return _amountRemainingText; }
            set { SetProperty(ref _amountRemainingText, value, nameof(AmountRemainingText)); }
        }

        public double AmountRemainingValue
        {
            get { return _amountRemainingValue; }
            set { SetProperty(ref _amountRemainingValue, value, nameof(AmountRemainingValue)); }
        }

        /// <summary>
        /// Max is stored separately from the amount values; nothing here checks that used plus
        /// remaining stays within it.
        /// </summary>
        public double Max
        {
            get { return _max; }
            set { SetProperty(ref _max, value, nameof(Max)); }
        }

        public string PreviousChartText
        {
            get { return _previousChartText; }
            set { SetProperty(ref _previousChartText, value, nameof(PreviousChartText)); }
        }

        public string PreviousChartValue
        {
            get { return _previousChartValue; }
            set { SetProperty(ref _previousChartValue, value, nameof(PreviousChartValue)); }
        }

        public string NextChartText
        {
            get { return _nextChartText; }
            set { SetProperty(ref _nextChartText, value, nameof(NextChartText)); }
        }

        public string NextChartValue
        {
            get { return _nextChartValue; }
            set { SetProperty(ref _nextChartValue, value, nameof(NextChartValue)); }
        }

        public string BundleTotal
        {
            get { return _bundleTotal; }
            set { SetProperty(ref _bundleTotal, value, nameof(BundleTotal)); }
        }

        public bool IsFirst
        {
            get { return _isFirst; }
            set { SetProperty(ref _isFirst, value, nameof(IsFirst)); }
        }

        public bool IsLast
        {
            get { return _isLast; }
            set { SetProperty(ref _isLast, value, nameof(IsLast)); }
        }

        public bool UsageHistoryVisible
        {
            get { return _usageHistoryVisible; }
            set { SetProperty(ref _usageHistoryVisible, value, nameof(UsageHistoryVisible)); }
        }

        public MyProductItemViewModel PrimaryProduct
        {
            get { return _primaryProduct; }
            set { SetProperty(ref _primaryProduct, value, nameof(PrimaryProduct)); }
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "";
            }
        }

        public UsageHistoryDetailViewModel UsageHistory
        {
            get { return _usageHistory; }
            set { SetProperty(ref _usageHistory, value, nameof(UsageHistory)); }
        }

        public ProductDetailNavigation ProductDetails
        {
            get { return _productDetails; }
            set { SetProperty(ref _productDetails, value, nameof(ProductDetails)); }
        }

        /// <summary>
        /// Stored for the chart only; neither command here reads it.
        /// </summary>
        public UsageHistoryType UsageHistoryType
        {
            get { return _usageHistoryType; }
            set { SetProperty(ref _usageHistoryType, value, nameof(UsageHistoryType)); }
        }

		public MvxCommand NavigateToUsageHistoryCommand
		{
			get
			{
				// Created once on first read and cached, so every binding gets the same command
				// instance.
				return _navigateToUsageHistoryCommand ??
					(_navigateToUsageHistoryCommand = new MvvmCross.Core.ViewModels.MvxCommand (() => {
						// MvvmCross passes the anonymous object's properties as navigation
						// parameters, so both objects are flattened to JSON strings and sent under
						// the keys usageHistory and productDetail. Example: if UsageHistory holds
						// three months, the whole object graph, months included, travels in the
						// usageHistory string.
						var usageHistoryJson = JsonConvert.SerializeObject(UsageHistory);
						var productDetailJson = JsonConvert.SerializeObject(ProductDetails);
						ShowViewModel<UsageHistoryChartViewModel>( new {usageHistory=usageHistoryJson, productDetail=productDetailJson});
					}));
			}
		}

        public IMvxCommand TopUpCommand
        {
            get
            {
                // Cached the same way as NavigateToUsageHistoryCommand.
                return _topUpCommand ??
                    (_topUpCommand = new MvxCommand(() =>
                    {
                        // Built when the command runs, so it reads PrimaryProduct at that moment.
                        // PrimaryProduct must be set by then, because each of the ten fields is
                        // read from it. PlanNumber takes the product's PhoneNumber.
                        var productDetail = new ProductDetailNavigation()
                            {
                                AccountSource = PrimaryProduct.Source,
                                FriendlyName = PrimaryProduct.FriendlyName,
                                ContactId = PrimaryProduct.ContactId,
                                CustomerId = PrimaryProduct.CustomerId,
                                PlanName = PrimaryProduct.PlanName,
                                PlanNumber = PrimaryProduct.PhoneNumber,
                                PlanType = PrimaryProduct.PlanType,
                                ProductType = PrimaryProduct.ProductType,
                                BanNumber = PrimaryProduct.BanNumber,
                                ProductId = PrimaryProduct.ProductId                                
                            };
                        // The navigation object itself is the parameter object; its public
                        // properties become the target's parameters.
                        ShowViewModel<CommandCentreViewModel>(productDetail);
                    }));
            }
        }
    }
}
