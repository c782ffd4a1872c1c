/*
 * Shows and changes whether the current plan's mobile number is protected. Start loads the level
 * from SecurityManager into ONNETSecurityEnabled. After that first load, each assignment to the
 * property, for example from a bound switch, runs SetONNETProtectionLevelAsyncCommand, which calls
 * the protect or unprotect service for PlanNumber. The _valueDidChange flag is what separates the
 * initial load from user changes.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class ProtectionOfYourMobileNumberViewModel : MyProductsBaseViewModel
    {
        #region -- Private --

        /// <summary>
        /// False until the first assignment or the end of the initial load; while it is false,
        /// setting ONNETSecurityEnabled only stores the value.
        /// </summary>
        bool _valueDidChange;

        #endregion

        #region -- Properties--

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Manage My Security | My Profile";
            }
        }
        bool onnetSecurityEnabled;
        public bool ONNETSecurityEnabled
        {
            get { return onnetSecurityEnabled; }
            // Example: the load sets true while the flag is false, so nothing is saved and the
            // flag flips; a later toggle to false then calls SetMSISDNUnprotectedAsync. The
            // command is started without being awaited and runs on every later assignment,
            // whatever the value.
            set { SetProperty(ref onnetSecurityEnabled, value); if (_valueDidChange) SetONNETProtectionLevelAsyncCommand.ExecuteAsync(); else _valueDidChange = true; }
        }

        #endregion

        #region -- Private --

        private async Task LoadONNETSecurityEnabledAsync()
        {
            try
            {
                IsBusy = true;
                // Any SecurityLevel other than "0", null included, reads as enabled.
                ONNETSecurityEnabled = (await SecurityManager.GetMSISDNSecurityLevelAsync(PlanNumber, "ProtectionOfYourMobileNumberViewModel")).SecurityLevel != "0"; // "0" means unprotected
            }
            catch (NotConnectedException)
            {
                this.ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wse)
            {
                this.ShowWebServiceErrorModalPopup(wse);
            }
            catch (System.Exception ex)
            {
                this.ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                IsBusy = false;
                // Setting the flag here also covers a failed load, where the setter never ran, so
                // the next toggle still saves.
                _valueDidChange = true;
            }
        }
        #endregion

        #region -- Public --

        /// <summary>
        /// Gets the product manager.
        /// </summary>
        /// <value>The product manager.</value>
        protected IProductsManager ProductsManager { get; private set; }

        /// <summary>
        /// Gets the security manager from the IoC.
        /// </summary>
        /// <value>The security manager.</value>
        protected ISecurityManager SecurityManager { get; private set; }

        public ProtectionOfYourMobileNumberViewModel(IProductsManager productsManager, ISecurityManager securityManager)
        {
            Title = "Manage Security";
            ProductsManager = productsManager;
            SecurityManager = securityManager;
            _valueDidChange = false;
        }

        public override async void Start()
        {
            base.Start();
            // Start is async void, so callers do not wait for the load; errors are handled inside
            // LoadONNETSecurityEnabledAsync.
            await LoadONNETSecurityEnabledAsync();
        }
        #endregion



        private MvxAsyncCommand _setONNETProtectionLevelAsyncCommand;
        public IMvxAsyncCommand SetONNETProtectionLevelAsyncCommand
        {
            get
            {
                return this._setONNETProtectionLevelAsyncCommand ?? (this._setONNETProtectionLevelAsyncCommand = new MvxAsyncCommand(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        // The property already holds the new value when the command runs, so it
                        // picks the service call: protect for true, unprotect for false.
                        if (ONNETSecurityEnabled)
                        {
                            await SecurityManager.SetMSISDNProtectedAsync(PlanNumber, "ProtectionOfYourMobileNumberViewModel");
                        }
                        else
                        {
                            await SecurityManager.SetMSISDNUnprotectedAsync(PlanNumber, "ProtectionOfYourMobileNumberViewModel");
                        }
                    }
                    catch (NotConnectedException)
                    {
                        this.ShowNotConnectedModalPopup();
                    }
                    catch (NotLoggedInException)
                    {
                        this.LoginSessionExpiredCommand.Execute();
                    }
                    catch (WebServiceException wse)
                    {
                        this.ShowWebServiceErrorModalPopup(wse);
                    }
                    catch (System.Exception ex)
                    {
                        this.ShowGenericErrorModalPopup(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }
    }
}
