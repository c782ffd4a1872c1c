/*
 * Lets the user choose a spend limit from a fixed list and apply it for the month or permanently.
 * Start loads the permanent, current, used and additional limits for PlanNumber. SetLimitCommand
 * first runs the validation rules from ConfigureValidation. A monthly limit goes straight to the
 * products manager and is followed by the success screen, while a permanent one is handed to the
 * confirm screen, which makes the service call. Service failures become popups, and IsBusy
 * brackets each request.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using MvvmValidation;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Managers;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace ZentaNo.ViewModels
{
	public class SetSpendLimitViewModel : MyProductsBaseViewModel
	{
		public override string GoogleAnalyticsTitle {
			get { return "Set Spend Limit | Manage"; }

		}

		protected IProductsManager ProductsManager { get; private set; }
		public SetSpendLimitViewModel (IProductsManager productsManager)
		{
			// Title is the display text and Tag is the amount that SetLimitCommand later reads
			// with double.Parse; choosing Id 3 sends 250.
			_maxSpendAmounts = new ObservableCollection<DropDownItem> {
				new DropDownItem { Id = 1, Title = "R 50", Tag = "50" },
				new DropDownItem { Id = 2, Title = "R 100", Tag = "100" },
				new DropDownItem { Id = 3, Title = "R 250", Tag = "250" },
				new DropDownItem { Id = 4, Title = "R 500", Tag = "500" },
				new DropDownItem { Id = 5, Title = "R 1000", Tag = "1000" }
			};
			ProductsManager = productsManager;
			Title = "Set Spend Limit";
		}

		/// <summary>
		/// Because Start is async void, its callers cannot await the load; LoadSpendLimitsAsync
		/// catches its own exceptions, so none escape from here.
		/// </summary>
		public override async void Start ()
		{
			base.Start ();
			await LoadSpendLimitsAsync ();
		}

		public async Task LoadSpendLimitsAsync ()
		{
			try {
				IsBusy = true;
				// ConfigureAwait(false) lets the continuation resume off the calling context, so
				// the property assignments and the IsBusy reset below may run on a background
				// thread.
				SpendLimitsModel result = await ProductsManager.GetSpendLimitsAsync (PlanNumber, GetType().Name).ConfigureAwait (false);
				PermanentSpendLimit = result.PermanentSpendLimit;
				CurrentSpendLimit = result.CurrentSpendLimit;
				UsedSpendLimit = result.UsedSpendLimit;
				AdditionalSpendLimit = result.AdditionalSpendLimit;
			} catch (NotConnectedException) {
				ShowNotConnectedModalPopup ();
			} catch (NotLoggedInException) {
				LoginSessionExpiredCommand.Execute ();
			} catch (WebServiceException ex) {
				ShowWebServiceErrorModalPopup (ex);
			} catch (Exception ex) {
				ShowGenericErrorModalPopup (ex);
			} finally {
				IsBusy = false;
			}
		}

		public string TermsAndConditionsUrl {
			get { return Constants.TermsAndConditionsUrl; }
		}

		ObservableCollection<DropDownItem> _maxSpendAmounts;
		public ObservableCollection<DropDownItem> MaxSpendAmounts {
			get { return _maxSpendAmounts; }
			set { 
				SetProperty (ref _maxSpendAmounts, value);
			}
		}

		DropDownItem _selectedMaxSpendAmount;
		public DropDownItem SelectedMaxSpendAmount {
			get { return _selectedMaxSpendAmount; }
			set { 
				SetProperty (ref _selectedMaxSpendAmount, value);
			}
		}

		double _permanentSpendLimit;
		public double PermanentSpendLimit {
			get { return _permanentSpendLimit; }
			set { 
				SetProperty (ref _permanentSpendLimit, value);
			}
		}

		double _currentSpendLimit;
		public double CurrentSpendLimit {
			get { return _currentSpendLimit; }
			set { 
				SetProperty (ref _currentSpendLimit, value);
			}
		}

		double _usedSpendLimit;
		public double UsedSpendLimit {
			get { return _usedSpendLimit; }
			set { 
				SetProperty (ref _usedSpendLimit, value);
			}
		}

		double _additionalSpendLimit;
		public double AdditionalSpendLimit {
			get { return _additionalSpendLimit; }
			set { 
				SetProperty (ref _additionalSpendLimit, value);
			}
		}

		SetSpendLimit _limitTypeToSet;
		public SetSpendLimit LimitTypeToSet {
			get { return _limitTypeToSet; }
			set { 
				SetProperty (ref _limitTypeToSet, value);
			}
		}

		bool _termsAndConditions;

		public bool TermsAndConditions {
			get { return _termsAndConditions; }
			set {
				// SetProperty returns true only when the value actually changes, so SetError runs
				// on a real toggle and not when the same value is assigned again.
				if (SetProperty (ref _termsAndConditions, value)) {
					this.SetError (() => TermsAndConditions, false);
				}
			}
		}

		#region Commands

		IMvxAsyncCommand _setLimitCommand;

		public IMvxAsyncCommand SetLimitCommand {
			get {
				return _setLimitCommand
					?? (_setLimitCommand = new MvxAsyncCommand (
							async () => {
								// When a rule fails nothing else runs: there is no service call,
								// no navigation and no busy state.
								if (Validate ()) {
									try {
										IsBusy = true;
										switch (LimitTypeToSet) {
										case SetSpendLimit.Month:
											// The monthly path applies the limit at once, with no
											// confirm step.
											await ProductsManager.SetAdditionalSpendLimitAsync (PlanNumber, double.Parse (SelectedMaxSpendAmount.Tag), GetType ().Name);
											ShowViewModel<SetSpendLimitSuccessViewModel> ();
											break;
										case SetSpendLimit.Permanent:
											// No service call here; the property names of the
											// anonymous object match the Init parameters of
											// SetSpendLimitConfirmViewModel, which MvvmCross pairs
											// by name.
											ShowViewModel<SetSpendLimitConfirmViewModel> (new { msisdn = PlanNumber, spendLimit = double.Parse(SelectedMaxSpendAmount.Tag), type = LimitTypeToSet});
											break;
										default:
											// This throw is inside the try, so the general catch
											// below handles it and shows a generic error popup.
											throw new ArgumentOutOfRangeException ("LimitTypeToSet", string.Format ("No set spend limit exists for: {0}", LimitTypeToSet));
										}
									} catch (NotConnectedException) {
										ShowNotConnectedModalPopup ();
									} catch (NotLoggedInException) {
										LoginSessionExpiredCommand.Execute ();
									} catch (WebServiceException ex) {
										ShowWebServiceErrorModalPopup (ex);
									} catch (Exception ex) {
										ShowGenericErrorModalPopup (ex);
									} finally {
										IsBusy = false;
									}
								}
							}));
			}
		}

		IMvxCommand _showTsAndCsCommand;

		public IMvxCommand ShowTsAndCsCommand {
			get {
				return _showTsAndCsCommand ??
				(_showTsAndCsCommand = new MvxCommand (() => ShowViewModel<GenericWebViewViewModel> (
					new {
					webViewLink = WebViewLink.TermsAndConditions, 
					GoBackTo = GenericWebViewGoBack.JustPopMe,
					Title = WebViewLink.TermsAndConditions.ToAnalyticsTitle(),
					DismissalType = DismissalType.Back
				})));
			}
		}

		IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand {
			get {
				return _closeCommand ??
				(_closeCommand = new MvxCommand (CloseCommandAction));
			}
		}
		#endregion

		protected override void ConfigureValidation ()
		{
			// Fails when nothing is selected or the selected item carries
			// DropDownItem.DEFAULT_VALUE_ID.
			Validator.AddRule (() => SelectedMaxSpendAmount,
				() => MvvmValidation.RuleResult.Assert (SelectedMaxSpendAmount != null && SelectedMaxSpendAmount.Id != DropDownItem.DEFAULT_VALUE_ID, "Please set maximum spend limit"));

			Validator.AddRule (() => TermsAndConditions,
				() => {
					return MvvmValidation.RuleResult.Assert (TermsAndConditions, "You need to accept the Terms and Conditions");
				});
		}

		void CloseCommandAction ()
		{
			// Closes this view model directly, unlike the success screens, which close through a
			// presentation hint.
			Close (this);
		}
	}
}
