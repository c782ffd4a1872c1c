/*
 * Drives the login screen: it holds the entered username and password, checks them against
 * validation rules, signs the user in through IUserAccountManager and then picks the next screen.
 * The constructor preloads saved credentials when the remember-me setting is on, and Init can
 * start a login at once from navigation parameters. A login runs in order: validate, log in, clear
 * the cache, fetch associated services and the profile together, store the profile and user name
 * in SettingsManager, save credentials if remember-me is set, then navigate. The remaining
 * commands only open registration, recovery or web-page screens.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using MvvmValidation;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class LoginViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Backing field for RememberMe; the constructor loads it straight from settings, so the
        /// setter, which writes back to settings, does not run then.
        /// </summary>
        private bool _rememberMe;
        private string _username;
        private string _password;
        private bool _loginSuccessful;

        private IMvxCommand _showRegisterPrompt;
        private IMvxCommand _forgotMyPasswordCommand;
        private IMvxCommand _forgotMyCredentialsCommand;
        private IMvxAsyncCommand _loginCommand;
        private IMvxCommand _showStoresCommand;
        private IMvxCommand _showCoverageCommand;
        private IMvxCommand _showCommunityCommand;
        private IMvxCommand _showChatToAgentCommand;
        private IMvxCommand _mobileCommand;
        private IMvxCommand _top10journeysCommand;



        public override string GoogleAnalyticsTitle { get { return "Login | Offnet"; } }

        protected IUserAccountManager UserAccountManager { get; private set; }

        /// <summary>
        /// MvvmCross passes navigation parameters to Init by name. Only when loginImmediately is
        /// true are the given credentials set and a login started. IMvxCommand.Execute returns
        /// void, so Init does not wait for the login to finish or see its outcome.
        /// </summary>
        public void Init(string username, string password, bool loginImmediately)
        {
            if (loginImmediately)
            {
                Username = username;
                Password = password;
                LoginCommand.Execute();
            }
        }


        public LoginViewModel(IUserAccountManager userAccountManager)
        {
            UserAccountManager = userAccountManager;
            LoginSuccessful = false;

            // The fields are set directly first, so the view starts with empty strings. These fail
            // the required rules in ConfigureValidation unless saved values replace them below.
            _rememberMe = SettingsManager.GetRememberMe();
            _username = "";
            _password = "";

            // With remember-me on, the saved user name and password go through the property
            // setters. So each one that differs from the empty default also triggers the SetError
            // call in its setter.
            if (SettingsManager.GetRememberMe())
            {
                var profile = SettingsManager;
                Username = profile?.GetUserName();
                Password = profile?.GetPassword();
            }
        }

        public bool RememberMe
        {
            get { return _rememberMe; }
            // The setting is written on every assignment, even when SetProperty reports no change,
            // so the stored value always follows the last value assigned.
            set
            {
                SetProperty(ref _rememberMe, value);
                SettingsManager.SetRememberMe(_rememberMe);
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                // A new value calls SetError with false for this property; assigning the same
                // value again does not, because SetProperty returns false when nothing changed.
                if (SetProperty(ref _username, value))
                {
                    SetError(() => Username, false);
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (SetProperty(ref _password, value))
                {
                    SetError(() => Password, false);
                }
            }
        }

        /// <summary>
        /// Read from settings on each access rather than cached; a successful login sets the stored
        /// flag to false.
        /// </summary>
        public bool IsOnnet
        {
            get { return SettingsManager.GetONNET(); }
        }

        public bool LoginSuccessful
        {
            get { return _loginSuccessful; }
            set { SetProperty(ref _loginSuccessful, value); }
        }

        /// <summary>
        /// Each command below is built on its first read and the same instance is returned
        /// afterwards, so bindings keep one command object.
        /// </summary>
        public IMvxCommand ShowRegisterPrompt
        {
            get
            {
                return _showRegisterPrompt ?? (_showRegisterPrompt = new MvxCommand(() =>
                    ShowViewModel<RegisterStep1ViewModel>()));
                
            }
        }

        public IMvxCommand ForgotMyPasswordCommand
        {
            get
            {
                return _forgotMyPasswordCommand ?? (_forgotMyPasswordCommand = new MvxCommand(() =>
                    ShowViewModel<ForgotPasswordViewModel>()));
                
            }
        }

        public IMvxCommand ForgotMyCredentialsCommand
        {
            get
            {
                return _forgotMyCredentialsCommand ?? (_forgotMyCredentialsCommand = new MvxCommand(() =>
                    ShowViewModel<ForgottenCredentialsViewModel>()));                
            }
        }

        public IMvxAsyncCommand LoginCommand
        {
            get
            {
                return _loginCommand ?? (_loginCommand = new MvxAsyncCommand(LoginCommandExecution));
            }
        }

        /// <summary>
        /// Does nothing when Validate fails, so an empty or malformed username or an empty password
        /// never reaches the account manager. Any exception from the login steps becomes a popup, a
        /// log-out or a screen change, except a cancellation whose token was requested.
        /// </summary>
        private async Task LoginCommandExecution()
        {
            if (Validate())
            {
                try
                {
                    IsBusy = true;
                    // Each manager call passes this class's name as a string. The login must
                    // finish before the cache is cleared and data for the new user is requested.
                    await UserAccountManager.LoginAsync(Username, Password, "LoginViewModel");
                    await CacheHelper.ClearCacheAsync();
                    // Both requests are started before either is awaited, so they run at the same
                    // time. WhenAll throws if either fails, and the catch blocks below handle it.
                    var customerAssociatedServicesAwaitable = UserAccountManager.GetAssociatedServicesAsync("LoginViewModel", "LoginCommandExecution");
                    var customerProfileAwaitable = UserAccountManager.GetMyProfileAsync("LoginViewModel");

                    await Task.WhenAll(customerAssociatedServicesAwaitable, customerProfileAwaitable);

                    // Reading Result here does not block, because WhenAll has already completed
                    // both tasks. Only five profile fields are copied into a new MyProfile for
                    // storage.
                    SettingsManager.SetProfile(new MyProfile { FirstName = customerProfileAwaitable.Result.FirstName, UserName = customerProfileAwaitable.Result.UserName, LastName = customerProfileAwaitable.Result.LastName, IdNumber = customerProfileAwaitable.Result.IdNumber, IdType = customerProfileAwaitable.Result.IdType});
                    SettingsManager.SetUserName(Username);

                    LoginSuccessful = true;

                    SettingsManager.SetONNET(false);

                    IsBusy = false;

                    // The password is persisted only when remember-me is on; otherwise only the
                    // user name was stored above.
                    if (_rememberMe)
                    {
                        SettingsManager.SetPassword(Password);
                        UserAccountManager.SaveCredentials(Username, Password);
                        SettingsManager.SetRememberMe(true);
                    }

                    // For example, a null or empty list gives false, and a list with one service
                    // gives true.
                    var hasAssociatedServices = customerAssociatedServicesAwaitable.Result != null && customerAssociatedServicesAwaitable.Result.Any();

                    // The welcome screen is shown until settings record it as viewed, and it
                    // receives whether accounts are linked. After that, both remaining branches
                    // open LoggedInTabViewModel.
                    if (!SettingsManager.GetWelcomeScreenViewed())
                        ShowViewModel<WelcomeViewModel>(new { accountsLinked = hasAssociatedServices });
                    else if (!hasAssociatedServices)
                        ShowViewModel<LoggedInTabViewModel>();
                    else
                        ShowViewModel<LoggedInTabViewModel>();
                }
                catch (ArgumentNullException ex)
                {
                    ShowGenericErrorModalPopup(ex);
                }
                catch (NotConnectedException)
                {
                    ShowNotConnectedModalPopup();
                }
                catch (NotLoggedInException)
                {
                    // A NotLoggedInException runs the log-out command instead of showing an error.
                    DoLogOutCommand.Execute();
                }
                catch (System.Net.WebException)
                {
                    PrirodexNotReachableModalPopup();
                }
                catch (AccountException ex)
                {
                    ShowGenericErrorModalPopup(ex, "Authentication");
                }
                catch (AccountLockedException)
                {
                    ShowViewModel<AccountLockedViewModel>();
                }
                catch (TaskCanceledException ex)
                {
                    // A cancellation whose token was requested is rethrown out of the command. Any
                    // other TaskCanceledException is reported as a timeout, with the original as
                    // its inner exception.
                    if (ex.CancellationToken.IsCancellationRequested)
                    {
                        throw;
                    }

                    ShowGenericErrorModalPopup(new TimeoutException("The connection timed out; please check your internet connection and try again.", ex));
                }
                catch (Exception ex)
                {
                    ShowGenericErrorModalPopup(ex);
                }
                finally
                {
                    // Clears the busy flag on every path, including the rethrow above and failures
                    // that happen before the try block cleared it.
                    IsBusy = false;

                }
            }
        }

        /// <summary>
        /// Each web-page command opens GenericWebViewViewModel with a different WebViewLink, a
        /// title derived from that link, and the same JustPopMe and Back settings.
        /// </summary>
        public IMvxCommand ShowStoresCommand
        {
            get
            {
                return _showStoresCommand ?? (_showStoresCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.FindAStore, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.FindAStore.ToAnalyticsTitle(), dismissalType = DismissalType.Back})));
            }
        }

        public IMvxCommand ShowCoverageCommand
        {
            get
            {
                return _showCoverageCommand ?? (_showCoverageCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.CheckCoverage, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.CheckCoverage.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

        public IMvxCommand ShowCommunityCommand
        {
            get
            {
                return _showCommunityCommand ?? (_showCommunityCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.Community, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.Community.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

        public IMvxCommand ShowChatToAgentCommand
        {
            get
            {
                return _showChatToAgentCommand ?? (_showChatToAgentCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.ChatToAgent, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.ChatToAgent.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

        public IMvxCommand Mobile
        {
            get
            {
                return _mobileCommand ?? (_mobileCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.Mobile, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.Mobile.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

        public IMvxCommand Top10journeysCommand
        {
            get
            {
                return _top10journeysCommand ?? (_top10journeysCommand = new MvxCommand(() =>
                    ShowViewModel<GenericWebViewViewModel>(
                        new { webViewLink = WebViewLink.Top10journeys, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.Top10journeys.ToAnalyticsTitle(), dismissalType = DismissalType.Back })));
            }
        }

         /// <summary>
         /// Username must be present and pass EmailValidator.FormatIsValid; Password only needs to
         /// be present. The Validate call in LoginCommandExecution checks these rules before any
         /// login attempt.
         /// </summary>
         protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => Username, "Enter your email address");
            Validator.AddRule(() => Username,
                () => RuleResult.Assert(EmailValidator.FormatIsValid(Username), "Username format incorrect"));
            Validator.AddRequiredRule(() => Password, "Don't forget your password!");
        }
    }
}
