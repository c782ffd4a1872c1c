/*
 * Shows a product's international roaming status by loading the product and reading its
 * "roaming_options" flexible attribute into the bound Status text. Init must be called with the
 * navigation parameter that carries the product id. A cached command opens a generic web view with
 * roaming details.
 */
using System;
using System.Linq;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class InternationalRoamingViewModel : MyProductsBaseViewModel
    {
        public override void Start()
        {
            base.Start();
        }

        protected IProductsManager ProductsManager { get; }

        public InternationalRoamingViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;
            this.Title = "International Roaming";
        }

        #region METHODS
        /// <summary>
        /// Declared async void, so callers cannot await it. Every failure is caught here and shown
        /// as a popup, and IsBusy is reset in finally.
        /// </summary>
        public async void Init(ProductBaseNavigation product)
        {
            try
            {
                IsBusy = true;
                var records = await ProductsManager.GetProductAsync(product.ProductId, this.GetType().Name);  
              // The attribute name is compared in lower case, so "Roaming_Options" also matches;
              // the first match wins.
              var roaming = records.FlexibleAttributes.FirstOrDefault(x => x.Name.ToLower() == "roaming_options");

                // A product without the attribute is treated as having no roaming.
                var roamingStatus = "no_roaming"; //No Roaming
                if (roaming != null)
                {
                    roamingStatus = roaming.Value.ToLower();
                }

                // The value is lower-cased before matching. "YES_ROAMING" gives "Roaming",
                // "no_roaming" or a missing attribute gives "No Roaming", and any other value
                // gives the undetermined message.
                switch (roamingStatus)
                {
                    case "yes_roaming":
                        Status = "Roaming";
                        break;
                    case "no_roaming":
                        Status = "No Roaming";
                        break;
                    default:
                        Status = "Unable to determine Roaming status";
                        break;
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
        #endregion

        #region PROPERTIES

        private string _status;
        public string Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }
        #endregion

        public override string GoogleAnalyticsTitle { get { return "International Roaming Status | Manage"; } }

        #region COMMANDS

        private MvxCommand _loadWebViewCommand;
        public MvxCommand LoadWebViewCommand
        {
            get
            {
                // The anonymous object's property names become the navigation parameters of
                // GenericWebViewViewModel.
                return _loadWebViewCommand ?? (_loadWebViewCommand = new MvxCommand(() =>
                ShowViewModel<GenericWebViewViewModel>(new
                {
                    webViewLink = WebViewLink.ViewInternationalRoamingStatus,
                    ContactUs = GenericWebViewGoBack.JustPopMe,
                    Title = "International Roaming",
                    CustomDismissal = DismissalType.Back
                })));
            }
        }
        #endregion
    }
}
