/*
 * Drives the first step of emailing an invoice: it loads the account's invoices into a dropdown,
 * preselects one, fills in the email address from the stored profile, and on confirmation opens
 * the OTP screen for the chosen document. Init receives a JSON-encoded month, and Start then loads
 * the list in the background; that month decides which invoice is preselected once the list
 * arrives. EmailBillCommand runs the rules from ConfigureValidation on the address and the
 * selection before navigating.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Platform;
using MvvmCross.Core.Navigation;
using System.Threading.Tasks;
using MvvmValidation;
using MvvmCross.Core.ViewModels;
using static System.Linq.Expressions.Expression;
using ZentaNo.Models;
using ZentaNo.Helpers;
using System.Linq;
using System.Collections.Generic;
using ZentaNo.Managers;
using ZentaNo.Exceptions;
using ZentaNo.Responses;
using Newtonsoft.Json;

namespace ZentaNo.ViewModels
{
    public class EmailBillViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Set by Init and read only for its Month when choosing the default invoice.
        /// </summary>
        private DateTime _selectedMonth;
        private string _emailAddress;
        private ObservableCollection<InvoiceDropDownItem> _invoices;
        private InvoiceDropDownItem _selectedInvoice;

        private IMvxCommand _closeCommand;
        private IMvxCommand _emailBillCommand;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Email My Invoice | Current Bill";
            }
        }

        protected IBillingManager BillingManager { get; }

        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }

            set
            {
                // The SetError call runs only when SetProperty reports an actual change, so
                // assigning the same address again does nothing.
                if (SetProperty(ref _emailAddress, value))
                {
                    this.SetError(() => EmailAddress, false);
                }

            }
        }

        public ObservableCollection<InvoiceDropDownItem> Invoices
        {
            get
            {
                return _invoices;
            }

            set
            {
                SetProperty(ref _invoices, value);
            }
        }

        public InvoiceDropDownItem SelectedInvoice
        {
            get
            {
                return _selectedInvoice;
            }

            set
            {
                SetProperty(ref _selectedInvoice, value);
            }
        }

        public EmailBillViewModel(IBillingManager billingManager)
        {
            Title = "Email My Invoice";
            BillingManager = billingManager;
        }

        public override void Start()
        {
            base.Start();

            // Not awaited; GetInvoicesAsync handles its own errors and IsBusy, and Invoices stays
            // null until it finishes.
            GetInvoicesAsync().ConfigureAwait(false);
        }

        public void Init(string selectedMonth)
        {
            // The month arrives as a JSON string because navigation parameters travel as strings;
            // text that is not a valid JSON date throws here.
            _selectedMonth = JsonConvert.DeserializeObject<DateTime>(selectedMonth);

            // Validation is suppressed while the address is filled in, so this assignment does not
            // show an error before the user has done anything.
            using (Validator.SuppressValidation())
            {
                var myProfile = SettingsManager.GetProfile();
                // With no stored profile the address starts empty, which the required rule rejects
                // when the user confirms.
                EmailAddress = myProfile == null ? "" : myProfile.UserName;
            }
        }

        private async Task GetInvoicesAsync()
        {
            try
            {
                IsBusy = true;

                // The invoice lookup needs the BAN from the current bill item, so the two calls
                // run one after the other; a failure in either leaves Invoices unchanged and goes
                // to the catch blocks.
                var myBillItemModel = await BillingManager.GetMyBillItemModelAsync();

                var results = await BillingManager.GetInvoicesAsync(myBillItemModel.BanNumber, nameof(EmailBillViewModel));

                Invoices = new ObservableCollection<InvoiceDropDownItem>(MapToDropDown(results));

                // Only the month is compared, not the year, and the first match in list order
                // wins; e.g. a selected month of March picks the first invoice whose period starts
                // in any March. With no match the first invoice is used, and an empty list leaves
                // SelectedInvoice null, which the required rule then rejects.
                SelectedInvoice = Invoices.FirstOrDefault(x => x.BillDate.Month == _selectedMonth.Month) ?? Invoices.FirstOrDefault();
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

        /// <summary>
        /// Builds one item per invoice in the order received, using its position as Id and the
        /// period start both as BillDate and, formatted as full month name and year in the current
        /// culture, as the title.
        /// </summary>
        IEnumerable<InvoiceDropDownItem> MapToDropDown(List<GetInvoiceResponse.Invoice> resultsInvoices)
        {
            return resultsInvoices
                .Select((x, index) =>
                {
                    return new InvoiceDropDownItem
                    {
                        Id = index,
                        Title = x.DocumentHeader.startPeriod.ToString("MMMM yyyy"),
                        BillDate = x.DocumentHeader.startPeriod,
                        DocumentId = x.DocumentHeader.documentID
                    };
                })
                .ToList();
        }

        protected override void ConfigureValidation()
        {
            // Both email rules share one message, so an empty address and a badly formed one look
            // the same to the user.
            Validator.AddRequiredRule(() => EmailAddress, "Is your email format correct?");
            Validator.AddRule(() => EmailAddress, () => RuleResult.Assert(EmailValidator.FormatIsValid(EmailAddress), "Is your email format correct?"));
            Validator.AddRequiredRule(() => SelectedInvoice, "No invoice selected.");
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxCommand(() => Close(this)));
            }
        }

        public IMvxCommand EmailBillCommand
        {
            get
            {
                return _emailBillCommand ?? (_emailBillCommand = new MvxCommand(() =>
                {
                    if (Validate())
                    {
                        // The member names docId, email and invoiceDate match the parameters of
                        // EmailBillOTPViewModel.Init, which is how MvvmCross hands the values
                        // over.
                        ShowViewModel<EmailBillOTPViewModel>(new { docId = SelectedInvoice.DocumentId, email = EmailAddress, invoiceDate = SelectedInvoice.BillDate });
                    }
                }));
            }
        }
    }
}
