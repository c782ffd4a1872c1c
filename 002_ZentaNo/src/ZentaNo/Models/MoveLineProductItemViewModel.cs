/*
 * Bindable row for one product in a line move: its type name, its phone number and an IsMoving
 * flag. Each property raises PropertyChanged when its value changes.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class MoveLineProductItemViewModel: MvxViewModel
    {
        string _typeName;

        string _phoneNumber;

        /// <summary>
        /// Starts false, so a product is not marked as moving until the flag is set.
        /// </summary>
        bool _isMoving;

        public string TypeName
        {
            get { return _typeName; }
            set{ SetProperty(ref _typeName, value, nameof(TypeName)); }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set{ SetProperty(ref _phoneNumber, value, nameof(PhoneNumber)); }
        }

        public bool IsMoving
        {
            get { return _isMoving; }
            set{ SetProperty(ref _isMoving, value, nameof(IsMoving)); }
        }
	}
}
