/*
 * Loads and shows the content services for one number when the view model starts. Init chooses the
 * number: a non-empty navigation key is stored and used, and otherwise Start falls back to the
 * inherited PlanNumber. LoadContentServicesAsync fetches the list through the products manager,
 * keeps only entries whose Status is not "Cancelled" or "Failed", and swaps in a new bound
 * collection. ItemSelected toggles an item open or closed, and selecting a different item closes
 * the one selected before it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using System.Threading.Tasks;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class ContentSubscriptionsOverviewViewModel : MyProductsBaseViewModel
    {
        #region Fields
        /// <summary>
        /// True only when Init got a non-empty key. Start reads it to choose between msidn and
        /// PlanNumber.
        /// </summary>
        private bool fromList = false;
        private string msidn;
        private MvxCommand<ContentServicesViewModel> _itemSelected;

        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Content Services | Subscription";
        #endregion

        #region Properties
        protected IProductsManager ProductsManager { get; }

        private ObservableCollection<ContentServicesViewModel> _contentServices = new ObservableCollection<ContentServicesViewModel>();
        #endregion

        #region Constructor
        public ContentSubscriptionsOverviewViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;

            Title = "Content Services";
        }
        #endregion
        public void Init(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                fromList = false;
            }
            else
            {
                fromList = true;
                msidn = key;
            }
        }
        /// <summary>
        /// Because this is async void, Start returns before loading finishes. Every exception is
        /// handled inside LoadContentServicesAsync, so nothing escapes from here.
        /// </summary>
        public override async void Start()
        {

            base.Start();

            if (fromList)
            {
                await LoadContentServicesAsync(msidn);
            }
            else
            {
                await LoadContentServicesAsync(PlanNumber);
            }
        }

        #region Bindable Properties
        /// <summary>
        /// Remembers the last item passed to ItemSelected so that it can be closed when a different
        /// item is chosen.
        /// </summary>
        private ContentServicesViewModel _expandedIndex { get; set; }

        public ObservableCollection<ContentServicesViewModel> ContentServices
        {
            get { return _contentServices; }
            set { SetProperty(ref _contentServices, value); }
        }
        #endregion

        #region Data
        protected override void ConfigureValidation()
        {
        }

        public async Task LoadContentServicesAsync(string plan)
        {
            try
            {
                IsBusy = true;

                var contentServices = await ProductsManager.GetContentServicesAsync(plan, "ContentSubscriptionsOverviewViewModel");

                // A null or empty result leaves the current collection untouched, so any data
                // shown before stays on screen.
                if (contentServices?.Count > 0)
                {
                    // A new collection is assigned so that SetProperty raises a change for
                    // ContentServices. The kept items are then added one by one.
                    ContentServices = new ObservableCollection<ContentServicesViewModel>();
                    
                    foreach (ContentServicesViewModel content in contentServices)
                    {
                        // Filter to only include valid subscriptions
                        if (content.Status != "Cancelled" && content.Status != "Failed")
                        {
                            ContentServices.Add(content);
                        }
                    }
                }
            }
            catch (NotConnectedException nce)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException nse)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wse)
            {
                ShowWebServiceErrorModalPopup(wse);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                // Runs on success and after every handled error, so the busy indicator always
                // clears.
                IsBusy = false;
            }
        }
        #endregion

        public ICommand ItemSelected
        {
            get
            {
                return _itemSelected ?? (_itemSelected = new MvxCommand<ContentServicesViewModel>((item) =>
                {
                    // The toggle runs first, so tapping the open item closes it, and the ItemID
                    // check then skips closing it a second time. Example: with A open, tapping B
                    // opens B, closes A and remembers B.
                    item.IsExpanded = !item.IsExpanded;
                    if (_expandedIndex != null && _expandedIndex.ItemID != item.ItemID)
                    {
                        _expandedIndex.IsExpanded = false;
                    }
                    _expandedIndex = item;
                }));
            }
        }
    }
}
