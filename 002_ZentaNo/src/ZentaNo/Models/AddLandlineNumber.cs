/*
 * Bindable landline number value; SetProperty stores it and notifies bound views only when it
 * changes.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class AddLandlineNumber : MvxViewModel
    {
        private string _landlineNumber;

        public string LandlineNumber
        {
            get { return _landlineNumber; }
            set { SetProperty(ref _landlineNumber, value); }
        }
    }
}
