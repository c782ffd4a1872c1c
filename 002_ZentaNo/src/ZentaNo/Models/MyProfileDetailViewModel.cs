/*
 * Bindable profile form state: first and last name, id number and id type, a contact number for
 * notifications, and several boolean flags. Each property stores its value through SetProperty,
 * which raises PropertyChanged only when the new value differs from the stored one.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class MyProfileDetailViewModel: MvxViewModel
    {
        string _firstName;

        string _idNumber;

        /// <summary>
        /// IdType is free text rather than an enumeration, so nothing here restricts its values.
        /// </summary>
        string _idType;

        string _lastName;

        /// <summary>
        /// All four booleans in this class, including _canChangeIDNumber below, start false until
        /// assigned.
        /// </summary>
        bool _supervisorInitiated;
        
        bool _notifications;
        
        bool _TC;
        
        string _notificationContactNumber;
        
        /// <summary>
        /// Only stored here. The IdNumber setter does not check this flag, so setting IdNumber
        /// succeeds whatever the flag holds.
        /// </summary>
        bool _canChangeIDNumber;

        public string FirstName
        {
            get { return _firstName; }
            set{ SetProperty(ref _firstName, value, nameof(FirstName)); }
        }

        public string IdNumber
        {
            get { return _idNumber; }
            set{ SetProperty(ref _idNumber, value, nameof(IdNumber)); }
        }

        public string IdType
        {
            get { return _idType; }
            set{ SetProperty(ref _idType, value, nameof(IdType)); }
        }

        public string LastName
        {
            get { return _lastName; }
            set{ SetProperty(ref _lastName, value, nameof(LastName)); }
        }

        public bool SupervisorInitiated
        {
            get { return _supervisorInitiated; }
            set{ SetProperty(ref _supervisorInitiated, value, nameof(SupervisorInitiated)); }
        }

        public bool Notifications
        {
            get { return _notifications; }
            set{ SetProperty(ref _notifications, value, nameof(Notifications)); }
        }

        public bool TC
        {
            get { return _TC; }
            set{ SetProperty(ref _TC, value, nameof(TC)); }
        }

        public string NotificationContactNumber
        {
            get { return _notificationContactNumber; }
            set{ SetProperty(ref _notificationContactNumber, value, nameof(NotificationContactNumber)); }
        }

        public bool CanChangeIDNumber
        {
            get { return _canChangeIDNumber; }
            set{ SetProperty(ref _canChangeIDNumber, value, nameof(CanChangeIDNumber)); }
        }
	}
}
