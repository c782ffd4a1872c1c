/*
 * Third step of the move-line flow, where the user picks which products move, gives contact
 * details and accepts the terms before a move-line case is raised. Start loads the shared
 * MoveLineModel and the product list, then stamps the move date with the current time.
 * RequestCommand validates, copies the selected products into the model, builds the case's text
 * parameters from it, creates the case, records whether a reference number came back, saves the
 * model and opens step 4, which reads that outcome.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class MoveLineStep3ViewModel : MyProductsBaseViewModel
    {
        private MoveLineModel _moveLineModel;
        private ObservableCollection<MoveLineProductItemViewModel> _products;
        private bool _termsAndConditions;
        private string _contactNumber;
        private string _emailAddress;

        #region Inherited
        public override string GoogleAnalyticsTitle => "Move My Line Step 3 | Command Centre"; 
        #endregion

        protected IMoveLineManager MoveLineManager { get; }
        protected IProductsManager ProductsManager { get; }
        protected ICaseManager CaseManager { get; }

        public MoveLineStep3ViewModel(IMoveLineManager moveLineManager, IProductsManager productsManager, ICaseManager caseManager)
        {
            MoveLineManager = moveLineManager;
            ProductsManager = productsManager;
            CaseManager = caseManager;

            Title = "Let's Help You Move";
        }

        #region Inherited
        public async override void Start()
        {
            base.Start();

            try
            {
                MoveLineModel = await MoveLineManager.GetMoveLineModelAsync();
                Products = await ProductsManager.GetMoveLineProductsAsync(nameof(MoveLineStep3ViewModel));

                // Runs only after both loads succeed, and overwrites any move date already held in
                // the shared model with the current time.
                MoveLineModel.MoveDate = DateTime.Now;
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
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
        }
        #endregion

        public MoveLineModel MoveLineModel
        {
            get { return _moveLineModel; }
            set { SetProperty(ref _moveLineModel, value); }
        }

        public ObservableCollection<MoveLineProductItemViewModel> Products
        {
            get { return _products; }
            set { SetProperty(ref _products, value); }
        }

        public string TermsAndConditionsUrl => Constants.TermsAndConditionsUrl;

        public bool TermsAndConditions
        {
            get { return _termsAndConditions; }
            set
            {
                // SetProperty returns true only when the value actually changes, so SetError runs
                // only on a real toggle, not when the same value is assigned again.
                if (SetProperty(ref _termsAndConditions, value))
                    SetError(() => TermsAndConditions, false);
            }
        }

        public string ContactNumber
        {
            get { return _contactNumber; }
            set { SetProperty(ref _contactNumber, value); }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { SetProperty(ref _emailAddress, value); }
        }

        #region Commands
        private IMvxAsyncCommand _requestCommand;
        public IMvxAsyncCommand RequestCommand => _requestCommand ?? (_requestCommand = new MvxAsyncCommand(async () =>
        {
            // Nothing is sent and no busy state is shown unless Validate() returns true.
            if (Validate())
            {
                try
                {
                    IsBusy = true;

                    // Where is lazy: the filter runs while the foreach below enumerates it, after
                    // the model's list has already been replaced.
                    var selectedProducts = Products.Where(p => p.IsMoving);
                    // A fresh collection replaces the model's list, so products deselected since
                    // an earlier attempt don't remain in it.
                    MoveLineModel.Products = new ObservableCollection<MoveLineProductItemViewModel>();

                    foreach (var item in selectedProducts)
                    {
                        MoveLineModel.Products.Add(item);
                    }

                    // Has to follow the copy above, because the parameters are built from
                    // MoveLineModel.Products, not from the full product list.
                    var caseAdditionalArgs = GetMoveLineRequestParams();
                    // ContactId and AccountSource come from the base view model; the returned
                    // reference number decides WasSuccessful on the next line, with null meaning
                    // false.
                    MoveLineModel.ReferenceNumber = await CaseManager.CreateCaseAsync(CaseType.MoveLine, ContactId, AccountSource, nameof(MoveLineStep3ViewModel), null, caseAdditionalArgs);

                    MoveLineModel.WasSuccessful = MoveLineModel.ReferenceNumber != null;
                    // Saved before navigating, because step 4 reads the outcome back through
                    // GetMoveLineModelAsync and not from navigation arguments.
                    await MoveLineManager.SetMoveLineModelAsync(MoveLineModel);

                    ShowViewModel<MoveLineStep4ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                }
                catch (NotConnectedException)
                {
                    ShowNotConnectedModalPopup();
                }
                catch (NotLoggedInException)
                {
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
        }));

        private IMvxCommand _showTermsAndConditionsCommand;
        public IMvxCommand ShowTermsAndConditionsCommand => _showTermsAndConditionsCommand ?? (_showTermsAndConditionsCommand = new MvxCommand(() =>
        {
            // Opens the generic web view on the terms link, with an analytics title derived from
            // that link and options named for popping back and a Back dismissal.
            ShowViewModel<GenericWebViewViewModel>(new
            {
                webViewLink = WebViewLink.TermsAndConditions,
                goBack = GenericWebViewGoBack.JustPopMe,
                analyticsTitle = WebViewLink.TermsAndConditions.ToAnalyticsTitle(),
                dismissalType = DismissalType.Back
            });
        }));

        private IMvxCommand _backCommand;
        public IMvxCommand BackCommand => _backCommand ?? (_backCommand = new MvxCommand(() =>
        {
            ShowViewModel<MoveLineStep2ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
        }));
        #endregion

        /// <summary>
        /// Flattens the move into labelled strings for the case: address, latitude, longitude, the
        /// move date as two-digit day, short month name and four-digit year, the self-install flag
        /// and a contact line, then one entry per moving product.
        /// </summary>
        private string[] GetMoveLineRequestParams()
        {
            var result = new string[7 + MoveLineModel.Products.Count];
            result[0] = "Address: " + MoveLineModel.ToAddress;
            result[1] = $"Latitude: {MoveLineModel.LatLong.Lat}";
            result[2] = $"Longitude: {MoveLineModel.LatLong.Long}";
            result[3] = "Move Date: " + MoveLineModel.MoveDate.ToString("dd MMM yyyy");
            result[4] = $"Self Install: {MoveLineModel.SelfInstall}";
            // The email is appended only when present: number 0400 with no email gives just
            // "Please contact the customer on 0400".
            result[5] = "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(EmailAddress) ? " or " + EmailAddress : "");

            // Product entries start at index 6 and are numbered from 1: with two moving products,
            // index 6 holds "Product 1: " plus the first product's PhoneNumber and index 7 holds
            // "Product 2: " plus the second's.
            var paramIndex = 6;
            foreach (var product in MoveLineModel.Products)
            {
                result[paramIndex] = $"Product {paramIndex - 5}: {MoveLineModel.Products[paramIndex - 6].PhoneNumber}";
                paramIndex++;
            }

            return result;
        }

        #region Validation
        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => TermsAndConditions,
                () => RuleResult.Assert(TermsAndConditions, "You need to accept the Terms and Conditions"));
            // Counts only products flagged IsMoving, so a list with items but none selected still
            // fails.
            Validator.AddRule(() => Products,
                () => RuleResult.Assert(Products.Count(x => x.IsMoving) > 0, "Please select at least one product"));
            // Email is optional: empty passes, and any other value has to pass the format check.
            Validator.AddRule(nameof(EmailAddress),
                () => RuleResult.Assert(string.IsNullOrEmpty(EmailAddress) || EmailValidator.FormatIsValid(EmailAddress), "Email format incorrect"));
            // The next rule checks the mobile-number format only once ContactNumber is non-empty,
            // so an empty value reports only this required message.
            Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");
            Validator.AddRule(nameof(ContactNumber),
                () => RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || MobileNumberValidator.FormatIsValid(ContactNumber), "Contact number format incorrect"));
        }
        #endregion
    }
}
