/*
 * Represents one account offered for linking and lets the user reject it. NotMyAccountCommand
 * opens a new screen of this same type, passing this instance as the navigation parameter. The new
 * screen's Init copies the product number, account type, contact and source from it. On that
 * screen, ConfirmNotMyAccountCommand runs CreateCaseAsync, which asks the resolved ICaseManager
 * for an unlink case and shows the reference number, or maps each failure type to its own popup.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class LinkAccountItemViewModel : BaseViewModel
    {
        private string _productNumber;
        private string _contactId;
        private string _source;
        private AccountType _accountType;
        private IMvxCommand _notMyAccountCommand;
        private IMvxAsyncCommand _confirmNotMyAccountCommand;

        public override string GoogleAnalyticsTitle => "Link Account Item";

        protected ICaseManager CaseManager { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentaNo.ViewModels.LinkAccountItemViewModel"/> class.
        /// </summary>
        public LinkAccountItemViewModel()
        {
            // Resolved from the MvvmCross container in the constructor, so ICaseManager has to be
            // registered before any instance is created.
            CaseManager = Mvx.Resolve<ICaseManager>();
        }

        /// <summary>
        /// Init the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void Init(LinkAccountItemViewModel item)
        {
            // Copies the four values from the received item, so the new screen works on the same
            // product number, contact and source as the row it came from.
            ProductNumber = item.ProductNumber;
            AccountType = item.AccountType;
            ContactId = item.ContactId;
            Source = item.Source;
        }

        /// <summary>
        /// Gets or sets the product number
        /// </summary>
        public string ProductNumber
        {
            get { return _productNumber; }
            set
            {
                SetProperty(ref _productNumber, value);
            }
        }   

        /// <summary>
        /// Gets or sets the contact identifier
        /// </summary>
        public string ContactId
        {
            get { return _contactId; }
            set
            {
                SetProperty(ref _contactId, value);
            }
        }

        /// <summary>
        /// Gets or sets the source
        /// </summary>
        public string Source
        {
            get { return _source; }
            set
            {
                SetProperty(ref _source, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the account
        /// </summary>
        public AccountType AccountType
        {
            get { return _accountType; }
            set
            {
                SetProperty(ref _accountType, value);
            }
        }

        /// <summary>
        /// Gets the account description
        /// </summary>
        public string AccountDescription
        {
            get
            {
                // Built on each read from ProductNumber: for a ProductNumber of 0123, the text
                // reads "Please confirm that 0123 is not your account…".
                return $"Please confirm that {this.ProductNumber} is not your account and shouldn't be linked to your Prirodex profile.";
            }
        }

        /// <summary>
        /// Gets the command to show this account item
        /// </summary>
        public IMvxCommand NotMyAccountCommand
        {
            get
            {
                return _notMyAccountCommand ??
                    (_notMyAccountCommand = new MvxCommand(() =>
                    {
                        // Passes this item as the parameter, and the new instance's Init reads it.
                        ShowViewModel<LinkAccountItemViewModel>(this);
                    }));
            }
        }

        /// <summary>
        /// Gets the command to create an unlink case
        /// </summary>
        public IMvxAsyncCommand ConfirmNotMyAccountCommand
        {
            get
            {
                return _confirmNotMyAccountCommand ??
                    (_confirmNotMyAccountCommand = new MvxAsyncCommand(CreateCaseAsync));
            }
        }

        /// <summary>
        /// Create a Case
        /// </summary>
		private async Task CreateCaseAsync()
        {
            try
            {
                // Set before the request and cleared in finally, so the busy state ends whether
                // the call succeeds or throws.
                IsBusy = true;

                // The case carries ContactId and Source, plus one note line that embeds
                // ProductNumber.
                var referenceNumber = await CaseManager.CreateCaseAsync(CaseType.UnlinkCRMContact, ContactId, Source, "LinkAccountItemViewModel", null, new[] { $"Request to unlink '{ProductNumber}'from account." });

                // The await may resume off the UI thread, so the popup is marshalled to the main
                // thread.
                InvokeOnMainThread(() =>
                {
                    ShowModalPopup("Success", "Case reference number: " + referenceNumber);
                });
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                // Each catch handles a specific exception type before the general Exception catch,
                // so a not-logged-in failure goes to the session-expired flow instead of the
                // generic error popup.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wex)
            {
                ShowWebServiceErrorModalPopup(wex);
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
    }
}
