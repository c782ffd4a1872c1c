/*
 * Summary screen that ends the move-line flow: it loads the shared MoveLineModel saved by the
 * earlier steps so the view can show it, and offers tracking or a return to step 1.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class MoveLineStep5ViewModel : MyProductsBaseViewModel
    {
        private MoveLineModel _moveLineModel;

        #region Inherited
        public override string GoogleAnalyticsTitle => "Move My Line Summary | Command Centre";
        #endregion

        protected IMoveLineManager MoveLineManager { get; }

        public MoveLineStep5ViewModel(IMoveLineManager moveLineManager)
        {
            MoveLineManager = moveLineManager;

            Title = "Let's Help You Move";
        }

        #region Inherited
        public async override void Start()
        {
            base.Start();

            // Reads the model that step 4 saved just before navigating here.
            MoveLineModel = await MoveLineManager.GetMoveLineModelAsync();
        }
        #endregion

        public MoveLineModel MoveLineModel
        {
            get { return _moveLineModel; }
            set { SetProperty(ref _moveLineModel, value); }
        }

        #region Commands
        private IMvxCommand _trackCommand;
        public IMvxCommand TrackCommand => _trackCommand ?? (_trackCommand = new MvxCommand(() =>
        {
            // Goes straight to the tracking list, without the login check that the issue-logged
            // screen applies.
            ShowViewModel<TrackViewModel>();
        }));

        private IMvxCommand _backCommand;
        public IMvxCommand BackCommand => _backCommand ?? (_backCommand = new MvxCommand(() =>
        {
            // Back restarts the flow at step 1 rather than returning to step 4, with the same
            // navigation arguments the other steps pass.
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
