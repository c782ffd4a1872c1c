/*
 * Drives the second step of linking an existing customer account. The user picks an account kind
 * from a fixed list, then enters an ID type and number, the numbers that kind needs, a friendly
 * name, and accepts the terms. ContinueCommand runs every rule added in ConfigureValidation; the
 * rules read SelectedAccount.Type at that moment, so only the fields the chosen kind needs are
 * required. On success it calls one of four IUserAccountManager link methods with the stored user
 * name, then goes to step 3 for the OTP mobile kind and to step 4 for the others. SelectedAccount
 * must be set before validation runs or ExampleFriendlyName is read, since both dereference it.
 */
namespace ZentaNo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Net;

    using MvvmCross.Core.ViewModels;

    using MvvmValidation;

    using ZentaNo.Enumerations;
    using ZentaNo.Exceptions;
    using ZentaNo.Helpers;
    using ZentaNo.Managers;
    using ZentaNo.Models;

    /// <summary>
    /// Holds the form state for one link attempt; validation rules and error handling come from
    /// BaseValidationViewModel.
    /// </summary>
    public class LinkAccountStep2ViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Supplied by the constructor and used only by ContinueCommand to send the link request.
        /// </summary>
        protected IUserAccountManager AccountManager;

        public LinkAccountStep2ViewModel(IUserAccountManager accountManager)
            : base()
        {
            this.AccountManager = accountManager;
            this.Title = "Link Accounts";
        }

        /// <summary>
        /// Fixed screen name reported to analytics for this step, independent of the account kind
        /// chosen.
        /// </summary>
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Account Validation | Existing Customer Step 2";
            }
        }

        public List<AccountModel> Accounts
        {
            get
            {
                // A new list is built on every read, so instances from two reads are distinct
                // objects.
                var results = new List<AccountModel>();

                // Type is what the validation rules and ContinueCommand switch on; Title is
                // display text and Tag is not read in this class.
                results.Add(new AccountModel { Id = 2, Title = "Mobile (with OTP)", Tag = "Mobile", Type = AccountType.Mobile });
                results.Add(new AccountModel { Id = 3, Title = "Mobile (with account number)", Tag = "FixedLineAndMobile", Type = AccountType.FixedLineAndMobile });
                results.Add(new AccountModel { Id = 4, Title = "Home", Tag = "FixedLine", Type = AccountType.FixedLine });
                results.Add(new AccountModel { Id = 5, Title = "Business", Tag = "Business", Type = AccountType.Business });

                return results;
            }
        }

        private bool _termsAndConditions;
        public bool TermsAndConditions
        {
            get
            {
                return _termsAndConditions;
            }
            set
            {
                // SetProperty returns true only when the value actually changed, so re-setting the
                // same value leaves any error in place.
                if (SetProperty(ref _termsAndConditions, value))
                {
                    // disables the previous set error message "You need to accept the Terms and Conditions" when the user checks the accept box.
                    this.SetError(() => this.TermsAndConditions, false);
                }
            }
        }

        private AccountModel _selectedAccount;

        public AccountModel SelectedAccount
        {
            get
            {
                return _selectedAccount;
            }
            set
            {
                // The remaining steps run even when the value is unchanged, because they are
                // outside any SetProperty check.
                SetProperty(ref _selectedAccount, value);
                // The example text depends on the selected kind, so the view is told to re-read
                // it.
                this.RaisePropertyChanged(() => ExampleFriendlyName);
                // All errors are wiped because the set of required fields changes with the account
                // kind, and stale messages for fields no longer needed would otherwise remain.
                ClearErrors();
            }
        }

        private string _mobileNumber;
        public string MobileNumber
        {
            get
            {
                return _mobileNumber;
            }
            set
            {
                if (SetProperty(ref _mobileNumber, value))
                {
                    // disables the previous set error message "Mobile Number can't be empty" when changing the MobileNumber.
                    this.SetError(() => this.MobileNumber, false);
                }
            }
        }

        private string _accountNumber;
        public string AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                if (SetProperty(ref _accountNumber, value))
                {
                    // disables the previous set error message "Prirodex Account Number can't be empty" when changing the AccountNumber.
                    this.SetError(() => this.AccountNumber, false);
                }
            }
        }

        private string _landlineNumber;
        public string LandlineNumber
        {
            get
            {
                return _landlineNumber;
            }
            set
            {
                if (SetProperty(ref _landlineNumber, value))
                {
                    // disables the previous set error message "Landline Number can't be empty" when changing the LandlineNumber.
                    this.SetError(() => this.LandlineNumber, false);
                }
            }
        }

        private string _businessRegNumber;
        public string BusinessRegNumber
        {
            get
            {
                return _businessRegNumber;
            }
            set
            {
                if (SetProperty(ref _businessRegNumber, value))
                {
                    // disables the previous set error message "Business Registration Number can't be empty" when changing the BusinessRegNumber.
                    this.SetError(() => this.BusinessRegNumber, false);
                }
            }
        }

        /// <summary>
        /// Each Tag must stay equal to the strings compared in the IdPassportNumber rule and is
        /// sent as the ID type to the account manager.
        /// </summary>
        public List<DropDownItem> IdTypes
        {
            get
            {
                var results = new List<DropDownItem>();

                results.Add(new DropDownItem { Id = 2, Title = "South African ID Number", Tag = "SA ID" });
                results.Add(new DropDownItem { Id = 3, Title = "Passport Number", Tag = "Passport" });
                results.Add(new DropDownItem { Id = 4, Title = "Refugee number", Tag = "Refugee" });

                return results;
            }
        }

        private DropDownItem _selectedIdType;
        public DropDownItem SelectedIdType
        {
            get
            {
                return _selectedIdType;
            }
            set
            {
                if (SetProperty(ref _selectedIdType, value))
                {
                    // Unlike the text fields, choosing an ID type validates it at once instead of
                    // only clearing its error.
                    Validate(() => this.SelectedIdType);
                }
            }
        }

        private string _idPassportNumber;
        public string IdPassportNumber
        {
            get
            {
                return _idPassportNumber;
            }
            set
            {
                if (SetProperty(ref _idPassportNumber, value))
                {
                    // disables the previous set error message "This is not a valid ID/Passport/Refugee number" when changing the IdPassportNumber.
                    this.SetError(() => this.IdPassportNumber, false);
                }
            }
        }

        private string _friendlyName;
        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
            set
            {
                // Unlike the other inputs, changing this value does not clear an earlier "Friendly
                // Name can't be empty" error.
                SetProperty(ref _friendlyName, value);
            }
        }

        public string ExampleFriendlyName
        {
            get
            {
                // Both mobile kinds share the same example; None and any unlisted type give an
                // empty string.
                switch (SelectedAccount.Type)
                {
                    case AccountType.Business:
                        return "E.G. “OFFICE BLOCK A”";
                    case AccountType.FixedLine:
                        return "E.G. “MOM’S HOUSE”";
                    case AccountType.FixedLineAndMobile:
                        return "E.G. “MY APARTMENT”";
                    case AccountType.Mobile:
                        return "E.G. “MY APARTMENT”";
                    case AccountType.None:
                        return "";
                    default:
                        return "";
                }
            }
        }

        private IMvxAsyncCommand _continueCommand;
        public IMvxAsyncCommand ContinueCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return _continueCommand ?? (_continueCommand = new MvxAsyncCommand(async () =>
                {
                    // Validate runs every rule; if any fails nothing is sent and the errors are
                    // shown against their fields.
                    if (Validate())
                    {
                        try
                        {
                            // Set inside the try so the finally block clears it whether the call
                            // succeeds, throws, or no case matches.
                            IsBusy = true;

                            // A type with no case here, such as None, sends nothing and stays on
                            // this page. Argument order differs per method: FixedLine passes
                            // landline before account number, and FixedLineAndMobile passes mobile
                            // before account number, so each call must match its manager
                            // signature.
                            switch (SelectedAccount.Type)
                            {
                                case AccountType.Mobile:
                                    await AccountManager.LinkAccountMobileOTPAsync(SettingsManager.GetUserName(), SelectedIdType.Tag, IdPassportNumber, MobileNumber, FriendlyName, nameof(LinkAccountStep2ViewModel));
                                    // Only the OTP mobile kind goes to step 3; the anonymous
                                    // object's property names become its navigation parameters, so
                                    // renaming them breaks the hand-off.
                                    ShowViewModel<LinkAccountStep3ViewModel>(new { associationIdType = SelectedIdType.Tag, associationId = IdPassportNumber,  friendlyName = FriendlyName,  msisdn = MobileNumber});
                                    break;
                                case AccountType.Business:
                                    await AccountManager.LinkAccountBusinessFixedLineAsync(SettingsManager.GetUserName(), SelectedIdType.Tag, IdPassportNumber, AccountNumber, LandlineNumber, BusinessRegNumber, FriendlyName, nameof(LinkAccountStep2ViewModel));
                                    ShowViewModel<LinkAccountStep4ViewModel>();
                                    break;
                                case AccountType.FixedLine:
                                    await AccountManager.LinkAccountFixedLineAsync(SettingsManager.GetUserName(), SelectedIdType.Tag, IdPassportNumber, LandlineNumber, AccountNumber, FriendlyName, nameof(LinkAccountStep2ViewModel));
                                    ShowViewModel<LinkAccountStep4ViewModel>();
                                    break;
                                case AccountType.FixedLineAndMobile:
                                    await AccountManager.LinkAccountMobileAsync(SettingsManager.GetUserName(), SelectedIdType.Tag, IdPassportNumber, MobileNumber, AccountNumber, FriendlyName, nameof(LinkAccountStep2ViewModel));
                                    ShowViewModel<LinkAccountStep4ViewModel>();
                                    break;
                            }
                        }
                        catch (NotConnectedException ex)
                        {
                            // The catches are ordered from specific to general, so these
                            // exceptions never fall through to the generic popup.
                            ShowNotConnectedModalPopup();
                        }
                        catch (NotLoggedInException ex)
                        {
                            // An expired session routes the user back through the login flow
                            // instead of showing an error.
                            this.LoginSessionExpiredCommand.Execute();
                        }
                        catch (WebException ex)
                        {
                            // Any WebException from the link call is reported as the service being
                            // unreachable.
                            PrirodexNotReachableModalPopup();
                        }
                        catch (Exception ex)
                        {
                            // Every other failure is shown with the generic popup, which receives
                            // the exception.
                            ShowGenericErrorModalPopup(ex, null);
                        }
                        finally
                        {
                            // Always runs, so the busy indicator cannot stay on after an error.
                            IsBusy = false;
                        }
                    }
                }));
            }
        }

        private IMvxCommand _showTsAndCsCommand;
        public IMvxCommand ShowTsAndCsCommand
        {
            get
            {
                return _showTsAndCsCommand ?? (_showTsAndCsCommand = new MvxCommand(() =>
                {
                    // Shows the terms in their own view model, whereas OpenTAndCCommand loads them
                    // in the generic web view.
                    this.ShowViewModel<TermsAndConditionsViewModel>();
                }));
            }
        }

        private IMvxCommand _openTAndCCommand;
        public IMvxCommand OpenTAndCCommand
        {
            get
            {
                return _openTAndCCommand ?? (_openTAndCCommand = new MvxCommand(() =>
                {
                    // The web view pops itself on back, and its title comes from the same link
                    // value used for analytics.
                    this.ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.TermsAndConditions, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.TermsAndConditions.ToAnalyticsTitle(), dismissalType = DismissalType.Back });
                }));
            }
        }

        private IMvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand =
                    new MvxCommand(() =>
                        {
                            // Closes this view model through MvvmCross navigation.
                            this.Close(this);
                        }));
            }
        }

        /// <summary>
        /// Rules are registered once, but each lambda reads current property values when Validate
        /// runs, so the order of user input does not matter.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => this.MobileNumber, () =>
            {
                // Mobile number is needed only for the two mobile kinds; for Home and Business an
                // empty value passes.
                if (this.SelectedAccount.Type == AccountType.Mobile || this.SelectedAccount.Type == AccountType.FixedLineAndMobile)
                {
                    if (String.IsNullOrWhiteSpace(MobileNumber))
                    {
                        return MvvmValidation.RuleResult.Invalid("Mobile Number can't be empty");
                    }
                }

                return MvvmValidation.RuleResult.Valid();
            });

            // This required rule reports a missing ID type, which is why the later ID rules treat
            // a null type as valid.
            this.Validator.AddRequiredRule(() => this.SelectedIdType, "What's your ID type?");

            // Rules added for the same property all run, so a blank number can show this message
            // and the format message together.
            this.Validator.AddRequiredRule(() => this.IdPassportNumber, "ID/Passport Number can't be empty");

            Validator.AddRule(() => this.IdPassportNumber, () =>
            {
                // Passes when no type is selected, when the tag is "SA ID" and SAIDValidator
                // accepts the number, when the tag is "Passport" or "Refugee" and the number is
                // not blank, or when the tag is empty. For example, tag "Passport" with "   "
                // fails, and any tag outside these values always fails.
                return MvvmValidation.RuleResult.Assert(this.SelectedIdType == null || (this.SelectedIdType.Tag == "SA ID" && ZentaNo.Helpers.SAIDValidator.IsValid(this.IdPassportNumber)) || (this.SelectedIdType.Tag == "Passport" && !string.IsNullOrWhiteSpace(this.IdPassportNumber)) || (this.SelectedIdType.Tag == "Refugee" && !string.IsNullOrWhiteSpace(this.IdPassportNumber)) || this.SelectedIdType.Tag == string.Empty, "This is not a valid ID/Passport/Refugee number");
            });

            Validator.AddRule(() => this.IdPassportNumber, () =>
            {
                // Fails only for a selected type whose Tag is empty; none of the three IdTypes
                // entries has one.
                return MvvmValidation.RuleResult.Assert(this.SelectedIdType == null || this.SelectedIdType.Tag != string.Empty, "Please select a ID/Passport type");
            });

            Validator.AddRule(() => this.LandlineNumber, () =>
            {
                // Landline is required for Home and Business, not for either mobile kind.
                if (this.SelectedAccount.Type == AccountType.Business || this.SelectedAccount.Type == AccountType.FixedLine)
                {
                    if (String.IsNullOrWhiteSpace(LandlineNumber))
                    {
                        return MvvmValidation.RuleResult.Invalid("Landline Number can't be empty");
                    }
                }

                return MvvmValidation.RuleResult.Valid();
            });

            Validator.AddRule(() => this.BusinessRegNumber, () =>
            {
                // The registration number applies only to Business; every other kind passes
                // regardless of its value.
                if (this.SelectedAccount.Type == AccountType.Business && string.IsNullOrWhiteSpace(this.BusinessRegNumber))
                {
                    return MvvmValidation.RuleResult.Invalid("Business Registration Number can't be empty");
                }

                return MvvmValidation.RuleResult.Valid();
            });

            Validator.AddRule(() => this.AccountNumber, () =>
            {
                // Every kind except the OTP mobile kind needs an account number, matching the link
                // methods that take one.
                if (this.SelectedAccount.Type == AccountType.Business || this.SelectedAccount.Type == AccountType.FixedLine || this.SelectedAccount.Type == AccountType.FixedLineAndMobile)
                {
                    if (String.IsNullOrWhiteSpace(AccountNumber))
                    {
                        return MvvmValidation.RuleResult.Invalid("Prirodex Account Number can't be empty");
                    }
                }

                return MvvmValidation.RuleResult.Valid();
            });

            // Uses IsNullOrEmpty, so a name of only spaces passes, unlike the other text fields,
            // which use IsNullOrWhiteSpace.
            this.Validator.AddRule(() => this.FriendlyName,
               () => (!string.IsNullOrEmpty(FriendlyName)) ? RuleResult.Valid() : RuleResult.Invalid("Friendly Name can't be empty"));

            // The box must be ticked; its setter clears this message once the value changes.
            this.Validator.AddRule(() => this.TermsAndConditions, () => RuleResult.Assert(this.TermsAndConditions, "You need to accept the Terms and Conditions"));
        }
    }
}
