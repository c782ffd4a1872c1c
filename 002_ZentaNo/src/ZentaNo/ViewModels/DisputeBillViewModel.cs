/*
 * A view model for filing a billing dispute. Init deserializes a financial account passed as JSON
 * and fills the account fields. It then builds drop-down lists of service numbers, taken from
 * associated services with a matching account number, and of invoices, taken from the account's
 * summaries. Picking an invoice copies its formatted opening balance into Amount. DisputeCommand
 * checks the rules from ConfigureValidation, finds the associated account by BA number and,
 * depending on its source, creates either a ticket or a billing-dispute case before navigating to
 * DisputeLoggedViewModel with the returned number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using ZentaNo.Models;
using ZentaNo.Managers;
using MvvmValidation;

using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Responses;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
	public class DisputeBillViewModel : BaseValidationViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Dispute Bill | Current Bill"; }
		}

		protected ICaseManager CaseManager { get; }

		protected IUserAccountManager UserAccountManager { get; }

		/// <summary>
		/// Only stores the managers and sets the title; the lists and account fields stay empty
		/// until Init runs.
		/// </summary>
		public DisputeBillViewModel(ICaseManager caseManager, IUserAccountManager userAccountManager)
		{
			Title = "Dispute Bill";
			CaseManager = caseManager;
            UserAccountManager = userAccountManager;
		}

        /// <summary>
        /// Set in Init and used by DisputeCommand to pick the associated account; if Init fails
        /// before this point it stays null.
        /// </summary>
        private string _baNumber;
		private string _serviceNumber;
		/// <summary>
		/// Being async void, the caller cannot await it, so ServiceNumbers and Invoices remain null
		/// until the awaited service lookup finishes; every exception is handled inside.
		/// </summary>
		public async void Init(string financialAccountStr)
        {
          try
          {
            // A null deserialization result leaves AccountName, ServiceNumber and _baNumber null
            // through the null-conditional accesses.
            var financialAccount = JsonConvert.DeserializeObject<FinancialAccount>(financialAccountStr);
            AccountName = financialAccount?.AccountNumber;
            ServiceNumber = financialAccount?.ServiceId;
			_baNumber = financialAccount?.BaNumber;

            var associatedServices = await UserAccountManager.GetAssociatedServicesAsync(nameof(DisputeBillViewModel), "Init");
            // Counts only matching services, so Ids run 0, 1, 2 in the order matches appear.
            var serviceNumbersIndex = 0;
            var serviceNumbers = new List<DropDownItem>();
            foreach (var associatedService in associatedServices)
            {
                // Services without an account number are skipped, and a null AccountName matches
                // nothing.
                if(associatedService.AccountNumber != null && associatedService.AccountNumber.Equals(AccountName))
                {
                    serviceNumbers.Add(new DropDownItem
                    {
                        Title = associatedService.ServiceNumber,
                        Id = serviceNumbersIndex++
                    });
                }
            }

            // Distinct relies on DropDownItem's equality; the loop itself does not drop services
            // sharing a ServiceNumber.
            ServiceNumbers = new ObservableCollection<DropDownItem>(serviceNumbers.Distinct());

			// A null or empty summary list yields an empty collection rather than null, so bound
			// pickers always get a list.
			if (financialAccount?.AccountSummaries != null && financialAccount?.AccountSummaries.Count > 0)
			{
				var invoicesIndex = 0;
				List<DropDownItem> invoices = new List<DropDownItem>();
				foreach (AccountSummary invoice in financialAccount.AccountSummaries)
				{
					if (invoices.Count(x => x.Title == invoice.InvoiceNumber) == 0)
					{
						// For a March bill numbered 123 the title is "Mar - 123", with the month
						// abbreviated in the current culture; an opening balance of 1234.567
						// becomes the Tag "1234.57", and 0.5 becomes "0.50".
						invoices.Add(new DropDownItem()
						{
							Title = invoice.BillMonth.ToString("MMM") + " - " + invoice.InvoiceNumber,
							Id = invoicesIndex++,
							Tag = Math.Round(invoice.OpeningBalanceAmt, 2).ToString("##0.00")
						});
					}
				}
				Invoices = new ObservableCollection<DropDownItem>(invoices.Distinct());
			}
			else
			{
				Invoices = new ObservableCollection<DropDownItem>();
			}
          }
          catch (NotConnectedException)
          {
            // Failures map by exception type to a popup, or to the session-expired command when
            // the login has lapsed.
            ShowNotConnectedModalPopup();
          }
          catch (NotLoggedInException)
          {
            LoginSessionExpiredCommand.Execute();
          }
          catch (WebServiceException e)
          {
            ShowWebServiceErrorModalPopup(e);
          }
          catch (Exception e)
          {
            ShowGenericErrorModalPopup(e);
          }
        }

        public string ServiceNumber
        {
			get
            {
                return _serviceNumber;
            }
			set
			{
				SetProperty(ref _serviceNumber, value);
			}
		}

        /// <summary>
        /// Gets or sets the selected invoice.
        /// </summary>
        /// <value>The selected invoice.</value>
        public DropDownItem SelectedInvoice
        {
            get
            {
				return _selectedInvoice;
            }
            set
            {
                SetProperty(ref _selectedInvoice, value);
                // Amount follows the chosen invoice's Tag, so clearing the selection sets Amount
                // to null.
                Amount = value?.Tag;
                RaisePropertyChanged(() => Amount);
            }
        }

        /// <summary>
        /// Gets or sets the selected service number.
        /// </summary>
        /// <value>The selected service number.</value>
        public DropDownItem SelectedServiceNumber
        {
            get
            {
                return _selectedServiceNumber;
            }
            set
            {
                SetProperty(ref _selectedServiceNumber, value);
            }
        }

		/// <summary>
		/// Gets or sets the invoices.
		/// </summary>
		/// <value>The invoices.</value>
		private DropDownItem _selectedInvoice;
		/// <summary>
		/// When no service number is selected, DisputeCommand falls back to the ServiceNumber taken
		/// from the account.
		/// </summary>
		private DropDownItem _selectedServiceNumber;
		private ObservableCollection<DropDownItem> _invoices;
		public ObservableCollection<DropDownItem> Invoices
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

		private ObservableCollection<DropDownItem> _serviceNumbers;
		public ObservableCollection<DropDownItem> ServiceNumbers
		{
			get
			{
				return _serviceNumbers;
			}
			set
			{
				SetProperty(ref _serviceNumbers, value);
			}
		}

		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		private string _amount;
		public string Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				SetProperty(ref _amount, value);
			}
		}

		/// <summary>
		/// Gets or sets the additional comments.
		/// </summary>
		/// <value>The additional comments.</value>
		private string _additionalComments;
		public string AdditionalComments
		{
			get
			{
				return _additionalComments;
			}
			set
			{
				SetProperty(ref _additionalComments, value);
			}
		}

		/// <summary>
		/// Order matters: SetDisputeNatures numbers these 1 to 29 in this sequence, so reordering
		/// changes each entry's Id.
		/// </summary>
		private static string[] _disputeNaturesStr = new string[]
		{
			"ADSL Services",
			"Credit Limit",
			"Deposit",
			"Detailed Billing",
			"Direct Debit Enquiry",
			"Final Account for My Line",
			"Intercall",
			"Non - local and Cell Billed Calls",
			"Payment Agreement",
			"Payment Extension",
			"Payment not on Account",
			"Payphones",
			"Pre - paid",
			"Refund Enquiry",
			"Refund - Prepaid",
			"SAT: Interest",
			"SAT: Meter Queries",
			"SWIFTNET Adjustment Query",
			"SWIFTNET Balance and Funds Xfer",
			"SWIFTNET Invoice Balance Enquiry",
			"SWIFTNET Payment Agreement",
			"SWIFTNET Payment Back -out",
			"SWIFTNET Payment Extension",
			"SWIFTNET Payment not on Acc",
			"SWIFTNET Refund Enquiry",
			"SWIFTNET VAT Enquiry",
			"Tollfree Services",
			"VAT Enquiry",
			"Video Conferences"
		};

		/// <summary>
		/// The static name array is declared earlier and is initialized before any instance, so
		/// every view model builds its own collection from it.
		/// </summary>
		private ObservableCollection<DropDownItem> _disputeNatures = SetDisputeNatures();
		public ObservableCollection<DropDownItem> DisputeNatures
		{
			get
			{
				return _disputeNatures;
			}
			set
			{
				SetProperty(ref _disputeNatures, value);
			}
		}

        /// <summary>
        /// Gets or sets the name of the account.
        /// </summary>
        /// <value>The name of the account.</value>
        private string _accountName;
        public string AccountName
        {
			get
			{
				return _accountName;
			}
			set
			{
				SetProperty(ref _accountName, value);
			}
		}

		private DropDownItem _selectedDisputeNature;
		public DropDownItem SelectedDisputeNature
		{
			get
			{
				return _selectedDisputeNature;
			}
			set
			{
				SetProperty(ref _selectedDisputeNature, value);
			}
		}
        private string _contactNumber;
        public string ContactNumber
        {
			get
            {
                return _contactNumber;
            }
			set
			{
				SetProperty(ref _contactNumber, value);
			}
		}
        private string _contactEmail;
        public string ContactEmail
        {
            get
            {
                return _contactEmail;
            }
            set
            {
                SetProperty(ref _contactEmail, value);
            }
        }


        /// <summary>
        /// Each selection is both required and asserted not to be the DEFAULT_VALUE_ID entry; the
        /// contact number is required and format-checked, the email is optional but checked when
        /// present, and comments are required.
        /// </summary>
        protected override void ConfigureValidation()
        {
			Validator.AddRequiredRule(() => SelectedInvoice, "Please select");
			Validator.AddRule(nameof(SelectedInvoice), () => RuleResult.Assert(SelectedInvoice != null && SelectedInvoice.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select"));

			Validator.AddRequiredRule(() => SelectedDisputeNature, "Please select");
			Validator.AddRule(nameof(SelectedDisputeNature), () => RuleResult.Assert(SelectedDisputeNature != null && SelectedDisputeNature.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select"));

			Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");
			// The empty-string guard leaves an empty number to the required rule, so it is not
			// also reported as badly formatted.
			Validator.AddRule(nameof(ContactNumber), () => RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || Helpers.MobileNumberValidator.FormatIsValid(ContactNumber), "Contact number format incorrect"));
            Validator.AddRule(nameof(ContactEmail), () => RuleResult.Assert(string.IsNullOrEmpty(ContactEmail) || Helpers.EmailValidator.FormatIsValid(ContactEmail), "Email format incorrect"));

			Validator.AddRequiredRule(() => AdditionalComments, "Please describe the nature of your dispute");
		}

		private static ObservableCollection<DropDownItem> SetDisputeNatures()
		{
			ObservableCollection<DropDownItem> disputeNatures = new ObservableCollection<DropDownItem>();
			foreach (string d in _disputeNaturesStr)
			{
				// Count is read before Add, so "ADSL Services" gets Id 1 and "Video Conferences"
				// gets 29.
				disputeNatures.Add(new DropDownItem() { Id = disputeNatures.Count + 1, Title = d });
			}
			return disputeNatures;
		}

        /// <summary>
        /// Parses Amount with the current culture; on success it rewrites the text to two decimals,
        /// for example "12.5" to "12.50", and returns true, while null or unparsable text returns
        /// false and leaves Amount unchanged.
        /// </summary>
        protected bool IsValidAmount()
        {
            double result;
			if (double.TryParse(Amount, out result))
			{
				Amount = Math.Round(result, 2).ToString("##0.00");
				return true;
			}

            return false;
        }

		private IMvxAsyncCommand _disputeCommand;
		public IMvxAsyncCommand DisputeCommand
		{
			get
			{
				// Created on first access and cached, so the same command instance is reused.
				return _disputeCommand ?? (_disputeCommand = new MvxAsyncCommand(async () =>
				{
					if (Validate())
					{
						// IsBusy is set only after validation passes; the finally block clears it
						// on every path, including the early return after navigation.
						IsBusy = true;
						try
						{

                            // Takes the first associated account whose BanNumber equals _baNumber;
                            // when none matches, the error popup below is shown instead.
                            CustomerAssociatedAccountsModel associatedAccount = (await UserAccountManager.GetAssociatedAccountsAsync(nameof(DisputeBillViewModel), nameof(DisputeCommand))).Where(x => x.BanNumber == _baNumber).FirstOrDefault();

                            if (associatedAccount != null)
							{
								string caseNumber;
								// Accounts sourced from "NGBSS" get a ticket with labelled detail
								// lines; any other source gets a BillingDispute case raised
								// against the account's CRM contact.
								if (associatedAccount.Source.Equals("NGBSS"))
								{
                                    string[] details = { "Account no:" + AccountName,
													   "Invoice no:" + SelectedInvoice.Title,
													   "Amount:" + Amount,
													   "Dispute nature:" + SelectedDisputeNature.Title,
													   "Contact number:" + ContactNumber,
                                                       "Email address:" + ContactEmail,
													   "AdditionalComments:" + AdditionalComments};
                                    // Uses the selected service number's title when one is chosen,
                                    // otherwise the account's ServiceId.
                                    caseNumber = await CaseManager.CreateTicketAsync(SelectedServiceNumber?.Title ?? ServiceNumber, ContactNumber, ContactEmail, nameof(DisputeBillViewModel), details);
								}
								else
								{
									// The last line adds the email only when one was entered,
									// giving "Please contact the customer on <number>" or "... on
									// <number> or <email>".
									string[] details = { "Account:" + AccountName,
									               "ServiceNumber:" + (SelectedServiceNumber?.Title ?? ServiceNumber),
                                                   "InvoiceNumber:" +  SelectedInvoice.Title,
									               "Amount:" + Amount,
                                                   "DisputeNature:" + SelectedDisputeNature.Title,
												   "AdditionalComments:" + AdditionalComments,
                                                   "Please contact the customer on " + ContactNumber + (string.IsNullOrEmpty(ContactEmail) ? "" : " or " + ContactEmail)};

									caseNumber = await CaseManager.CreateCaseAsync(CaseType.BillingDispute, associatedAccount.CRMContactId, associatedAccount.Source, nameof(DisputeBillViewModel), "", details);
								}
								// Passes the returned case number to the next screen; the return
								// skips the error popup below.
								ShowViewModel<DisputeLoggedViewModel>(new { caseId = caseNumber });
								return;
							}

							// Reached only when no associated account matched; the popup is
							// marshalled to the main thread.
							InvokeOnMainThread(() =>
							{
								BaseViewModel.ShowModalPopup("Error", "Could not complete your request.", null, false);
							});
						}
						catch (NotConnectedException)
						{
							ShowNotConnectedModalPopup();
						}
						catch (NotLoggedInException)
						{
							LoginSessionExpiredCommand.Execute();
						}
						catch (WebServiceException e)
						{
							ShowWebServiceErrorModalPopup(e);
						}
						catch (Exception e)
						{
							ShowGenericErrorModalPopup(e);
						}
						finally
						{
							IsBusy = false;
						}
					}
				}));
			}
		}
	}
}
