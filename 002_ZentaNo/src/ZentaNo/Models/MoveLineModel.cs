/*
 * Bindable state for moving a line to a new address. It holds the destination text, its LatLong
 * and CoverageDetail from GoogleMapsHelpers, the products involved, a move date and a self-install
 * flag, plus the outcome fields WasSuccessful and ReferenceNumber. Every setter uses SetProperty,
 * so views refresh only on real changes.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using static ZentaNo.Helpers.GoogleMapsHelpers;

namespace ZentaNo.Models
{
    public class MoveLineModel : MvxViewModel
    {
        string _toAddress;

        LatLong _latLong;

        CoverageDetail _coverageDetail;

        /// <summary>
        /// Only replacing the whole collection goes through the setter. Items added to or removed
        /// from an existing collection are reported by the ObservableCollection itself.
        /// </summary>
        ObservableCollection<MoveLineProductItemViewModel> _products;

        /// <summary>
        /// Reads as DateTime.MinValue until set, since DateTime cannot be null.
        /// </summary>
        DateTime _moveDate;

        bool _selfInstall;
        
        bool _wasSuccessful;

        string _referenceNumber;

        public string ToAddress
        {
            get { return _toAddress; }
            set{ SetProperty( ref _toAddress, value, nameof(ToAddress)); }
        }

        public LatLong LatLong
        {
            get { return _latLong; }
            set{ SetProperty(ref _latLong, value, nameof(LatLong)); }
        }

        public CoverageDetail CoverageDetail
        {
            get { return _coverageDetail; }
            set{ SetProperty(ref _coverageDetail, value, nameof(CoverageDetail)); }
        }

        public ObservableCollection<MoveLineProductItemViewModel> Products
        {
            get { return _products; }
            set{ SetProperty(ref _products, value, nameof(Products)); }
        }

        public DateTime MoveDate
        {
            get { return _moveDate; }
            set{ SetProperty(ref _moveDate, value, nameof(MoveDate)); }
        }

        public bool SelfInstall
        {
            get { return _selfInstall; }
            set { SetProperty(ref _selfInstall, value, nameof(SelfInstall)); }
        }

        public bool WasSuccessful
        {
            get { return _wasSuccessful; }
            set{ SetProperty(ref _wasSuccessful, value, nameof(WasSuccessful)); }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set{ SetProperty(ref _referenceNumber, value, nameof(ReferenceNumber)); }
        }

	}
}
