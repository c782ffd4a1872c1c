/*
 * Lists content-service subscriptions and handles the cancel prompt for one of them. Init picks
 * the source. A non-empty key marks the screen as opened from a list and stores the key with the
 * partner and token values; otherwise Start loads services for PlanNumber. ButtonYes opts the
 * subscriber out with those stored values, reopens the subscriptions overview with the same
 * parameters, and shows a success popup. ButtonNo returns to the command centre. ItemSelected
 * keeps at most one service row expanded at a time.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using System.Threading.Tasks;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.ViewModels;
using System.Collections.ObjectModel;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription
{
    public class PopupViewModel : MyProductsBaseViewModel
    {
		private bool fromList=false;
		private string msidn;

        public override string GoogleAnalyticsTitle
        {
            get { return "Content Services | Subscription"; }
        }

        protected IProductsManager ProductsManager { get; }

        public PopupViewModel(IProductsManager productsManager)            
        {
            ProductsManager = productsManager;
			Title = "Content Services";
        }

		/// <summary>
		/// A null or empty key only resets fromList. In that case msidn, PartnerMSISDN, PartnerId
		/// and TokenId keep whatever they already held.
		/// </summary>
		public void Init(string key, string partnerMsisdn,string partnerId,string tokenId){
			if (string.IsNullOrEmpty(key)){
				fromList=false;
				return;
			}else{
				fromList=true;
				msidn=key;
				PartnerMSISDN = partnerMsisdn;
				PartnerId=partnerId;
				TokenId=tokenId;
			}
		}

        public override async void  Start()
        {
            base.Start();
			// Only Init sets fromList, and MvvmCross runs Init before Start, so the choice between
			// the passed key and PlanNumber is already made by this point.
			if (fromList)
			{
				await LoadContentServicesAsync(msidn);
			}else{
				await LoadContentServicesAsync(PlanNumber);
			}
			     
        }

		private ObservableCollection<ContentServicesViewModel> _contentServices = new ObservableCollection<ContentServicesViewModel>();
		public ObservableCollection<ContentServicesViewModel> ContentServices
		{
			get { return _contentServices; }
			set { SetProperty(ref _contentServices, value); }
		}

        private IMvxAsyncCommand _buttonNo;
        /// <summary>
        /// Both button commands are created lazily and cached, so each binding reuses one instance.
        /// </summary>
        public IMvxAsyncCommand ButtonNo
        {
            get
            {
                return _buttonNo ??
                       (_buttonNo = new MvxAsyncCommand(NoCancellation));
            }
        }

		private IMvxAsyncCommand _buttonYesCancel;
        public IMvxAsyncCommand ButtonYes
        {
            get
            {
                return _buttonYesCancel ??
                       (_buttonYesCancel = new MvxAsyncCommand(YesCancellationAsync));
            }
        }

		   async Task callModelAsnc()
		   {
				// Navigates to the content services screen for SubscriberMSISDN. Because YesOrNo
				// returns true, it then continues into the opt-out path.
				ShowViewModel<ContentServicesViewModel>((new
										   {
											   MobileNumber = SubscriberMSISDN
										   }));

					if (YesOrNo==true){
 						await YesCancellationAsync();
					}else
					{
 					await NoCancellation();
					}
		   }

		private async Task YesCancellationAsync()
		{
			await OptOutAsync();
		}


		
        private async Task NoCancellation()
        {
            // Has no awaits, so it completes synchronously and only navigates to
            // CommandCentreViewModel.
            ShowViewModel<CommandCentreViewModel>();
        }




		async Task OptOutAsync()
		{
				IsBusy = true;
				// The products manager is resolved from the Mvx container here instead of using
				// the injected ProductsManager property.
				var productManager = Mvx.Resolve<IProductsManager>();
				var settingsManager = Mvx.Resolve<ISettingsManager>();

				try
				{

				//When the user clicks on a cancellationof a content service
				// subscription he will be prompted with a message on his screen.
				// Only once the user has click yes, the below method will be called.
				SubscriberResponse = "Yes";

				// SubscriberResponse is already Yes at this point and stays Yes if the request
				// throws. The request uses the msidn and partner values captured by Init.
				await productManager.RequestSubscriberOptOutAsync(msidn, PartnerMSISDN,
				                                   PartnerId, TokenId, "PopupViewModel");



				// The overview screen is reopened before the popup appears. The popup is then
				// marshalled onto the main thread through InvokeOnMainThread.
				ShowViewModel<ContentSubscriptionsOverviewViewModel>((new
								                                 {
								                                     key = msidn,
							                                         PartnerMSISDN = PartnerMSISDN,
						                                             PartnerId = PartnerId,
					                                                 TokenId = TokenId
								                                 }));
				InvokeOnMainThread(() => {
					ShowModalPopup("Success", "You have successully Cancelled the service!", null, true);
				});

				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException o)
				{
					ShowWebServiceErrorModalPopup(o);
				}
				catch (Exception ex)
				{
					ShowGenericErrorModalPopup(ex);
				}
				finally
				{
					IsBusy = false;
				}
		}

        /// <summary>
        /// Empty override: it registers no rules and does not call the base implementation.
        /// </summary>
        protected override void ConfigureValidation()
		{
		}

		public async Task LoadContentServicesAsync(string plan)
		{
			try
			{
				IsBusy = true;
				// Because of ConfigureAwait(false), the code after the await may run off the UI
				// thread. That includes the ContentServices assignment, the catch handlers and the
				// finally block.
				var services = await ProductsManager.GetContentServicesAsync(plan,"ContentSubscriptionsOverviewViewModel").ConfigureAwait(false);
				// A null or empty result leaves the previous collection in place, so the list is
				// replaced only when at least one service came back.
				if (services?.Count > 0) {
					ContentServices = new ObservableCollection<ContentServicesViewModel>(services);
				}
			}
			catch (NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException w)
			{
				ShowWebServiceErrorModalPopup(w);
			}
			catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

		#region AccordionProperties
		/// <summary>
		/// Bindable fields for a single service entry. Each setter raises change notification
		/// through SetProperty, and only when the value differs.
		/// </summary>
		private string _serviceName;
		public string ServiceName
		{
			get { return _serviceName; }
			set { SetProperty(ref _serviceName, value); }
		}

		private string _partnerId;
		public string PartnerId
		{
			get { return _partnerId; }
			set { SetProperty(ref _partnerId, value); }
		}

		private string _partnerMSISDN;
		public string PartnerMSISDN
		{
			get { return _partnerMSISDN; }
			set { SetProperty(ref _partnerMSISDN, value); }
		}

		private string _subscriberMSISDN;
		public string SubscriberMSISDN
		{
			get { return _subscriberMSISDN; }
			set { SetProperty(ref _subscriberMSISDN, value); }
		}

		private string _tokenId;
		public string TokenId
		{
			get { return _tokenId; }
			set { SetProperty(ref _tokenId, value); }
		}

		private string _itemID;
		public string ItemID
		{
			get { return _itemID; }
			set { SetProperty(ref _itemID, value); }
		}

		private string _contactId;
		public string ContactId
		{
			get { return _contactId; }
			set { SetProperty(ref _contactId, value); }
		}

		private string _source;
		public string Source
		{
			get { return _source; }
			set { SetProperty(ref _source, value); }
		}

		private double _amount;
		public double Amount
		{
			get { return _amount; }
			set { SetProperty(ref _amount, value); }
		}

		private string _serviceSubheading;
		public string ServiceSubheading
		{
			get { return _serviceSubheading; }
			set { SetProperty(ref _serviceSubheading, value); }
		}

		private ContentServicesEnumerations.BillingInterval _billingInterval;
		public ContentServicesEnumerations.BillingInterval BillingInterval
		{
			get { return _billingInterval; }
			set { SetProperty(ref _billingInterval, value); }
		}

		private DateTime? _optInRequestDateTime;
		public DateTime? OptInRequestDateTime
		{
			get { return _optInRequestDateTime; }
			set { SetProperty(ref _optInRequestDateTime, value); }
		}

		private DateTime? _optInResponseDateTime;
		public DateTime? OptInResponseDateTime
		{
			get { return _optInResponseDateTime; }
			set { SetProperty(ref _optInResponseDateTime, value); }
		}

		private ContentServicesEnumerations.ContentFrequency _contentFrequency;
		public ContentServicesEnumerations.ContentFrequency ContentFrequency
		{
			get { return _contentFrequency; }
			set { SetProperty(ref _contentFrequency, value); }
		}

		private ContentServicesEnumerations.BearerType _bearerType;
		public ContentServicesEnumerations.BearerType BearerType
		{
			get { return _bearerType; }
			set { SetProperty(ref _bearerType, value); }
		}

		private string _status;
		public string Status
		{
			get { return _status; }
			set { SetProperty(ref _status , value); }
		}

		private bool _isExpanded;
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set { SetProperty(ref _isExpanded, value); }
		}

		private string _subscriberResponse;
		public string SubscriberResponse
		{
			get { return _subscriberResponse; }
			set { SetProperty(ref _subscriberResponse, value); }
		}

		private string _serviceId;
		public string ServiceId
		{
			get { return _serviceId; }
			set { SetProperty(ref _serviceId, value); }
		}

		private string _transactionId;
		public string TransactionId
		{
			get { return _transactionId; }
			set { SetProperty(ref _transactionId, value); }
		}
		#endregion

		#region Expandable Element Logic

		/// <summary>
		/// Holds the row last toggled by ItemSelected and stays null until the first selection.
		/// </summary>
		private ContentServicesViewModel _expandedIndex { get; set; }

		private MvxCommand<ContentServicesViewModel> _itemSelected;
		public ICommand ItemSelected
		{
			get
			{
				return _itemSelected ?? (_itemSelected = new MvxCommand<ContentServicesViewModel>((item) =>
				{
					// Example with rows A and B, A expanded: tapping B expands B and collapses A.
					// Tapping A again toggles only A, because the ItemID check skips collapsing
					// the same row.
					item.IsExpanded = !item.IsExpanded;

					// Cull the old expanded index if it's not the new one
					if (_expandedIndex != null && _expandedIndex.ItemID != item.ItemID)
					{
						_expandedIndex.IsExpanded = false;
					}

					// Store the new expanded index
					_expandedIndex = item;
				}));
			}
		}

		#endregion

		#region Hard Coded Values
		/// <summary>
		/// Fixed at true, so callModelAsnc always takes the opt-out branch.
		/// </summary>
		private bool YesOrNo
		{
			get { return true; }
		}

		#endregion
    }
}
