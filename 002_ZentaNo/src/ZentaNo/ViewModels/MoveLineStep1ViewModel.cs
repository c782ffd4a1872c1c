/*
 * First step of moving a line. The user's destination goes into MoveLineModel, and
 * CheckCoverageCommand looks up coverage for its ToAddress and LatLong. The model is then saved
 * through the move-line manager and the view moves to step 2. Stored move-line state is
 * invalidated and the model replaced in the constructor, Init and Start, so each visit starts from
 * a fresh model.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class MoveLineStep1ViewModel : MyProductsBaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Move My Line Step 1 | Command Centre"; } }

        protected IMoveLineManager MoveLineManager { get; }
        protected IProductsManager ProductsManager { get; }

        public MoveLineStep1ViewModel(IMoveLineManager moveLineManager, IProductsManager productsManager)
        {
            MoveLineManager = moveLineManager;
            ProductsManager = productsManager;

            // Not awaited, because a constructor cannot await, so the invalidation may still be
            // running when the next line executes.
            MoveLineManager.InvalidateMoveLineAsync();

            MoveLineModel = new MoveLineModel();

            this.Title = "Let's Help You Move";
        }

        public override void Start()
        {
            base.Start();
            MoveLineModel = new MoveLineModel();
            MoveLineManager.InvalidateMoveLineAsync();
        }

        /// <summary>
        /// Repeats the reset because MvvmCross calls Init on each navigation to this view model,
        /// after construction.
        /// </summary>
        public void Init()
        {
            MoveLineManager.InvalidateMoveLineAsync();
            MoveLineModel = new MoveLineModel();
        }

        #region PROPERTIES

        private MoveLineModel _moveLineModel;
        public MoveLineModel MoveLineModel
        {
            get { return _moveLineModel; }
            set { SetProperty(ref _moveLineModel, value); }
        }

        private bool _addressSelected;
        public bool AddressSelected
        {
            get { return _addressSelected; }
            set { SetProperty(ref _addressSelected, value); }
        }
        #endregion

        #region COMMANDS

        private IMvxAsyncCommand _checkCoverageCommand;
        public IMvxAsyncCommand CheckCoverageCommand
        {
            get
            {
                // Coverage is stored on the model before the model is saved, so the saved copy
                // carries the coverage result.
                return _checkCoverageCommand ?? (_checkCoverageCommand = new MvxAsyncCommand(async () =>
                {
                    // Every catch below sets this flag, so the navigation in finally happens only
                    // when both awaited calls complete without throwing.
                    var error = false;

                    try
                    {
                        IsBusy = true;
                        MoveLineModel.CoverageDetail = await ProductsManager.CheckAddressCoverageAsync(MoveLineModel.ToAddress, MoveLineModel.LatLong, this.GetType().Name);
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
                    catch (WebServiceException ex)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                        error = true;
                    }
                    catch (Exception ex)
                    {
                        ShowGenericErrorModalPopup(ex);
                        error = true;
                    }
                    finally
                    {
                        // The busy flag is cleared before any navigation, whether the check
                        // succeeded or failed.
                        IsBusy = false;
                        if (!error)
                        {
                            ShowViewModel<MoveLineStep2ViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                        }
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// No rules are added, so this step has nothing to validate.
        /// </summary>
        protected override void ConfigureValidation()
        {
        }
    }
}
