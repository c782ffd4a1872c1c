/*
 * Second step of the move-line flow: it loads the shared MoveLineModel from the move-line manager
 * when started and writes it back when the user proceeds, then opens step 3. The model is the
 * state carried between steps, so each step reads it on Start and saves it before moving on.
 * Failures from either call go to the inherited popups or the session-expired command instead of
 * propagating.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class MoveLineStep2ViewModel : MyProductsBaseViewModel
    {
        private MoveLineModel _moveLineModel;

        #region Inherited
        public override string GoogleAnalyticsTitle => "Move My Line Step 2 | Command Centre";
        #endregion

        protected IMoveLineManager MoveLineManager { get; }
        protected IProductsManager ProductsManager { get; }
        protected ICaseManager CaseManager { get; }

        public MoveLineStep2ViewModel(IMoveLineManager moveLineManager, IProductsManager productsManager, ICaseManager caseManager)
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

            // Catch order matters: each specific exception type has to come before the final
            // Exception catch, which handles everything else with a generic popup.
            try
            {
                MoveLineModel = await MoveLineManager.GetMoveLineModelAsync();
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                // An expired session is handed to the inherited command rather than shown as an
                // error popup.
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

        /// <summary>
        /// SetProperty raises change notification only when the value changes, so bound views
        /// refresh once Start replaces the model.
        /// </summary>
        public MoveLineModel MoveLineModel
        {
            get { return _moveLineModel; }
            set { SetProperty(ref _moveLineModel, value); }
        }

        #region Commands
        private IMvxAsyncCommand _proceedCommand;
        public IMvxAsyncCommand ProceedCommand => _proceedCommand ?? (_proceedCommand = new MvxAsyncCommand(async () =>
        {
            // Records whether any catch ran, because navigation happens in finally and has to be
            // skipped after a failure.
            var error = false;
            try
            {
                IsBusy = true;

                await MoveLineManager.SetMoveLineModelAsync(MoveLineModel);
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                error = true;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                error = true;
            }
            catch (WebServiceException wex)
            {
                ShowWebServiceErrorModalPopup(wex);
                error = true;
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
                error = true;
            }
            finally
            {
                IsBusy = false;

                // Step 3 opens only after a successful save, so it reads back the model just
                // written; IsBusy is cleared first in either case.
                if (!error)
                    ShowViewModel<MoveLineStep3ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
            }
        }));

        private IMvxCommand _backCommand;
        public IMvxCommand BackCommand => _backCommand ?? (_backCommand = new MvxCommand(() =>
        {
            // Back reopens step 1 with the same navigation arguments rather than closing this
            // screen.
            ShowViewModel<MoveLineStep1ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
        }));
        #endregion

        #region Validation
        protected override void ConfigureValidation()
        {
        }
        #endregion
    }
}
