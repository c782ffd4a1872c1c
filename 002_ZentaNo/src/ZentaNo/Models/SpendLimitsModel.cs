/*
 * Bindable set of four spend-limit amounts: permanent, current, used and additional. Each is
 * stored through SetProperty, so PropertyChanged fires only on a real change.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class SpendLimitsModel: MvxViewModel
    {
        /// <summary>
        /// The four values are independent; nothing here derives the current limit from the others
        /// or checks the used amount against the current one.
        /// </summary>
        double _permanentSpendLimit;
        double _currentSpendLimit;
        double _usedSpendLimit;
        double _additionalSpendLimit;

        public double PermanentSpendLimit 
        {
            get{return _permanentSpendLimit; }
            set {SetProperty(ref _permanentSpendLimit, value, nameof(PermanentSpendLimit));}
        }
        public double CurrentSpendLimit 
        {
            get{return _currentSpendLimit; }
            set {SetProperty(ref _currentSpendLimit, value, nameof(CurrentSpendLimit));}
        }
        public double UsedSpendLimit 
        {
            get{return _usedSpendLimit; }
            set {SetProperty(ref _usedSpendLimit, value, nameof(UsedSpendLimit));}
        }
        public double AdditionalSpendLimit 
        {
            get{return _additionalSpendLimit; }
            set {SetProperty(ref _additionalSpendLimit, value, nameof(AdditionalSpendLimit));}
        }

    }
}
