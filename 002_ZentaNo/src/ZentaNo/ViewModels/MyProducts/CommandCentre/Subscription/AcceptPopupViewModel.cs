/*
 * Backs a popup where a subscriber accepts a pending double opt-in content subscription. Init
 * receives navigation values and sets fromList, which decides whether Start loads the
 * content-service list for the passed subscriber key or for the base class's PlanNumber. The Yes
 * command sends a "Yes" response through the products manager. Only if that call succeeds does it
 * open the subscriptions overview with the same values and show a success popup. The No command
 * returns to the command centre, and every remote call holds IsBusy for its duration and turns
 * known exceptions into popups or the session-expired command.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using static ZentaNo.Enumerations.ContentServicesEnumerations;
using ZentaNo.Exceptions;
using ZentaNo.Extensions;
using ZentaNo.Managers;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription
{
    /// <summary>
    /// Most bindable properties here follow one pattern: a backing field plus SetProperty, which
    /// raises a change notification when the value differs from the stored one.
    /// </summary>
    public class AcceptPopupViewModel : MyProductsBaseViewModel
    {
        /// <summary>
        /// Set by Init: true only when a non-empty key was passed, and it selects which identifier
        /// Start loads services for.
        /// </summary>
        private bool fromList;
        private string _contactId;
        private string _source;
        private double _amount;
        private string _serviceName;
        private string _partnerId;
        private string _partnerMSISDN;
        private string _subscriberMSISDN;
        private string _tokenId;
        private string _serviceSubheading;
        private BillingInterval _billingInterval;
        private DateTime? _optInRequestDateTime;
        private DateTime? _optInResponseDateTime;
        private ContentFrequency _contentFrequency;
        private BearerType _bearerType;
        private string _status;
        private bool _isExpanded;
        private string _subscriberResponse;
        private string _serviceId;
        private string _transactionId;

        /// <summary>
        /// Fixed screen title used for analytics; the reject popup reports the same title.
        /// </summary>
        public override string GoogleAnalyticsTitle => "Content Services | Subscription";
        private string _itemID;

        public string ItemID
        {
            get { return _itemID; }
            set { SetProperty(ref _itemID, value); }
        }

        public string ContactId
        {
            get { return _contactId; }
            set { SetProperty(ref _contactId, value); }
        }

        public string Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        public double Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }

        public string ServiceName
        {
            get { return _serviceName; }
            set { SetProperty(ref _serviceName, value); }
        }

        public string PartnerId
        {
            get { return _partnerId; }
            set { SetProperty(ref _partnerId, value); }
        }

        public string PartnerMSISDN
        {
            get { return _partnerMSISDN; }
            set { SetProperty(ref _partnerMSISDN, value); }
        }

        public string SubscriberMSISDN
        {
            get { return _subscriberMSISDN; }
            set { SetProperty(ref _subscriberMSISDN, value); }
        }

        public string TokenId
        {
            get { return _tokenId; }
            set { SetProperty(ref _tokenId, value); }
        }

        public string ServiceSubheading
        {
            get { return _serviceSubheading; }
            set { SetProperty(ref _serviceSubheading, value); }
        }

        public BillingInterval BillingInterval
        {
            get { return _billingInterval; }
            set { SetProperty(ref _billingInterval, value); }
        }

        public DateTime? OptInRequestDateTime
        {
            get { return _optInRequestDateTime; }
            set { SetProperty(ref _optInRequestDateTime, value); }
        }

        public DateTime? OptInResponseDateTime
        {
            get { return _optInResponseDateTime; }
            set { SetProperty(ref _optInResponseDateTime, value); }
        }

        public ContentFrequency ContentFrequency
        {
            get { return _contentFrequency; }
            set { SetProperty(ref _contentFrequency, value); }
        }

        public BearerType BearerType
        {
            get { return _bearerType; }
            set { SetProperty(ref _bearerType, value); }
        }

        public string Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        /// <summary>
        /// Starts as an empty collection so bindings see no null before the first load;
        /// LoadContentServicesAsync replaces it rather than adding to it.
        /// </summary>
        private ObservableCollection<ContentServicesViewModel> _contentServices = new ObservableCollection<ContentServicesViewModel>();
        public string SubscriberResponse
        {
            get { return _subscriberResponse; }
            set { SetProperty(ref _subscriberResponse, value); }
        }

        public string ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }

        public string TransactionId
        {
            get { return _transactionId; }
            set { SetProperty(ref _transactionId, value); }
        }

        /// <summary>
        /// Created lazily by the ButtonNo and ButtonYesAccept getters and then kept, so every read
        /// of a getter returns the same command instance.
        /// </summary>
        private IMvxAsyncCommand _buttonNo;
        private IMvxAsyncCommand _buttonYesAccept;


        protected IProductsManager ProductsManager { get; }

        /// <summary>
        /// The injected manager serves list loading; AcceptAsync resolves its own products manager
        /// from the Mvx container instead.
        /// </summary>
        public AcceptPopupViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;
            Title = "Content Services";
        }


        /// <summary>
        /// Receives navigation parameters before Start runs. A null or empty key returns early and
        /// leaves SubscriberMSISDN, TransactionId, PartnerId and TokenId as they were (null by
        /// default), and AcceptAsync later sends those same properties.
        /// </summary>
        public void Init(string key, string transactionId, string partnerId, string tokenId)
        {
            if (string.IsNullOrEmpty(key))
            {
                this.fromList = false;
                return;
            }

            this.fromList = true;

            SubscriberMSISDN = key;
            TransactionId = transactionId;
            PartnerId = partnerId;
            TokenId = tokenId;
        }

        /// <summary>
        /// Declared async void to override the lifecycle hook. LoadContentServicesAsync handles its
        /// own exceptions through popups. Example: after Init("A", "T", "P", "K") it loads services
        /// for "A"; after Init(null, ...) it loads them for PlanNumber.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            if (fromList)
            {
                await LoadContentServicesAsync(SubscriberMSISDN);
            }
            else
            {
                await LoadContentServicesAsync(PlanNumber);
            }
        }

        public ObservableCollection<ContentServicesViewModel> ContentServices
        {
            get { return _contentServices; }
            set { SetProperty(ref _contentServices, value); }
        }

        /// <summary>
        /// Bound to the No button; runs NoCancellation, which leaves the popup for the command
        /// centre.
        /// </summary>
        public IMvxAsyncCommand ButtonNo
        {
            get { return _buttonNo ?? (_buttonNo = new MvxAsyncCommand(NoCancellation)); }
        }
        /// <summary>
        /// Bound to the Yes button and runs AcceptAsync directly, with no further confirmation step
        /// in between.
        /// </summary>
        public IMvxAsyncCommand ButtonYesAccept
        {
            get { return _buttonYesAccept ?? (_buttonYesAccept = new MvxAsyncCommand(AcceptAsync)); }
        }
        
        /// <summary>
        /// Call Model if user confirms yes to proceed
        /// </summary>
        private async Task callModelAsnc()
        {
            // Opens the content services screen for the subscriber first, then branches on
            // YesOrNo; since YesOrNo returns true, the accept path runs after that navigation.
            ShowViewModel<ContentServicesViewModel>(new { key = SubscriberMSISDN });
            if (YesOrNo == true)
            {
                await YesCancellationAsync();
            }
            else
            {
                await NoCancellation();
            }
        }

        /// <summary>
        /// Accepts the service once the user has confirmed
        /// </summary>
        private async Task YesCancellationAsync()
        {
            // Only forwards to AcceptAsync, so both paths share its busy flag and its error
            // handling.
            await AcceptAsync();
        }


        /// <summary>
        /// Navigation to main menu to exit the pop up
        /// </summary>
        private async Task NoCancellation()
        {
            // Navigation only: no subscriber response is sent to the products manager on this
            // path.
            ShowViewModel<CommandCentreViewModel>();
        }

        /// <summary>
        /// User has Confirmed either take yes or no based on the feedback
        /// </summary>
        private bool YesOrNo
        {
            // Fixed at true, so callModelAsnc never takes its No branch.
            get { return true; }
        }

        /// <summary>
        /// No validation rules are registered for this popup.
        /// </summary>
        protected override void ConfigureValidation()
        {
        }

        public async Task LoadContentServicesAsync(string plan)
        {
            try
            {
                // IsBusy is raised inside the try so the finally clears it on every outcome,
                // including each handled exception below.
                IsBusy = true;

                // The plan argument is either the subscriber key or PlanNumber, as chosen in
                // Start; the second argument is a fixed caller tag passed as a string.
                var list = await ProductsManager.GetContentServicesAsync(plan, "ContentSubscriptionsOverviewViewModel").ConfigureAwait(false);

                // Parse Model to view model

                if (list?.Count > 0)
                {
                    // Only a non-empty result replaces the list: list?.Count > 0 is false both for
                    // a null list (null > 0 evaluates to false) and for zero items, so an empty
                    // response keeps what was shown before. A new collection raises one property
                    // change rather than one event per item.
                    ContentServices = new ObservableCollection<ContentServicesViewModel>(list);
                }
            }
            catch (NotConnectedException ex)
            {
                // Specific exception types come before Exception so each gets its own handling; a
                // lost connection shows a popup and leaves the list unchanged.
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException ex)
            {
                // An expired session hands off to the base class's session-expired command instead
                // of showing a popup.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                // Anything not matched above ends here and is shown as a generic error popup.
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        private async Task AcceptAsync()
        {
            // IsBusy is set before the try; the finally clears it whether the request succeeds or
            // throws.
            IsBusy = true;

            // This products manager is resolved from the Mvx container at call time rather than
            // taken from the ProductsManager property.
            var ProductManager = Mvx.Resolve<IProductsManager>();
            var settingsManager = Mvx.Resolve<ISettingsManager>();
            try
            {

                // Stored on the bindable property first because both the request and the
                // navigation below read it from there.
                SubscriberResponse = "Yes";
                //Update the subscriber response
              await ProductManager.RequestUpdateDoubleOptInStatusAsync(SubscriberMSISDN, TransactionId, PartnerId, SubscriberResponse, TokenId,"AcceptPopupViewModel");
                // Runs only after the awaited request completes without throwing; on an exception
                // control jumps to a catch and the user stays on this popup. The anonymous
                // object's property names (key, TransactionId, PartnerId, SubscriberResponse,
                // TokenId) become the overview screen's navigation parameters.
                ShowViewModel<ContentSubscriptionsOverviewViewModel>(new { key = SubscriberMSISDN, TransactionId = TransactionId, PartnerId= PartnerId,  SubscriberResponse = SubscriberResponse, TokenId = TokenId });
               // InvokeOnMainThread puts the success popup on the UI thread.
               InvokeOnMainThread(() => ShowModalPopup("Success", "Successfully, Accepted the service!", showBottomClose: true));
            }
            catch (NotConnectedException ex)
            {
                // Error handling matches LoadContentServicesAsync: popups for connection,
                // web-service and other errors, and the session-expired command for a lapsed
                // login.
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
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

        private ICommand _itemSelected;

        public ICommand ItemSelected
        {

            get
            {
                // Accordion behaviour: the tapped item toggles, and a previously tapped item with
                // a different ItemID collapses. Example: tap A, A opens and is remembered; tap B,
                // B opens, A closes, B is remembered; tap B again, B closes and A stays closed.
                return _itemSelected ?? (_itemSelected = new MvxCommand<ContentServicesViewModel>(item =>
                {
                    item.IsExpanded = !item.IsExpanded;
                    // Comparing ItemID rather than references means two items sharing an ItemID
                    // count as one entry, and the earlier one is not collapsed.
                    if (_expandedIndex != null && _expandedIndex.ItemID != item.ItemID)
                        _expandedIndex.IsExpanded = false;
                    _expandedIndex = item;
                }));
            }
        }
        /// <summary>
        /// Holds the last tapped item, which may itself be collapsed after a second tap; null until
        /// the first tap.
        /// </summary>
        private ContentServicesViewModel _expandedIndex { get; set; }

    }
}
