/*
 * Confirmation screen shown after a fault is logged, with three exits: back to the slide-out menu,
 * closing the whole issue-logging journey on iOS through a presentation hint, or tracking the
 * issue.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class IssueLoggedModalViewModel : BaseViewModel
    {
        #region Inherited
        public override string GoogleAnalyticsTitle => "Issue Logged | Log a Fault";
        #endregion
        
        #region Commands
        private IMvxCommand _closeCommand;
        /// <summary>
        /// Each command is built on first read and cached in its backing field, so bindings always
        /// get the same instance.
        /// </summary>
        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() =>
        {
            ShowViewModel<SlideOutMenuViewModel>();
        }));

        private IMvxCommand _iOSCloseCommand;
        public IMvxCommand iOSCloseCommand => _iOSCloseCommand ?? (_iOSCloseCommand = new MvxCommand(() => {
            ChangePresentation(new ClosePresentationHint { CloseType = CloseType.CloseLogAnIssueJourney });
        }));

        private IMvxCommand _trackCommand;
        public IMvxCommand TrackCommand => _trackCommand ?? (_trackCommand = new MvxCommand(() =>
        {
            // Logged-in users go straight to the tracking list; anyone else gets the search screen
            // instead.
            if (SettingsManager.IsLoggedIn())
                ShowViewModel<TrackViewModel>();
            else
                ShowViewModel<TrackSearchViewModel>();
        }));
        #endregion
    }
}
