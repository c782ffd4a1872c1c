/*
 * Redeems a voucher PIN against a mobile number and offers help routes around it.
 * RedeemVoucherCommand first runs the rules set up in ConfigureValidation, then calls the products
 * manager. On success it opens the success screen with the mobile number, and known exceptions map
 * to dedicated popups or the session-expiry command. Start sets CommandCentre from PlanNumber and
 * the login state. The three contact commands open either a web chat, the help list or the "Talk
 * To Us" help detail.
 */
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using System;
using System.Linq.Expressions;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class RedeemVoucherViewModel : MyProductsBaseViewModel
    {
        private string _mobileNumber;
        private string _voucherPIN;
        private bool _commandCenter;
        private IMvxAsyncCommand _redeemVoucherCommand;
        private IMvxCommand _chatToAgentCommand;
        private IMvxCommand _contactUsCommand;
        private IMvxCommand _contactUsTabletCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Redeem Voucher | Top Up"; }
        }

        protected IProductsManager ProductsManager { get; }

        public RedeemVoucherViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;
            Title = "Redeem Voucher";
        }

        public override void Start()
        {
            base.Start();
            // CommandCentre is false only when there is no plan number and the user is logged in;
            // a plan number or a logged-out user sets it true.
            if (string.IsNullOrEmpty(this.PlanNumber) && Utilities.IsLoggedIn())
            {
                CommandCentre = false;
            }
            else
            {
                CommandCentre = true;
            }
        }

        public String MobileNumber
        {
            get { return _mobileNumber; }
            set
            {
                // Only a real change (SetProperty returns true) calls SetError with false for this
                // field, so editing it resets its error state; VoucherPIN follows the same
                // pattern.
                if (SetProperty(ref _mobileNumber, value))
                    this.SetError(() => MobileNumber, false);
            }
        }

        public String VoucherPIN
        {
            get { return _voucherPIN; }
            set
            {
                if (SetProperty(ref _voucherPIN, value))
                    this.SetError(() => VoucherPIN, false);
            }
        }

        public bool CommandCentre
        {
            get { return _commandCenter; }
            set { SetProperty(ref _commandCenter, value); }
        }

        public IMvxAsyncCommand RedeemVoucherCommand
        {
            get
            {
                return _redeemVoucherCommand ?? (_redeemVoucherCommand = new MvxAsyncCommand(async () =>
                {
                    // When validation fails, the command returns without calling the manager or
                    // toggling IsBusy.
                    if (this.Validate())
                    {
                        try
                        {
                            IsBusy = true;
                            await ProductsManager.RedeemVoucherAsync(this.MobileNumber, this.VoucherPIN, nameof(RedeemVoucherViewModel));
                            // Navigation happens only after the redeem call succeeds; the number
                            // is passed as the mobileNumber navigation parameter.
                            ShowViewModel<RedeemVoucherSuccessViewModel>(new { mobileNumber = MobileNumber });
                        }
                        catch (NotConnectedException)
                        {
                            // Each specific exception gets its own handler ahead of the catch-all
                            // below, which sends anything else to the generic popup.
                            ShowNotConnectedModalPopup();
                        }
                        catch (NotLoggedInException)
                        {
                            LoginSessionExpiredCommand.Execute();
                        }
                        catch (System.Net.WebException)
                        {
                            PrirodexNotReachableModalPopup();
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
                }));
            }
        }

        public IMvxCommand ChatToAgentCommand
        {
            get
            {
                return _chatToAgentCommand ?? (_chatToAgentCommand = new MvxCommand(() =>
                {
                    // The anonymous object's properties become navigation parameters: the chat
                    // link, a plain pop on going back, its analytics title and back-style
                    // dismissal.
                    ShowViewModel<GenericWebViewViewModel>(new
                    {
                        webViewLink = WebViewLink.ChatToAgent,
                        goBack = GenericWebViewGoBack.JustPopMe,
                        analytics = WebViewLink.ChatToAgent.ToAnalyticsTitle(),
                        dismissType = DismissalType.Back
                    });
                }));
            }
        }

        public IMvxCommand ContactUsCommand
        {
            get
            {
                return _contactUsCommand ?? (_contactUsCommand = new MvxCommand(() =>
                {
                    ShowViewModel<GetHelpViewModel>();
                }));
            }
        }

        public IMvxCommand ContactUsTabletCommand
        {
            get
            {
                return _contactUsTabletCommand ?? (_contactUsTabletCommand = new MvxCommand(() =>
                {
                    // The tablet variant skips the help list and opens the "Talk To Us" detail
                    // directly.
                    ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us" });
                }));
            }
        }

        protected override void ConfigureValidation()
        {
            // MobileNumber gets two rules, required and a format check via MobileNumberValidator;
            // VoucherPIN is only required.
            Validator.AddRequiredRule(() => MobileNumber, "Mobile number can't be empty");
            Validator.AddRule(() => MobileNumber, () => RuleResult.Assert(MobileNumberValidator.FormatIsValid(MobileNumber), "Number format incorrect"));
            Validator.AddRequiredRule(() => VoucherPIN, "Voucher PIN can't be empty");
        }
    }
}
