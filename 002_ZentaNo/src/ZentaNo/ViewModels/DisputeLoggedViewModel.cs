/*
 * Confirms a logged bill dispute by showing its case id, and offers commands to track the case or
 * leave the screen. Init receives the case id as a navigation parameter and also sets the title.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class DisputeLoggedViewModel : BaseValidationViewModel
    {
        #region -- Properties --

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Dispute Bill Complete (Pop Up) | Current Bill";
            }
        }
        string caseId;
        /// <summary>
        /// Gets the case identifier.
        /// </summary>
        /// <value>The case identifier.</value>
        public string CaseId
        {
            get { return caseId; }
            set { SetProperty(ref caseId, value); }
        }
        #endregion

        #region -- Commands --

        MvxCommand _trackCommand;
        public IMvxCommand TrackCommand
        {
            get
            {
                // Opens TrackViewModel without parameters; the case id is not passed on.
                return _trackCommand ??
                    (_trackCommand = new MvxCommand(() => ShowViewModel<TrackViewModel>()));
            }
        }

        MvxCommand _iOSCloseCommand;
        /// <summary>
        /// One of two ways out: this one pops the view through a ClosePresentationHint, while
        /// CloseCommand below closes this view model with Close(this).
        /// </summary>
        public IMvxCommand iOSCloseCommand
        {
            get
            {
                return _iOSCloseCommand ??
                    (_iOSCloseCommand = new MvxCommand(() => ChangePresentation(new ClosePresentationHint() {CloseType = CloseType.Pop})));
            }
        }

        MvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ??
                    (_closeCommand = new MvxCommand(() => this.Close(this)));
            }
        }
        #endregion

        #region -- Constructor --
        public DisputeLoggedViewModel()
        {
        }

        public void Init(string caseId)
        {
            this.CaseId = caseId;
            Title = "My Bill | Dispute";
        }

        #endregion
    }
}
