/*
 * Maps a JSON usage summary for a product's voice allowance onto bindable dashboard properties:
 * amounts, a whole-number percentage left, unit titles, bundles and usage history. Init must run
 * first. It deserialises the summary and navigation details, then either sets a hidden placeholder
 * state or copies the model's values. Setting Bundles also announces HasBundles and
 * ContainsLimitedBundles, which are derived from it. The commands navigate to top-up with
 * ProductDetail or show fixed help popups on the main thread.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using Xamarin.Auth;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Interfaces;


namespace ZentaNo.ViewModels
{
    public class PersonalDashboardVoiceViewModel : MyProductsBaseViewModel, IPersonalDashboardChildViewModel
    {
        /// <summary>
        /// Holds the model deserialised by Init; only Init reads it, copying its values into the
        /// bound properties.
        /// </summary>
        BaseResourceModel _voiceResourcesModel;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "";
            }
        }

        private bool _canView = true;
        public bool CanView
        {
            get { return _canView; }
            set { SetProperty(ref _canView, value, nameof(CanView)); }
        }

        public bool HasBundles
        {
            // Covers both a null and an empty collection with one false result.
            get { return Bundles != null && Bundles.Count != 0; }
        }

        public bool IsHistoryVisible
        {
            get
            {
                // Only checks for null, so the empty history object assigned in the placeholder
                // branch of Init still counts as visible.
                return (UsageHistory != null);
            }
        }

        #region Data resources
        UsageHistoryDetailViewModel _usageHistory;
        public UsageHistoryDetailViewModel UsageHistory
        {
            get { return _usageHistory; }
            set
            {
                SetProperty(ref _usageHistory, value, nameof(UsageHistory));
            }
        }
        ObservableCollection<BundleModel> _bundles;
        public ObservableCollection<BundleModel> Bundles
        {
            get { return _bundles; }
            set
            {
                SetProperty(ref _bundles, value, nameof(Bundles));
                // Re-announces the derived flags on each replacement of the collection; item-level
                // changes in the same collection raise nothing here.
                RaisePropertyChanged(() => ContainsLimitedBundles);
                RaisePropertyChanged(() => HasBundles);
            }
        }
        double _leftAmount;
        public double LeftAmount
        {
            get { return _leftAmount; }
            set { SetProperty(ref _leftAmount, value, nameof(LeftAmount)); }
        }

        int _percentageLeftAmount;
        public int PercentageLeftAmount
        {
            get { return _percentageLeftAmount; }
            set { SetProperty(ref _percentageLeftAmount, value, nameof(PercentageLeftAmount)); }
        }
        string _leftTitle;
        public string LeftTitle
        {
            get { return _leftTitle; }
            set { SetProperty(ref _leftTitle, value, nameof(LeftTitle)); }
        }
        string _usedTitle;
        public string UsedTitle
        {
            get { return _usedTitle; }
            set { SetProperty(ref _usedTitle, value, nameof(UsedTitle)); }
        }
        double _total;
        public double TotalAmount
        {
            get { return _total; }
            set { SetProperty(ref _total, value, nameof(TotalAmount)); }
        }
        double _used;
        public double UsedAmount
        {
            get { return _used; }
            set { SetProperty(ref _used, value, nameof(UsedAmount)); }
        }
        string _measure;
        public string Measure
        {
            get { return _measure; }
            // Plain assignment with no change notification.
            set { _measure = value; }
        }

        public bool ContainsLimitedBundles
        {
            get
            {
                // Treats unknown bundles as limited, so the flag is true before any collection is
                // set.
                if (Bundles == null)
                    return true;

                // True when any bundle is not unlimited; false for an empty or all-unlimited
                // collection.
                return Bundles.Count(x => !x.IsUnlimited) > 0;
            }
        }

        public DateTime CurrentDate
        {
            // Reads the clock on every access; bindings are never told it changed.
            get { return DateTime.Now; }
        }

        public string BundleTitle
        {
            get
            {
                // "MMMM" formats the current month's full name using the current culture.
                return "Usage for " + DateTime.Now.ToString("MMMM");
            }
        }
        #endregion
        #region Navigation
        Navigation.ProductBaseNavigation _productDetail;
        public Navigation.ProductBaseNavigation ProductDetail
        {
            get { return _productDetail; }
            set { SetProperty(ref _productDetail, value, nameof(ProductDetail)); }
        }
        #endregion

        private bool _IsUnlimited;
        public bool IsUnlimited {
            get { return _IsUnlimited; }
            set { SetProperty(ref _IsUnlimited, value, nameof(IsUnlimited)); }
        }

        /// <summary>
        /// Precondition: the first JSON string deserialises to a non-null model, or the Bundles
        /// access below throws. Setting values through the properties notifies bindings of each
        /// one.
        /// </summary>
        public void Init(string voiceResourceModel, string productDetail)
        {
            _voiceResourcesModel = JsonConvert.DeserializeObject<BaseResourceModel>(voiceResourceModel);
            ProductDetail = JsonConvert.DeserializeObject<Navigation.ProductBaseNavigation>(productDetail);

            // Placeholders are used only for null bundles combined with a missing or zero-maximum
            // history. Null bundles with real history take the else branch instead.
            if (_voiceResourcesModel.Bundles == null && HasUsageHistory(_voiceResourcesModel))
            {
                // Hides the view while still giving UsageHistory and Bundles empty, non-null
                // values, so IsHistoryVisible is true and HasBundles false.
                CanView = false;
                UsageHistory = new UsageHistoryDetailViewModel();
                Bundles = new ObservableCollection<BundleModel>();

                TotalAmount = 0;
                UsedAmount = 0;
                LeftAmount = 0;

                PercentageLeftAmount = 0;

                LeftTitle = "?";
                UsedTitle = "?";

                IsUnlimited = false;
            }
            else
            {
                // Values are copied as they are, so a null history hides the history section and
                // null bundles report no bundles.
                UsageHistory = _voiceResourcesModel.UsageHistory;

                Bundles = _voiceResourcesModel.Bundles;

                TotalAmount = _voiceResourcesModel.TotalAmount;
                UsedAmount = _voiceResourcesModel.UsedAmount;
                LeftAmount = _voiceResourcesModel.LeftAmount;




                if (_voiceResourcesModel.IsUnlimited)
                {
                    // Any unlimited plan reads as 100 percent left, even with a zero total.
                    PercentageLeftAmount = 100;
                }
                else
                {
                    // Avoids dividing by the zero TotalAmount below.
                    if (_voiceResourcesModel.TotalAmount == 0)
                    {
                        PercentageLeftAmount = 0;
                    }
                    else
                    {
                        // Uses the same formatted amounts copied above. Flooring means 49.9 left
                        // of 100 gives 49, and 37.5 left of 50 gives 75.
                        PercentageLeftAmount = (int)Math.Floor(_voiceResourcesModel.LeftAmount / _voiceResourcesModel.TotalAmount * 100);
                    }
                }

                // Each title is a unit string from the model plus a fixed word, such as "minutes
                // left" and "minutes used".
                LeftTitle = _voiceResourcesModel.UnitOfMeasureForLeftAmount + " left";
                UsedTitle = _voiceResourcesModel.UnitOfMeasureForUsedAmount + " used";

                IsUnlimited = _voiceResourcesModel.IsUnlimited;
            }
        }

        #region ICommand

        IMvxCommand _topUpCommand;
        public IMvxCommand TopUpCommand
        {
            get
            {
                // Lazily created and cached. When it executes, it passes the current ProductDetail
                // to CommandCentreViewModel as the navigation parameter.
                return _topUpCommand ??
                    (_topUpCommand = new MvxCommand(() => ShowViewModel<CommandCentreViewModel>(ProductDetail)));
            }
        }

        IMvxCommand _pieToolTipCommand;
        public IMvxCommand PieToolTipCommand
        {
            get
            {
                return _pieToolTipCommand ??
                    (_pieToolTipCommand = new MvxCommand(() =>
                    {
                        // Switches to the main thread before opening the popup.
                        InvokeOnMainThread(() =>
                        {
                            ShowModalPopup("What does this circle mean?", "This is how much you've used and how much you have left for all your bundles. Scroll down to see each bundle's expiry date and how much you have left.");
                        });
                    }));
            }
        }

        IMvxCommand _barToolTipCommand;
        public IMvxCommand BarToolTipCommand
        {
            get
            {
                return _barToolTipCommand ??
                    (_barToolTipCommand = new MvxCommand(() =>
                    {
                        InvokeOnMainThread(() =>
                        {
                            ShowModalPopup("History", "Compare your usage for the last 6 months.");
                        });
                    }));
            }
        }

        #endregion

        /// <summary>
        /// Gives true for a missing usage history or a MaxUsageAmount of zero, and false otherwise;
        /// Init pairs this with null bundles to pick the placeholder state.
        /// </summary>
        private bool HasUsageHistory(BaseResourceModel history)
        {
            if (history.UsageHistory == null)
            {
                return true;
            }

            var usageHistory = history.UsageHistory;

            if (usageHistory == null) return false;

            if (usageHistory.MaxUsageAmount == 0) return true;

            return false;
        }
    }
}
