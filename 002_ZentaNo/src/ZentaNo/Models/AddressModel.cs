/*
 * Bindable postal address split into street, suburb, city and code, each held as free text. Every
 * setter goes through SetProperty, so a bound view is notified per field when that field's value
 * changes. No field is checked or formatted here.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class AddressModel : MvxViewModel
    {
        private string _address;

        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        private string _suburb;

        public string Suburb
        {
            get { return _suburb; }
            set { SetProperty(ref _suburb, value); }
        }

        private string _city;

        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value); }
        }

        private string _code;

        public string Code
        {
            get { return _code; }
            set { SetProperty(ref _code, value); }
        }
    }
}
