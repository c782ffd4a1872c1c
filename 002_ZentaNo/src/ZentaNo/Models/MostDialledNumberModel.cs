/*
 * Bindable summary of one dialled number: the number, how many calls went to it and an amount.
 * Each property raises PropertyChanged through SetProperty when it changes.
 */
namespace ZentaNo.Models
{
    public class MostDialledNumberModel : MvvmCross.Core.ViewModels.MvxViewModel
    {
        string _toPhoneNumber;
        /// <summary>
        /// NumberOfCalls is an int while Amount is a double; neither is derived from the other
        /// here.
        /// </summary>
        int _numberOfCalls;
        double _amount;

        public string ToPhoneNumber
        {
            get
            {
                return _toPhoneNumber;
            }
            set
            {
                SetProperty(ref _toPhoneNumber, value, nameof(ToPhoneNumber));
            }
        }

        public int NumberOfCalls
        {
            get
            {
                return _numberOfCalls;
            }
            set
            {
                SetProperty(ref _numberOfCalls, value, nameof(NumberOfCalls));
            }
        }

        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                SetProperty(ref _amount, value, nameof(Amount));
            }
        }
    }
}
