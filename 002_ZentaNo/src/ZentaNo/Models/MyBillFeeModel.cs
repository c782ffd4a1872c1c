/*
 * Bindable pair of a plan name and its price. Each raises PropertyChanged through SetProperty when
 * its value changes.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class MyBillFeeModel: MvxViewModel
    {
        public MyBillFeeModel(){}

        string _planName;
        /// <summary>
        /// Reads as 0 until a price is assigned.
        /// </summary>
        double _planPrice;

        public string PlanName
        {
            get { return _planName; }
            set{ SetProperty(ref _planName, value, nameof(PlanName)); }
        }

        public double PlanPrice
        {
            get { return _planPrice; }
            set{ SetProperty(ref _planPrice, value, nameof(PlanPrice)); }
        }
	}
}
