/*
 * Bindable email address value; setting it raises a property-change notification only when the
 * value differs.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class AddEmailAddress : MvxViewModel
    {
        private string _emailAddress;

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { SetProperty(ref _emailAddress, value); }
        }
    }
}
