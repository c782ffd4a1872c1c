/*
 * Bindable model for one resource's usage figures. It holds total, used and left amounts, each
 * paired with a unit string, plus unformatted copies of the same three amounts, an unlimited flag,
 * an attached usage history and a collection of BundleModel items. Every setter goes through
 * MvvmCross SetProperty, which stores the value and raises PropertyChanged only when it differs
 * from the stored one. ContainsLimitedBundles has no field of its own: it is computed from Bundles
 * on each read, and the Bundles setter raises its notification so bound views re-query it.
 */
using System;
using System.Linq;

using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using System.Collections.ObjectModel;

namespace ZentaNo.Models
{
    public class BaseResourceModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Replaced as a whole through Bundles. Items added to or removed from an existing
        /// collection do not pass through the setter, so they do not raise ContainsLimitedBundles.
        /// </summary>
        private ObservableCollection<BundleModel> _bundles;
        private UsageHistoryDetailViewModel _usageHistory;
        private double _totalAmount;
        private double _usedAmount;
        private double _leftAmount;
        private string _unitOfMeasureForTotalAmount;
        private string _unitOfMeasureForUsedAmount;
        private string _unitOfMeasureForLeftAmount;
        private bool _IsUnlimited;
        /// <summary>
        /// The three UnFormatted fields are stored apart from the amounts above and set
        /// independently; nothing here keeps the two sets in step.
        /// </summary>
        private double _unFormattedUsedAmount;
        private double _unFormattedLeftAmount;
        private double _unFormattedTotalAmount;
        
        public ObservableCollection<BundleModel> Bundles 
        { 
            get
            {
                return _bundles;
            }
            set
            {
                SetProperty(ref _bundles, value, nameof(Bundles));
                // Raised every time, even when SetProperty found the same collection and raised
                // nothing for Bundles. The computed property has no backing field, so this call is
                // how bound views learn it may have changed.
                RaisePropertyChanged(()=>ContainsLimitedBundles);

            }

        
        }

        public UsageHistoryDetailViewModel UsageHistory
        {
            get{
                return _usageHistory;
            }
            set{
                SetProperty(ref _usageHistory, value, nameof(UsageHistory));
            }
        }

        public double TotalAmount 
        {
            get
            {
                return _totalAmount;
            }
            set
            {
                SetProperty(ref _totalAmount, value, nameof(TotalAmount));
            }

        }
        public double UsedAmount
        {
            get
            {
                return _usedAmount;
            }
            set
            {
                SetProperty(ref _usedAmount, value, nameof(UsedAmount));
            }
        }
        public double LeftAmount 
        {
            get
            {
                return _leftAmount;
            }
            set
            {
                SetProperty(ref _leftAmount, value, nameof(LeftAmount));
            }
        }
        public string UnitOfMeasureForTotalAmount 
        {
            get
            {
                return _unitOfMeasureForTotalAmount;
            }
            set
            {
                SetProperty(ref _unitOfMeasureForTotalAmount, value, nameof(UnitOfMeasureForTotalAmount));
            }
        }
        public string UnitOfMeasureForUsedAmount 
        {
            get
            {
                return _unitOfMeasureForUsedAmount;
            }
            set
            {
                SetProperty(ref _unitOfMeasureForUsedAmount, value, nameof(UnitOfMeasureForUsedAmount));
            }
        }
        public string UnitOfMeasureForLeftAmount 
        {
            get
            {
                return _unitOfMeasureForLeftAmount;
            }
            set
            {
                SetProperty(ref _unitOfMeasureForLeftAmount, value, nameof(UnitOfMeasureForLeftAmount));
            }
        }
        public bool IsUnlimited
        {
            get
            {
                return _IsUnlimited;
            }
            set
            {
                SetProperty(ref _IsUnlimited, value, nameof(IsUnlimited));
            }
        }
        public double UnFormattedUsedAmount
        {
            get
            {
                return _unFormattedUsedAmount;
            }
            set
            {
                SetProperty(ref _unFormattedUsedAmount, value, nameof(UnFormattedUsedAmount));
            }
        }
        
        public double UnFormattedLeftAmount
        {
            get
            {
                return _unFormattedLeftAmount;
            }
            set
            {
                SetProperty(ref _unFormattedLeftAmount, value, nameof(UnFormattedLeftAmount));
            }
        }

        public double UnFormattedTotalAmount
        {
            get
            {
                return _unFormattedTotalAmount;
            }
            set
            {
                SetProperty(ref _unFormattedTotalAmount, value, nameof(UnFormattedTotalAmount));
            }
        }

        public bool ContainsLimitedBundles
        {
            get
            {
                // A missing collection counts as containing limited bundles, so callers see true
                // before any bundles are assigned.
                if (Bundles == null)
                {
                    return true;
                }

                // True as soon as one bundle is not unlimited. Example: bundles flagged [true,
                // false, true] give one match and return true; all true, or an empty collection,
                // give false.
                return Bundles.Where(x => !x.IsUnlimited).Count() > 0;
            }
        }
    }    
}
