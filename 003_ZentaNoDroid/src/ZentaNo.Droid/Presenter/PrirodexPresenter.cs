/*
 * Routes MvvmCross navigation requests on Android and diverts selected view models away from
 * normal activity and fragment navigation. ShowActivity first passes each request to the two
 * InterceptPresenter overloads. These either open a modal popup, launch a Custom Tab, or redirect
 * the host activity, and only requests they do not claim reach the base presenter. Requests for
 * the help screen are rehosted in a tab root activity chosen from login state and a stored
 * setting, with the fragment shown after a short delay. Back-navigation hints are mapped to
 * activity or fragment back-stack operations in ChangePresentation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Support.V4.App;
using Android.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Support.CustomTabs;
using Android.Net;
using Android.Support.V4.Content;
using ZentaNo.ViewModels;
using ZentaNo.Navigation;
using Android.Content;
using ZentaNo.Helpers;
using System.Threading.Tasks;
using ZentaNo.Droid.ModalPopups;

namespace ZentaNo.Droid.Presenter
{
    /// <summary>
    /// Subclasses the fragments presenter so ShowActivity, CreateIntentForRequest and
    /// ChangePresentation can be overridden while fragment hosting stays with the base class.
    /// </summary>
    public class PrirodexPresenter : MvxFragmentsPresenter
    {
        /// <summary>
        /// Cached on the first read of SettingsManager and null until then.
        /// </summary>
        Managers.ISettingsManager _settingsManager;
        /// <summary>
        /// Set once by the constructor; when false, the single-request interceptor also turns a
        /// further group of view models into popups instead of screens.
        /// </summary>
        bool _isMobile;

        /// <summary>
        /// Resolved on every read, so code that finishes an activity and reads this again later can
        /// get a different activity.
        /// </summary>
        protected Activity TopActivity
        {
            get
            {
                return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            }
        }

        /// <summary>
        /// Resolved from the container on each read; the popup helpers use it to build view models
        /// for requests that never get their own activity.
        /// </summary>
        protected IMvxViewModelLoader MvxViewModelLoader
        {
            get
            {
                return Mvx.Resolve<IMvxViewModelLoader>();
            }
        }

        /// <summary>
        /// Resolves the settings manager from the container on first access and reuses the cached
        /// instance afterwards.
        /// </summary>
        protected Managers.ISettingsManager SettingsManager
        {
            get
            {
                return (_settingsManager) ?? (_settingsManager = Mvx.Resolve<Managers.ISettingsManager>());
            }
        }

        /// <summary>
        /// The view assemblies go to the base presenter for view lookup; isMobile fixes, for the
        /// presenter's lifetime, which requests become popups.
        /// </summary>
        public PrirodexPresenter(IEnumerable<Assembly> AndroidViewAssemblies, bool isMobile) : base(AndroidViewAssemblies)
        {
            _isMobile = isMobile;
        }

        /// <summary>
        /// Intercept order matters: the two-request overload runs first, so a redirected container
        /// host wins over any popup mapping. The single-request overload then checks the fragment
        /// request when there is one, otherwise the activity request. For example, a request whose
        /// fragment request carries "nav:redVoc" is shown in the generic container and nothing else
        /// runs.
        /// </summary>
        protected override void ShowActivity(MvxViewModelRequest request, MvxViewModelRequest fragmentRequest = null)
        {
            var intercepted = InterceptPresenter(request, fragmentRequest);
            if (!intercepted)
            {
                if (fragmentRequest != null)
                {
                    intercepted = InterceptPresenter(fragmentRequest);
                }
                else
                {
                    intercepted = InterceptPresenter(request);
                }
            }

            if (!intercepted)
            {
                // A null fragment request passes a null type, which never matches, so plain
                // activity requests go straight to the base call below.
                if (CheckGoBackToGlobalNav(fragmentRequest?.ViewModelType))
                {
                    // Picks the tab root activity that will host the help fragment. Logged-in tabs
                    // are checked first, then the ONNET tabs when that setting is on; otherwise
                    // the logged-out tabs are used.
                    if (Utilities.IsLoggedIn())
                    {
                        request.ViewModelType = typeof(LoggedInTabViewModel);
                    }
                    else if (SettingsManager.GetONNET())
                    {
                        request.ViewModelType = typeof(ONNETTabViewModel);
                    }
                    else
                    {
                        request.ViewModelType = typeof(LoggedOutTabViewModel);
                    }

                    // The task is not awaited, so the activity starts immediately and the fragment
                    // is shown about 300 ms later, giving the new activity time to come up first.
                    // The base call gets no fragment request, so it does not try to place the
                    // fragment itself.
                    PauseAndExecuteAsync(() => ShowFragment(fragmentRequest), 300);
                    base.ShowActivity(request, null);
                    return;
                }

                base.ShowActivity(request, fragmentRequest);
            }
        }

        /// <summary>
        /// Adds NewTask and ClearTask so the new activity replaces the whole task back stack.
        /// Logged-in tabs always clear it. Logged-out tabs clear it unless the current activity is
        /// one of the four ONNET tab or command centre container activity types, in which case the
        /// existing stack is kept.
        /// </summary>
        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);

            if (request.ViewModelType == typeof(LoggedInTabViewModel) ||
                (request.ViewModelType == typeof(LoggedOutTabViewModel) &&
                (Activity.GetType() != typeof(Views.ONNETTabActivityTablet) &&
                 Activity.GetType() != typeof(Views.ONNETTabActivity) &&
                 Activity.GetType() != typeof(Views.CommandCentreContainerActivityTablet) &&
                 Activity.GetType() != typeof(Views.CommandCentreContainerActivity))))
            {
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            }

            return intent;
        }

        /// <summary>
        /// Only the three handled BackType values return early; any other BackType, and every hint
        /// that is not a BackPresentationHint, is passed on to the base presenter.
        /// </summary>
        public override void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is BackPresentationHint)
            {
                var backType = (hint as BackPresentationHint).BackType;
                switch (backType)
                {
                    case BackNavigation.Back:
                        // Acts as if the user pressed back on the top activity, so fragment pops
                        // and activity closing follow that activity's normal back handling.
                        TopActivity.OnBackPressed();
                        return;
                    case BackNavigation.ActivityBack:
                        TopActivity.Finish();
                        return;
                    case BackNavigation.ReturnToRoot:
                        // Clears the fragment back stack of the presenter's current activity
                        // rather than finishing it.
                        PopToRoot();
                        return;
                }
            }

            base.ChangePresentation(hint);
        }

        /// <summary>
        /// Checks the fragment request's presentation values; the key only needs to be present and
        /// its value is ignored. On a match the activity type is overwritten with the generic
        /// container, and the base presenter shows both requests so the fragment lands inside that
        /// container.
        /// </summary>
        bool InterceptPresenter(MvxViewModelRequest request, MvxViewModelRequest fragmentRequest)
        {
            if (fragmentRequest?.PresentationValues?.ContainsKey("nav:redVoc") == true)
            {
                // Mutates the caller's request object, so the changed type is what the base
                // presenter sees.
                request.ViewModelType = typeof(GenericContainerViewModel);
                base.ShowActivity(request, fragmentRequest);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests the view model type in a fixed order and returns true at the first match, which
        /// stops ShowActivity from navigating. Entries guarded by !_isMobile become popups only
        /// when _isMobile is false; when it is true they return false here and are navigated to as
        /// ordinary screens.
        /// </summary>
        bool InterceptPresenter(MvxViewModelRequest request)
        {
            if (request.ViewModelType == typeof(LogAnIssueFailModalViewModel))
            {
                ShowLogAnIssueFailModalPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(IssueLoggedModalViewModel))
            {
                ShowIssueLoggedModalPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(LinkAccountItemViewModel))
            {
                ShowNotMyAccountModalPopup(request);
                return true;
            }
            // Web view requests open no in-app screen; the URL is handed to a Custom Tab instead.
            if (request.ViewModelType == typeof(GenericWebViewViewModel))
            {
                ShowChromeCustomTab(request);
                return true;
            }
            if (request.ViewModelType == typeof(ForgottenCredentialsSentViewModel))
            {
                ShowForgottenCredentialsSent(request);
                return true;
            }
            if (request.ViewModelType == typeof(ForgotPasswordStep4ViewModel))
            {
                ShowForgottenPassword(request);
                return true;
            }
            if (request.ViewModelType == typeof(DisputeLoggedViewModel))
            {
                ShowDisputeLogged(request);
                return true;
            }
            if (request.ViewModelType == typeof(EmailBillFinalViewModel))
            {
                ShowEmailFinalLogged(request);
                return true;
            }
            if (request.ViewModelType == typeof(TrackingItemDetailViewModel))
            {
                ShowTrackDetailPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(HowDoIPayViewModel) && (!_isMobile))
            {
                ShowHowDoIPayPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(PaymentWebViewViewModel) && (!_isMobile))
            {
                ShowPaymentWebViewPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(AccountLockedViewModel))
            {
                ShowAccountLockedModalPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(PaymentHistoryDetailsViewModel) && (!_isMobile))
            {
                ShowPaymentInvoiceModalPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(AppointmentRescheduleSuccessViewModel) && (!_isMobile))
            {
                ShowAppointmentRescheduleSuccessPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(AppointmentCancelConfirmViewModel) && (!_isMobile))
            {
                ShowAppointmentCancelPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(ConfirmBundleViewModel) && (!_isMobile))
            {
                ShowConfirmBundlePopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(PayBillFinalViewModel) && (!_isMobile))
            {
                ShowPayBillFinalPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(RedeemVoucherSuccessViewModel) && (!_isMobile))
            {
                ShowRedeemVoucherSuccessPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(SetSpendLimitConfirmViewModel) && (!_isMobile))
            {
                ShowSetSpendLimitConfirmPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(SetSpendLimitSuccessViewModel) && (!_isMobile))
            {
                ShowSetSpendLimitSuccessPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(TransferAirtimeSuccessViewModel) && (!_isMobile))
            {
                ShowTransferAirtimeSuccesPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(TransferAirtimeFailureViewModel) && (!_isMobile))
            {
                ShowTransferAirtimeFailurePopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(TransferDataSuccessViewModel) && (!_isMobile))
            {
                ShowTransferDataSuccesPopup(request);
                return true;
            }
            if (request.ViewModelType == typeof(MoveLineStep4ViewModel) && (!_isMobile))
            {
                ShowMoveLineSuccesFailurePopup(request);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like the other popup helpers, loads the view model with no saved state, casts it to the
        /// expected type and shows the popup over whichever activity is on top at that moment.
        /// </summary>
        void ShowMoveLineSuccesFailurePopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as MoveLineStep4ViewModel;
            var popup = new MoveLinePopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowTransferAirtimeSuccesPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as TransferAirtimeSuccessViewModel;
            var popup = new TransferAirtimeSuccesPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowTransferAirtimeFailurePopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as TransferAirtimeFailureViewModel;
            var popup = new TransferAirtimeFailurePopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowTransferDataSuccesPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as TransferDataSuccessViewModel;
            var popup = new TransferDataSuccesPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowSetSpendLimitConfirmPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as SetSpendLimitConfirmViewModel;
            var popup = new SetSpendLimitConfirmPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowSetSpendLimitSuccessPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as SetSpendLimitSuccessViewModel;
            var popup = new SetSpendLimitSuccessPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowRedeemVoucherSuccessPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as RedeemVoucherSuccessViewModel;
            var popup = new RedeemVoucherSuccessPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowPayBillFinalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as PayBillFinalViewModel;
            var popup = new PayBillFinalPopUp(TopActivity, viewModel);
            popup.Show();
        }

        void ShowConfirmBundlePopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as ConfirmBundleViewModel;
            var popup = new ConfirmBundlePopUp(TopActivity, viewModel);
            popup.Show();
        }

        void ShowAppointmentCancelPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as AppointmentCancelConfirmViewModel;
            var popup = new AppointmentCancelPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowAppointmentRescheduleSuccessPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as AppointmentRescheduleSuccessViewModel;
            var popup = new AppointmentRescheduleSuccessPopup(TopActivity, viewModel);
            popup.Show();
        }

        /// <summary>
        /// Uses the tablet payment popup view, reached only when _isMobile is false.
        /// </summary>
        void ShowPaymentWebViewPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as PaymentWebViewViewModel;
            var popup = new Views.PaymentWebViewPopupTablet(TopActivity, viewModel);
            popup.Show();
        }

        void ShowHowDoIPayPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as HowDoIPayViewModel;
            var popup = new ModalPopups.HowDoIPayPopup(TopActivity, viewModel);
            popup.Show();
        }
        void ShowTrackDetailPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as TrackingItemDetailViewModel;
            var popup = new ModalPopups.TrackingItemDetailPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowEmailFinalLogged(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as EmailBillFinalViewModel;
            var popup = new ModalPopups.EmailBillFinalPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowDisputeLogged(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as DisputeLoggedViewModel;
            var popup = new ModalPopups.DisputeLoggedPopup(TopActivity, viewModel);
            popup.Show();
        }

        void ShowNotMyAccountModalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as LinkAccountItemViewModel;
            var popup = new ModalPopups.NotMyAccountModalPopup(TopActivity, viewModel);
            popup.Show();
        }

        /// <summary>
        /// Both branches share the loaded view model. When _isMobile is true, a generic two-button
        /// popup is built with fixed text and bound to TalkToUsCommand by name.
        /// </summary>
        void ShowLogAnIssueFailModalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as LogAnIssueFailModalViewModel;
            if (!_isMobile)
            {
                var popup = new ModalPopups.LogAnIssueFailModalPopup(TopActivity, viewModel);
                popup.Show();
            }
            else
            {
                var popup = new ModalPopups.GenericModalTwoButtonPopup(
                    TopActivity,
                    viewModel,
                    true,
                    "Oh no!",
                    "Please check if you have any outstanding bills. View the 'My Bill' section or contact us to find out more.",
                    "Talk to us",
                    "Close",
                    nameof(viewModel.TalkToUsCommand),
                    null,
                    "mybill_smiley_unhappy",
                    false);
                popup.Show();
            }

        }

        /// <summary>
        /// The generic two-button popup binds its first button to UnlockCommand through nameof, so
        /// renaming the command keeps the binding in step.
        /// </summary>
        void ShowAccountLockedModalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as AccountLockedViewModel;
            var popup = new ModalPopups.GenericModalTwoButtonPopup(
                TopActivity,
                viewModel,
                false,
                "Forgot your password?",
                "Due to 3 unsuccessful login attempts, we have locked your Prirodex account.",
                "Unlock",
                "Close",
                nameof(viewModel.UnlockCommand),
                "",
                "",
                false);
            popup.Show();
        }

        void ShowPaymentInvoiceModalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as PaymentHistoryDetailsViewModel;
            var popup = new ModalPopups.PaymentHistoryInvoicePopup(TopActivity, viewModel);
            popup.Show();
        }

        /// <summary>
        /// Declared async void so ShowActivity returns at once while the steps below continue after
        /// the delay.
        /// </summary>
        async void ShowForgottenCredentialsSent(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as ForgottenCredentialsSentViewModel;

            // The message is read from the view model before the current activity is finished
            // below.
            string message = string.Copy(viewModel.SuccessMessage);


            // Finishes the screen on top, then waits 200 ms. TopActivity is resolved again on the
            // next access, so the popup attaches to the activity left on top.
            TopActivity.Finish();
            await Task.Delay(200);
            // Shown with fixed title and button text; the message copied above is the body.
            var popup = new ModalPopups.GenericModalPopup(TopActivity,
                "Credentials Sent!",
                message,
                "Continue",
                -1, 200);
            popup.Show();
        }

        void ShowForgottenPassword(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as ForgotPasswordStep4ViewModel;
            var popup = new ModalPopups.GenericModalPopup(TopActivity,
                "Password Reset!",
                "Your password has been successfully reset",
                "Continue",
                -1, 200);

            // Dismissing the popup in any way runs LoginCommand, so the flow moves on to login
            // once the user closes the confirmation.
            popup.DismissEvent += (s, de) => viewModel.LoginCommand.Execute(null);

            popup.Show();
        }

        void ShowIssueLoggedModalPopup(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as IssueLoggedModalViewModel;
            // Same split as the log-an-issue failure: a dedicated popup when _isMobile is false,
            // otherwise a generic two-button popup wired to TrackCommand and CloseCommand by name.
            if (!_isMobile)
            {
                var popup = new ModalPopups.IssueLoggedModalPopup(TopActivity, viewModel);
                popup.Show();
            }
            else
            {
                var popup = new ModalPopups.GenericModalTwoButtonPopup(
                    TopActivity,
                    viewModel,
                    false,
                    "Issue Logged",
                    "Your issue has been logged. You will receive an SMS with more info shortly.",
                    "Track",
                    "Close",
                    nameof(viewModel.TrackCommand),
                    nameof(viewModel.CloseCommand),
                    "log_fault.gif",
                    true);
                popup.Show();
            }
        }

        void ShowChromeCustomTab(MvxViewModelRequest request)
        {
            var viewModel = MvxViewModelLoader.LoadViewModel(request, null) as GenericWebViewViewModel;

            var builder = new CustomTabsIntent.Builder();
            // The toolbar colour comes from an app colour resource, using the top activity as the
            // context.
            builder.SetToolbarColor(ContextCompat.GetColor(TopActivity, Resource.Color.tel_prirodex_red));
            CustomTabsIntent customTabsIntent = builder.Build();
            // The URL passes through CreateWebiewFormatedUrl first, so the page is requested in
            // its webview format.
            customTabsIntent.LaunchUrl(TopActivity, Android.Net.Uri.Parse(CreateWebiewFormatedUrl(viewModel.WebViewUrl)));
        }

        /// <summary>
        /// Only GetHelpViewModel triggers the rehosting path in ShowActivity; a null type returns
        /// false.
        /// </summary>
        bool CheckGoBackToGlobalNav(Type viewModelType)
        {
            if (viewModelType == typeof(GetHelpViewModel))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Waits the given delay and then runs the action; an exception thrown by the action ends
        /// up in the returned task.
        /// </summary>
        async Task PauseAndExecuteAsync(Action action, int timeoutInMilliseconds)
        {
            await Task.Delay(timeoutInMilliseconds);
            action();
        }

        /// <summary>
        /// Calls PopBackStack once per entry counted in the support fragment manager, so the
        /// activity goes back to its root content. Requires the presenter's current Activity to be
        /// a FragmentActivity.
        /// </summary>
        void PopToRoot()
        {
            var act = Activity as FragmentActivity;
            for (int x = 0; x < act.SupportFragmentManager.BackStackEntryCount; x++)
            {
                act.SupportFragmentManager.PopBackStack();
            }
        }

        /// <summary>
        /// The check lowercases the URL, so "Page?FORMAT=WEBVIEW" is returned unchanged, while
        /// "page" becomes "page?format=webview".
        /// </summary>
        private string CreateWebiewFormatedUrl(string url)
        {
            if (url.ToLower().Contains("?format=webview"))
                return url;
            else return url + "?format=webview";
        }
    }
}
