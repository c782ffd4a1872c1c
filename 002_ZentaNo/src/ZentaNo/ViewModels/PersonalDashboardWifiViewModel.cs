/*
 * Fills a wifi usage dashboard from two JSON navigation strings. Init deserializes a resource
 * model and product details. It then either copies amounts, bundles and history into bindable
 * properties, or, when there are no bundles and HasUsageHistory returns true, switches to a
 * placeholder state with zero amounts, question-mark titles and CanView false. The percentage left
 * is computed from the unformatted amounts. Commands open the top-up screen or show tooltip popups
 * on the main thread.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using ZentaNo.Interfaces;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using ZentaNo.Models;
using Newtonsoft.Json;
using ZentaNo.Managers;
using ZentaNo.Exceptions;
using ZentaNo.Navigation;
using Splat;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using MvvmValidation;

namespace ZentaNo.ViewModels
{
	public class PersonalDashboardWifiViewModel : MyProductsBaseViewModel, IPersonalDashboardChildViewModel
	{
		BaseResourceModel _wifiResourcesModel;
		UsageHistoryDetailViewModel _usageHistory;
		ObservableCollection<BundleModel> _bundles;
		double _leftAmount;
		int _percentageLeftAmount;
		string _leftTitle;
		string _usedTitle;
		double _total;
		double _used;
		string _measure;
		ProductBaseNavigation _productDetail;
		bool _IsUnlimited;

		public override string GoogleAnalyticsTitle {
			get {
				return "";
			}
		}

		bool _canView = true;
		public bool CanView {
			get { return _canView; }
			set {
				SetProperty (ref _canView, value);
			}
		}

		public bool HasBundles {
			get { return this.Bundles != null && this.Bundles.Count != 0; }
		}

		public bool IsHistoryVisible {
			get { return UsageHistory != null; }
		}

		public UsageHistoryDetailViewModel UsageHistory {
			get { return _usageHistory; }
			set {
				SetProperty (ref _usageHistory, value);
			}
		}

		/// <summary>
		/// Setting Bundles also raises ContainsLimitedBundles and HasBundles, because both are
		/// computed from this collection and have no fields of their own.
		/// </summary>
		public ObservableCollection<BundleModel> Bundles {
			get { return _bundles; }
			set {
				SetProperty (ref _bundles, value);
				RaisePropertyChanged (() => this.ContainsLimitedBundles);
				RaisePropertyChanged (() => this.HasBundles);
			}
		}

		public double LeftAmount {
			get {
				return _leftAmount;
			}
			set {
				SetProperty (ref _leftAmount, value);
			}
		}

		public int PercentageLeftAmount {
			get {
				return _percentageLeftAmount;
			}
			set {
				SetProperty (ref _percentageLeftAmount, value);
			}
		}

		public string LeftTitle {
			get {
				return _leftTitle;
			}
			set {
				SetProperty (ref _leftTitle, value);
			}
		}

		public string UsedTitle {
			get {
				return _usedTitle;
			}
			set {
				SetProperty (ref _usedTitle, value);
			}
		}

		public double TotalAmount {
			get {
				return _total;
			}

			set {
				SetProperty (ref _total, value);
			}
		}

		public double UsedAmount {
			get {
				return _used;
			}

			set {
				SetProperty (ref _used, value);
			}
		}

		public string Measure {
			get {
				return _measure;
			}
			set {
				_measure = value;
			}
		}

		/// <summary>
		/// A null collection counts as limited; otherwise the result is true if any bundle is not
		/// unlimited, so an empty collection gives false.
		/// </summary>
		public bool ContainsLimitedBundles {
			get {
				if (Bundles == null) {
					return true;
				}
				return Bundles.Count (x => !x.IsUnlimited) > 0;
			}
		}

		public DateTime CurrentDate {
			get {
				return DateTime.Now;
			}
		}

		/// <summary>
		/// The month name comes from DateTime.Now in the current culture and is recomputed on every
		/// read.
		/// </summary>
		public string BundleTitle {
			get {
				return "Usage for " + DateTime.Now.ToString ("MMMM");
			}
		}

		public ProductBaseNavigation ProductDetail {
			get {
				return _productDetail;
			}
			set {
				SetProperty (ref _productDetail, value);
			}
		}

		public bool IsUnlimited {
			get { return _IsUnlimited; }
			set {
				SetProperty (ref _IsUnlimited, value);
			}
		}

		public void Init (string wifiResourceModel, string productDetail)
		{
			_wifiResourcesModel = JsonConvert.DeserializeObject<BaseResourceModel> (wifiResourceModel);
			ProductDetail = JsonConvert.DeserializeObject<ProductBaseNavigation> (productDetail);

			// Placeholder branch, taken only when the model has no bundles and its history is
			// missing or has a maximum usage of zero.
			if (_wifiResourcesModel.Bundles == null && HasUsageHistory (_wifiResourcesModel)) {
				CanView = false;
				UsageHistory = new UsageHistoryDetailViewModel ();
				Bundles = new ObservableCollection<BundleModel> (); 		//this is to get around the validation if clause
				TotalAmount = 0;
				UsedAmount = 0;
				LeftAmount = 0;
				PercentageLeftAmount = 0;
				LeftTitle = "?";
				UsedTitle = "?";
				IsUnlimited = false;
				return;
			}
			// If Bundles is null but the history has a nonzero maximum, this path still runs and
			// sets Bundles to null, so HasBundles is false and ContainsLimitedBundles is true.
			UsageHistory = _wifiResourcesModel.UsageHistory;
			Bundles = _wifiResourcesModel.Bundles;
			TotalAmount = _wifiResourcesModel.TotalAmount;
			UsedAmount = _wifiResourcesModel.UsedAmount;
			LeftAmount = _wifiResourcesModel.LeftAmount;

			if (_wifiResourcesModel.IsUnlimited) {
				// An unlimited resource always shows a full circle, whatever the amounts.
				PercentageLeftAmount = 100;
			} else {
				//Calculate on unformatted values due to precision. ie. unformatted may be 400.25 while formatted may be 400
				if (_wifiResourcesModel.UnFormattedTotalAmount == 0) {
					// A zero total skips the division and reports zero percent.
					PercentageLeftAmount = 0;
				} else {
					// Example: unformatted left 400.25 of total 1000 gives 40.025, which floors to
					// 40; because of the floor, 99.9 percent shows as 99.
					PercentageLeftAmount = (int)Math.Floor (_wifiResourcesModel.UnFormattedLeftAmount / Convert.ToDouble(_wifiResourcesModel.UnFormattedTotalAmount) * 100);
				}
			}
		
			LeftTitle = _wifiResourcesModel.UnitOfMeasureForLeftAmount + " left";
			UsedTitle = _wifiResourcesModel.UnitOfMeasureForUsedAmount + " used";
			IsUnlimited = _wifiResourcesModel.IsUnlimited;
		}

		#region commands

		IMvxCommand _topUpCommand;

		public IMvxCommand TopUpCommand {
			get {
				return _topUpCommand ??
				(_topUpCommand = new MvxCommand (() => ShowViewModel<CommandCentreViewModel> (ProductDetail)));
			}
		}

		IMvxCommand _pieToolTipCommand;

		public IMvxCommand PieToolTipCommand {
			get {
				return _pieToolTipCommand ??
				(_pieToolTipCommand =
				new MvxCommand (() => {
					// The popup is marshalled onto the main thread before it is shown.
					InvokeOnMainThread (() => {
						BaseViewModel.ShowModalPopup ("What does this circle mean?", "This is how much you've used and how much you have left for all your bundles. Scroll down to see each bundle's expiry date and how much you have left.", null, false, "");
					});
				}));
			}
		}

		IMvxCommand _barToolTipCommand;

		public IMvxCommand BarToolTipCommand {
			get {
				return _barToolTipCommand ??
				(_barToolTipCommand =
				new MvxCommand (() => {
					InvokeOnMainThread (() => {
						BaseViewModel.ShowModalPopup ("History", "Compare your usage for the last 6 months.", null, false, "");
					});
				}));
			}
		}

		IMvxCommand _findWifiHotSpotCommand;

		/// <summary>
		/// Returns true when UsageHistory is null or its MaxUsageAmount is zero, and false when a
		/// history with a nonzero maximum exists; Init treats true as the signal for the
		/// placeholder state.
		/// </summary>
		bool HasUsageHistory (BaseResourceModel history)
		{
			if (history.UsageHistory == null)
				return true;

			UsageHistoryDetailViewModel usageDetail = history.UsageHistory;
			if (usageDetail == null)
				return false;

			return usageDetail.MaxUsageAmount == 0;
		}

		#endregion
	}
}
