/*
 * Bindable entry for one SIM in a multi-SIM list: plan name, Msisdn, a MultiSimStatus value with a
 * separate display string, and whether it is the primary card.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class MultiSimCardModel: MvxViewModel
    {
        public MultiSimCardModel(){}

        string _planName;
        string _msisdn;
        MultiSimStatus _status;
        /// <summary>
        /// StatusName is set independently of Status; changing one does not update the other.
        /// </summary>
        string _statusName;
        /// <summary>
        /// Defaults to false, so a card is not primary until the flag is set.
        /// </summary>
        bool _isPrimary;

        public string PlanName
        {
            get { return _planName; }
            set{ SetProperty(ref _planName, value, nameof(PlanName)); }
        }

        public string Msisdn
        {
            get { return _msisdn; }
            set{ SetProperty(ref _msisdn, value, nameof(Msisdn)); }
        }

        public MultiSimStatus Status
        {
            get { return _status; }
            set{ SetProperty(ref _status, value, nameof(Status)); }
        }

        public string StatusName
        {
            get { return _statusName; }
            set{ SetProperty(ref _statusName, value, nameof(StatusName)); }
        }

        public bool IsPrimary
        {
            get { return _isPrimary; }
            set{ SetProperty(ref _isPrimary, value, nameof(IsPrimary)); }
        }
	}
}
