/*
 * Lists the fixed-line look-alike bundle types carried in a product's navigation payload and sends
 * the chosen bundle to the payment web view. Init stores the ISP access username and deserializes
 * the payload JSON straight into BundleTypeDropDownModel objects, with no group lookup or
 * filtering. Choosing a type rebuilds FixedLineLooksAlikeBundles and clears the chosen bundle.
 * NextCommand validates, sets the bundle-refresh cache flag and navigates, turning connection,
 * login and other failures into popups or the session-expired command.
 */
using ZentaNo.Helpers;
using System;
using MvvmCross.Core.ViewModels;
using System.Collections.ObjectModel;
using ZentaNo.Responses;
using Newtonsoft.Json;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using AutoMapper;
using ZentaNo.Exceptions;
using Akavache;
using MvvmValidation;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp
{
    public class FixedLineLookAlikeBundlesViewModel : MyProductsBaseViewModel
    {

        private Navigation.ProductBaseNavigation _productDetail;

        /// <summary>
        /// Identifies the account being topped up. NextCommand passes it to the request in place of
        /// a plan number.
        /// </summary>
        private string _ispAccessUserName;


        private BundleTypeDropDownModel _selectedFixedLineLookAlikeBundleType;

        private BundleDropDownModel _selectedFixedLineLookAlikeBundle;
        private IMvxAsyncCommand _nextCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Fixed Line Look Alike Bundles"; }
        }
        protected IProductsManager ProductsManager { get; private set; }
        protected IUserAccountManager UserAccountManager { get; private set; }
        /// <summary>
        /// Both lists start empty rather than null, so a view bound before Init shows empty
        /// drop-downs.
        /// </summary>
        private ObservableCollection<BundleTypeDropDownModel> _fixedLineLookAlikeBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
        private ObservableCollection<BundleDropDownModel> _fixedLineLookAlikeBundles = new ObservableCollection<BundleDropDownModel>();



        public FixedLineLookAlikeBundlesViewModel(IProductsManager productsManager, IUserAccountManager userAccountManager)
        {
            ProductsManager = productsManager;
            UserAccountManager = userAccountManager;

            // Title and subtitle are fixed in the constructor and do not depend on the product
            // passed to Init.
            Title = "Fixed Line Look Alike Bundles";
            SubTitle = "Purchase of Fixed Line Look Alike bundles if applicable to yourFixed Line Look Alike account.";

        }

        /// <summary>
        /// A null product leaves the lists empty. The JSON must already be in
        /// BundleTypeDropDownModel shape, with each type holding its Bundles.
        /// </summary>
        public void Init(Navigation.ProductBaseNavigation product)
        {
            if (product != null)
            {
                _productDetail = product;
                _ispAccessUserName = product.IspAccessUsername;
                // Assigned through the setter so that bound drop-downs are notified of the whole
                // new collection.
                FixedLineLookAlikeBundles = JsonConvert.DeserializeObject<ObservableCollection<BundleTypeDropDownModel>>(_productDetail.FixedLineLookAlikeBundles);
            }
        }

        public ObservableCollection<BundleTypeDropDownModel> FixedLineLookAlikeBundles
        {
            get { return _fixedLineLookAlikeBundleTypes; }
            set
            {
                SetProperty(ref _fixedLineLookAlikeBundleTypes, value);
            }
        }

        public BundleTypeDropDownModel SelectedFixedLineLookAlikeBundleType
        {
            get { return _selectedFixedLineLookAlikeBundleType; }
            set
            {
                // SetProperty returns true only on a real change. A change copies the type's
                // Bundles into a new list and clears the selected bundle, so a bundle from the
                // previous type cannot remain selected.
                if (SetProperty(ref _selectedFixedLineLookAlikeBundleType, value))
                {
                    FixedLineLooksAlikeBundles = new ObservableCollection<BundleDropDownModel>(_selectedFixedLineLookAlikeBundleType.Bundles);

                    SelectedFixedLineLookAlikeBundle = null;
                }
            }
        }

        public ObservableCollection<BundleDropDownModel> FixedLineLooksAlikeBundles
        {
            get { return _fixedLineLookAlikeBundles; }
            set
            {
                SetProperty(ref _fixedLineLookAlikeBundles, value);
            }
        }

        public BundleDropDownModel SelectedFixedLineLookAlikeBundle
        {
            get { return _selectedFixedLineLookAlikeBundle; }
            set
            {
                SetProperty(ref _selectedFixedLineLookAlikeBundle, value);
            }
        }




        public IMvxAsyncCommand NextCommand
        {
            get
            {
                // Created on first access and cached in _nextCommand.
                return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () =>
                {
                    if (Validate())
                    {
                        // The try covers both the cache write and the navigation. The specific
                        // exception catches must stay above the general Exception catch, which
                        // would otherwise handle them first.
                        try
                        {
                            // Uses the same in-memory "products:refreshbundles" flag as the data
                            // bundle screen.
                            await BlobCache.InMemory.InsertObject("products:refreshbundles", true);

                            // This always goes to the payment web view, since this screen offers
                            // no payment-method choice. The request carries the username, the
                            // bundle's SpCode and its Price.
                            ShowViewModel<PaymentWebViewViewModel>
                                   (
                                       PaymentNavigation
                                       .CreateFLLATopupRequest(_ispAccessUserName, SelectedFixedLineLookAlikeBundle.SpCode, SelectedFixedLineLookAlikeBundle.Price)
                                   );
                        }
                        catch (NotConnectedException)
                        {
                            // Connection failures show the offline popup instead of the generic
                            // error.
                            ShowNotConnectedModalPopup();
                        }
                        catch (NotLoggedInException)
                        {
                            // An expired login runs the shared session-expired command.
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

        protected override void ConfigureValidation()
        {

            // Both rules test SelectedFixedLineLookAlikeBundle and pass only when it is non-null
            // and its Id differs from DropDownItem.DEFAULT_VALUE_ID.
            Validator.AddRule(() => SelectedFixedLineLookAlikeBundle, () => RuleResult.Assert(SelectedFixedLineLookAlikeBundle != null
                && SelectedFixedLineLookAlikeBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle type"));

            Validator.AddRule(() => SelectedFixedLineLookAlikeBundle, () => RuleResult.Assert(SelectedFixedLineLookAlikeBundle != null
                && SelectedFixedLineLookAlikeBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle"));
        }






    }
}
