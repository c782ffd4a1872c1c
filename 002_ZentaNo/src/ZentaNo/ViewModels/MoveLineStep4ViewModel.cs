/*
 * Fourth step of the move-line flow: it reloads the shared MoveLineModel on Start and picks a
 * failure or success message from the WasSuccessful flag that step 3 saved. OK saves the model
 * back and opens the summary in step 5, sending any failure to the inherited popups or the
 * session-expired command.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class MoveLineStep4ViewModel : MyProductsBaseViewModel
    {
        private MoveLineModel _moveLineModel;
        private string _wasSuccessfulMessage;

        #region Inherited
        public override string GoogleAnalyticsTitle => "Move My Line Step 4 Complete | Command Centre"; 
        #endregion

        protected IMoveLineManager MoveLineManager { get; }

        public MoveLineStep4ViewModel(IMoveLineManager moveLineManager)
        {
            MoveLineManager = moveLineManager;

            Title = "Request Your Move";
        }

        #region Inherited
        public async override void Start()
        {
            base.Start();

            // WasSuccessfulMessage stays unset until this await completes.
            MoveLineModel = await MoveLineManager.GetMoveLineModelAsync();

            // WasSuccessful is true only when case creation returned a reference number, so a null
            // reference shows the try-again text.
            WasSuccessfulMessage =
                !MoveLineModel.WasSuccessful ?
                "Your move request could not be submitted at this time. Please try again later." :
                "Your move request has been successfully submitted. Press OK to view a summary.";
        }
        #endregion

        public MoveLineModel MoveLineModel
        {
            get { return _moveLineModel; }
            set { SetProperty(ref _moveLineModel, value); }
        }

        public string WasSuccessfulMessage
        {
            get { return _wasSuccessfulMessage; }
            set { SetProperty(ref _wasSuccessfulMessage, value); }
        }

        #region Commands
        private IMvxAsyncCommand _okCommand;
        public IMvxAsyncCommand OKCommand => _okCommand ?? (_okCommand = new MvxAsyncCommand(async () =>
        {
            try
            {
                IsBusy = true;

                // Saved before navigation so that step 5 loads the same model through the manager.
                await MoveLineManager.SetMoveLineModelAsync(MoveLineModel);

                // Sits inside the try, so navigation is skipped if the save throws.
                ShowViewModel<MoveLineStep5ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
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
                // Always cleared, whether navigation happened or a popup was shown.
                IsBusy = false;
            }
        }));
        #endregion

        #region Validation
        protected override void ConfigureValidation()
        {
        }
        #endregion
    }
}
