/*
 * Hosts the signed-in tab area and hands out child view models for its screens, each kept in a
 * private field that CreateViewModel receives by reference. Construction marks the welcome screen
 * as viewed and subscribes to connectivity changes, and Dispose removes that subscription. Start
 * and bundle restore both record LoggedIn as the current tab. Each connectivity change clears the
 * cache. The two commands open the generic web view on the shop link.
 */
using System;
using MvvmCross.Platform;
using ZentaNo.Interfaces;
using System.Linq;
using ZentaNo.Services;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using MvvmCross.Core.ViewModels;
using System.Reactive.Linq;
using MvvmValidation;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class LoggedInTabViewModel : BaseLoginViewModel, IDisposable
    {
        public override string GoogleAnalyticsTitle { get { return "Post-Login | Quick Links"; } }

        /// <summary>
        /// Backing fields for the child view models, passed by ref to CreateViewModel so that
        /// helper can assign them in place.
        /// </summary>
        SlideOutMenuViewModel _slideOutMenu;
        DashboardViewModel _dashboard;
        MyBillViewModel _myBill;
        MyProductsViewModel _myProducts;
        GetHelpDetailViewModel _getHelpTablet;
        GetHelpViewModel _getHelp;
        InboxViewModel _inbox;

        protected IInboxManager InboxManager { get; }
        protected ISecurityManager SecurityManager { get; }
        protected IConnectivityService ConectivityService { get; }

        /// <summary>
        /// The connectivity handler attached here stays attached until Dispose runs, so every
        /// constructed instance needs a matching Dispose.
        /// </summary>
        public LoggedInTabViewModel(IInboxManager inboxManager, IConnectivityService connectivity, ISecurityManager securityManager)
        {
            InboxManager = inboxManager;
            SecurityManager = securityManager;
            ConectivityService = connectivity;
            ConectivityService.ConnectivityChanged += ConnectivityChanged; 
            // Constructing this view model is what flags the welcome screen as seen.
            SettingsManager.SetWelcomeScreenViewed(true);
        }

        /// <summary>
        /// Restoring from a bundle and Start both record the LoggedIn tab, so the stored tab state
        /// is set whichever entry path runs.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            SettingsManager.SetTabState(CurrentTab.LoggedIn);
        }

        public override void Start() 
        {
            base.Start();
            SettingsManager.SetTabState(CurrentTab.LoggedIn);
        }

        /// <summary>
        /// Each child property goes through CreateViewModel with its own field, so the helper
        /// receives the same field on every get.
        /// </summary>
        public SlideOutMenuViewModel SlideOutMenu  { get { return this.CreateViewModel(ref _slideOutMenu); } }

        public DashboardViewModel Dashboard { get { return this.CreateViewModel(ref _dashboard); } }

        public MyBillViewModel MyBill { get { return this.CreateViewModel(ref _myBill); } }

        public MyProductsViewModel MyProducts { get { return this.CreateViewModel(ref _myProducts); } }

        public GetHelpDetailViewModel GetHelpTablet { get { return this.CreateViewModel(ref _getHelpTablet); } }

        public GetHelpViewModel GetHelp { get { return this.CreateViewModel(ref _getHelp); } }

        public InboxViewModel Inbox { get { return this.CreateViewModel(ref _inbox); } }

        /// <summary>
        /// Every change, whether connection is gained or lost, clears the cache first; the await
        /// makes the IsConnected check run only after clearing finishes.
        /// </summary>
        private async void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {  
            var service = sender as IConnectivityService;
            await CacheHelper.ClearCacheAsync();
            if (service.IsConnected)
            {
                var types = service.ConnectionTypes.ToList();
            }
        }

        private MvxCommand _navigateToDealsCommand;
        public MvxCommand NavigateToDealsCommand
        {
            get
            {
                // Built on first get and then reused from the field; the anonymous object's
                // property names are the navigation parameters handed to GenericWebViewViewModel.
                return _navigateToDealsCommand ?? (_navigateToDealsCommand = new MvxCommand(() => ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.Shop, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.Shop.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

        /// <summary>
        /// Detaches the handler added in the constructor; without this call the service keeps a
        /// reference to this instance.
        /// </summary>
        public void Dispose()
        {
            ConectivityService.ConnectivityChanged -= ConnectivityChanged;
        }

        private MvxCommand _navigateToShopCommand;
        public MvxCommand NavigateToShopCommand
        {
            get
            {
                // Same lazy build as the deals command, opening the shop link with back dismissal
                // and the link's analytics title.
                return _navigateToShopCommand ?? (_navigateToShopCommand = new MvxCommand(() => ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.Shop, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.Shop.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }
    }
}
