/*
 * Bindable mobile number value; each real change raises PropertyChanged for bound views.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class AddMobileNumber : MvxViewModel
    {
        private string _mobileNumber;

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }
    }
}
