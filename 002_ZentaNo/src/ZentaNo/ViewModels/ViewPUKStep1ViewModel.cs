/*
 * First step of showing a PUK: the user enters a password, and ShowPUKCommand runs GetPUKAsync.
 * GetPUKAsync checks that the password is not empty and asks the products manager for the PUK of
 * the current PlanNumber with that password. It then navigates to ViewPUKStep2ViewModel with the
 * result wrapped by CreateProductPukNavigation. Errors are shown as popups according to their
 * type, and an expired login runs LoginSessionExpiredCommand.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class ViewPUKStep1ViewModel : MyProductsBaseViewModel
    {
        #region Fields
        private string _password;
        private IMvxAsyncCommand _showPUKCommand;
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "View PUK Step 1 | Manage";
        #endregion

        #region Properties
        protected IProductsManager ProductsManager { get; }
        #endregion

        #region Constructor

        public ViewPUKStep1ViewModel(IProductsManager productsManager)
        {
            Title = "View PUK";
            ProductsManager = productsManager;
        }

        #endregion

        #region Bindable Properties

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Public, so it can be awaited directly as well as through the command. When validation
        /// fails it does nothing, so no request is sent with an empty password.
        /// </summary>
        public async Task GetPUKAsync()
        {
            if (Validate())
            {
                try
                {
                    IsBusy = true;

                    var puk = await ProductsManager.GetPukAsync(PlanNumber, Password, "ViewPUKStep1ViewModel");
                    
                    // Reached only after a successful fetch. Any exception skips navigation and
                    // shows the matching popup instead.
                    ShowViewModel<ViewPUKStep2ViewModel>(CreateProductPukNavigation(puk));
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
                    // Clears the busy indicator on success and after every handled error.
                    IsBusy = false;
                }            
            }
        }

        public IMvxAsyncCommand ShowPUKCommand
        {
            get
            {
                return _showPUKCommand ??
                       (_showPUKCommand = new MvxAsyncCommand(GetPUKAsync));
            }
        }
        #endregion

        #region Validation

        protected override void ConfigureValidation()
        {
            // Only checks that the password is not empty.
            Validator.AddRequiredRule(() => Password, "Password can't be empty");
        }

        #endregion
    }
}
