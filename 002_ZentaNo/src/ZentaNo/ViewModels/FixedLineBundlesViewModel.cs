/*
 * Lets the user pick a fixed-line bundle type and then a bundle of that type, and then hands off
 * to a payment web view. Init deserializes the available types from the JSON string on the
 * navigation object and keeps the ISP access user name. Choosing a type rebuilds the bundle list
 * from that type's Bundles and clears the chosen bundle. NextCommand checks that both choices are
 * real entries, writes a refresh flag into the in-memory cache, and navigates with the user name
 * and the bundle's SpCode and Price.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reactive.Linq;
using Akavache;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using Newtonsoft.Json;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class FixedLineBundlesViewModel : MyProductsBaseViewModel
    {
        #region Fields
        /// <summary>
        /// The navigation object given to Init. Only its FixedLineBundles JSON and
        /// IspAccessUsername are read.
        /// </summary>
        private ProductBaseNavigation _productDetail;
        /// <summary>
        /// Sent as the account identifier in the top-up request built by NextCommand.
        /// </summary>
        private string _ispAccessUserName;
        private BundleTypeDropDownModel _selectedFixedLineBundleType;
        private BundleDropDownModel _selectedFixedLineBundle;
        private IMvxAsyncCommand _nextCommand;
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "ISP Bundles";
        #endregion

        #region Properties
        protected IProductsManager ProductsManager { get; }
        protected IUserAccountManager UserAccountManager { get; }

        private ObservableCollection<BundleTypeDropDownModel> _fixedLineBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
        private ObservableCollection<BundleDropDownModel> _fixedLineBundles = new ObservableCollection<BundleDropDownModel>();
        #endregion

        #region Constructor
        public FixedLineBundlesViewModel(IProductsManager productsManager, IUserAccountManager userAccountManager)
        {
            ProductsManager = productsManager;
            UserAccountManager = userAccountManager;
            Title = "ISP Bundles";
            SubTitle = "Purchase of ISP data bundles if applicable to your ISP account.";
        }
        #endregion

        /// <summary>
        /// With a null product nothing is set. The type list then stays the empty collection from
        /// the field initializer, and validation can never pass.
        /// </summary>
        public void Init(ProductBaseNavigation product)
        {
            if (product != null)
            {
                _productDetail = product;
                _ispAccessUserName = product.IspAccessUsername;

                // Assigns a whole new collection, so the binding gets a single property change
                // rather than one change per item.
                FixedLineBundleTypes = JsonConvert.DeserializeObject<ObservableCollection<BundleTypeDropDownModel>>(_productDetail.FixedLineBundles);
            }
        }

        #region Bindable Properties
        public ObservableCollection<BundleTypeDropDownModel> FixedLineBundleTypes
        {
            get { return _fixedLineBundleTypes; }
            set { SetProperty(ref _fixedLineBundleTypes, value); }
        }

        public BundleTypeDropDownModel SelectedFixedLineBundleType
        {
            get { return _selectedFixedLineBundleType; }
            set
            {
                // SetProperty returns true only when the value changes, so picking the same type
                // again keeps the current bundle choice.
                if (SetProperty(ref _selectedFixedLineBundleType, value))
                {
                    // The bundle list comes from the newly chosen type. The previous bundle is
                    // cleared because it belonged to the old type and must be chosen again.
                    FixedLineBundles = new ObservableCollection<BundleDropDownModel>(_selectedFixedLineBundleType.Bundles);

                    SelectedFixedLineBundle = null;
                }
            }
        }

        public ObservableCollection<BundleDropDownModel> FixedLineBundles
        {
            get { return _fixedLineBundles; }
            set { SetProperty(ref _fixedLineBundles, value); }
        }

        public BundleDropDownModel SelectedFixedLineBundle
        {
            get { return _selectedFixedLineBundle; }
            set { SetProperty(ref _selectedFixedLineBundle, value); }
        }


        #endregion

        #region Commands

        public IMvxAsyncCommand NextCommand
        {
            get
            {
                return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () =>
                {
                    // Validate runs both rules from ConfigureValidation. If either fails, nothing
                    // is cached and no navigation happens.
                    if (Validate())
                    {
                        try
                        {
                            // invalidate bundle cache to ensure we force a refresh afterwards
                            await Akavache.BlobCache.InMemory.InsertObject("products:refreshbundles", true).GetAwaiter();
                            
                            // This runs only after the awaited cache write, so the refresh flag is
                            // already stored when the payment page opens. A failing cache write
                            // goes to the generic catch and skips navigation.
                            // SelectedFixedLineBundle and _selectedFixedLineBundle are the same
                            // value.
                            ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateISPTopUpRequest(_ispAccessUserName, SelectedFixedLineBundle.SpCode, _selectedFixedLineBundle.Price));
                        }
                        catch (NotConnectedException nce)
                        {
                            ShowNotConnectedModalPopup();
                        }
                        catch (NotLoggedInException nse)
                        {
                            LoginSessionExpiredCommand.Execute();
                        }
                        catch (Exception ex)
                        {
                            ShowGenericErrorModalPopup(ex);
                        }
                    }
                }));
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Both rules reject null and the placeholder entry whose Id equals
        /// DropDownItem.DEFAULT_VALUE_ID, so a dropdown left on its default entry blocks
        /// NextCommand.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => SelectedFixedLineBundleType,
                () => RuleResult.Assert(SelectedFixedLineBundleType != null && SelectedFixedLineBundleType.Id != DropDownItem.DEFAULT_VALUE_ID,
                    "Please select a bundle type"));

            Validator.AddRule(() => SelectedFixedLineBundle,
                () => RuleResult.Assert(SelectedFixedLineBundle != null && SelectedFixedLineBundle.Id != DropDownItem.DEFAULT_VALUE_ID,
                    "Please select a bundle"));
        }

        #endregion
    }
}
