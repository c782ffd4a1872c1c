/*
 * Confirmation screen shown after an emergency top-up. Init sets the fixed Success title and the
 * mobile number to display. CloseCommand dismisses the screen by handing the presenter a close
 * hint for a synthetic modal.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class AdvanceTopUpSuccessViewModel : MyProductsBaseViewModel
    {

        private string _mobileNumber;

        public override string GoogleAnalyticsTitle
        {
            get { return "Emergency Top Up Success | Top Up"; }
        }

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }

        public void Init(string mobileNumber)
        {
            Title = "Success";
            MobileNumber = mobileNumber;
        }

        private IMvxCommand _closeCommand;

        public IMvxCommand CloseCommand
        {
            get
            {
                // Built on first use and cached.
                return _closeCommand ?? (_closeCommand = new MvxCommand(
                    () => ChangePresentation(new ClosePresentationHint { CloseType = CloseType.CloseSyntheticModal })));
            }
        }
    }
    
}
