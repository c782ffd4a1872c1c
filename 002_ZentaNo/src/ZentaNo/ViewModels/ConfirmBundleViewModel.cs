/*
 * Shows a bundle purchase for confirmation and, on continue, either sends the user to log in or
 * buys the bundle and moves to the payment result page. Init must run first: it sets LoginRequired
 * from the ONNET setting and the credit-card flag, then fills either the login prompt texts or the
 * bundle fields and PaymentDetail. ContinueCommand reads those values in
 * PurchaseBundleForPrirodexAccountAsync, which passes the outcome to PayBillFinalViewModel as a
 * JSON-serialised PaymentResultNavigation plus a message. Connection and session errors are
 * handled on this screen instead of reaching the result page.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class ConfirmBundleViewModel : BaseViewModel
    {
        #region -- Properties --

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Bundle Purchase Confirmation | Top Up";
            }
        }

        /// <summary>
        /// Set only in Init; it is true when both GetONNET() and IsCreditCardPurchase hold, and
        /// then the continue button leads to login instead of a purchase.
        /// </summary>
        bool loginRequired;

        /// <summary>
        /// Gets a value indicating if the user needs to login.
        /// </summary>
        /// <value><c>true</c> if login required; otherwise, <c>false</c>.</value>
        public bool LoginRequired
        {
            get { return loginRequired; }
            set { SetProperty(ref loginRequired, value); }
        }

        /// <summary>
        /// Assigned only on the non-login branch of Init; it is carried into the
        /// PaymentResultNavigation on success and on failure alike.
        /// </summary>
        public PaymentNavigation PaymentDetail { get; set; }
        string subheader;

        /// <summary>
        /// Gets the subheader.
        /// </summary>
        /// <value>The subheader.</value>
        public string Subheader
        {
            get { return subheader; }
            set { SetProperty(ref subheader, value); }
        }
        string backButtonText;

        /// <summary>
        /// Gets the back button text.
        /// </summary>
        /// <value>The back button text.</value>
        public string BackButtonText
        {
            get { return backButtonText; }
            set { SetProperty(ref backButtonText, value); }
        }
        string continueButtonText;

        /// <summary>
        /// Gets the continue button text.
        /// </summary>
        /// <value>The continue button text.</value>
        public string ContinueButtonText
        {
            get { return continueButtonText; }
            set { SetProperty(ref continueButtonText, value); }
        }
        string msisdn;

        /// <summary>
        /// Gets the msisdn.
        /// </summary>
        /// <value>The msisdn.</value>
        public string Msisdn
        {
            get { return msisdn; }
            set { SetProperty(ref msisdn, value); }
        }
        string spCode;
        /// <summary>
        /// Gets the sp code.
        /// </summary>
        /// <value>The sp code.</value>
        public string SpCode
        {
            get { return spCode; }
            set { SetProperty(ref spCode, value); }
        }

        string description;

        /// <summary>
        /// Gets the bundle description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        string bundleName;

        /// <summary>
        /// Gets the name of the bundle.
        /// </summary>
        /// <value>The name of the bundle.</value>
        public string BundleName
        {
            get { return bundleName; }
            set { SetProperty(ref bundleName, value); }
        }

        string bundleType;

        /// <summary>
        /// Gets the type of the bundle.
        /// </summary>
        /// <value>The type of the bundle.</value>
        public string BundleType
        {
            get { return bundleType; }
            set { SetProperty(ref bundleType, value); }
        }

        #endregion

        #region -- Commands --
        private MvxAsyncCommand continueCommand;
        /// <summary>
        /// Gets the continue command.
        /// </summary>
        /// <value>The continue command.</value>
        public IMvxAsyncCommand ContinueCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                return this.continueCommand ?? (this.continueCommand = new MvxAsyncCommand(this.PurchaseBundleForPrirodexAccountAsync));
            }
        }

        MvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                // Pops the current view through a presentation hint rather than closing the view
                // model directly.
                return _closeCommand ?? (_closeCommand = new MvxCommand(() => ChangePresentation(new ClosePresentationHint() {CloseType = CloseType.Pop})));
            }
        }
        #endregion

        #region -- Private --

        private async Task PurchaseBundleForPrirodexAccountAsync()
        {
            // The login check comes before the try, so no purchase call is made and IsBusy is
            // never set while Msisdn and SpCode are still unset by the login branch of Init.
            if (this.LoginRequired)
            {
                this.ShowViewModel<LoginViewModel>();
                return;
            }

            try
            {
                this.IsBusy = true;
                var response = await this.ProductsManager.PurchaseBundleAsync(this.Msisdn, this.SpCode, "ConfirmBundleViewModel").ConfigureAwait(false);

                // Only a ResultCode of 0 counts as success; any other code, for example 5, still
                // opens the result page but flagged as failed, with the response's
                // FriendlyCustomerMessage as the text.
                this.ShowViewModel<PayBillFinalViewModel>(new { prn = JsonConvert.SerializeObject(new PaymentResultNavigation(response.ResultCode == 0, PaymentDetail)), friendlyErrorMessage = response.FriendlyCustomerMessage });
            }
            catch (NotConnectedException)
            {
                // Not-connected and expired-session errors stay on this screen, as a popup or the
                // session-expired command, and do not open the result page.
                this.ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                this.LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                // Service errors and any other exception both land on the result page marked
                // failed, with the exception message as the text; this specific catch must stay
                // above System.Exception or the compiler rejects the order.
                this.ShowViewModel<PayBillFinalViewModel>(new { prn = JsonConvert.SerializeObject(new PaymentResultNavigation(false, this.PaymentDetail)), friendlyErrorMessage = ex.Message });
            }
            catch (System.Exception ex)
            {
                this.ShowViewModel<PayBillFinalViewModel>(new { prn = JsonConvert.SerializeObject(new PaymentResultNavigation(false, this.PaymentDetail)), friendlyErrorMessage = ex.Message });
            }
            finally
            {
                // Cleared on every path through the try, whether it navigated, showed a popup or
                // caught an exception.
                this.IsBusy = false;
            }
        }
        #endregion


        public ConfirmBundleViewModel(IProductsManager productsManager)
        {
            this.ProductsManager = productsManager;
        }

        /// <summary>
        /// Gets the product manager.
        /// </summary>
        /// <value>The products manager.</value>
        protected IProductsManager ProductsManager { get; private set; }
        public void Init(PaymentNavigation paymentDetail)
        {
            // For example, GetONNET() true with a credit-card purchase gives true; a non-card
            // purchase gives false whatever the setting.
            this.LoginRequired = SettingsManager.GetONNET() && paymentDetail.IsCreditCardPurchase;
            if (this.LoginRequired)
            {
                // The login branch sets only texts; the bundle fields, Msisdn, SpCode and
                // PaymentDetail are left untouched.
                Title = "Credit Card Payment";
                Description = "For your safety and peace of mind, we need you to login before you make any payments using your card.";
                ContinueButtonText = "LOGIN";
                BackButtonText = "BACK";
            }
            else
            {
                // Copies the bundle details onto the bindable properties and keeps the whole
                // PaymentDetail for the result page.
                this.Subheader = "Would you like to proceed?";
                ContinueButtonText = "CONTINUE";
                BackButtonText = "CHANGE";
                this.BundleType = paymentDetail.BundleType;
                this.Description = paymentDetail.Description;
                this.Title = paymentDetail.Title;
                this.SpCode = paymentDetail.SpCode;
                this.Msisdn = paymentDetail.Msisdn;
                this.BundleName = paymentDetail.BundleName;
                PaymentDetail = paymentDetail;
            }

        }
    }
}
